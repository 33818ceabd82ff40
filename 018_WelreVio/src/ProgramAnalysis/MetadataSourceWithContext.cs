/*
 * Pairs a MetadataSource with the macrofilter instance and macrofilter it comes from, kept as
 * fixed, read-only values.
 */
using WelreVio.Program;

namespace WelreVio.ProgramAnalysis
{
    /// <summary>
    /// Neither constructor argument is checked, so either property may be null.
    /// </summary>
    class MetadataSourceContext
    {
        public MetadataSourceContext(MacrofilterInstance sourceParentInstance, Macrofilter sourceMacrofilter)
        {
            SourceParentInstance = sourceParentInstance;
            SourceMacrofilter = sourceMacrofilter;
        }

        public MacrofilterInstance SourceParentInstance { get; }

        public Macrofilter SourceMacrofilter { get; }
    }

    class MetadataSourceWithContext
    {
        /// <summary>
        /// Rejects a null source or context, but it does not check the members inside the context.
        /// </summary>
        public MetadataSourceWithContext(MetadataSource source, MetadataSourceContext context)
        {
            if (source == null)
                throw new System.ArgumentNullException("source");
            if (context == null)
                throw new System.ArgumentNullException("context");

            Source = source;
            Context = context;
        }

        /// <summary>
        /// Builds the context from its two parts, then passes it to the checking constructor.
        /// </summary>
        public MetadataSourceWithContext(MetadataSource source, MacrofilterInstance sourceParentInstance, Macrofilter sourceMacrofilter)
            : this(source, new MetadataSourceContext(sourceParentInstance, sourceMacrofilter))
        {
        }

        public MetadataSource Source { get; }

        public MetadataSourceContext Context { get; }
    }
}
