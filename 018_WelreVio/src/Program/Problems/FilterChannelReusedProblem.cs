using System;
using static ZENLEVIO.Common.Translator;

namespace WelreVio.Program.Problems
{
    /// <summary>
    /// Problem that notifies that a filter uses a channel that is already in use.
    /// </summary>
    public class FilterChannelReusedProblem : FilterChannelProblem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="filterInstance">Filter instance with a reused channel.</param>
        public FilterChannelReusedProblem(FilterInstance filterInstance)
            : base(filterInstance ?? throw new ArgumentNullException(nameof(filterInstance)), Tr("Filter has defined channel that is already in use."), true, ProgramProblemLevel.Error, Tr("Reused channel"))
        {
        }

        public override IProgramProblem FindSibling(ProgramModel clonedModel)
        {
            return new FilterChannelReusedProblem(Filter.FindSibling(clonedModel));
        }
    }
}
