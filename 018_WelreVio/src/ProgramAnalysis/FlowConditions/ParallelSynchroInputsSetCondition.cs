/*
 * Flow condition tied to a synchronized inputs set. Two conditions match when they share the same
 * set object and, on their own parent filter instances, the inputs of that set resolve to the same
 * collection of metadata sources, looked up through the given metadata source library.
 */
using System.Linq;
using WelreVio.Program;

namespace WelreVio.ProgramAnalysis.FlowConditions
{
    class ParallelSynchroInputsSetCondition : ParallelMetadataFlowCondition
    {
        private readonly IMetadataSourceLibrary metadataSourceLibrary;

        public ParallelSynchroInputsSetCondition(ParallelSynchroInputsSet parentSet, FilterInstanceOutput output, IMetadataSourceLibrary metadataSourceLibrary) :
            base(output)
        {
            this.metadataSourceLibrary = metadataSourceLibrary;
            ParentSet = parentSet;
        }

        public ParallelSynchroInputsSet ParentSet { get; }

        public override string ToString()
        {
            return $"ParentSet: {ParentSet.ParentRepoItem.Name}. Output: {output.FullLocationDescription}.";
        }

        protected override bool IsConditionTheSame(ParallelMetadataFlowCondition otherFlowCondition)
        {
            if (otherFlowCondition is ParallelSynchroInputsSetCondition otherParallelSyncCondition)
            {
                if (!ReferenceEquals(ParentSet, otherParallelSyncCondition.ParentSet))
                    return false;
                var thisParentInstance = output.ParentFilter;
                var otherParentInstance = otherParallelSyncCondition.output.ParentFilter;
                // Each repository input of the set is mapped to the matching input on this
                // instance, then to that input's metadata source.
                var sourcesOnThisInstance = ParentSet.InputsSet
                    .Select(repoInp => thisParentInstance.FindInput(repoInp))
                    .Select(i => metadataSourceLibrary.GetMetadataSource(i)) 
                    .ToList();
                var sourcesOnOtherInstance = ParentSet.InputsSet
                    .Select(repoInp => otherParentInstance.FindInput(repoInp))
                    .Select(i => metadataSourceLibrary.GetMetadataSource(i))
                    .ToList();

                // Set comparison in both directions that ignores order and duplicates and relies
                // on the sources' Equals and GetHashCode; e.g. [S1, S2] against [S2, S1, S1]
                // matches, but [S1] against [S1, S2] does not.
                return !sourcesOnThisInstance.Except(sourcesOnOtherInstance).Any() && 
                       !sourcesOnOtherInstance.Except(sourcesOnThisInstance).Any();
            }
            return false;
        }
    }
}
