/*
 * Emits a C++ if statement that runs a main block only when each of one or more expressions
 * differs from atl::NIL. An optional else block runs otherwise. Both blocks are created with the
 * node and exposed as its two children in main-then-nil order. The node registers itself as a
 * consumer of every expression it tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreVio.CodeGeneration
{
	class NillableProcessingNode : CodeNode
	{
		/// <summary>
		/// Both constructors chain here, so the two blocks exist before the variables are stored.
		/// </summary>
		private NillableProcessingNode( CodeNode parent )
			: base( parent )
		{
			mainBlock = new BlockNode(this);
			nilBlock = new BlockNode(this);
		}

		public NillableProcessingNode( Expression variable, CodeNode parent )
			: this( parent )
		{
			if( null == variable ) {
				throw new ArgumentNullException( "variable" );
			}
			variables = new List<Expression>( 1 );
			variables.Add( variable );
			variable.AddConsumer( this );
		}

		public NillableProcessingNode( IEnumerable<Expression> variables, CodeNode parent )
			: this( parent )
		{
			if( null == variables ) {
				throw new ArgumentNullException( "variable" );
			}
			this.variables = new List<Expression>( variables );
			if( this.variables.Count == 0 ) {
				// An empty list is rejected because Emit always reads variables[0].
				throw new ArgumentException( "Empty functional variables list for nillable processing node." );
			}
			foreach( Expression variable in this.variables ) {
				variable.AddConsumer( this );
			}
		}

		public override IEnumerable<CodeNode> Children {
			get {
				yield return mainBlock;
				yield return nilBlock;
			}
		}

		public BlockNode MainBlock {
			get {
				return mainBlock;
			}
		}

		public BlockNode NilBlock {
			get {
				return nilBlock;
			}
		}

		public override void Emit( CodeBuilder code )
		{
			code.AppendIndent( CodeClass.Structuring );
			// For variables a and b this writes "if (a != atl::NIL && b != atl::NIL)".
			code.Append( "if ({0} != atl::NIL", variables[0].EmitExpression() );
			for( int i = 1; i < variables.Count; i++ ) {
				code.Append( " && {0} != atl::NIL", variables[i].EmitExpression() );
			}
			code.AppendLine( ")" );
			mainBlock.Emit( code );
			// The else branch is written only when the nil block has content.
			if( !nilBlock.IsEmpty ) {
				code.AppendCodeLine( CodeClass.Structuring, "else" );
				nilBlock.Emit( code );
			}
		}

		List<Expression> variables;
		BlockNode mainBlock;
		BlockNode nilBlock;
	}
}
