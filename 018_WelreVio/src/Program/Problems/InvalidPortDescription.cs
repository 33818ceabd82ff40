/*
 * Raises an error for an invalid port, naming its type when that type is known to be invalid.
 */
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class InvalidPortDescription : PortProblem {
		public InvalidPortDescription(Port port)
			: base(port, true, GetProblemDescription(port), ProgramProblemLevel.Error, Translator.TrContext("Invalid port error", "Tooltip for icon"), false, false) {
		}

		private static string GetProblemDescription(Port port) {
			// The type name appears only for a non-null invalid type. A null type or a valid one
			// gives the generic "Invalid port" text.
			if(port.DataType != null && !port.DataType.IsValid) {
				return Translator.Tr("Port type '{0}' is not valid or could not be found.", port.DataType.GetTypeName());
			} else {
				return Translator.Tr("Invalid port");
			}
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new InvalidPortDescription(Port.FindSibling(clonedModel));
		}
	}
}
