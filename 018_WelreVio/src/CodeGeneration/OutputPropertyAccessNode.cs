/*
 * Turns one property-access filter instance into generated code. The constructor requires an
 * OutputPropertyAccessItem definition, exactly one connected input and exactly one output.
 * ProcessConnections resolves the input expression, then does one of two things: it wires a direct
 * getter expression to every consumer, or it builds an assignment node into a predefined or helper
 * variable and wires that variable instead. Emit writes that assignment node. ProcessConnections
 * must run before Children and Emit are meaningful, since it alone sets the assignment node; until
 * then both behave as if the read were inline-only.
 */
using System;
using System.Collections.Generic;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
  /// <summary>Code generation node representing output property accessor instances.</summary>
  internal class OutputPropertyAccessNode : CodeNode
    {
    public OutputPropertyAccessNode(FilterInstance accessInstance, StructureNode parent)
      : base(parent)
    {
      if (accessInstance == null)
      {
        throw new ArgumentNullException("accessInstance");
      }

      this.accessInstance = accessInstance;
      // The as-cast leaves accessDefinition null for any other filter type, and the check below
      // turns that into an ArgumentException.
      this.accessDefinition = accessInstance.FilterType as OutputPropertyAccessItem;
      this.propertyAssignmentNode = null;

      // ProcessConnections indexes Inputs[0] and Outputs[0] and reads Inputs[0].Connection
      // unchecked, so this shape is enforced up front.
      if (this.accessDefinition == null ||
          this.accessInstance.Inputs.Count != 1 ||
          !this.accessInstance.Inputs[0].IsConnected ||
          this.accessInstance.Outputs.Count != 1)
      {
        throw new ArgumentException(string.Format("Invalid filter instance for property accessor node: \"{0}\".", accessInstance.FullLocationDescription));
      }
    }

    public override IEnumerable<CodeNode> Children
    {
      get
      {
        // Null when the direct getter path was taken or ProcessConnections has not run, so the
        // node then has no children.
        if (this.propertyAssignmentNode != null)
        {
          yield return this.propertyAssignmentNode;
        }
      }
    }

    public override void ProcessConnections(ConnectionsState state)
    {
      var instanceInput = this.accessInstance.Inputs[0];
      var instanceOutput = this.accessInstance.Outputs[0];

      // check for inplace connections from p[resumably non-existent btw] non-existent outputs
      if (state.InplaceMap.FindInplaceSibling(instanceInput) != null)
      {
        // A port paired in place with a sibling aborts generation; neither port may take part in
        // in-place processing.
        throw new InplaceProcessingException(instanceInput);
      }
      if (state.InplaceMap.FindInplaceSibling(instanceOutput) != null)
      {
        throw new InplaceProcessingException(instanceOutput);
      }

      // translate connected input node expression
      var inputExpr = state.FinishConnection(instanceInput.Connection);
      // The connected expression must fully equal the input type the item computed at
      // construction, which is non-ranged and possibly nil-unwrapped or reduced to the array item
      // type.
      if (!inputExpr.Type.Equals(this.accessDefinition.Input.Type, PinDataType.TypeEquality.FullTypeEquality))
      {
        throw new CodeGenException(string.Format("Output property access source variable type mismatch. Expected \"{0}\" but \"{1}\" encountered.", this.accessDefinition.Input.Type, inputExpr.Type));
      }

      // check for pre-defined output variable
      var exprToAssignResult = state.TryGetOutputAssignment(instanceOutput);
      // Null means the connection state holds no pre-assigned output variable, so either a direct
      // getter or a new helper variable is used.
      if (exprToAssignResult == null)
      {
        // no help variable to assign figured out, create one if needed, otherwise find a possibly direct-assignment expression
        var sourceConnection = instanceInput.Connection;
        // The helper-free path needs the source in the same macro, no in-place consumers on either
        // end, and an output type with dynamic memory.
        if ((sourceConnection.SourcePort.ParentMacro == this.accessInstance.ParentMacro) &&
             !state.InplaceMap.HasInplaceConsumers(sourceConnection.SourcePort) &&
             !state.InplaceMap.HasInplaceConsumers(instanceOutput) && TypesConversion.IsTypeWithDynamicMemory(this.accessDefinition.Output.Type))
        {
          // HACK HACK - for String access checks, as only IsForwardType(StringType) is detected, and NOT IsForwardType(PinDataType)
          var propertyGetter = OutputPropertyCommon.CreateNestedStructurePropertyAccess(inputExpr, this.accessDefinition.Output.PropertyName, this);
          // A null getter means some step of the chain has no operator expression; control falls
          // through to the helper variable below.
          if (propertyGetter != null)
          {
            // connect getter right into outputs
            foreach (var conn in this.accessInstance.Outputs[0].Connections)
            {
              state.AddConnection(conn, propertyGetter);
            }
            // propertyAssignmentNode stays null, so Emit writes at most the inline-only debug
            // comment.
            return; // early exit - everything is done without helper variable or property assignment node
          }
        }

        // or finally just create output assignment
        exprToAssignResult = state.CreateHelperVariable(this.accessDefinition.Output.Type, this);
      }
      // Applies to both the predefined variable and a freshly created helper.
      exprToAssignResult.AddConsumer(this);

      // generate assignment output
      this.propertyAssignmentNode = OutputPropertyCommon.CreatePropertyReadAssignment(exprToAssignResult, inputExpr, this.accessDefinition.Output.PropertyName, this);

      // connect output variable to consumers
      foreach (var conn in this.accessInstance.Outputs[0].Connections)
      {
        // Consumers read the assigned variable, not the getter, so the assignment node must be
        // emitted before them.
        state.AddConnection(conn, exprToAssignResult);
      }
    }

    public override void Emit(CodeBuilder code)
    {
      if (Settings.EmitDebugComments)
      {
        code.AppendStructuringPause();
        code.AppendCommentLines("Helper property access instance: " + accessInstance.FullLocationDescription);
        code.AppendCommentLines("Property: " + accessDefinition.Output.PropertyName);
      }

      // Null here means the read was inlined into consumers during ProcessConnections.
      if (propertyAssignmentNode == null)
      {
        if (Settings.EmitDebugComments)
        {
          code.AppendCodeLine(CodeClass.Normal, "// Property read inline-only");
          code.AppendStructuringPause();
        }
      }
      else
      {
        propertyAssignmentNode.Emit(code);
      }
    }

    #region Private data

    private FilterInstance accessInstance;
    private OutputPropertyAccessItem accessDefinition;

    private CodeNode propertyAssignmentNode;

    #endregion
  }
}
