/*
 * Raises an error for a port that must not receive a singleton connection.
 */
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class SingletonConnectionProblem : PortProblem {
		public SingletonConnectionProblem(Port port)
			: base(port, true, GetProblemDescription(port), ProgramProblemLevel.Error, Translator.Tr("Singleton connection is not allowed for this port."), true, false) {
		}

		/// <summary>
		/// Filter instance ports also name their filter, as in "port Image of filter Threshold".
		/// Other ports give only the port name.
		/// </summary>
		private static string GetProblemDescription(Port port) {
			if(port is IFilterInstancePort filterInstancePort) {
				return Translator.Tr("Singleton connection is not allowed for port {0} of filter {1}.", port.Name, filterInstancePort.ParentFilter.Name);
			} else {
				return Translator.Tr("Singleton connection is not allowed for port {0}.", port.Name);
			}
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new SingletonConnectionProblem(Port.FindSibling(clonedModel));
		}
	}
}
