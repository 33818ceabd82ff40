/*
 * Copies the value that reaches an initialize section output into its destination variable. The
 * destination is registered as consumed at construction. The source expression is looked up from
 * the connections state during ProcessConnections and type-checked there. Emit then writes the
 * assignment, so Emit must come after ProcessConnections.
 */
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Processing of macrofilter initialize section output.
    /// </summary>
    internal class InitOutputAssignment : CodeNode
    {
        private Connection sourceConnection;
        private VariableBase destination;
        private Expression source;


        /// <summary>
        /// Creates node for macrofilter initialize section output.
        /// </summary>
        public InitOutputAssignment(Connection sourceConnection, VariableBase destination, CodeNode parent)
            : base(parent)
        {
            this.sourceConnection = sourceConnection;
            this.destination = destination;
            destination.AddConsumer(this);
        }


        /// <summary>
        /// <see cref="CodeNode.ProcessConnections"/>
        /// </summary>
        public override void ProcessConnections(ConnectionsState state)
        {
            // The source stays null until this runs, which is what the check in Emit detects.
            source = state.GetConnection(sourceConnection);
            // A destination type that cannot be assigned from the source type stops generation,
            // with both type names in the message.
            if (!TypesConversion.VerifyTypeAssignment(destination.Type, source.Type))
            {
                throw new CodeGenException(
                    string.Format("Initialize section output processing error. " +
                    "Unable to assign type \"{0}\" from \"{1}\".", destination.Type.GetTypeName(), source.Type.GetTypeName()));
            }
            source.AddConsumer(this);
        }


        /// <summary>
        /// <see cref="CodeNode.Emit"/>
        /// </summary>
        public override void Emit(CodeBuilder code)
        {
            if (source == null)
            {
                throw new CodeGenException("Unable to emit initialize section output. Output source not generated.");
            }

            // This is a reference comparison. When the connection already resolves to the
            // destination variable itself, no statement is written.
            if (source != destination)
            {
                code.AppendCodeLine(CodeClass.Normal, "{0} = {1};", destination.EmitExpression(), source.EmitExpression());
            }
            else if (Settings.EmitDebugComments)
            {
                code.AppendCommentLines(string.Format("Assignment of expression \"{0}\" to itself skipped.", source.EmitExpression()));
            }
        }
    }
}
