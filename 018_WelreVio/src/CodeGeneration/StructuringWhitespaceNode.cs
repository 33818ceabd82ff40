namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// Whitespace code node used to structure generated code making it python-human-like.
	/// </summary>
	internal class StructuringWhitespaceNode : CodeNode
	{
		/// <summary>A default constructor.</summary>
		/// <param name="parent">Parent node.</param>
		public StructuringWhitespaceNode( CodeNode parent )
			: base( parent )
		{
		}

		/// <inheritdoc />
		public override void Emit( CodeBuilder code )
		{
			// Produces a blank line only; AppendStructuringPause controls whether repeated pauses
			// collapse.
			code.AppendStructuringPause();
		}
	}
}
