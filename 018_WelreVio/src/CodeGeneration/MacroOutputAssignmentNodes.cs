/*
 * Creates the nodes that copy values into macrofilter outputs or registers when a pass ends.
 * BaseMacroOutputAssignment holds a checked source–destination pair, set by SetAssignment while
 * ProcessConnections runs, and emits it as "destination = source;". RegisterOutputAssignment takes
 * its source from a connection or a constant. MacroOutputAssignment picks a source with its
 * Strategy flags: a connection or constant first, then a macro default, else it becomes ignored.
 * ConditionalMacroOutputAssignment wraps an assignment for conditional or optional connections and
 * guards it with a runtime NIL check, with an optional default in an else branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Subclasses must call SetAssignment during ProcessConnections, or Emit throws.
    /// </summary>
    abstract class BaseMacroOutputAssignment : CodeNode
    {
        private Expression destination, source;


        public BaseMacroOutputAssignment(CodeNode parent) : base(parent)
        {
        }

        public virtual bool IsIgnored
        {
            get { return false; }
        }

        /// <summary>
        /// Consumers are registered with the unconverted source, while the stored source is the
        /// converted one, which must then pass the assignability check.
        /// </summary>
        protected void SetAssignment(Expression source, Expression destination)
        {
            if (source == null || destination == null)
                throw new ArgumentException();
            if (!destination.IsAssignable)
                throw new CodeGenException("Macro output assignment error. Destination variable is not an assignable l-value.");
            source.AddConsumer(this);
            destination.AddConsumer(this);

            this.source = TypesConversion.ConvertVariableToType(source, destination.Type);
            this.destination = destination;
            if (!TypesConversion.VerifyTypeAssignment(this.destination.Type, this.source.Type))
                throw new CodeGenException(string.Format("Macro output assignment type error. Unable to assign type \"{0}\" from \"{1}\".",
                    this.destination.Type.GetTypeName(), this.source.Type.GetTypeName()
                ));
        }

        public override void Emit(CodeBuilder code)
        {
            if (source == null || destination == null)
                throw new CodeGenException("Unable to emit macro end port assignment. Assignment statement not fully generated.");
            // Reference equality: AssignMacroDefault calls SetAssignment(dest, dest) when a
            // conversion node already writes the output, so the self-assignment is dropped here.
            if (source == destination)
            {
                if (Settings.EmitDebugComments)
                    code.AppendCommentLines(string.Format("Assignment of expression \"{0}\" to itself skipped.", source.EmitExpression()));
                return;
            }

            code.AppendCodeLine(CodeClass.Normal, "{0} = {1};", destination.EmitExpression(), source.EmitExpression());
        }
    }

    class RegisterOutputAssignment : BaseMacroOutputAssignment
    {
        private Program.RegisterVariantEndPort registerPort;

        public RegisterOutputAssignment(Program.RegisterVariantEndPort registerPort, CodeNode parent) : base(parent)
        {
            if (registerPort == null)
                throw new ArgumentException();
            this.registerPort = registerPort;
        }

        public override void ProcessConnections(ConnectionsState state)
        {
            Expression destination;

            destination = GetFunctionScope().Registers[registerPort.Register];
            // A connected port uses GetConnection, with no fallback; an unconnected port uses a
            // constant from its default data and external value.
            if (registerPort.IsConnected)
            {
                Expression source = state.GetConnection(registerPort.Connection);

                SetAssignment(source, destination);
            }
            else
            {
                Expression source = state.CreateConst(registerPort.DefaultData, registerPort.ExternalValue);
                SetAssignment(source, destination);
            }
            base.ProcessConnections(state);
        }
    }

    /// <summary>
    /// Assigns one macrofilter output, with the source chosen by the Strategy flags.
    /// </summary>
    class MacroOutputAssignment : BaseMacroOutputAssignment
    {
        private Program.MacrofilterVariantOutput outputPort;
        private Strategy assignStrategy;

        /// <summary>
        /// Set only when the default comes from a property of a start port, and emitted before the
        /// assignment.
        /// </summary>
        private CodeNode conversionNode;

        private MacroOutputAssignment(Program.MacrofilterVariantOutput output, Strategy assignStrategy, CodeNode parent) : base(parent)
        {
            if (output == null)
                throw new ArgumentException();
            this.outputPort = output;
            this.assignStrategy = assignStrategy;
        }

        public override IEnumerable<CodeNode> Children
        {
            get
            {
                if (conversionNode != null)
                    yield return conversionNode;
            }
        }

        private Expression GetDestination()
        {
            return GetFunctionScope().Outputs[outputPort.Parent];
        }

        public sealed override bool IsIgnored
        {
            get { return assignStrategy == Strategy.Ignore; }
        }

        /// <summary>
        /// Example: with ConnectionOrConst | DefaultValue on a connected port whose connection is
        /// not yet available, the macro default is used; with ConnectionOrConst alone the node
        /// becomes Ignore.
        /// </summary>
        public override void ProcessConnections(ConnectionsState state)
        {
            if ((assignStrategy & Strategy.ConnectionOrConst) != 0)
            {
                if (outputPort.IsConnected)
                {
                    Expression cexp = state.TryGetConnection(outputPort.Connection);
                    if (cexp != null)
                    {
                        SetAssignment(cexp, GetDestination());
                        return;
                    }
                }
                else
                {
                    Expression cexp = state.CreateConst(outputPort.DefaultData, outputPort.ExternalValue);
                    SetAssignment(cexp, GetDestination());
                    return;
                }
            }
            if ((assignStrategy & Strategy.DefaultValue) != 0)
            {
                AssignMacroDefault(state);
                return;
            }

            // An ignored node emits at most a debug comment.
            assignStrategy = Strategy.Ignore;
        }

        /// <summary>
        /// The default comes from an input, from a property of an input, or from a constant.
        /// </summary>
        private void AssignMacroDefault(ConnectionsState state)
        {
            Program.MacrofilterOutput mOutput = outputPort.Parent;
            Expression dest = GetDestination();
            FunctionArgument src;

            if (mOutput.DefaultSourceInput != null)
            {
                if (mOutput.DefaultSourceInput is Program.MacrofilterInput)
                {
                    src = GetFunctionScope().Inputs[(Program.MacrofilterInput)mOutput.DefaultSourceInput];
                    SetAssignment(src, dest);
                    return;
                }

                if (mOutput.DefaultSourceInput is Program.MacrofilterStartPortProperty)
                {
                    Program.MacrofilterStartPortProperty msp = (Program.MacrofilterStartPortProperty)mOutput.DefaultSourceInput;
                    if (!(msp.BasePort is Program.MacrofilterInput))
                        throw new CodeGenException(string.Format("Unable to generate default assignment for macrofilter output \"{0}\". Unknown kind of source property base port.", outputPort.FullLocationDescription));
                    src = GetFunctionScope().Inputs[(msp.BasePort as Program.MacrofilterInput)];

                    // The conversion node writes dest itself, so the assignment is set to dest =
                    // dest and skipped when emitted.
                    conversionNode = OutputPropertyCommon.CreatePropertyReadAssignment(dest, src, msp.Property.ToString(), this);
                    SetAssignment(dest, dest);
                    return;
                }

                throw new CodeGenException(string.Format("Unable to generate default assignment for macrofilter output \"{0}\". Unknown default source kind.", outputPort.FullLocationDescription));
            }

            // A missing or nil default for a non-nillable output is replaced by a fresh value of
            // the output's type; a still missing default becomes Amr.Null.
            Amr.Data d = mOutput.DefaultData;
            if (d == null || d.IsNil)
                if(!outputPort.DataType.IsNillable)
                    d = outputPort.DataType.ToAmrType().NewData();

            if (d == null)
                d = new Amr.Null();

            SetAssignment(state.CreateConst(d, mOutput.ExternalValue), dest);
        }

        public static CodeNode CreateDefaultAssignment(Program.MacrofilterVariantOutput output, CodeNode parent)
        {
            return new MacroOutputAssignment(output, Strategy.DefaultValue, parent);
        }

        /// <summary>
        /// Inside the task loop no default value is used; connected conditional or optional outputs
        /// get a wrapper holding a connection assignment and, outside the loop, a default one.
        /// </summary>
        public static CodeNode CreateOutputAssignment(Program.MacrofilterVariantOutput output, bool inTaskLoop, CodeNode parent)
        {
            if (output.IsConnected && output.ConnectionMode.IsConditionalOrOptional)
            {
                ConditionalMacroOutputAssignment result = new ConditionalMacroOutputAssignment(output.Connection, parent);
                result.Assignment = new MacroOutputAssignment(output, Strategy.ConnectionOrConst, result);
                if (!inTaskLoop)
                    result.DefaultAssignment = new MacroOutputAssignment(output, Strategy.DefaultValue, result);
                return result;
            }
            else
            {
                Strategy s = Strategy.ConnectionOrConst;
                if (!inTaskLoop)
                    s |= Strategy.DefaultValue;
                return new MacroOutputAssignment(output, s, parent);
            }
        }

        public override void Emit(CodeBuilder code)
        {
            if (IsIgnored)
            {
                if (Settings.EmitDebugComments)
                    code.AppendCommentLines(string.Format("Assignment of output \"{0}\" skipped.", outputPort.Name));
                return;
            }
            if (conversionNode != null)
                conversionNode.Emit(code);
            base.Emit(code);
        }

        /// <summary>
        /// ConnectionOrConst and DefaultValue are tried in that order; Ignore means no assignment.
        /// </summary>
        [Flags]
        private enum Strategy
        {
            Ignore = 0,
            ConnectionOrConst = 0x1,
            DefaultValue = 0x2
        }
    }

    /// <summary>
    /// Emits an output assignment that runs only when its source connection carries a value.
    /// </summary>
    class ConditionalMacroOutputAssignment : CodeNode
    {
        private Program.Connection sourceConnection;
        private Expression source;
        private BaseMacroOutputAssignment assignment;
        private BaseMacroOutputAssignment defaultAssignment;
        /// <summary>
        /// True when the source type is not nillable, so Emit writes the assignment with no runtime
        /// check.
        /// </summary>
        private bool conditionResolved;

        public ConditionalMacroOutputAssignment(Program.Connection sourceConnection, CodeNode parent) : base(parent)
        {
            if (sourceConnection == null)
                throw new ArgumentNullException("sourceConnection");
            source = null;
            this.sourceConnection = sourceConnection;
            conditionResolved = false;
        }

        public BaseMacroOutputAssignment Assignment
        {
            get { return assignment; }
            set { assignment = value; }
        }

        public BaseMacroOutputAssignment DefaultAssignment
        {
            get { return defaultAssignment; }
            set { defaultAssignment = value; }
        }

        public override IEnumerable<CodeNode> Children
        {
            get
            {
                if (assignment != null)
                    yield return assignment;
                if (defaultAssignment != null)
                    yield return defaultAssignment;
            }
        }

        /// <summary>
        /// For a nillable source, the assignment is processed against a new ConnectionsState built
        /// from state that maps the connection to a NillableVariableGet over the source; the
        /// default always uses the original state.
        /// </summary>
        public override void ProcessConnections(ConnectionsState state)
        {
            if (assignment == null)
                throw new CodeGenException("Assignment node not generated for conditional macro output assignment.");
            source = state.TryGetConnection(sourceConnection);
            if (source != null)
            {
                if (source.Type.IsNillable)
                {
                    conditionResolved = false;
                    ConnectionsState cs = new ConnectionsState(state);
                    NillableVariableGet nvg = new NillableVariableGet(source, this);
                    cs.AddConnection(sourceConnection, nvg);
                    assignment.ProcessConnections(cs);
                }
                else
                {
                    conditionResolved = true;
                    assignment.ProcessConnections(state);
                }
            }
            if (defaultAssignment != null)
                defaultAssignment.ProcessConnections(state);
        }

        public override void Emit(CodeBuilder code)
        {
            if (assignment == null)
                throw new CodeGenException("Assignment node not generated for conditional macro output assignment.");
            // With no available source, or an ignored assignment, only the default assignment, if
            // any, is emitted.
            if (source == null || assignment.IsIgnored)
            {
                if (Settings.EmitDebugComments)
                    code.AppendCommentLines(string.Format("Conditional assignment of macrofilter end port \"{0}\" skipped", sourceConnection.DestinationPort.ShortLocationDescription));
                if (defaultAssignment != null)
                    defaultAssignment.Emit(code);
            }
            else
            {
                if (conditionResolved)
                {
                    assignment.Emit(code);
                    return;
                }
                // Guards the assignment on the source being non-NIL, with the default assignment,
                // if present and not ignored, in the else branch.
                code.AppendCodeLine(CodeClass.Structuring, "if ({0} != atl::NIL)", source.EmitExpression());
                code.AppendCodeLine(CodeClass.Structuring, "{");
                code.AddIndent();
                assignment.Emit(code);
                code.RemoveIndent();
                code.AppendCodeLine(CodeClass.Structuring, "}");

                if (defaultAssignment != null && !defaultAssignment.IsIgnored)
                {
                    code.AppendCodeLine(CodeClass.Structuring, "else");
                    code.AppendCodeLine(CodeClass.Structuring, "{");
                    code.AddIndent();
                    defaultAssignment.Emit(code);
                    code.RemoveIndent();
                    code.AppendCodeLine(CodeClass.Structuring, "}");
                }
            }
        }
    }
}
