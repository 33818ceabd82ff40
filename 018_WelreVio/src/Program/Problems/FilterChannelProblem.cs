/*
 * Base for problems on channel-accessing filters. It stores the name of the channel bound to the
 * filter's type at construction and offers helpers that derived problems use to read that channel.
 */
using System;

namespace WelreVio.Program.Problems
{
    public abstract class FilterChannelProblem : FilterProblem
    {
        public string ChannelName { get; }

        public FilterChannelProblem(FilterInstance filterInstance, string description, bool preventsProgramExecution, ProgramProblemLevel level, string tooltip = null)
            : base(filterInstance ?? throw new ArgumentNullException(nameof(filterInstance)), preventsProgramExecution, description, level, tooltip)
        {
            ChannelName = FindChannelName(filterInstance);
        }

        /// <summary>
        /// Throws ArgumentException when the filter type is not a channel accessor, so building any
        /// such problem for another kind of filter fails.
        /// </summary>
        protected static ChannelInfo FindChannel(FilterInstance filterInstance)
        {
            return ((filterInstance.FilterType as ChannelAccessRepoItem) ??
                throw new ArgumentException("Cannot find channel in a filter that is not a channel accessor.")).Channel;
        }

        protected static string FindChannelName(FilterInstance filterInstance)
        {
            return FindChannel(filterInstance).Name;
        }
    }
}
