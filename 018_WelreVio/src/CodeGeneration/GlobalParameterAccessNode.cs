/*
 * Generates code for a block that writes values into global parameters and reads parameter values
 * out to downstream connections. ProcessConnections runs first and does all the work. Each input
 * becomes an assignment into its parameter. Each non-virtual output is bound to an expression
 * chosen by the parameter's kind: a direct access for plain parameters, a local copy for simple
 * registers, and a reference lock for complex registers. Every generated assignment, copy, lock
 * and property read goes into one lazily created NodesCollection in the order it was appended, and
 * Emit later writes that collection out.
 */
using System;
using System.Collections.Generic;

using WelreVio.Program;
using Amr;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Represents a code node for global parameter access filter (AVScript Read/Write global parameter block).
    /// </summary>
    class GlobalParameterAccessNode : CodeNode
    {
        /// <summary>
        /// The constructor only accepts instances whose filter type is
        /// GlobalParameterAccessRepoItem, and ProcessConnections casts each port's type descriptor
        /// to the matching write or read descriptor class.
        /// </summary>
        readonly FilterInstance instance;
        //helper objects
        NodesCollection assignments;

        /// <summary>
        /// Throws on a null instance or on a filter type other than GlobalParameterAccessRepoItem,
        /// so every later member can use the instance without rechecking.
        /// </summary>
        public GlobalParameterAccessNode(FilterInstance instance, CodeNode parent)
            : base(parent)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");
            if (!(instance.FilterType is GlobalParameterAccessRepoItem))
                throw new CodeGenException("Invalid filter instance class for global parameter access node.");

            this.instance = instance;
        }

        /// <summary>
        /// Yields the assignments collection only once it exists, so before ProcessConnections the
        /// node reports no children.
        /// </summary>
        public override IEnumerable<CodeNode> Children
        {
            get
            {
                if (assignments != null) yield return assignments;
            }
        }

        /// <summary>
        /// Resolves the port against the module that encloses this node, so the returned parameter
        /// carries that module's variable and access expression.
        /// </summary>
        GlobalParameter GetParameter(GlobalParameterPort basePort)
        {
            return GlobalParameter.GetParameter(GetModuleScope(), basePort);
        }

        /// <summary>
        /// Created on first use, so a block whose ports append nothing never allocates a
        /// collection, and Emit then writes at most the debug comment.
        /// </summary>
        NodesCollection Assignments
        {
            get
            {
                if (assignments == null)
                    assignments = new NodesCollection(this);
                return assignments;
            }
        }

        public override void ProcessConnections(ConnectionsState state)
        {
            //non-default input mode is not allowed
            if (instance.Outputs.Count > 0)
            {
                // Array and conditional or optional modes are rejected only when the block has
                // outputs, so a write-only block is not checked here.
                if (instance.InstanceMode.IsAnyArray || instance.InstanceMode.IsConditionalOrOptional)
                    throw new CodeGenException("Unable to generate code for global parameter read block in array or conditional mode.");
            }

            //process inputs (write only)
            foreach (FilterInstanceInput input in instance.Inputs)
            {
                //need to check if this input and the corresponding output are not inplace one way connection
                if (state.InplaceMap.FindInplaceSibling(input) != null)
                    throw new InplaceProcessingException(input);

                GlobalParameterWriteInput paramInputDesc = (GlobalParameterWriteInput)input.InputType;
                GlobalParameter param = GetParameter(paramInputDesc.Parameter);
                // A write input on a parameter not marked as written means the program model is
                // out of sync, and generation stops instead of emitting a write.
                if (!paramInputDesc.Parameter.HasWrites)
                    throw new CodeGenException(string.Format("Inconsistent program model state. Global parameter \"{0}\" is written to but is marked as read-only.",
                        paramInputDesc.Parameter.FullLocationDescription));

                Expression value;
                // A connected input is converted to the parameter variable's type; an unconnected
                // one becomes a constant built from its default data and external value.
                if (input.IsConnected)
                    value = TypesConversion.ConvertVariableToType(state.FinishConnection(input.Connection), param.Variable.Type);
                else
                    value = state.CreateConst(input.DefaultData, input.ExternalValue);

                // Writes are appended in input order and before any read code, so the emitted code
                // stores new values before the same block reads parameters.
                Assignments.AppendNode(new GlobalParameterAssignmentNode(value, param, Assignments));
            }

            InstancePropertyOutputCreator propertyCreator = InstancePropertyOutputCreator.TryCreate(instance);

            //process output (read only)
            foreach (FilterInstanceOutput output in instance.Outputs)
            {
                //need to check if this input and the corresponding output are not inplace one way connection
                if (state.InplaceMap.FindInplaceSibling(output) != null)
                    throw new InplaceProcessingException(output);

                // Virtual outputs are skipped in this loop and get no expression here.
                if (!output.IsVirtual)
                {
                    GlobalParameterReadOutput paramOutputDesc = (GlobalParameterReadOutput)output.OutputType;
                    GlobalParameter param = GetParameter(paramOutputDesc.Parameter);

                    // A plain global parameter is read in place: each connection receives the
                    // parameter's access expression itself, with no copy.
                    if (param.Kind == GlobalVariableKind.GlobalParameter)
                    {
                        //RO
                        foreach (Connection connection in output.Connections)
                        {
                            // The destination ports are checked as well, because they receive the
                            // shared parameter expression directly.
                            if (state.InplaceMap.FindInplaceSibling(connection.DestinationPort) != null)
                                throw new InplaceProcessingException(connection.DestinationPort);
                            state.AddConnection(connection, param.AccessExpression);
                        }
                        if (propertyCreator != null)
                            propertyCreator.SetDataSource(output, param.AccessExpression);
                    }
                    else if (param.Kind == GlobalVariableKind.SimpleRegister)
                    {
                        //RW using assignment and simple variable
                        Expression preassigned = state.TryGetOutputAssignment(output);
                        // Reuses a variable already chosen for this output if there is one;
                        // otherwise a new helper variable of the parameter's data type is created.
                        if (preassigned == null)
                            preassigned = state.CreateHelperVariable(param.BaseParameter.DataType, this);
                        // The assignment is appended to the collection, and every connection is
                        // given the local variable rather than the register.
                        Assignments.AppendNode(new VariableAssignmentNode(param.AccessExpression, preassigned, Assignments));

                        foreach (Connection connection in output.Connections)
                            state.AddConnection(connection, preassigned);
                        if (propertyCreator != null)
                            propertyCreator.SetDataSource(output, preassigned);
                    }
                    else if (param.Kind == GlobalVariableKind.ComplexRegister)
                    {
                        //RW using reference lock
                        GlobalParameterRefLockNode paramLock = new GlobalParameterRefLockNode(param, Assignments);
                        // The lock node is appended before any consumer of the dereference, so the
                        // lock exists wherever the value is used.
                        Assignments.AppendNode(paramLock);
                        GlobalParameterDerefExpression derefValue = new GlobalParameterDerefExpression(paramLock);

                        foreach (Connection connection in output.Connections)
                            state.AddConnection(connection, derefValue);
                        if (propertyCreator != null)
                            propertyCreator.SetDataSource(output, derefValue);
                    }
                    else
                    {
                        // Any other parameter kind has no read strategy, so generation stops with
                        // the parameter name and type.
                        throw new CodeGenException(string.Format("Unable to generate global parameter read code for parameter \"{0}\" or type {1}.",
                            paramOutputDesc.Parameter.Name, paramOutputDesc.Parameter.DataType));
                    }
                }
            }

            if (propertyCreator != null)
            {
                // Property reads are generated last, after every real output has had its data
                // source set, and are appended after all other code of the block.
                CodeNode allPropertiesRead = propertyCreator.GeneratePropertyReads(state, Assignments);
                if (allPropertiesRead != null)
                    Assignments.AppendNode(allPropertiesRead);
            }
        }

        public override void Emit(CodeBuilder code)
        {
            // With debug comments on, a structuring pause and a comment naming the block's
            // location precede its code.
            if (Settings.EmitDebugComments)
            {
                code.AppendStructuringPause();
                code.AppendCommentLines(instance.FullLocationDescription + " [Global Parameter Access]");
            }

            // If ProcessConnections appended nothing, the collection is null and no code is
            // emitted.
            if (assignments != null)
                assignments.Emit(code);
        }
    }
}
