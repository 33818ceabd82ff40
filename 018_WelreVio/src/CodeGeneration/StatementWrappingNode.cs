using System.Collections.Generic;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// Base class for nodes that are associated to a certain filter object and wrap functional code.
	/// </summary>
	internal abstract class StatementWrappingNode : CodeNode
	{
		/// <summary>
		/// Created in the constructor with this node as parent, so the body can never be replaced.
		/// </summary>
		private readonly BlockNode body;

		/// <summary>
		/// Constructs the node with an empty body block.
		/// </summary>
		/// <param name="parent">The parent structural node.</param>
		public StatementWrappingNode( CodeNode parent )
			: base( parent )
		{
			body = new BlockNode( this );
		}

		/// <value>A body block node of the wrapping statement.</value>
		public BlockNode Body
		{
			get { return body; }
		}

		/// <inheritdoc />
		public sealed override IEnumerable<CodeNode> Children
		{
			get { yield return body; }
		}

		/// <inheritdoc />
		public override void ProcessConnections( ConnectionsState state )
		{
			// wrap the connections state only for this block node scope
			var nextState = new ConnectionsState( state );
			body.ProcessConnections( nextState );
		}
	}
}
