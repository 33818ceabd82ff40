/*
 * Emits one statement that calls AssignNonNil on a nillable variable. The constructor rejects a
 * null, non-assignable or non-nillable variable, then registers the node as a consumer of the
 * variable.
 */
using System;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// Assign nobg variables non nil node.
	/// </summary>
	internal class NillableAssignNonNilNode : CodeNode
	{
		public NillableAssignNonNilNode( Expression variable, CodeNode parent )
			: base( parent )
		{
			if( variable == null )
			{
				throw new ArgumentNullException( "variable" );
			}

			this.variable = variable;
			if( !variable.IsAssignable )
			{
				throw new CodeGenException( "Assignment error. Destination variable is not an assignable l-value." );
			}

			if( !variable.Type.IsNillable )
			{
				throw new CodeGenException( "Assignment error. Destination variable required to be nillable but is not." );
			}

			// Reached only after all three checks pass, so a rejected variable never records this
			// node as a consumer.
			variable.AddConsumer( this );
		}

		/// <inheritdoc />
		public override void Emit( CodeBuilder code )
		{
			// The statement is the variable's expression text followed by ".AssignNonNil();", on
			// its own line.
			code.AppendCodeLine( CodeClass.Normal, "{0}.AssignNonNil();", variable.EmitExpression() );
		}

		protected Expression variable;
	}
}
