using System;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// A pseudo expression that represents nillable data type value getter from a nillable expression.
	/// </summary>
	internal class NillableVariableGet : Expression
	{
		/// <param name="source">A source expression for the variable get.</param>
		/// <param name="parentScope">A parent scope structural node of this expression.</param>
		/// <exception cref="System.ArgumentNullException">Thrown when one of arguments is a null object.</exception>
		/// <exception cref="CodeGenException">Thrown in case of compiler error.</exception>
		public NillableVariableGet( Expression source, StructureNode parentScope )
			: base( source.Type.GetBasicType(), parentScope )
		{
			if( source == null )
			{
				throw new ArgumentNullException( "source" );
			}

			if( !source.Type.IsNillable )
			{
				throw new CodeGenException( "Type error in nillable get expression. Source variable required to be nillable but is not." );
			}

			this.source = source;
		}

		/// <value>Returns <c>true</c> if this expression is assignable, <c>false</c> otherwise.</value>
		public override bool IsAssignable
		{
			// Get() gives access to the stored value, so assignability follows the source.
			get { return source.IsAssignable; }
		}

		/// <inheritdoc />
		public override void AddConsumer( StructureNode node )
		{
			// Consumers go to the underlying variable; the wrapper itself is not what gets
			// declared.
			source.AddConsumer( node );
		}

		/// <inheritdoc />
		public override string EmitExpression()
		{
			// For a source `x` this emits `x.Get()`, typed as the basic non-nillable type.
			return string.Format( "{0}.Get()", source.EmitExpression() );
		}

		private Expression source;
	}
}
