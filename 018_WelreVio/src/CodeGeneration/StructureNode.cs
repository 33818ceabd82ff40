using System;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// Base class for every node of generated code structural tree.
	/// </summary>
	internal abstract class StructureNode
	{
		/// <summary>
		/// Never reassigned after construction, so a node cannot be moved to another parent once
		/// created.
		/// </summary>
		private readonly StructureNode parent;

		/// <summary>
		/// Default constructor for this class. Assigns a node to its parent.
		/// </summary>
		/// <param name="parent">The parent node.</param>
		protected StructureNode( StructureNode parent )
		{
			this.parent = parent;
		}

		/// <value>Returns the parent node of this node.</value>
		public StructureNode Parent
		{
			get { return parent; }
		}

		/// <summary>
		/// Virtual method used to get the module node of the scope containing this node.
		/// </summary>
		/// <returns>A module node of the scope containing this node.</returns>
		/// <exception cref="CodeGenException">Thrown in case of compiler error.</exception>
		public virtual ModuleNode GetModuleScope()
		{
			// The walk only ends at a node that overrides this method; reaching the root without
			// one means the tree was built without a module node.
			if( parent == null )
			{
				throw new CodeGenException( "Scope error. Unable to find parent module for code tree node." );
			}
			return parent.GetModuleScope();
		}

		/// <summary>
		/// Virtual method used to get the function node of the scope containing this node.
		/// </summary>
		/// <returns>A function node of the scope containing this node or <c>null</c> if this node is at the global scope.</returns>
		/// <exception cref="CodeGenException">Thrown in case of compiler error.</exception>
		public virtual FunctionNode GetFunctionScope()
		{
			// Recurses to the first ancestor overriding this method; a root with no such override
			// is a structural error, not the global scope.
			if( parent == null )
			{
				throw new CodeGenException( "Scope error. Unable to find parent function for code tree node." );
			}
			return parent.GetFunctionScope();
		}

		/// <summary>
		/// Virtual method used to get the block node of the scope containing this node.
		/// </summary>
		/// <returns>A block node of the scope containing this node or <c>null</c> if this node is at the global scope.</returns>
		/// <exception cref="CodeGenException">Thrown in case of compiler error.</exception>
		public virtual BlockNode GetBlockScope()
		{
			// BlockNode overrides this to return itself, so the nearest enclosing block is found.
			if( parent == null )
			{
				throw new CodeGenException( "Scope error. Unable to find parent block for code tree node." );
			}
			return parent.GetBlockScope();
		}

		/// <summary>
		/// Tests whether this node is a child node of another node.
		/// </summary>
		/// <param name="node">Node to test.</param>
		/// <returns><c>true</c> if this node is a <a href="http://en.wikipedia.org/wiki/Tree_%28data_structure%29#Terminology">child node</a> of the <paramref name="node"/>, <c>false</c> otherwise.</returns>
		public bool IsChildOf( StructureNode node )
		{
			// A null argument is rejected here by design, so a recursive ancestor walk never
			// compares against null.
			if( node == null )
			{
				throw new NullReferenceException();
			}

			if( parent == null )
			{
				return false;
			}

			// Reference comparison only; the walk covers every ancestor, not just the direct
			// parent, so "child" here means any descendant.
			if( parent == node )
			{
				return true;
			}

			return parent.IsChildOf( node );
		}

		/// <summary>
		/// Tests whether a node is a child node of this node or the given node is the same node as this node.
		/// </summary>
		/// <param name="node">Node to test.</param>
		/// <returns><c>True</c>, if the node is a child node of this node or is this node.</returns>
		public bool IsChildOrEqual( StructureNode node )
		{
			return node == this || IsChildOf( node );
		}

		/// <summary>
		/// Tests whether this node is a parent node of another node
		/// </summary>
		/// <param name="node">The node to test.</param>
		/// <returns>True if this node is a <a href="http://en.wikipedia.org/wiki/Tree_%28data_structure%29#Terminology">parent node</a> of the given node.</returns>
		public bool IsParentOf( StructureNode node )
		{
			// Throws when node is null because the call is made on the argument itself.
			return node.IsChildOf( this );
		}

		/// <summary>
		/// A static method used to get the common ancestor node of two given nodes.
		/// </summary>
		/// <param name="a">First node. Method returns common ancestor also in the case when one node is descendant of another.</param>
		/// <param name="b">Second node.</param>
		/// <returns>A <a href="http://en.wikipedia.org/wiki/Tree_%28data_structure%29#Terminology">common ancestor</a> node of the passed nodes.</returns>
		/// <exception cref="System.ArgumentNullException">Thrown when one of given arguments is null.</exception>
		/// <exception cref="CodeGenException">Thrown in case of compilation error.</exception>
		public static StructureNode GetCommonParent( StructureNode a, StructureNode b )
		{
			// Both nodes must be non-null; the shortcut checks below depend on it.
			if( a == null || b == null )
			{
				throw new ArgumentNullException();
			}

			// speed and simplicity optimization
			if( a == b )
			{
				return a;
			}

			// speed and simplicity optimization
			if( b.IsParentOf( a ) )
			{
				return b;
			}

			// go upwards from node A
			while( a != null )
			{
				// if A is parent of B return it
				if( a.IsParentOf( b ) )
				{
					return a;
				}

				// move up in tree to the next parent
				a = a.Parent;
			}

			// compilation error
			throw new CodeGenException( "Scope error. Unable to determine common parent node for code structure tree nodes." );
		}

		/// <value>Returns the CodeGenSettings object from ModuleNode parent.</value>
		/// <exception cref="CodeGenException">Thrown in case of compilation error.</exception>
		public CodeGenSettings Settings
		{
			// Fails with CodeGenException when this node has no module ancestor.
			get { return GetModuleScope().Settings; }
		}
	}
}
