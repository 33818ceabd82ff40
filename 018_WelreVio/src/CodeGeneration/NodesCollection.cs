using System;
using System.Collections.Generic;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// Generic nodes collection class that can be used to group child nodes.
	/// </summary>
	internal class NodesCollection : CodeNode
	{
		/// <summary>
		/// Order is emit order; Prepend and Append are the only ways to add nodes.
		/// </summary>
		protected readonly List<CodeNode> nodes = new List<CodeNode>();

		/// <summary>A default constructor.</summary>
		/// <param name="parent">Parent node.</param>
		public NodesCollection( StructureNode parent )
			: base( parent )
		{
		}

		/// <summary>
		/// Adds a node to the beginning of the node list.
		/// </summary>
		/// <param name="node">The node to add.</param>
		/// <remarks>Used ex. to prepend few commands to the body of a loop node.</remarks>
		public void PrependNode( CodeNode node )
		{
			if( node == null )
			{
				throw new ArgumentNullException( "node" );
			}
			// A node's parent is fixed in its constructor, so it must be created with this
			// collection as its parent before being added.
			if( node.Parent != this )
			{
				throw new CodeGenException( "Invalid code node nesting. Adding code node to non-parent block." );
			}
			// Insert at index 0 moves every element, so prepending n nodes costs O(n²);
			// collections here stay small.
			nodes.Insert( 0, node );
		}

		/// <summary>
		/// Adds a node to end of the node list.
		/// </summary>
		/// <param name="node">A node to add.</param>
		/// <exception cref="System.ArgumentNullException">Thrown when a null node is passed as argument.</exception>
		/// <exception cref="CodeGenException">Thrown in case of compiler error.</exception>
		public void AppendNode( CodeNode node )
		{
			if( node == null )
			{
				throw new ArgumentNullException( "node" );
			}
			if( node.Parent != this )
			{
				throw new CodeGenException( "Invalid code node nesting. Adding code node to non-parent block." );
			}
			nodes.Add( node );
		}

		/// <value>
		/// Returns <c>True</c> if this node collection is empty.
		/// </value>
		public bool IsEmpty
		{
			get { return nodes.Count == 0; }
		}

		/// <inheritdoc />
		public override IEnumerable<CodeNode> Children
		{
			get { return nodes; }
		}

		/// <inheritdoc />
		public override void Emit( CodeBuilder code )
		{
			foreach( CodeNode node in nodes )
			{
				node.Emit( code );
			}
		}
	}
}
