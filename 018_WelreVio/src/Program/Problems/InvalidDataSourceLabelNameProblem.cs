/*
 * Raises an error for an invalid label name on a data source, locating the problem through the
 * source's outputs. The caller supplies the message.
 */
using System;
using System.Linq;

namespace WelreVio.Program.Problems {
	public class InvalidDataSourceLabelNameProblem : ProgramProblem {
		public ILabelablePort DataSource { get; }

		public InvalidDataSourceLabelNameProblem(ILabelablePort dataSource, string message)
			: base(ProgramProblemLevel.Error, message,
				  DataSourceHelper.GetOutputs(dataSource).FirstOrDefault()?.FullLocationDescription,
				  true, FinParentProgram(dataSource), FindParentVariant(dataSource), null, false) {
			DataSource = dataSource ?? throw new ArgumentNullException(nameof(dataSource));
		}

		/// <summary>
		/// Takes the program of the first output. A source with no outputs gives null.
		/// </summary>
		private static ProgramModel FinParentProgram(ILabelablePort port) {
			return DataSourceHelper.GetOutputs(port).Select(p => p.ParentProgram).FirstOrDefault();
		}

		/// <summary>
		/// Uses the variant of the first output for which PortHelpers allows a parent variant, or
		/// null if no output qualifies.
		/// </summary>
		private static MacrofilterVariant FindParentVariant(ILabelablePort port) {
			return DataSourceHelper.GetOutputs(port).Where(p => PortHelpers.IsParentVariantApplicable(p)).Select(p => p.ParentMacroVariant).FirstOrDefault();
		}

		/// <summary>
		/// Returns null, so this problem has no counterpart in a cloned model.
		/// </summary>
		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return null;
		}
	}
}
