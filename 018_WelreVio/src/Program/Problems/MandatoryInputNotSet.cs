/*
 * Raises a Question-level problem when a mandatory filter input has no value set.
 */
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class MandatoryInputNotSet : PortProblem {
		public MandatoryInputNotSet(FilterInstanceInput port)
			: base(port, IsPortNecessaryToExecute(port), Translator.Tr("Value of mandatory input {0} of filter {1} has not been defined.", port.Name, port.ParentFilter.Name),
				  ProgramProblemLevel.Question, Translator.Tr("Execution of filter requires to set non-default value, but it was not set."), true, false) {
		}

		/// <summary>
		/// True only when the core type name is exactly "Image" or "Surface". An Image input sets
		/// the flag passed after the port; any other core type clears it.
		/// </summary>
		private static bool IsPortNecessaryToExecute(FilterInstanceInput port) {
			string typeCore = port.DataType.GetCoreTypeName();
			return typeCore == "Image" || typeCore == "Surface";
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new MandatoryInputNotSet(Port.FindSibling(clonedModel) as FilterInstanceInput);
		}
	}
}
