/*
 * Raises an Info-level notice that a labelled data source's label is never used. The problem is
 * reported on the source's first output port.
 */
using System.Linq;
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class DataSourceLabelNotUsed : PortProblem {
		public DataSourceLabelNotUsed(ILabelablePort labelable)
			: base(GetPort(labelable), false,
				  Translator.Tr("Data source {0} is labelled but the label is not used", GetPort(labelable).Name),
				  ProgramProblemLevel.Info, null, true, false) {
		}

		/// <summary>
		/// First throws InvalidOperationException for a source with no outputs. The constructor
		/// calls this twice: once for the port and once for its name.
		/// </summary>
		private static Port GetPort(ILabelablePort labelable) {
			return DataSourceHelper.GetOutputs(labelable).First();
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			// The cloned port is mapped back to its label source, so the constructor can pick the
			// first output again.
			return new DataSourceLabelNotUsed(DataSourceHelper.GetLabelSource(Port.FindSibling(clonedModel)));
		}
	}
}
