namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Node for function return statement. (Return from macrofilter.)
    /// </summary>
    internal class FunctionReturnStatement : CodeNode
    {
        /// <summary>
        /// Null means a function with no return value, which emits a plain "return;".
        /// </summary>
        private Expression returnValue;


        /// <summary>
        /// Create node for function return statement.
        /// </summary>
        public FunctionReturnStatement(Expression returnValue, CodeNode parent)
            : base(parent)
        {
            this.returnValue = returnValue;
            if (returnValue != null)
            {
                // A void return has nothing to consume, so no consumer is registered.
                returnValue.AddConsumer(this);
            }
        }


        /// <summary>
        /// <see cref="Node.Emit"/>
        /// </summary>
        public override void Emit(CodeBuilder code)
        {
            if (returnValue != null)
            {
                code.AppendCodeLine(CodeClass.Normal, "return {0};", returnValue.EmitExpression());
            }
            else
            {
                code.AppendCodeLine(CodeClass.Normal, "return;");
            }
        }
    }
}
