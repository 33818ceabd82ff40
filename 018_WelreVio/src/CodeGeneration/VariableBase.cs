using System;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Base class for all variable references.
    /// </summary>
    internal abstract class VariableBase : Expression
    {
        /// <summary>
        /// Gets the name of the variable.
        /// </summary>
        public abstract string Name
        {
            get;
        }

        /// <summary>
        /// Ensures that variable has a name within the specified name scope.
        /// </summary>
        public abstract void ProcessName(NameScope scope);

        /// <summary>
        /// Emits a declaration of the variable.
        /// </summary>
        public abstract void EmitDeclaration(CodeBuilder code);

        /// <summary>
        /// Creates a base variable reference.
        /// </summary>
        public VariableBase(PinDataType type, StructureNode parentScope)
            : base(type, parentScope)
        {
        }

        /// <summary>
        /// Transforms type name to a variable name.
        /// </summary>
        protected static string TypeNameToVariableName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                throw new ArgumentException("Empty name of function state variable.");
            }

            // Example: AmrImage -> amrImage; real -> _real.
            if (Char.IsUpper(typeName[0]))
            {
                return Char.ToLower(typeName[0]) + typeName.Substring(1);
            }
            else
            {
                return "_" + typeName;
            }
        }

        /// <summary>
        /// Transforms PinDataType type object to a variable name.
        /// </summary>
        protected static string TypeNameToVariableName(PinDataType type)
        {
            // Example: array of bool -> _boolArray.

            string coreType = type.GetCoreTypeName();
            // Assumes GetCoreTypeName returns a non-null string, since only an empty result is
            // checked here.
            if (coreType.Length < 1)
            {
                throw new CodeGenException("Unable to generate variable name. Type name is not available.");
            }

            if (type.IsArray)
            {
                coreType += "Array";
            }

            return TypeNameToVariableName(coreType);
        }
    }

    /// <summary>
    /// Represents a variable expression (local or global).
    /// </summary>
    internal class LocalVariable : VariableBase
    {
        private BlockNode declaringBlock;
        private string name;
        private bool declaredInline;

        /// <summary>
        /// The base constructor first records the given node as the parent scope. It is then
        /// replaced with the enclosing block, because declarations can only be emitted inside a
        /// block.
        /// </summary>
        public LocalVariable(PinDataType type, string name, CodeNode parent)
            : base(type, parent)
        {
            declaringBlock = parent.GetBlockScope();
            this.name = name;
            declaredInline = false;
            // Retrieve actual parent scope.
            SetParentScope(declaringBlock);
            declaringBlock.AddDeclaration(this);
        }

        public override bool IsAssignable => true;

        public bool IsDeclaredInLine => declaredInline;

        public override string Name
        {
            get
            {
                if (string.IsNullOrEmpty(name))
                {
                    throw new CodeGenException("Variable name is not generated.");
                }

                return name;
            }
        }

        public override void AddConsumer(StructureNode node)
        {
            // Moves the declaration up to the nearest block that encloses both the current block
            // and the new consumer, so every user stays in scope. An inline declaration reverts to
            // a separate declaration when this happens.
            BlockNode newDeclaringBlock = StructureNode.GetCommonParent(declaringBlock, node).GetBlockScope();
            if (!ReferenceEquals(newDeclaringBlock, declaringBlock))
            {
                declaringBlock.RemoveDeclaration(this);
                newDeclaringBlock.AddDeclaration(this);
                declaredInline = false;
                declaringBlock = newDeclaringBlock;
                // Retrieve actual parent scope.
                SetParentScope(declaringBlock);
            }

            // Runs after the possible move, so the scope check is made against the updated parent
            // scope.
            base.AddConsumer(node);
        }

        public void SetDeclaredInLine(StructureNode declaringScope)
        {
            // Does nothing if the given scope belongs to another block. It throws if the
            // declaration has already been removed from the current block.
            if (ReferenceEquals(declaringScope.GetBlockScope(), declaringBlock))
            {
                if (!declaringBlock.RemoveDeclaration(this))
                {
                    throw new CodeGenException("Variable declaring scope mismatch.");
                }

                declaredInline = true;
            }
        }

        public override void ProcessName(NameScope scope)
        {
            // A generated name derived from the type is adjusted freely. A user-given name is
            // passed to the name scope with false, so it is handled differently when it clashes.
            if (string.IsNullOrEmpty(name))
            {
                // Create a new name.
                name = scope.GenerateUniqueName(TypeNameToVariableName(Type), true);
            }
            else
            {
                // Process user-specified name.
                name = scope.GenerateUniqueName(name, false);
            }

            // The name is reserved so later variables in the same name scope cannot take it.
            scope.ReserveName(name);
        }

        public override void EmitDeclaration(CodeBuilder code)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new CodeGenException("Unable to emit variable declaration. Variable name is not defined.");
            }

            code.AppendCodeLine(
                CodeClass.Normal,
                "{0} {1};",
                TypesTranslator.GetCppTypeName(Type),
                name);
        }

        public override string EmitExpression()
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new CodeGenException("Unable to emit variable expression. Variable name is not defined.");
            }

            return name;
        }
    }

    /// <summary>
    /// Represents a local variable expression node with an initial value.
    /// </summary>
    internal class InitializedLocalVariable : LocalVariable
    {
        private Expression initialValue;

        public InitializedLocalVariable(PinDataType type, string name, Expression initialValue, CodeNode parent)
            : base(type, name, parent)
        {
            this.initialValue = initialValue;
        }

        /// <summary>
        /// The initial value is emitted inline at the point of declaration, so it must be valid in
        /// that scope. Its consumer is not registered here.
        /// </summary>
        public override void EmitDeclaration(CodeBuilder code)
        {
            code.AppendCodeLine(
                CodeClass.Normal,
                "{0} {1} = {2};",
                TypesTranslator.GetCppTypeName(Type),
                Name,
                initialValue.EmitExpression());
        }
    }

    /// <summary>
    /// Represents a read-only variable expression (i.e. that is not assignable).
    /// </summary>
    internal class ReadOnlyExpression : Expression
    {
        private Expression variable;

        /// <summary>
        /// Creates a new variable expression.
        /// </summary>
        public ReadOnlyExpression(Expression variable)
            : base(variable.Type, variable.ParentScope)
        {
            this.variable = variable;
        }

        /// <summary>
        /// Creates a new variable expression.
        /// </summary>
        public ReadOnlyExpression(Expression variable, StructureNode parentScope)
            : base(variable.Type, parentScope)
        {
            this.variable = variable;
        }

        /// <summary>
        /// Forwards consumer tracking to the wrapped expression, so a moved declaration of the
        /// underlying variable still follows its uses.
        /// </summary>
        public override void AddConsumer(StructureNode node)
        {
            variable.AddConsumer(node);
        }

        public override bool IsAssignable => false;

        public override string EmitExpression()
        {
            return variable.EmitExpression();
        }
    }
}
