/*
 * Emits a call to a named getter with no arguments on a source expression, typed as the given
 * property type. For example, source "img" with accessor "Width" emits "img.Width()".
 */
namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Expression representing an invocation of a getter method.
    /// </summary>
    internal class PropertyGetExpression : Expression
    {
        private Expression source;
        private string accessorName;

        public PropertyGetExpression(
           Expression source, string accessorName, PinDataType propertyType,
           StructureNode parentScope) :
            base(propertyType, parentScope)
        {
            
            // Neither argument is checked here, so a null source fails only later, in AddConsumer
            // or EmitExpression.
            this.source = source;
            this.accessorName = accessorName;
        }

        public override void AddConsumer(StructureNode node)
        {
            // Consumers are forwarded to the source expression.
            source.AddConsumer(node);
        }

        public override string EmitExpression()
        {
            return string.Format("{0}.{1}()", source.EmitExpression(), accessorName);
        }
    }
}
