/*
 * Raises an Info-level notice that a formula input feeds no output formula. The input's parent
 * filter is kept for callers.
 */
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class ExpressionInputNotUsed : PortProblem {
		public FilterInstance ParentFilter { get; }

		public ExpressionInputNotUsed(FilterInstanceInput port)
			: base(port, false, Translator.Tr("Formula input {0} is not used in any output formula.", port.Name),
				  ProgramProblemLevel.Info, null, true, false) {
			// Captured at construction, so it stays the filter of the original port.
			ParentFilter = port.ParentFilter;
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new ExpressionInputNotUsed(Port.FindSibling(clonedModel) as FilterInstanceInput);
		}
	}
}
