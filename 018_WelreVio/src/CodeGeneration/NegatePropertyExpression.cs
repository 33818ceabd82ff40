/*
 * Wraps a bool-typed expression and emits its logical negation: a source emitting "f" produces
 * "(!f)".
 */
using System;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Represents an expression negating the value of a boolean property.
    /// </summary>
    internal class NegatePropertyExpression : Expression
    {
        Expression source;

        public NegatePropertyExpression(Expression source, StructureNode parentScope) :
            base(PinDataType.BoolType, parentScope)
        {
            // The source must compare equal to PinDataType.BoolType under !=; any other type
            // throws CodeGenException.
            if (source.Type != PinDataType.BoolType) throw new CodeGenException("Invalid argument type for negating property expression.");
            this.source = source;
        }

        public override void AddConsumer(StructureNode node)
        {
            // Consumers are registered on the source, since this wrapper adds only the "!" around
            // its text.
            source.AddConsumer(node);
        }

        public override string EmitExpression()
        {
            return string.Format("(!{0})", source.EmitExpression());
        }
    }
}
