/*
 * Raises an error for an output that is bound to a channel when it may not be. The message names
 * the first binding rule the output breaks.
 */
using System;
using System.Text;
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class ChannelBoundToUnboundableOutputProblem : PortChannelProblem {
		public ChannelBoundToUnboundableOutputProblem(FilterInstanceOutput output)
			: base(output ?? throw new ArgumentNullException(nameof(output)), GetProblemDescription(output), true, ProgramProblemLevel.Error) {

		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new ChannelBoundToUnboundableOutputProblem(Port.FindSibling(clonedModel) as FilterInstanceOutput);
		}

		/// <summary>
		/// Checks the rules in a fixed order and reports only the first one that fails: Worker Task
		/// macro, ACQUIRE section, not a virtual output, I/O function or loop generator, then
		/// offline execution disabled. An output that passes every check gets the generic filmstrip
		/// message.
		/// </summary>
		private static string GetProblemDescription(FilterInstanceOutput output) {
			StringBuilder sb = new StringBuilder();
			if (output.ParentMacro.UseType != MacroUseType.WorkerTask) {
				sb.Append(Translator.Tr("Outputs can only be bound within the Worker Task macrofilters."));
			} else if (output.ParentSectionType != MacrofilterVariantSectionType.Acquire) {
				sb.Append(Translator.Tr("Outputs can only be bound within the ACQUIRE section."));
			} else if (output.IsVirtual) {
				sb.Append(Translator.Tr("Channels cannot be bound to the output properties."));
			} else if (!output.ParentFilter.IsIOFunction && !output.ParentFilter.IsIOLoopGenerator) {
				sb.Append(Translator.Tr("Channels can only be bound to the I/O filter outputs."));
			} else if (output.ParentFilter.FilterType is WelreVio.Repository.NativeFilterRepoItem nativeFilter && nativeFilter.IsOfflineExecutionEnabled || output.ParentFilter.FilterType is Macrofilter macrofilter && macrofilter.IsOfflineExecutionEnabled) {
				sb.Append(Translator.Tr("Channels can only be bound to the outputs of those I/O filters that are disabled in the offline mode."));
			} else {
				sb.Append(Translator.Tr("Output cannot be bound to the filmstrip channel."));
			}
			return sb.ToString();
		}
	}
}
