/*
 * Flow condition marking metadata changed by one particular filter type. Two such conditions match
 * only when they hold the very same repository item object, on top of the output check done in the
 * base class.
 */
using WelreVio.Repository;

namespace WelreVio.ProgramAnalysis.FlowConditions
{
    internal class FilterParallelMetadataFlowCondition : ParallelMetadataFlowCondition
    {
        /// <summary>
        /// Should be original filter type from database, not the protected copy in macro containing this filter
        /// </summary>
        private readonly IRepoItem _filterRepoItem;

        public FilterParallelMetadataFlowCondition(IRepoItem filterRepoItem, Program.FilterInstanceOutput output) : base(output)
        {
            _filterRepoItem = filterRepoItem;
        }

        public override string ToString()
        {
            // Result is the prefix followed by the item's name, e.g.
            // "FilterMetadataModification.X" for an item named X.
            return "FilterMetadataModification." + _filterRepoItem.Name;
        }

        protected override bool IsConditionTheSame(ParallelMetadataFlowCondition otherFlow)
        {
            // Reference equality, not name equality, so a copy of the item does not match.
            return otherFlow is FilterParallelMetadataFlowCondition otherFilterParallelMetadataFlowCondition &&
                   ReferenceEquals(_filterRepoItem, otherFilterParallelMetadataFlowCondition._filterRepoItem);
        }
    }
}
