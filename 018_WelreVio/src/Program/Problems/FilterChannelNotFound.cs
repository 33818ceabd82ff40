using System;
using static ZENLEVIO.Common.Translator;

namespace WelreVio.Program.Problems
{
    /// <summary>
    /// Problem that notifies that the channel bound to a filter is not found in the dataset.
    /// </summary>
    public class FilterChannelNotFound : FilterChannelProblem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="filterInstance">Filter instance whose channel is not found.</param>
        public FilterChannelNotFound(FilterInstance filterInstance)
            : base(filterInstance ?? throw new ArgumentNullException(nameof(filterInstance)),
                   Tr("Bound channel '{0}' is not found in the Dataset '{1}'.", FindChannelName(filterInstance), filterInstance.ParentMacro.DataSet.Name), false, ProgramProblemLevel.Error)
        {
        }

        public override IProgramProblem FindSibling(ProgramModel clonedModel)
        {
            return new FilterChannelNotFound(Filter.FindSibling(clonedModel));
        }
    }
}
