/*
 * Emits C++ assignments of one expression to another. Construction checks that the source type can
 * be assigned to the destination type and that the destination is an l-value before registering as
 * a consumer of either. The derived class turns the assignment into an inline declaration when the
 * destination is a local variable. It names that variable in the current scope first, then lets
 * the base handle the rest.
 */
using System;
using System.Linq;

namespace WelreVio.CodeGeneration
{
	class VariableAssignmentNode : CodeNode
	{
		public VariableAssignmentNode( Expression source, Expression destination, CodeNode parent )
			: base( parent )
		{
			if( null == source || null == destination ) {
				throw new ArgumentNullException();
			}
			this.source = source;
			this.destination = destination;
			// Both checks throw before AddConsumer, so a rejected assignment leaves the
			// expressions unregistered.
			if( !TypesConversion.VerifyTypeAssignment( destination.Type, source.Type ) ) {
				throw new CodeGenException( string.Format( "Type error. Unable to assign type \"{0}\" from \"{1}\".",
					destination.Type.GetTypeName(), source.Type.GetTypeName() ) );
			}
			if( !destination.IsAssignable ) {
				throw new CodeGenException( "Assignment error. Destination variable is not an assignable l-value." );
			}
			// register in expressions
			source.AddConsumer( this );
			destination.AddConsumer( this );
		}

		public override void Emit( CodeBuilder code )
		{
			code.AppendCodeLine( CodeClass.Normal, "{0} = {1};", destination.EmitExpression(), source.EmitExpression() );
		}

		protected Expression source;
		protected Expression destination;
	}

	class VariableDeclarationAssignmentNode : VariableAssignmentNode
	{
		public VariableDeclarationAssignmentNode( Expression source, Expression destination, CodeNode parent )
			: base( source, destination, parent )
		{
			// The local is marked as declared in the parent node, so ProcessNames and Emit below
			// take the declaration path for it.
			LocalVariable localVar = destination as LocalVariable;
			if( null != localVar ) {
				localVar.SetDeclaredInLine( parent );
			}
		}

		public override void ProcessNames( NameScope scope )
		{
			LocalVariable localVar = destination as LocalVariable;
			if( null != localVar && localVar.IsDeclaredInLine ) {
				// The local is named in the current scope before the base class processes the
				// rest.
				localVar.ProcessName( scope );
			}
			base.ProcessNames( scope );
		}

		public override void Emit( CodeBuilder code )
		{
			LocalVariable localVar = destination as LocalVariable;
			if( null != localVar && localVar.IsDeclaredInLine ) {
				// Writes "Type name = value;" using the C++ type name of the local, replacing a
				// separate declaration and assignment.
				code.AppendCodeLine( CodeClass.Normal, "{0} {1} = {2};",
					TypesTranslator.GetCppTypeName( localVar.Type ), localVar.Name, source.EmitExpression() );
			} else {
				base.Emit( code );
			}
		}
	}
}
