/*
 * Holds the flags for array and conditional block context and the needs for a loop generator or
 * controller; RequiresLoop is true when either need is set.
 */
using WelreVio.Program;
using Amr;

namespace WelreVio.CodeGeneration
{
	internal class LoopRequirements
	{
		public bool IsInArrayBlock;
		public bool IsInConditionalBlock;
		public bool RequiresLoopGenerator;
		public bool RequiresLoopController;

		public bool RequiresLoop { get { return RequiresLoopGenerator || RequiresLoopController; } }

		/// <summary>
		/// A copy of all four flags.
		/// </summary>
		public LoopRequirements Clone()
		{
			return new LoopRequirements { IsInArrayBlock = IsInArrayBlock, IsInConditionalBlock = IsInConditionalBlock, RequiresLoopController = RequiresLoopController, RequiresLoopGenerator = RequiresLoopGenerator };
		}
	}
}
