/*
 * Metadata source for an output whose array size is the number of contributions arriving through a
 * cumulative ports set on the same filter instance. GetArraySize counts connected inputs and
 * non-nil defaults among the inputs of that set, and the synchronization methods compare this size
 * with the other source's. The internal override dispatches on the other source's concrete type:
 * merging sources get the check back with roles swapped, and any other kind yields Unknown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreVio.Program;

namespace WelreVio.ProgramAnalysis.MetadataSources
{
    [DebuggerDisplay("{ToString()} ({GetType().Name, nq})")]
    internal class CumulativeMetadataSource : MetadataSource
    {
        private readonly FilterInstanceOutput output;
        private readonly CumulativeSingleFilterSynchroRepoPortsSet cumulativePortsSet;

        public CumulativeMetadataSource(FilterInstanceOutput output, CumulativeSingleFilterSynchroRepoPortsSet cumulativePortsSet)
        {
            if (output == null)
                throw new ArgumentNullException(nameof(output));
            if (cumulativePortsSet == null)
                throw new ArgumentNullException(nameof(cumulativePortsSet));
            // Rejects an output whose type is not one of the set's ports.
            if (!cumulativePortsSet.Ports.Contains(output.OutputType))
                throw new ArgumentException(@"Output does not belong to given cumulative ports set.");

            this.output = output;
            this.cumulativePortsSet = cumulativePortsSet;
        }

        /// <summary>
        /// A single port, so the source is never ambiguous and AllPorts holds just the output.
        /// </summary>
        internal override bool IsAmbiguous => false;

        internal override Port Port => output;

        internal override IEnumerable<Port> AllPorts => new[] { output };

        /// <summary>
        /// Never reports a source in a macrofilter variant input.
        /// </summary>
        internal override bool HasSourceInMacrofilterVariantInput(Macrofilter macrofilter) => false;

        public override string ToString()
        {
            return $@"CUMULATIVE. Output: {output.FullLocationDescription}.";
        }

        public override bool Equals(object obj)
        {
            // Equal to another cumulative source only when it has the same Port object.
            return obj is CumulativeMetadataSource otherCumulativeMetadataSource &&
                   (ReferenceEquals(this, otherCumulativeMetadataSource) ||
                   ReferenceEquals(otherCumulativeMetadataSource.Port, Port));
        }

        public override int GetHashCode()
        {
            // Hash is taken from the ports set rather than from the output port.
            return cumulativePortsSet.GetHashCode();
        }

        #region array synchronization

        internal override ArraysSynchronization FindSynchronizationWithOtherSource(MetadataSourceContext sourceContext, MetadataSourceWithContext otherMetadataSourceWithContext, ISynchronizationFinder synchroFinder, bool searchinOutsideVariantAllowed, bool nilSourcesSynchronizedWithEverything)
        {
            var otherMetadataSource = otherMetadataSourceWithContext.Source;
            if (otherMetadataSource is CumulativeMetadataSource otherCumulativeSource)
                return FindSynchronizationWithOtherSource(sourceContext, otherCumulativeSource, otherMetadataSourceWithContext.Context, synchroFinder, searchinOutsideVariantAllowed);
            if (otherMetadataSource is FixedSizeArrayMetadataSource otherFixedSizeSource)
                return FindSynchronizationWithOtherSource(sourceContext, otherFixedSizeSource, otherMetadataSourceWithContext.Context, synchroFinder, searchinOutsideVariantAllowed);
            if (otherMetadataSource is MergingMetadataSource otherMergedSource)
                return FindSynchronizationWithOtherSource(sourceContext, otherMergedSource, otherMetadataSourceWithContext.Context, synchroFinder, searchinOutsideVariantAllowed, nilSourcesSynchronizedWithEverything);

            return ArraysSynchronization.Unknown;
        }

        /// <summary>
        /// Gets array size obtained from cumulative metadata source.
        /// </summary>
        /// <returns>Array size or null if it is undefined</returns>
        public int? GetArraySize(ISynchronizationFinder synchroFinder)
        {
            // Only inputs whose type belongs to the cumulative set contribute.
            var dataSourcesOnPorts = output.ParentFilter.Inputs
                .Where(inp => cumulativePortsSet.Ports.Contains(inp.InputType))
                .Select(inp => GetArraySizeOnInput(inp, synchroFinder))
                .ToArray();

            // A single undefined input size makes the total undefined.
            if (dataSourcesOnPorts.Any(arrs => !arrs.HasValue))
                return null;

            // Example: three set inputs, two connected and one with nil default data, sum to 1 + 1
            // + 0 = 2.
            return dataSourcesOnPorts.Sum(arrs => arrs.Value);
        }

        private static int? GetArraySizeOnInput(FilterInstanceInput input, ISynchronizationFinder synchroFinder)
        {
            // A connected input counts as one element, whatever it carries.
            if (input.IsConnected)
                return 1;

            var defData = input.DefaultData;
            // An unconnected input adds one element unless its default data is nil.
            return defData.IsNil ? 0 : 1;
        }

        private ArraysSynchronization FindSynchronizationWithOtherSource(MetadataSourceContext sourceContext, CumulativeMetadataSource otherMetadataSource, MetadataSourceContext otherMetadataSourceContext, ISynchronizationFinder synchroFinder, bool searchinOutsideVariantAllowed)
        {
            var size = GetArraySize(synchroFinder);
            // An undefined own size gives Unknown, while an undefined or different other size
            // gives Desynchronized; sizes 2 and 2 are Synchronized, 2 and 3 Desynchronized.
            if (!size.HasValue)
                return ArraysSynchronization.Unknown;
            var otherSize = otherMetadataSource.GetArraySize(synchroFinder);
            if (!otherSize.HasValue || size.Value != otherSize.Value)
                return ArraysSynchronization.Desynchronized;
            return ArraysSynchronization.Synchronized;
        }

        private ArraysSynchronization FindSynchronizationWithOtherSource(MetadataSourceContext sourceContext, FixedSizeArrayMetadataSource otherMetadataSource, MetadataSourceContext otherMetadataSourceContext, ISynchronizationFinder synchroFinder, bool searchinOutsideVariantAllowed)
        {
            var size = GetArraySize(synchroFinder);
            var otherSize = otherMetadataSource.ArraySize;
            // Unlike the cumulative case, an undefined own size here gives Desynchronized, not
            // Unknown.
            if (!size.HasValue || size.Value != otherSize)
                return ArraysSynchronization.Desynchronized;
            return ArraysSynchronization.Synchronized;
        }

        private ArraysSynchronization FindSynchronizationWithOtherSource(MetadataSourceContext sourceContext, MergingMetadataSource otherMetadataSource, MetadataSourceContext otherMetadataSourceContext, ISynchronizationFinder synchroFinder, bool searchinOutsideVariantAllowed, bool nilSourcesSynchronizedWithEverything)
        {
            // Roles are swapped: the merging source checks its components against this source,
            // which is wrapped with its own context.
            return otherMetadataSource.FindSynchronizationWithOtherSource(otherMetadataSourceContext, new MetadataSourceWithContext(this, sourceContext), synchroFinder, searchinOutsideVariantAllowed, nilSourcesSynchronizedWithEverything);
        }

        #endregion
    }
}
