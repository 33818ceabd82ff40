/*
 * Raises errors for invalid macrofilter end and start ports. Both classes build the location from
 * the port's item type and full location, reject valid ports with ArgumentException, and name the
 * type only when a non-null type is invalid. They differ in how they choose the variant: the end
 * port takes the parent variant of its first Variants entry, while the start port takes its
 * macro's first variant.
 */
using System;
using System.Linq;
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class InvalidVariantableEndPortDescription : ProgramProblem {
		public VariantableEndPort EndPort { get; }

		public InvalidVariantableEndPortDescription(VariantableEndPort port)
			: base(ProgramProblemLevel.Error, GetProblemDescription(port), (port.ItemType + " " + port.FullLocationDescription),
				  true, port.ParentProgram, port.Variants.FirstOrDefault().ParentMacroVariant,
				  Translator.TrContext("Invalid macrofilter port error", "Tooltip for icon"), false) {
			// The validity check runs after the base constructor, so the description is built even
			// for a port that is then rejected.
			if(port.IsValid)
				throw new ArgumentException("Valid port not allowed", nameof(port));
			EndPort = port;
		}

		private static string GetProblemDescription(VariantableEndPort port) {
			// For a null type or a valid one, the message is just "Invalid macrofilter port".
			if(port.DataType != null && !port.DataType.IsValid) {
				return Translator.Tr("Invalid macrofilter port. Type '{0}' is not valid or could not be found.", port.DataType.GetTypeName());
			} else {
				return Translator.Tr("Invalid macrofilter port");
			}
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			// Relies on the end port's own FindSibling to locate its counterpart in the cloned
			// model.
			return new InvalidVariantableEndPortDescription(EndPort.FindSibling(clonedModel));
		}
	}

	public class InvalidVariantableStartPortDescription : ProgramProblem {
		public VariantableStartPort StartPort { get; }

		public InvalidVariantableStartPortDescription(VariantableStartPort port)
			: base(ProgramProblemLevel.Error, GetProblemDescription(port), (port.ItemType + " " + port.FullLocationDescription),
				  true, port.ParentProgram, port.ParentMacro.Variants.FirstOrDefault(),
				  Translator.TrContext("Invalid macrofilter port error", "Tooltip for icon"), false) {
			if(port.IsValid)
				throw new ArgumentException("Valid port not allowed", nameof(port));
			StartPort = port;
		}

		private static string GetProblemDescription(VariantableStartPort port) {
			if(port.DataType != null && !port.DataType.IsValid) {
				return Translator.Tr("Invalid macrofilter port. Type '{0}' is not valid or could not be found.", port.DataType.GetTypeName());
			} else {
				return Translator.Tr("Invalid macrofilter port");
			}
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new InvalidVariantableStartPortDescription(StartPort.FindSibling(clonedModel));
		}
	}
}
