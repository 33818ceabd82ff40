/*
 * Raises an error for an invalid formula on a filter output, with a description supplied by the
 * caller.
 */
namespace WelreVio.Program.Problems {
	public class InvalidFormulaProblem : PortProblem {
		public InvalidFormulaProblem(FilterInstanceOutput port, string description)
			: base(port, true, description, ProgramProblemLevel.Error, null, true, false) {
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			// The direct cast throws InvalidCastException if the sibling is not a
			// FilterInstanceOutput.
			return new InvalidFormulaProblem((FilterInstanceOutput)Port.FindSibling(clonedModel), ProblemDescription);
		}
	}
}
