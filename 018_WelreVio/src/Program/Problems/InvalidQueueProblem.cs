/*
 * Raises an error for a filter that has no connected queue. FindSibling recreates the problem for
 * the matching filter in a cloned program model.
 */
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class InvalidQueueProblem : FilterProblem {
		public InvalidQueueProblem(FilterInstance filter)
			: base(filter, true, Translator.Tr("Filter has no connected queue"), ProgramProblemLevel.Error, Translator.Tr("Missing queue")) {
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new InvalidQueueProblem(Filter.FindSibling(clonedModel));
		}
	}
}
