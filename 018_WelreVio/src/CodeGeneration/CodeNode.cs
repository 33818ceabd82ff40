using System.Collections.Generic;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// Base class for every code node.
	/// </summary>
	internal abstract class CodeNode : StructureNode
	{
		/// <summary>
		/// Emits the code of this node.
		/// </summary>
		/// <param name="code">CodeBuilder object to emit code to.</param>
		public abstract void Emit( CodeBuilder code );

		/// <summary>
		/// Constructs a code node object.
		/// </summary>
		/// <param name="parent">The parent structural node.</param>
		public CodeNode( StructureNode parent )
			: base( parent )
		{
		}

		/// <value>Returns an enumerable of child structural nodes (empty by default).</value>
		public virtual IEnumerable<CodeNode> Children
		{
			// A shared empty sequence, so leaf nodes allocate nothing per traversal.
			get { return EmptyEnumerable<CodeNode>.Instance; }
		}

		/// <summary>
		/// This method generates knowledge about relations between control dependent blocks of generated code.
		/// </summary>
		/// <param name="control">Code branch nodes provider object.</param>
		/// <remarks>
		/// Loop control nodes are basically assigned to adjacent child nodes.
		/// Every code branching and statement wrapping node must implement this method
		/// in a way to pass a loop control node to child expression.
		/// </remarks>
		public virtual void ProcessLoopControl( LoopControlProvider control )
		{
			// Default pass-through in child order; nodes that open scopes override this to hand
			// each child its own state.
			foreach( CodeNode child in Children )
			{
				child.ProcessLoopControl( control );
			}
		}

		/// <summary>
		/// This method generates dependencies between generated code variables according to the filters network connections.
		/// </summary>
		/// <param name="state">Object containing connections state at the certain point of generated code and a pointer to program.</param>
		/// <remarks>
		/// Every code branching and statement wrapping node must implement this method
		/// in a way to pass the current connections state to child node.
		/// </remarks>
		public virtual void ProcessConnections( ConnectionsState state )
		{
			// Every child shares the same state object here, so a connection added by one child is
			// seen by later siblings.
			foreach( CodeNode child in Children )
			{
				child.ProcessConnections( state );
			}
		}

		/// <summary>
		/// This method generates names of variables, functions and state labels used in generated code.
		/// </summary>
		/// <param name="scope">A variables, functions and state labels name scope object.</param>
		public virtual void ProcessNames( NameScope scope )
		{
			// Uses the same scope, so names made by children collide with siblings' names;
			// BlockNode overrides this to open a nested scope.
			foreach( CodeNode child in Children )
			{
				child.ProcessNames( scope );
			}
		}
	}
}
