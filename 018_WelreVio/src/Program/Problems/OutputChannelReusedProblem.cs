using System;
using static ZENLEVIO.Common.Translator;

namespace WelreVio.Program.Problems
{
    /// <summary>
    /// Problem that notifies that an output is bound to a channel that is already in use.
    /// </summary>
    public class OutputChannelReusedProblem : PortProblem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public OutputChannelReusedProblem(FilterInstanceOutput port)
            : base(port ?? throw new ArgumentNullException(nameof(port)), true, Tr("Output is bound to the channel that is already in use."),
                   ProgramProblemLevel.Error, null, true, false)
        {
        }

        public override IProgramProblem FindSibling(ProgramModel clonedModel)
        {
            // A non-output sibling turns into null through the cast, and the constructor then
            // throws.
            return new OutputChannelReusedProblem(Port.FindSibling(clonedModel) as FilterInstanceOutput);
        }
    }
}
