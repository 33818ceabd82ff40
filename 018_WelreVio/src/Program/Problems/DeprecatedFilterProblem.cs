/*
 * Raises an Info-level notice that a filter is deprecated. FindSibling recreates the problem for
 * the same filter in a cloned program model.
 */
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class DeprecatedFilterProblem : FilterProblem {
		public DeprecatedFilterProblem(FilterInstance filter)
			: base(filter, false, Translator.Tr("{0} is deprecated (its use is discouraged). Please refer to the documentation.", filter.Name), ProgramProblemLevel.Info, null) {

		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new DeprecatedFilterProblem(Filter.FindSibling(clonedModel));
		}
	}
}
