using System.Collections.Generic;
using System.Linq;
using WelreVio.Program;

namespace WelreVio.ProgramAnalysis
{
    /// <summary>
    /// Whether two arrays are known to have the same size in every iteration.
    /// </summary>
    public enum ArraysSynchronization { Unknown, Synchronized, Desynchronized }

    /// <summary>
    /// Where the size of an array comes from: a port, a fixed size, Nil, or several of those.
    /// </summary>
    public abstract class MetadataSource
    {
        internal abstract Port Port { get; }

        internal virtual IEnumerable<Port> AllPorts => new[] { Port };

        internal virtual bool IsAmbiguous => false;

        internal virtual bool IsProvidingNilData => false;

        internal virtual bool HasSourceInMacrofilterVariantInput(Macrofilter macrofilter) => false;

        internal abstract ArraysSynchronization FindSynchronizationWithOtherSource(MetadataSourceContext sourceContext, MetadataSourceWithContext otherMetadataSourceWithContext,
            ISynchronizationFinder synchroFinder, bool searchinOutsideVariantAllowed, bool nilSourcesSynchronizedWithEverything);
    }

    /// <summary>
    /// Two sources to compare, each with the macrofilter instance it is seen from.
    /// </summary>
    internal class MetadataSourcesComparingData
    {
        public MetadataSourcesComparingData(MetadataSource source, MetadataSource otherSource, MetadataSourceContext sourceContext, MetadataSourceContext otherSourceContext,
            bool searchinOutsideVariantAllowed, bool nilSourcesSynchronizedWithEverything)
        {
            Source = source; OtherSource = otherSource; SourceContext = sourceContext; OtherSourceContext = otherSourceContext;
            SearchinOutsideVariantAllowed = searchinOutsideVariantAllowed; NilSourcesSynchronizedWithEverything = nilSourcesSynchronizedWithEverything;
        }

        public MetadataSource Source { get; }
        public MetadataSource OtherSource { get; }
        public MetadataSourceContext SourceContext { get; }
        public MetadataSourceContext OtherSourceContext { get; }
        public bool SearchinOutsideVariantAllowed { get; }
        public bool NilSourcesSynchronizedWithEverything { get; }
    }

    /// <summary>
    /// Finds whether the arrays of two sources are synchronized.
    /// </summary>
    internal interface ISynchronizationFinder
    {
        ArraysSynchronization FindArraySourcesSynchronization(MetadataSourcesComparingData data);
    }

    /// <summary>
    /// A problem of inputs whose arrays should be synchronized.
    /// </summary>
    public class InputsArraySynchronization
    {
        public InputsArraySynchronization(IEnumerable<InputPort> inputs, ArraysSynchronization state)
        {
            Inputs = inputs.ToList();
            SynchronizationState = state;
        }

        public IList<InputPort> Inputs { get; }

        public ArraysSynchronization SynchronizationState { get; }

        public string ProblemLocation => string.Join(", ", Inputs.Select(i => i.FullLocationDescription));
    }
}

namespace WelreVio.ProgramAnalysis.MetadataSources
{
    /// <summary>
    /// A source that is one port: the same port is synchronized with itself, Nil with everything when asked; else the finder decides.
    /// </summary>
    internal class SinglePortMetadataSource : MetadataSource
    {
        private readonly Port port;

        public SinglePortMetadataSource(Port port) { this.port = port; }

        internal override Port Port => port;

        internal override ArraysSynchronization FindSynchronizationWithOtherSource(MetadataSourceContext sourceContext, MetadataSourceWithContext otherMetadataSourceWithContext,
            ISynchronizationFinder synchroFinder, bool searchinOutsideVariantAllowed, bool nilSourcesSynchronizedWithEverything)
        {
            var other = otherMetadataSourceWithContext.Source;
            if (other is SinglePortMetadataSource && ReferenceEquals(other.Port, Port) && ReferenceEquals(otherMetadataSourceWithContext.Context.SourceParentInstance, sourceContext.SourceParentInstance))
                return ArraysSynchronization.Synchronized;
            if (nilSourcesSynchronizedWithEverything && (IsProvidingNilData || other.IsProvidingNilData))
                return ArraysSynchronization.Synchronized;
            return synchroFinder?.FindArraySourcesSynchronization(new MetadataSourcesComparingData(this, other, sourceContext, otherMetadataSourceWithContext.Context,
                searchinOutsideVariantAllowed, nilSourcesSynchronizedWithEverything)) ?? ArraysSynchronization.Unknown;
        }

        public override bool Equals(object obj) => obj is SinglePortMetadataSource other && other.GetType() == GetType() && ReferenceEquals(other.Port, Port);

        public override int GetHashCode() => Port?.GetHashCode() ?? 0;

        public override string ToString() => $"{GetType().Name}. Port: {Port?.FullLocationDescription}.";
    }
}
