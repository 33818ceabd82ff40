using System;
using WelreVio.Program;


namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Loop indexer variable that belongs to the first enclosing array function block.
    /// </summary>
    internal class LoopIndexerVariable : Expression
    {
        private static readonly PinDataType loopIndexerType = PinDataType.IntegerType;

        /// <summary>
        /// Nested loops take i, then j, then k; past three levels a generated "indexer" name is
        /// used.
        /// </summary>
        private static readonly string[] indexerNames = { "i", "j", "k" };

        public LoopIndexerVariable(CodeNode parentScope)
            : base(loopIndexerType, parentScope)
        {
        }

        private string name = null; // name of the variable

        /// <summary>
        /// Gets variable name. May throw <see cref="CodeGenException"/>.
        /// </summary>
        public string Name
        {
            get
            {
                // Reading Name before ProcessName has run throws.
                if (String.IsNullOrEmpty(name))
                    throw new CodeGenException("Variable name is not generated.");

                return name;
            }
        }

        /// <summary>
        /// Processes variable name. Takes the first short indexer name not used in the scope,
        /// otherwise generates a unique one.
        /// </summary>
        /// <param name="scope"></param>
        public void ProcessName(NameScope scope)
        {
            for(int i = 0; i < indexerNames.Length; ++i) // take the first short name that is not yet used in this scope
            {
                if (!scope.ContainsName(indexerNames[i]))
                {
                    name = indexerNames[i];
                    scope.ReserveName(name);

                    return;
                }
            }
            name = scope.GenerateUniqueName("indexer", true);
            scope.ReserveName(name);
        }

        public override string EmitExpression()
        {
            if (String.IsNullOrEmpty(name))
                throw new CodeGenException("Unable to emit loop indexer variable expression. Variable name is not generated.");

            return name;
        }
    }

    /// <summary>
    /// Represents array element access expression. 
    /// </summary>
    internal class ArraySubscriptExpression : Expression
    {
        private Expression source;
        private Expression indexer;

        public ArraySubscriptExpression(Expression source, Expression indexer, CodeNode parentScope)
            : base(source.Type.GetArrayItemType(), parentScope)
        {
            this.source = source;
            this.indexer = indexer;
        }

        public override bool IsAssignable
        {
            // An element can be assigned only if its array can.
            get { return source.IsAssignable; }
        }

        /// <summary>
        /// A consumer depends on both the array and the indexer, so both register it.
        /// </summary>
        public override void AddConsumer(StructureNode node)
        {
            source.AddConsumer(node);
            indexer.AddConsumer(node);
        }

        public override string EmitExpression()
        {
            return string.Format("{0}[{1}]",
                source.EmitExpression(),
                indexer.EmitExpression());
        }
    }
}
