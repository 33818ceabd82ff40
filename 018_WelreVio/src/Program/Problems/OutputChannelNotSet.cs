using System;
using static ZENLEVIO.Common.Translator;

namespace WelreVio.Program.Problems
{
    /// <summary>
    /// Problem that notifies that an IO output is not bound to any offline channel.
    /// </summary>
    public class OutputChannelNotSet : PortProblem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="port">Output with no channel set.</param>
        public OutputChannelNotSet(FilterInstanceOutput port)
            : base(port ?? throw new ArgumentNullException(nameof(port)), false,
                   port.IsVirtual ? Tr("Parent IO output '{0}' is not bound to any offline channel and provides no data.", port.PropertyBaseName) : Tr("Connected IO output is not bound to any offline channel and provides no data."),
                   ProgramProblemLevel.Info, null, true, false)
        {
        }

        public override IProgramProblem FindSibling(ProgramModel clonedModel)
        {
            return new OutputChannelNotSet(Port.FindSibling(clonedModel) as FilterInstanceOutput);
        }
    }
}
