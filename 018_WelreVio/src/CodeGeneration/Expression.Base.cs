using System;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Interface of a code tree node generating expression code.
    /// </summary>
    internal abstract class Expression
    {
        private PinDataType type;
        private StructureNode parentScope;

        public Expression(PinDataType type, StructureNode parentScope)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            if (type.IsGeneric)
            {
                throw new ArgumentException("Invalid type of expression specified.");
            }

            // Range information is stripped, so expressions are always typed with the non-ranged
            // form of their type.
            this.type = type.GetNonRangedType();
            this.parentScope = parentScope;
        }

        public abstract string EmitExpression();

        public PinDataType Type => type;

        /// <summary>
        /// Gets the parent scope of this variable.
        /// </summary>
        public StructureNode ParentScope => parentScope;

        protected void SetParentScope(StructureNode parent) => parentScope = parent;

        /// <summary>
        /// A null parent scope means the expression is global and may be used anywhere. Otherwise
        /// the consumer must lie in that scope or below it.
        /// </summary>
        public virtual void AddConsumer(StructureNode node)
        {
            if (parentScope != null && !node.IsChildOrEqual(parentScope))
            {
                throw new CodeGenException("Scope error. Variable used outside of its parent scope.");
            }
        }

        /// <summary>
        /// Checks if the variable is a global one (i.e. is not declared in any scope).
        /// </summary>
        public bool IsGlobal => parentScope == null;

        /// <summary>
        /// If the expression is assignable.
        /// </summary>
        public virtual bool IsAssignable => false;
    }
}
