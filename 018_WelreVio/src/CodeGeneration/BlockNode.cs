using System;
using System.Collections.Generic;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// Block node is a typical lexical scope for C++ ({} brackets block). It contains collections of nodes that represent commands.
	/// </summary>
	/// <remarks>
	/// They are used as lexical scope containers for control flow branching structures.
	/// </remarks>
	internal class BlockNode : NodesCollection
	{
		/// <summary>
		/// Kept in insertion order with no duplicates, so emitted declarations appear in
		/// first-added order.
		/// </summary>
		private readonly List<VariableBase> declarations = new List<VariableBase>();

		/// <param name="parent">Parent node.</param>
		public BlockNode( StructureNode parent )
			: base( parent )
		{
		}

		/// <inheritdoc />
		public override BlockNode GetBlockScope()
		{
			return this;
		}

		/// <summary>
		/// This method is used to propagate to the block node that some variables should be declared at the begining of the block.
		/// </summary>
		public void AddDeclaration( VariableBase variable )
		{
			if( !declarations.Contains( variable ) )
			{
				declarations.Add( variable );
			}
		}

		/// <summary>
		/// Reverts previously added declaration.
		/// </summary>
		/// <returns>True if a declaration has been successfully removed.</returns>
		public bool RemoveDeclaration( VariableBase variable )
		{
			// Returns false when the variable was never declared here.
			return declarations.Remove( variable );
		}

		/// <inheritdoc />
		public override void ProcessNames( NameScope scope )
		{
			// new name scope for this node - expressions inside need unique names
			NameScope nameScope = new NameScope( scope );
			foreach( VariableBase v in declarations )
			{
				v.ProcessName( nameScope );
			}
			base.ProcessNames( nameScope );
		}

		/// <inheritdoc />
		public override void Emit( CodeBuilder code )
		{
			code.AppendCodeLine( CodeClass.Structuring, "{" );
			code.AddIndent();
			// The blank line after declarations is written only when there are declarations.
			if( declarations.Count > 0 )
			{
				foreach( VariableBase v in declarations )
				{
					v.EmitDeclaration( code );
				}
				code.AppendStructuringPause();
			}
			base.Emit( code );
			code.RemoveIndent();
			code.AppendCodeLine( CodeClass.Structuring, "}" );
		}
	}
}
