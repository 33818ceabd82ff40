/*
 * Metadata source that merges several component sources meeting at one common port. It always
 * reports itself as ambiguous, exposes the common port as its Port, and lists the common port
 * followed by each component's port in AllPorts. Synchronization is decided component by component
 * through the synchronization finder, and nil data is reported when any component is a
 * NilArrayMetadataSource.
 */
using WelreVio.Program;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace WelreVio.ProgramAnalysis.MetadataSources
{
    [DebuggerDisplay("{ToString()} ({GetType().Name, nq})")]
    class MergingMetadataSource : MetadataSource
    {
        protected readonly List<MetadataSource> components;
        protected readonly Port commonPortOfMergingSource;

        public MergingMetadataSource(IEnumerable<MetadataSource> componentSources, Port commonPort)
        {
            if (componentSources == null)
                throw new ArgumentNullException(nameof(componentSources));
            if (commonPort == null)
                throw new ArgumentNullException(nameof(commonPort));

            // Components are copied into a list, so later changes to the given sequence do not
            // affect this source.
            components = componentSources.ToList();
            commonPortOfMergingSource = commonPort;
        }

        internal override bool IsAmbiguous
        {
            get
            {
                return true;
            }
        }

        internal override Port Port
        {
            get
            {
                return commonPortOfMergingSource;
            }
        }

        internal override IEnumerable<Port> AllPorts
        {
            get
            {
                // The common port comes first; component ports follow in the order the constructor
                // received them.
                yield return commonPortOfMergingSource;
                foreach (var component in components)
                {
                    yield return component.Port;
                }
            }
        }

        public Port CommonPort
        {
            get
            {
                if (!IsAmbiguous)
                {//this source is not ambiguous when all components of this merging source were from the same scope
                    throw new MetadataAnalysisException(new ApplicationException("CommonPort property of MetadataSource"));
                }
                return commonPortOfMergingSource;
            }
        }

        /// <summary>
        /// True if at least one component is a nil array source.
        /// </summary>
        internal override bool IsProvidingNilData => Components.OfType<NilArrayMetadataSource>().Any();

        internal IList<MetadataSource> Components
        {
            get
            {
                if (!IsAmbiguous)
                {//this source is not ambiguous when all components of this merging source were from the same scope
                    throw new MetadataAnalysisException(new ApplicationException("Components property of MetadataSource"));
                }

                // Read-only wrapper over the internal list.
                return components.AsReadOnly();
            }
        }

        internal override bool HasSourceInMacrofilterVariantInput(Macrofilter macrofilter)
        {
            // True when the common port is a variant start port of the given macrofilter that is
            // visible outside it, or when any component's port is a variant start port visible
            // outside its macro, whichever macrofilter that is.
            if (commonPortOfMergingSource is VariantStartPort variantStartPort &&
                ReferenceEquals(commonPortOfMergingSource.ParentMacro, macrofilter) &&
                variantStartPort.IsVisibleOutsideMacro)
                return true;

            return components.Select(source => source.Port).OfType<VariantStartPort>().Any(vsp => vsp.IsVisibleOutsideMacro);
        }

        public override string ToString()
        {
            return $@"MERGING: {string.Join(", ", components.Select(c => "(" + c.ToString() + ")"))}. COMMON PORT: {commonPortOfMergingSource.FullLocationDescription}";
        }
    
        //solving ambiguity with every other single source gives the same answers.
        public override bool Equals(object obj)
        {
            // Matches any metadata source, merging or not, whose Port is the same object as the
            // common port.
            return obj is MetadataSource singleMetadataSrc && ReferenceEquals(Port, singleMetadataSrc.Port);
        }

        public override int GetHashCode()
        {
            // Hash of the common port, which is the port Equals compares.
            return commonPortOfMergingSource.GetHashCode();
        }

        internal override ArraysSynchronization FindSynchronizationWithOtherSource(MetadataSourceContext sourceContext, MetadataSourceWithContext otherMetadataSourceWithContext, ISynchronizationFinder synchroFinder, bool searchinOutsideVariantAllowed, bool nilSourcesSynchronizedWithEverything)
        {
            foreach (var component in Components)
            {
                var componentMacro = component.Port.ParentMacro;
                // A component is checked only if its port has no parent macro, the context has no
                // parent instance, or its macro is the class of the source's parent instance;
                // other components are skipped.
                if (componentMacro == null ||
                    sourceContext.SourceParentInstance == null ||
                    ReferenceEquals(componentMacro, sourceContext.SourceParentInstance.MacrofilterClass))
                {
                    var synchronization = synchroFinder.FindArraySourcesSynchronization(
                        new MetadataSourcesComparingData(component, otherMetadataSourceWithContext.Source, sourceContext, otherMetadataSourceWithContext.Context, searchinOutsideVariantAllowed, false));
                    // The first result that is not Synchronized is returned, e.g. Synchronized
                    // then Desynchronized gives Desynchronized; each component is passed to the
                    // finder with the last flag set to false.
                    if (synchronization != ArraysSynchronization.Synchronized)
                        return synchronization;
                }
            }
            // Every checked component was synchronized, or no component qualified.
            return ArraysSynchronization.Synchronized;
        }
    }
}
