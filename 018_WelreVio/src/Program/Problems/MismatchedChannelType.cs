/*
 * Raises an error when a channel's type does not fit the type of the output bound to it.
 */
using System;
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class MismatchedChannelType : PortChannelProblem {
		/// <summary>
		/// Looks up the output's channel with FindChannel, then builds the message from the
		/// channel's name and type.
		/// </summary>
		public MismatchedChannelType(FilterInstanceOutput output)
			: this(output, FindChannel(output)) { }

		public MismatchedChannelType(FilterInstanceOutput output, ChannelInfo channel)
			: base(output ?? throw new ArgumentNullException(nameof(output)),
			Translator.Tr("The '{0}' channel type '{1}' is incompatible with the '{2}' output type.", channel.Name, channel.Type, output.DataType.GetTypeName()),
			true, ProgramProblemLevel.Error) {
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new MismatchedChannelType(Port.FindSibling(clonedModel) as FilterInstanceOutput);
		}
	}
}
