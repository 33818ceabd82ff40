/*
 * Raises an error for a filter instance that grabs images from a camera when the edition allows
 * only one such instance. FindSibling recreates the problem for the same filter in a cloned
 * program model.
 */
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class TooManyGrabFiltersProblem : FilterProblem {
		public TooManyGrabFiltersProblem(FilterInstance filter)
			: base(filter, true, Translator.Tr("Only one instance of filter able to grab image from camera is allowed in SMART edition."),
				  ProgramProblemLevel.Error, Translator.TrContext("Too many grab filters error", "Tooltip for icon")) {
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new TooManyGrabFiltersProblem(Filter.FindSibling(clonedModel));
		}
	}
}
