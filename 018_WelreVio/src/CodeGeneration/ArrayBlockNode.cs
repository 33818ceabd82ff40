using System;
using WelreVio.Program;

using System.Collections.Generic;
using System.Linq;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Code node used to wrap logic in array block.
    /// </summary>
    internal class ArrayBlockNode : BlockNode, IFunctionalBlockNode
    {
        private class VariableInterception
        {
            public Expression Source;
            public Expression Wrapper;
        }

        // loop indexer variable used across the logic of this block
        private LoopIndexerVariable indexer;

        // list of received connections
        private readonly List<Connection> inputConnections = new List<Connection>();
        // list of returned connections
        private readonly List<Connection> outputConnections = new List<Connection>();

        // map of output source type data (for restoring empty array values when all array blocks outputs are gone)
        private readonly Dictionary<OutputPort, PinDataType> outputTypes = new Dictionary<OutputPort, PinDataType>();

        // variables intercepted from the outside of the processed logic
        private readonly List<VariableInterception> inputVariables = new List<VariableInterception>();
        // new conversion variables created inside the processed logic
        private readonly List<Expression> outputVariables = new List<Expression>();

        public ArrayBlockNode(CodeNode parent)
            : base(parent)
        {
            indexer = new LoopIndexerVariable(this);
        }

        public void ProcessNextAddedInstance(InstanceAnalyser instance)
        {
            // Only unconditional array-mode instances may be merged into an array loop.
            if (!instance.IsArrayMode || instance.IsConditionalMode)
                throw new CodeGenException("Attempt to add non-array instance to array function block.");

            foreach (var array in instance.ArrayInputs)
            {
                // An array input fed by an output already inside this block is internal, so it is
                // not counted as an outside source.
                if (!outputConnections.Contains(array)) // skip connections already counted
                    inputConnections.Add(array);
                instance.ResetInputArrayMode(array); // remove array mode from the input port
            }
            // Connections that now end inside this block are no longer block outputs.
            outputConnections.RemoveAll(connection => // remove outputs connected witin current branch
            {
                var port = connection.DestinationPort as FilterInstanceInput;
                return port != null && port.ParentFilter == instance.Instance;
            });
            foreach (var output in instance.Instance.Outputs)
            {
                if (output.IsConnected)
                {
                    foreach (var connection in output.Connections) // save outgoing connections types as known array connections
                        outputConnections.Add(connection);
                }
            }
            foreach (var output in instance.Instance.Outputs)
            {
                if (output.IsConnected)
                    outputTypes.Add(output, instance.GetCurrentOutputType(output));
            }
            instance.ResetOutputsArrayMode();
        }

        public override void ProcessConnections(ConnectionsState state)
        {
            var newState = new ConnectionsState(state);

            // intercept input connections to the source instances (process exsternal processing chains)
            var inputs = new Dictionary<InputPort, VariableInterception>();
            var outputs = new Dictionary<OutputPort, VariableInterception>();
            foreach (var connection in inputConnections)
            {
                // create shared variable for each source array connection
                var source = state.FinishConnection(connection);
                if (!source.Type.IsArray)
                    throw new CodeGenException(String.Format("Data type error for array block functional variable. Variable type of connection \"{0} -> {1}\" is not an array.", connection.SourcePort.FullLocationDescription, connection.DestinationPort.FullLocationDescription));

                // avoid creation of the same value multiple times for multiple connections
                var interception = inputVariables.Find(item => item.Source == source);
                if (interception == null)
                {
                    interception = new VariableInterception { Source = source, Wrapper = new ArraySubscriptExpression(source, indexer, this) };
                    inputVariables.Add(interception);

                    source.AddConsumer(this);
                }
                inputs.Add(connection.DestinationPort, interception);

                // intercept outer connection with loop indexed variable
                newState.AddConnection(connection, interception.Wrapper);
            }

            // intercept the output ports (service outer chains) and setup variables
            foreach (var connection in outputConnections)
            {
                // skip multiple connections of a single output port (share variables)
                var output = connection.SourcePort;
                if (outputs.ContainsKey(output))
                    continue;

                VariableInterception interception = null;

                // try to find sibling inplace connection - use its internal variable
                var sibling = state.InplaceMap.FindInplaceSibling(output);
                // Walks the in-place chain upstream. If an in-place sibling is an input of this
                // block, the output reuses that input's array instead of a new one.
                while (sibling != null)
                {
                    // try to reuse existing variable
                    if (inputs.TryGetValue(sibling, out interception))
                        break;
                    sibling = sibling.IsConnected ? state.InplaceMap.FindInplaceSibling(sibling.Connection.SourcePort) : null;
                }

                if (interception == null)
                {
                    // test for assigned variable first (override node context)
                    Expression variable = state.TryGetOutputAssignment(output);
                    if (variable == null)
                        variable = state.CreateHelperVariable(outputTypes[output], this);

                    if (!variable.Type.IsArray)
                        throw new CodeGenException(String.Format("Variable type error. Array execution variable type is not an array for data source output \"{0}\".", output.FullLocationDescription));

                    interception = new VariableInterception { Source = variable, Wrapper = new ArraySubscriptExpression(variable, indexer, this) };
                    // An output variable is resized in Emit, but an input-reused one is not,
                    // because it already has the loop length.
                    outputVariables.Add(variable); // don't add output variables to input ones - they will be intercepted by future instances
                }

                // verify data type of the variable - it may have been assigned already
                if (!TypesConversion.AreTypesSameTypedefs(interception.Source.Type, outputTypes[output]))
                    throw new CodeGenException(String.Format("Variable type error. Invalid type of predefined variable for data source output \"{0}\".", output.FullLocationDescription));
                if (!interception.Source.Type.IsArray)
                    throw new CodeGenException(String.Format("Variable type error. Array block output variable is not an array (for output \"{0}\").", output.FullLocationDescription));

                outputs.Add(output, interception);

                newState.SetOutputAssignment(output, interception.Wrapper);
            }

            // --- process internal code ---

            base.ProcessConnections(newState);

            // Internal connections are removed before outputs are copied, so only output
            // connections remain in the inner state.
            foreach (var connection in inputConnections)
                newState.RemoveConnection(connection);

            // copy output values to created local variables
            foreach (var connection in outputConnections)
            {
                var output = connection.SourcePort;
                var inner = newState.GetConnection(connection);

                // create assignment expression for intercepted execution variable
                var interception = outputs[output];

                // assign output type, only if there is a different type generated inside
                if (inner != interception.Wrapper && interception.Wrapper != null)
                {
                    // A separating whitespace node goes in only before the first assignment in a
                    // run of assignments.
                    if (!(Children.LastOrDefault() is VariableAssignmentNode))
                        AppendNode(new StructuringWhitespaceNode(this));

                    AppendNode(new VariableAssignmentNode(inner, interception.Wrapper, this));
                    interception.Wrapper = null;
                }

                newState.RemoveConnection(connection);
                // Outside the block, consumers see the whole array variable, not the per-element
                // wrapper.
                state.AddConnection(connection, interception.Source); // promote variable to outer context
            }
        }

        public override void ProcessNames(NameScope scope)
        {
            // A fresh scope keeps the loop indexer and inner names from being taken by outer code.
            NameScope newScope = new NameScope(scope); // we don't allow external access, create fresh naming context
            indexer.ProcessName(newScope);

            base.ProcessNames(newScope);
        }

        public override void Emit(CodeBuilder code)
        {
            if(inputVariables.Count == 0)
            {
                throw new CodeGenException("Unable to emit array loop statement, array data sources not generated.");
            }

            code.AppendStructuringPause();

            if (Settings.EmitDebugComments)
            {
                code.AppendCommentLines("Array for block");
                foreach (Connection connection in inputConnections)
                    code.AppendCommentLines("  # " + connection.SourcePort.ShortLocationDescription + " -> " + connection.DestinationPort.ShortLocationDescription);
            }
            
            // The first input array sets the loop bound; other inputs must have the same size or
            // the emitted check throws at run time.
            var indexerBound = inputVariables[0].Source.EmitExpression();

            if (inputVariables.Count > 1) // emit resize on multiple inputs, because they may have disagreeing length
            {
                // verify array lengths
                code.AppendIndent(CodeClass.Structuring).Append("if (");
                for (int i = 1; i < inputVariables.Count; ++i)
                {
                    if (i > 1) code.Append(" || ");
                    code.Append("{0}.Size() != {1}.Size()", indexerBound, inputVariables[i].Source.EmitExpression());
                }
                code.AppendLine(")");
                code.AppendCodeLine(CodeClass.Structuring, "{");
                code.AddIndent();
                code.AppendCodeLine(CodeClass.Normal, "throw atl::DomainError(u\"Inconsistent array lengths in an array execution.\");");
                code.RemoveIndent();
                code.AppendCodeLine(CodeClass.Structuring, "}");
            }
            foreach (Expression variable in outputVariables)
            {
                // setup output lengths
                code.AppendCodeLine(CodeClass.Normal, "{0}.Resize({1}.Size());",
                    variable.EmitExpression(), indexerBound);
            }

            // The indexer is declared in the for statement, and its name comes from ProcessNames,
            // so ProcessNames must run before Emit.
            code.AppendCodeLine(CodeClass.Structuring, "for( {0} {1} = 0; {1} < {2}.Size(); ++{1} )",
                TypesTranslator.GetCppTypeName(indexer.Type), indexer.Name, indexerBound);

            base.Emit(code);
        }
    }
}
