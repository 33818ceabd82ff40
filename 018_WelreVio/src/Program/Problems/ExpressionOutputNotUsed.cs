/*
 * Raises an Info-level notice that a formula output is used by no formula and connected to no
 * input. Unlike ExpressionInputNotUsed, it passes true as the last base flag.
 */
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class ExpressionOutputNotUsed : PortProblem {
		public ExpressionOutputNotUsed(Port port)
			: base(port, false, Translator.Tr("Formula output {0} is neither used in any output formula nor connected to any input port.", port.Name),
				  ProgramProblemLevel.Info, null, true, true) {
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new ExpressionOutputNotUsed(Port.FindSibling(clonedModel));
		}
	}
}
