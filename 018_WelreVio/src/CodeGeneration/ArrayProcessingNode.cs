/*
 * Emits C++ that resizes a destination array to the length of a source array and then loops over
 * the source with an index variable this node owns. The child statements of the block form the
 * loop body. The index variable gets its name in a scope nested inside the caller's scope. That
 * scope also holds every name the body declares.
 */
using System;

namespace WelreVio.CodeGeneration
{
	class ArrayProcessingNode : BlockNode
	{
		/// <summary>
		/// Registers itself as a consumer of both array expressions and of its own index variable.
		/// </summary>
		public ArrayProcessingNode( Expression sourceArrayVariable, Expression destinationArrayVariable,
			CodeNode parent )
			: base( parent )
		{
			if( null == sourceArrayVariable ) {
				throw new ArgumentNullException( "sourceArrayVariable" );
			}
			if( null == destinationArrayVariable ) {
				throw new ArgumentNullException( "destinationArrayVariable" );
			}
			this.sourceArrayVariable = sourceArrayVariable;
			this.destinationArrayVariable = destinationArrayVariable;
			sourceArrayVariable.AddConsumer( this );
			destinationArrayVariable.AddConsumer( this );
			indexerVariable = new LoopIndexerVariable( this );
			indexerVariable.AddConsumer( this );
		}

		public Expression IndexerVariable {
			get {
				return indexerVariable;
			}
		}

		public override void ProcessNames( NameScope scope )
		{
			// The nested scope keeps the index name local to this loop, so sibling loops can reuse
			// the same name.
			NameScope newScope = new NameScope( scope );
			indexerVariable.ProcessName( newScope );
			base.ProcessNames( newScope );
		}

		public override void Emit( CodeBuilder code )
		{
			// Resizing first lets the loop body write destination[i] for every index of the
			// source.
			code.AppendCodeLine( CodeClass.Normal, "{0}.Resize({1}.Size());",
				destinationArrayVariable.EmitExpression(), sourceArrayVariable.EmitExpression() );
			code.AppendCodeLine( CodeClass.Structuring, "for( int {0} = 0; {0} < {1}.Size(); ++{0} )",
				indexerVariable.Name, sourceArrayVariable.EmitExpression() );
			// The block emits the loop body after the for header.
			base.Emit( code );
		}

		Expression sourceArrayVariable;
		Expression destinationArrayVariable;
		LoopIndexerVariable indexerVariable;
	}
}
