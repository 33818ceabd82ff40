/*
 * Raises a warning on a filter input whose value is outdated because the coordinate system bound
 * to it changed. FindSibling rebuilds the same problem for the matching input in a cloned program
 * model.
 */
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class AlignedInputDataOutdated : PortProblem {
		public AlignedInputDataOutdated(FilterInstanceInput port)
			: base(port, false, Translator.Tr("Value of input {0} of filter {1} is outdated due to change of the coordinate system that is bound to this input. Try reediting in current coordinate system.", port.Name, port.ParentFilter.Name),
				ProgramProblemLevel.Warning, Translator.Tr("Execution of filter requires value reedition due to bound coordinate system change."), true, false) {

		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new AlignedInputDataOutdated(Port.FindSibling(clonedModel) as FilterInstanceInput);
		}
	}
}
