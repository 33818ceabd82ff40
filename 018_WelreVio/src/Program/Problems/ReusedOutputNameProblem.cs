/*
 * Raises an error for a filter output whose name is already in use. The problem can be recreated
 * for the matching output in a cloned program model.
 */
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class ReusedOutputNameProblem : PortProblem {
		public ReusedOutputNameProblem(FilterInstanceOutput port)
			: base(port, true, Translator.Tr("Output name '{0}' is already in use.", port.Name), ProgramProblemLevel.Error, null, true, false) {
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new ReusedOutputNameProblem(Port.FindSibling(clonedModel) as FilterInstanceOutput);
		}
	}
}
