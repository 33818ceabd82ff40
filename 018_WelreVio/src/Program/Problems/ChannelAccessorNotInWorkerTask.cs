using System;
using static ZENLEVIO.Common.Translator;

namespace WelreVio.Program.Problems
{
    /// <summary>
    /// Problem that notifies that a channel accessing filter is outside of a Worker Task macrofilter.
    /// </summary>
    public class ChannelAccessorNotInWorkerTask : FilterChannelProblem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="filterInstance">Channel accessing filter instance.</param>
        public ChannelAccessorNotInWorkerTask(FilterInstance filterInstance)
            : base(filterInstance ?? throw new ArgumentNullException(nameof(filterInstance)),
                   Tr("Channel accessing filters can only be executed in the Worker Task macrofilters."), true, ProgramProblemLevel.Error)
        {
        }

        public override IProgramProblem FindSibling(ProgramModel clonedModel)
        {
            return new ChannelAccessorNotInWorkerTask(Filter.FindSibling(clonedModel));
        }
    }
}
