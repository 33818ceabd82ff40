/*
 * Builds a bool expression that compares a source against atl::NIL: by default it emits "==", and
 * with negate set it emits "!=". AddConsumer and EmitExpression both go through the wrapped
 * source.
 */
using System;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Represents an expression requiring a value to be different or equal than atl::NIL.
    /// </summary>
    internal class IsNilPropertyExpression : Expression
    {
        Expression source;
        bool negate;

        public IsNilPropertyExpression(Expression source, StructureNode parentScope, bool negate = false) :
            base(PinDataType.BoolType, parentScope)
        {
            // Only nillable sources are accepted; any other type throws CodeGenException, because
            // a NIL comparison has no meaning for them.
            if (!source.Type.IsNillable) throw new CodeGenException("Invalid argument type for nil check property expression.");
            this.source = source;
            this.negate = negate;
        }

        public static IsNilPropertyExpression Negate(IsNilPropertyExpression expr)
        {
            // Builds a new expression with the flag flipped and leaves the argument unchanged;
            // negating twice gives back the "==" form.
            return new IsNilPropertyExpression(expr.source, expr.ParentScope, !expr.negate);
        }
        
        public override void AddConsumer(StructureNode node)
        {
            source.AddConsumer(node);
        }

        public override string EmitExpression()
        {
            // For example, a source emitting "x" with negate true yields "(x != atl::NIL)".
            return string.Format("({0} {1} atl::NIL)", source.EmitExpression(), negate ? "!=" : "==");
        }
    }
}
