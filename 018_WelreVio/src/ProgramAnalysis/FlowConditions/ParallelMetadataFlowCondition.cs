/*
 * Base for conditions under which two metadata flows count as parallel. CompareWithOtherCondition
 * first decides whether the two outputs can be parallel at all, then defers to the subclass's
 * IsConditionTheSame; Equals goes through the same path.
 */
using WelreVio.Program;
using System.Diagnostics;
using System.Linq;
using WelreVio.Repository;

namespace WelreVio.ProgramAnalysis.FlowConditions
{
    [DebuggerDisplay("{ToString()} ({GetType().Name, nq})")]
    abstract class ParallelMetadataFlowCondition
    {
        protected readonly FilterInstanceOutput output;

        public abstract override string ToString();

        protected ParallelMetadataFlowCondition(FilterInstanceOutput output)
        {
            this.output = output;
        }

        public bool CompareWithOtherCondition(ParallelMetadataFlowCondition otherFlow)
        {
            var parallelOutputsExpected = output.OutputType == otherFlow.output.OutputType;
            // Outputs of different types can still be parallel when both belong to the same native
            // filter type and one of its synchronized arrays port sets names both outputs. The
            // FilterKind check comes before the cast to NativeFilterRepoItem, so the cast runs
            // only for native filters.
            if (!parallelOutputsExpected && ReferenceEquals(output.ParentFilter.FilterType, otherFlow.output.ParentFilter.FilterType) &&
                output.ParentFilter.FilterType.FilterKind == WelreVio.Repository.FilterKind.Native && 
                ((NativeFilterRepoItem)output.ParentFilter.FilterType).SynchonizedArraysPortSets.Any(
                    portsSet => portsSet.Ports.Any(port => port.Name == output.Name)
                                && portsSet.Ports.Any(port => port.Name == otherFlow.output.Name)))
            {
                //here outputs names in ports sets are equal. Similar to OutputType equality. 
                parallelOutputsExpected = true;
            }

            return parallelOutputsExpected && IsConditionTheSame(otherFlow);
        }

        public override bool Equals(object obj)
        {
            return obj is ParallelMetadataFlowCondition otherFlow && CompareWithOtherCondition(otherFlow);
        }

        protected abstract bool IsConditionTheSame(ParallelMetadataFlowCondition otherFlow);

        public override int GetHashCode()
        {
            // Equality depends on output types and subclass logic, so a constant hash keeps equal
            // objects hashing alike; every instance falls into one hash bucket.
            return 0;
        }
    }
}
