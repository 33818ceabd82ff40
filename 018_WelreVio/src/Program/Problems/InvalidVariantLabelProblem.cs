/*
 * Raises an error for an invalid macrofilter variant label, with the parse failure text included
 * in the message.
 */
using Amr;
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class InvalidVariantLabelProblem : ProgramProblem {
		public MacrofilterVariant Variant;
		public InvalidVariantLabelProblem(MacrofilterVariant variant)
			: base(ProgramProblemLevel.Error, GetProblemDescription(variant), variant.FullLocationDescription,
				   true, variant.ParentProgram, variant, Translator.Tr("Invalid macrofilter variant label error."), false) {
			Variant = variant;
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			// The sibling variant is found by macrofilter name and variant name, not by reference.
			return new InvalidVariantLabelProblem(clonedModel.FindMacrofilterVariant(Variant.ParentMacro.Name, Variant.Name));
		}

		private static string GetProblemDescription(MacrofilterVariant variant) {
			// Only the exception text from TryGetAmrValue is used. The parsed value and the
			// success result are discarded, so the message's last part is whatever text that call
			// returns.
			variant.Label.TryGetAmrValue(variant.ParentMacro.ForkDataType, out Data value, out string exception);
			return string.Format(Translator.Tr("Macrofilter {0} contains invalid variant label {1}. {2}"),
				variant.ParentMacro.Name, variant.Name, exception);
		}
	}
}
