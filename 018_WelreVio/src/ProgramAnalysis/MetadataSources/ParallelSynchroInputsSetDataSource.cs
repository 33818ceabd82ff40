/*
 * Parallel metadata source whose identity is its synchronized inputs set condition.
 */
using System.Text;
using WelreVio.ProgramAnalysis.FlowConditions;

namespace WelreVio.ProgramAnalysis.MetadataSources
{
    //Source on every input of this set has the same hashcode
    class ParallelSynchroInputsSetDataSource : ParallelMetadataSource
    {
        public ParallelSynchroInputsSetDataSource(MetadataSource originalSource, ParallelSynchroInputsSetCondition flowCondition) :
            base(originalSource, flowCondition)
        { }

        public override bool Equals(object obj)
        {
            // Equal when the two flow conditions compare equal, and that requires the same
            // ParentSet object.
            return obj is ParallelSynchroInputsSetDataSource otherParallelMetadataSource &&
                   flowCondition.CompareWithOtherCondition(otherParallelMetadataSource.flowCondition);
        }

        public override int GetHashCode()
        {
            // Hashing the ParentSet keeps equal sources hashing alike, because matching conditions
            // share that set.
            return ((ParallelSynchroInputsSetCondition)flowCondition).ParentSet.GetHashCode();
        }

        public override string ToString()
        {
            // The prefix is followed by the base class text.
            var str = new StringBuilder("PARALLEL INPUTS SET MERGING. ");
            str.Append(base.ToString());
            return str.ToString();
        }
    }
}
