/*
 * Raises an error for an invalid filter instance, choosing its text by whether the instance mode
 * is valid.
 */
using System;
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class InvalidFilterInstanceDescription : FilterProblem {
		/// <summary>
		/// An invalid instance mode gives "Invalid filter mode" with a tooltip about conflicting
		/// input connection modes. Otherwise both the description and the tooltip read "Invalid
		/// filter".
		/// </summary>
		public InvalidFilterInstanceDescription(FilterInstance filter)
			: this(filter,
				  !filter.InstanceMode.IsValid ? Translator.Tr("Invalid filter mode") : Translator.Tr("Invalid filter"),
				  (!filter.InstanceMode.IsValid
				  ? Translator.Tr("This filter instance is in invalid execution mode caused by combined modes of its input connections.\r\nRemove connections with conflicting modes.")
				  : Translator.Tr("Invalid filter"))) {
		}

		private InvalidFilterInstanceDescription(FilterInstance filter, string description, string tooltip)
			: base(filter, true, description, ProgramProblemLevel.Error, tooltip) {
			// A valid filter throws ArgumentException, but only after the base constructor has
			// run.
			if(filter.IsValid)
				throw new ArgumentException("Valid filter instance not allowed", "filterInstance");
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			// Passes the stored description and tooltip on, so the copy keeps the original texts.
			return new InvalidFilterInstanceDescription(Filter.FindSibling(clonedModel),ProblemDescription, ToolTip);
		}
	}
}
