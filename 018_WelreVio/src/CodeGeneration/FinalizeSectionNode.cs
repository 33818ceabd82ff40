using System.Collections.Generic;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Node for a generated finalize section of regular macrofilter.
    /// </summary>
    internal class FinalizeSectionNode : NodesCollection
    {
        /// <summary>
        /// May be null, in which case no connection is overridden and only the child nodes are
        /// processed.
        /// </summary>
        private readonly IList<FinalizeConnectionsGroup> processingConnections;


        /// <summary>
        /// Creates node for a finalize section of regular macrofilter.
        /// </summary>
        public FinalizeSectionNode(CodeNode parent, IList<FinalizeConnectionsGroup> processingConnections)
            : base(parent)
        {
            this.processingConnections = processingConnections;
        }


        /// <summary>
        /// <see cref="CodeNode.ProcessConnections"/>
        /// </summary>
        public override void ProcessConnections(ConnectionsState state)
        {
            if (processingConnections != null)
            {
                foreach (FinalizeConnectionsGroup connectionsGroup in processingConnections)
                {
                    foreach (Connection conn in connectionsGroup.Connections)
                    {
                        // Overrides run before the children are processed, so every child in this
                        // section sees each group's variable in place of the original connection
                        // source.
                        state.OverrideConnection(conn, connectionsGroup.Variable);
                    }
                }
            }

            base.ProcessConnections(state);
        }
    }
}
