using System;
using static ZENLEVIO.Common.Translator;

namespace WelreVio.Program.Problems
{
    /// <summary>
    /// Problem that notifies that a filter has no channel defined.
    /// </summary>
    public class FilterChannelNotSet : FilterChannelProblem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="filterInstance">Filter instance with no channel set.</param>
        public FilterChannelNotSet(FilterInstance filterInstance)
            : base(filterInstance ?? throw new ArgumentNullException(nameof(filterInstance)), Tr("Filter has no channel defined."), true,
                   ProgramProblemLevel.Error, Tr("Missing channel"))
        {
        }

        public override IProgramProblem FindSibling(ProgramModel clonedModel)
        {
            return new FilterChannelNotSet(Filter.FindSibling(clonedModel));
        }
    }
}
