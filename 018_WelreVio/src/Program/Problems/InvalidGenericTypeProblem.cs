/*
 * Raises an error for a generic filter instantiated with an invalid type, using a shared tooltip.
 * The subclass only swaps in a message for a filter that has no type at all.
 */
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class InvalidGenericTypeProblem : FilterProblem {
		/// <summary>
		/// Protected so that subclasses can supply their own description while keeping the same
		/// tooltip.
		/// </summary>
		protected InvalidGenericTypeProblem(FilterInstance filter, string description)
			: base(filter, true, description, ProgramProblemLevel.Error, Translator.TrContext("Invalid type for generic filter.", "Tooltip for icon")) {
		}

		public InvalidGenericTypeProblem(FilterInstance filter)
			: this(filter, Translator.Tr("Filter '{0}' is instantiated with an invalid type.", filter.Name)) {
		}

		/// <summary>
		/// Always builds the base class, even for an UninstantiatedGenericFilterProblem, so the
		/// copy carries the invalid-type message.
		/// </summary>
		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new InvalidGenericTypeProblem(Filter.FindSibling(clonedModel));
		}
	}

	public class UninstantiatedGenericFilterProblem : InvalidGenericTypeProblem {
		public UninstantiatedGenericFilterProblem(FilterInstance filter)
			: base(filter, Translator.Tr("Generic filter '{0}' is not concretized (isn't instantiated with any valid type).", filter.Name)) {
		}
	}
}
