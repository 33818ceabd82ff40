/*
 * Wraps a body of statements in a generated "if" on a condition expression, and maps output ports
 * to source expressions around the processing of that body. During connection processing the
 * mappings are first registered as output assignments, then the body is processed. Afterwards
 * every connection leaving a mapped port is bound to the mapped source, except connections into
 * the Initialize section.
 */
using System.Collections.Generic;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Represents a conditionally executed block that is used for implementation of functionality missing in ATL.
    /// </summary>
    internal class FirstUseCondition : StatementWrappingNode
    {
        private Expression conditionVariable;
        /// <summary>
        /// Pairs of output port and the expression that supplies it. The list stays null until
        /// AddOutputMapping is first called, and both loops below skip it while it is null.
        /// </summary>
        private List<System.Tuple<OutputPort, Expression>> outputMapping;


        public FirstUseCondition(Expression variable, CodeNode parent)
            : base(parent)
        {
            this.conditionVariable = variable;
        }


        /// <summary>
        /// Adds output mapping.
        /// </summary>
        public void AddOutputMapping(OutputPort port, Expression source)
        {
            if (outputMapping == null)
            {
                outputMapping = new List<System.Tuple<OutputPort, Expression>>();
            }
            outputMapping.Add(System.Tuple.Create<OutputPort, Expression>(port, source));
        }


        /// <summary>
        /// <see cref="CodeNode.ProcessConnections"/>
        /// </summary>
        public override void ProcessConnections(ConnectionsState state)
        {
            if (outputMapping != null)
            {
                foreach (System.Tuple<OutputPort, Expression> outputMap in outputMapping)
                {
                    state.SetOutputAssignment(outputMap.Item1, outputMap.Item2);
                }
            }
            // The body is processed between the two passes, so the assignments are in place before
            // it and the connections are added only after it.
            base.ProcessConnections(state);
            if (outputMapping != null)
            {
                foreach (System.Tuple<OutputPort, Expression> outputMap in outputMapping)
                {
                    foreach (Connection conn in outputMap.Item1.Connections)
                    {
                        if (conn.DestinationPort.ParentSectionType != MacrofilterVariantSectionType.Initialize)
                        {
                            state.AddConnection(conn, outputMap.Item2);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// <see cref="StructureNode.Emit"/>
        /// </summary>
        public override void Emit(CodeBuilder code)
        {
            // Only the condition line is written here, and the body follows it directly.
            code.AppendCodeLine(CodeClass.Structuring, "if ({0})", conditionVariable.EmitExpression());
            Body.Emit(code);
        }
    }
}
