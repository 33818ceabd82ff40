namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Defines argument of function for referencing in other nodes.
    /// </summary>
    internal class FunctionArgument : Expression
    {
        private string name;
        private string baseName;
        private readonly bool isConst;
        private bool isReferenced;


        /// <summary>
        /// Creates new instance of <see cref="FunctionArgument"/>.
        /// </summary>
        public FunctionArgument(string baseName, PinDataType type, bool isConst, FunctionNode parentFunction)
            : base(type, parentFunction)
        {
            // The name stays null until ProcessName runs, so reading Name before then throws.
            this.name = null;
            this.baseName = baseName;
            this.isConst = isConst;
        }


        /// <summary>
        /// Name of the argument in code after processing.
        /// </summary>
        public string Name
        {
            get
            {
                // Throwing here makes out-of-order use, such as emitting before names are
                // processed, fail loudly instead of producing an empty identifier.
                if (string.IsNullOrEmpty(name))
                {
                    throw new CodeGenException(
                                string.Format("Name of function \"{0}\" argument for port \"{1}\" is not generated.",
                                ParentScope.GetFunctionScope().Macro.Name, baseName));
                }
                return name;
            }
        }


        /// <summary>
        /// Definition can be suppressed when argument is a constant and not referenced in generated code.
        /// </summary>
        public bool IsReferenced
        {
            get
            {
                return isReferenced;
            }
        }


        /// <summary>
        /// <see cref="Expression.IsAssignable"/>
        /// </summary>
        public override bool IsAssignable
        {
            get
            {
                return !isConst;
            }
        }


        /// <summary>
        /// <see cref="Expression.AddConsumer"/>
        /// This method is overriden only to be able to store information about argument referencing.
        /// </summary>
        public override void AddConsumer(StructureNode node)
        {
            // Any consumer marks the argument as referenced; this flag is never cleared.
            isReferenced = true;
            base.AddConsumer(node);
        }


        /// <summary>
        /// Generates name of self in resulting code.
        /// </summary>
        public void ProcessName(NameScope scope)
        {
            // Reserving the generated name keeps later names in the same scope from reusing it.
            name = scope.GenerateUniqueName(baseName, false);
            scope.ReserveName(name);
        }


        /// <summary>
        /// <see cref="Expression.EmitExpression"/>
        /// </summary>
        public override string EmitExpression()
        {
            return Name;
        }
    }
}
