/*
 * Builds the code-tree nodes that end, continue or drive the macro-level loop, based on which
 * section is being generated: task body, init, finalize, catch handler or step. The factory
 * methods pick the context flags. GenerateLoopExit and GenerateLoopSustain read those flags to
 * build a BlockNode, either a rethrow, output assignments followed by break or return, or a return
 * of a loop-control value. LoopControlFlag supplies the DoLoop, Break and EndLoop constants that
 * FunctionLoopNode and the sustain block compare and assign. The remaining nodes look up their
 * sources in ProcessConnections and write them out in Emit, so ProcessConnections has to run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreVio.CodeGeneration
{
    internal class LoopControlProvider
    {
        /// <summary>
        /// Context bits combined by the factory methods; IsInProcessing is derived as none of
        /// InInit, InFinalize or InCatch being set.
        /// </summary>
        [Flags]
        private enum ControlFlags
        {
            InTask = 0x1,
            InTaskWithLoop = 0x2,
            InInit = 0x4,
            InFinalize = 0x8,
            InController = 0x10,
            InCatch = 0x20,
            RethrowsError = 0x40
        }

        /// <summary>
        /// Null for providers made by CreateForStep and CreateForStepInit; the task and catch
        /// factories throw instead of accepting null.
        /// </summary>
        private Program.MacrofilterVariant variant;
        private ControlFlags flags;
        /// <summary>
        /// controlVariable is set only by CreateForTask and CreateForStep; controlTempVariable is
        /// created lazily by GetTempControlVariable.
        /// </summary>
        private Expression controlVariable, controlTempVariable;
        /// <summary>
        /// Assigned only by CreateForTask and may be null, in which case no finalize assignments
        /// are generated.
        /// </summary>
        private IList<FinalizeConnectionsGroup> finalizeConnections;


        private LoopControlProvider(Program.MacrofilterVariant variant, Expression controlVariable, ControlFlags flags)
        {
            this.variant = variant;
            this.flags = flags;
            this.controlVariable = controlVariable;
        }

        /// <summary>
        /// For example, a requirement needing both a loop and a controller gives InTask |
        /// InTaskWithLoop | InController; the control variable must be non-null only when a
        /// controller is required.
        /// </summary>
        public static LoopControlProvider CreateForTask(Program.MacrofilterVariant mainVariant, Expression controlVariable, LoopRequirements requirement, IList<FinalizeConnectionsGroup> finalizeConnections)
        {
            if (mainVariant == null)
                throw new ArgumentNullException("mainVariant");
            ControlFlags controlFlags = ControlFlags.InTask;
            if (requirement.RequiresLoop)
                controlFlags |= ControlFlags.InTaskWithLoop;
            if (requirement.RequiresLoopController)
            {
                if (controlVariable == null)
                    throw new ArgumentException("Loop controller required but no loop control variable available for loop processing.");
                controlFlags |= ControlFlags.InController;
            }
            return new LoopControlProvider(mainVariant, controlVariable, controlFlags) { finalizeConnections = finalizeConnections };
        }

        /// <summary>
        /// Even with a controller requirement no control variable is stored, and because InInit
        /// makes IsInProcessing false, GenerateLoopSustain returns null for this provider.
        /// </summary>
        public static LoopControlProvider CreateForTaskInit(Program.MacrofilterVariant mainVariant, LoopRequirements requirement)
        {
            if (mainVariant == null)
                throw new ArgumentNullException("mainVariant");
            ControlFlags controlFlags = ControlFlags.InTask | ControlFlags.InInit;
            if (requirement.RequiresLoop)
                controlFlags |= ControlFlags.InTaskWithLoop;
            if (requirement.RequiresLoopController)
                controlFlags |= ControlFlags.InController;
            return new LoopControlProvider(mainVariant, null, controlFlags);
        }

        public static LoopControlProvider CreateForTaskFinalize(Program.MacrofilterVariant mainVariant, LoopRequirements requirement)
        {
            if (mainVariant == null)
                throw new ArgumentNullException("mainVariant");
            ControlFlags controlFlags = ControlFlags.InTask | ControlFlags.InFinalize;
            if (requirement.RequiresLoop)
                controlFlags |= ControlFlags.InTaskWithLoop;
            if (requirement.RequiresLoopController)
                controlFlags |= ControlFlags.InController;
            return new LoopControlProvider(mainVariant, null, controlFlags);
        }

        /// <summary>
        /// No InTask bit is set, so GenerateLoopExit returns LoopControlFlag.Break when a
        /// controller is required and the literal false otherwise.
        /// </summary>
        public static LoopControlProvider CreateForStep(Expression controlVariable, LoopRequirements requirement)
        {
            ControlFlags controlFlags = 0;
            if (requirement.RequiresLoopController)
            {
                if (controlVariable == null)
                    throw new ArgumentException("Loop controller required but no loop control variable available for loop processing.");
                controlFlags |= ControlFlags.InController;
            }
            return new LoopControlProvider(null, controlVariable, controlFlags);
        }

        public static LoopControlProvider CreateForStepInit(LoopRequirements requirement)
        {
            ControlFlags controlFlags = ControlFlags.InInit;
            if (requirement.RequiresLoopController)
                controlFlags |= ControlFlags.InController;
            return new LoopControlProvider(null, null, controlFlags);
        }

        /// <summary>
        /// afterLoop sets InTaskWithLoop, which stops output assignments from falling back to
        /// default values; rethrows makes GenerateLoopExit emit only a rethrow.
        /// </summary>
        public static LoopControlProvider CreateForCatchVariant(Program.MacrofilterVariant variant, bool rethrows, bool afterLoop)
        {
            if (variant == null)
                throw new ArgumentNullException("variant");
            ControlFlags controlFlags = ControlFlags.InTask | ControlFlags.InCatch;
            if (rethrows)
                controlFlags |= ControlFlags.RethrowsError;
            if (afterLoop)
                controlFlags |= ControlFlags.InTaskWithLoop;
            return new LoopControlProvider(variant, null, controlFlags);
        }


        private bool IsInTask { get { return (flags & ControlFlags.InTask) != 0; } }
        private bool IsInTaskWithLoop { get { return (flags & ControlFlags.InTaskWithLoop) != 0; } }
        private bool IsInInit { get { return (flags & ControlFlags.InInit) != 0; } }
        private bool IsInFinalize { get { return (flags & ControlFlags.InFinalize) != 0; } }
        private bool IsInProcessing { get { return (flags & (ControlFlags.InInit | ControlFlags.InFinalize | ControlFlags.InCatch)) == 0; } }
        private bool IsInController { get { return (flags & ControlFlags.InController) != 0; } }
        private bool IsInCatch { get { return (flags & ControlFlags.InCatch) != 0; } }
        private bool IsRethrowingError { get { return (flags & ControlFlags.RethrowsError) != 0; } }

        public Expression ControlVariable { get { return controlVariable; } }

        /// <summary>
        /// Every call returns the same instance: the first call creates it owned by parent, and
        /// later calls only register their parent as another consumer.
        /// </summary>
        public Expression GetTempControlVariable(CodeNode parent)
        {
            if (controlTempVariable == null)
                controlTempVariable = new LocalVariable(LoopControlFlag.Type, LoopControlFlag.stateTempVariableName, parent);
            else
                controlTempVariable.AddConsumer(parent);
            return controlTempVariable;
        }


        /// <summary>
        /// Checks run in a fixed order: a rethrowing catch handler first, then task contexts
        /// (output assignments plus break or return), then step contexts with and without a
        /// controller.
        /// </summary>
        public BlockNode GenerateLoopExit(CodeNode parent)
        {
            BlockNode mainBlock = new BlockNode(parent);
            // A rethrowing handler leaves without assigning any outputs.
            if (IsInCatch && IsRethrowingError)
            {
                mainBlock.AppendNode(new RethrowNode(mainBlock));
                return mainBlock;
            }
            if (IsInTask)
            {
                if (variant == null)
                    throw new CodeGenException("Loop processing error. Generating Task loop exit code outside of variant body.");
                // In the task body, finalize variables are assigned first, then every output not
                // fed from the Finalize section.
                if (IsInProcessing)
                {
                    // jesli korpus taska, to finalizacja wykonywana wielokrotanie
                    // finalizacja odbywae sie tu w kazdym przypadku a nie tylko jesli IsInTaskWithLoop
                    if (finalizeConnections != null)
                        foreach (FinalizeConnectionsGroup g in finalizeConnections)
                            mainBlock.AppendNode(new FinalizeConnectionAssignment(g, mainBlock));

                    foreach (Program.MacrofilterVariantOutput output in variant.Outputs)
                    {
                        // Outputs fed from the Finalize section are skipped here because the
                        // finalize exit assigns them once.
                        if (!output.IsConnected || output.Connection.SourcePort.ParentSectionType != Program.MacrofilterVariantSectionType.Finalize)
                            mainBlock.AppendNode(MacroOutputAssignment.CreateOutputAssignment(output, IsInTaskWithLoop, mainBlock));
                    }
                }
                else if (IsInFinalize)
                {
                    // wychodzace z finalizacji wykonywane jeden raz
                    foreach (Program.MacrofilterVariantOutput output in variant.Outputs)
                    {
                        // Only outputs whose connection source lies in the Finalize section.
                        if (output.IsConnected && output.Connection.SourcePort.ParentSectionType == Program.MacrofilterVariantSectionType.Finalize)
                            mainBlock.AppendNode(MacroOutputAssignment.CreateOutputAssignment(output, IsInTaskWithLoop, mainBlock));
                    }
                }
                else
                {
                    // Init and catch contexts assign every output of the variant.
                    foreach (Program.MacrofilterVariantOutput output in variant.Outputs)
                        mainBlock.AppendNode(MacroOutputAssignment.CreateOutputAssignment(output, IsInTaskWithLoop, mainBlock));
                }
                // The task body leaves through break, so it must be inside the generated loop;
                // init, finalize and catch leave through a return with no value.
                if (IsInProcessing)
                {
                    if (!IsInTaskWithLoop)
                        throw new CodeGenException("Loop processing error. Generating Task loop exit code without loop.");
                    mainBlock.AppendNode(new BreakStatement(mainBlock));
                }
                else
                    mainBlock.AppendNode(new FunctionReturnStatement(returnValue: null, parent: mainBlock));
            }
            else if (IsInController)
                mainBlock.AppendNode(new FunctionReturnStatement(LoopControlFlag.Break, mainBlock));
            else
                mainBlock.AppendNode(new FunctionReturnStatement(LiteralConstData.False, mainBlock));

            return mainBlock;
        }

        /// <summary>
        /// Returns null unless a controller is in use in a task or step body, so callers must
        /// handle null.
        /// </summary>
        public BlockNode GenerateLoopSustain(CodeNode parent)
        {
            if (IsInController && IsInProcessing)
            {
                BlockNode mainBlock = new BlockNode(parent);
                // Writing DoLoop keeps the while condition emitted by FunctionLoopNode true for
                // another pass.
                mainBlock.AppendNode(new VariableAssignmentNode(LoopControlFlag.DoLoop, controlVariable, mainBlock));
                return mainBlock;
            }
            return null;
        }
    }

    /// <summary>
    /// Names of the loop state variables and the literals of the LoopControl enum type.
    /// </summary>
    static class LoopControlFlag
    {
        public const string stateVariableName = "loopState";
        public const string stateTempVariableName = "result";
        public static readonly PinDataType Type;
        public static readonly LiteralConstData DoLoop, Break, EndLoop;


        /// <summary>
        /// Each literal is built from the enum member of that name in the root type of
        /// "LoopControl".
        /// </summary>
        static LoopControlFlag()
        {
            Type = new PinDataType("LoopControl");
            Amr.Type t = Type.ToAmrType();
            Amr.EnumType enumT = t.GetRootType().asEnumType();
            DoLoop = new LiteralConstData(enumT.NewData(t, enumT.IndexOf("DoLoop")));
            Break = new LiteralConstData(enumT.NewData(t, enumT.IndexOf("Break")));
            EndLoop = new LiteralConstData(enumT.NewData(t, enumT.IndexOf("EndLoop")));
        }
    }

    /// <summary>
    /// Emits the macro-level loop header followed by its body.
    /// </summary>
    class FunctionLoopNode : StatementWrappingNode
    {
        private Expression stateVariable;

        public FunctionLoopNode(Expression stateVariable, CodeNode parent) : base(parent)
        {
            this.stateVariable = stateVariable;
            // The state variable is registered as consumed only when one is given.
            if (stateVariable != null)
                stateVariable.AddConsumer(this);
        }

        public override void Emit(CodeBuilder code)
        {
            code.AppendStructuringPause();
            if (Settings.EmitDebugComments)
                code.AppendCommentLines("Macro level main loop");
            // With a state variable the loop runs while it equals DoLoop; without one it is an
            // endless for(;;) that ends only through break or return.
            if (stateVariable != null)
                code.AppendCodeLine(CodeClass.Structuring, "while ({0} == {1})", stateVariable.EmitExpression(), LoopControlFlag.DoLoop.EmitExpression());
            else
                code.AppendCodeLine(CodeClass.Structuring, "for(;;)");
            Body.Emit(code);
        }
    }

    class BreakStatement : CodeNode
    {
        public BreakStatement(CodeNode parent) : base(parent)
        {
        }

        public override void Emit(CodeBuilder code)
        {
            code.AppendCodeLine(CodeClass.Normal, "break;");
        }
    }

    /// <summary>
    /// Copies a register's current value into a new helper variable and redirects every connection
    /// of the register's start port to that helper, so downstream nodes read the copy.
    /// </summary>
    class RegisterPrevVariableAssignmentNode : CodeNode
    {
        private Program.MacrofilterRegister sourceRegister;
        private Expression sourceVariable, destination;


        public RegisterPrevVariableAssignmentNode(Program.MacrofilterRegister source, CodeNode parent) : base(parent)
        {
            if (source == null)
                throw new ArgumentException();
            sourceRegister = source;
            sourceVariable = null;
            destination = null;
        }

        /// <summary>
        /// Has to run before Emit, which throws while sourceVariable is still unset.
        /// </summary>
        public override void ProcessConnections(ConnectionsState state)
        {
            sourceVariable = GetFunctionScope().Registers[sourceRegister];

            destination = state.CreateHelperVariable(sourceRegister.DataType, sourceRegister.StartPort.Name, this);
            if (!TypesConversion.VerifyTypeAssignment(destination.Type, sourceVariable.Type))
                throw new CodeGenException(string.Format("Type error. Unable to assign type \"{0}\" from \"{1}\".",
                    destination.Type.GetTypeName(), sourceVariable.Type.GetTypeName()
                ));

            // Each outgoing connection of the start port now resolves to the helper variable
            // instead of the register.
            foreach (Program.Connection c in sourceRegister.StartPort.Port.Connections)
                state.OverrideConnection(c, destination);
        }

        public override void Emit(CodeBuilder code)
        {
            if (sourceVariable == null)
                throw new InvalidOperationException("Unable to emit register prev variable assignment. Register argument is not generated.");
            code.AppendCodeLine(CodeClass.Normal, "{0} = {1};", destination.EmitExpression(), sourceVariable.EmitExpression());
        }
    }

    /// <summary>
    /// A target variable together with the connections it collects; the constructor copies the
    /// connections into a list and rejects an empty one, so First always exists.
    /// </summary>
    sealed class FinalizeConnectionsGroup
    {
        public readonly VariableBase Variable;
        public readonly List<Program.Connection> Connections;

        public FinalizeConnectionsGroup(VariableBase variable, IEnumerable<Program.Connection> connections)
        {
            if (variable == null)
                throw new ArgumentNullException("variable");
            if (connections == null)
                throw new ArgumentNullException("connections");
            this.Variable = variable;
            this.Connections = connections.ToList();
            if (Connections.Count <= 0)
                throw new ArgumentException("Empty finalize connections group.");
        }

        public Program.Connection First { get { return Connections[0]; } }

    }

    /// <summary>
    /// Assigns the value arriving on a finalize connection group to the group's variable.
    /// </summary>
    class FinalizeConnectionAssignment : CodeNode
    {
        private FinalizeConnectionsGroup connections;
        private Expression source;

        public FinalizeConnectionAssignment(FinalizeConnectionsGroup connection, CodeNode parent) : base(parent)
        {
            if (connection == null)
                throw new ArgumentNullException("connection");
            this.connections = connection;
            this.source = null;
        }

        public override void ProcessConnections(ConnectionsState state)
        {
            // Only the group's first connection is looked up; if it is not yet available, nothing
            // is registered and Emit skips the assignment.
            source = state.TryGetConnection(connections.First);
            if (source != null)
            {
                if (!TypesConversion.VerifyTypeAssignment(connections.Variable.Type, source.Type))
                    throw new CodeGenException(string.Format("Finalize connection type error. Unable to assign type \"{0}\" from \"{1}\".",
                            connections.Variable.Type.GetTypeName(), source.Type.GetTypeName()
                        ));
                // Consumers are registered only when a source was found.
                source.AddConsumer(this);
                connections.Variable.AddConsumer(this);
            }
        }

        public override void Emit(CodeBuilder code)
        {
            if (source != null)
                code.AppendCodeLine(CodeClass.Normal, "{0} = {1};", connections.Variable.EmitExpression(), source.EmitExpression());
            else if (Settings.EmitDebugComments)
                code.AppendCommentLines(string.Format("Assignment of finalize connection \"{0}\" skipped.", connections.First.ShortLocationDescription));
        }
    }
}
