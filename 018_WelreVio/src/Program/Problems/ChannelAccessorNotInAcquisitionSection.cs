using System;
using static ZENLEVIO.Common.Translator;

namespace WelreVio.Program.Problems
{
    /// <summary>
    /// Problem that notifies that a channel accessing filter is outside of the ACQUIRE section.
    /// </summary>
    public class ChannelAccessorNotInAcquisitionSection : FilterChannelProblem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="filterInstance">Channel accessing filter instance.</param>
        public ChannelAccessorNotInAcquisitionSection(FilterInstance filterInstance)
            : base(filterInstance ?? throw new ArgumentNullException(nameof(filterInstance)),
                   Tr("Channel accessing filters can only be executed in the ACQUIRE section.", filterInstance.FilterType.Name), true, ProgramProblemLevel.Error)
        {
        }

        /// <summary>
        /// Makes the same problem again for the matching filter in a cloned model.
        /// </summary>
        public override IProgramProblem FindSibling(ProgramModel clonedModel)
        {
            return new ChannelAccessorNotInAcquisitionSection(Filter.FindSibling(clonedModel));
        }
    }
}
