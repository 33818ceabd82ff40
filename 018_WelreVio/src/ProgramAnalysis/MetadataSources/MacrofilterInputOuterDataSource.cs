/*
 * Single-port metadata source built on a filter instance input.
 */
using WelreVio.Program;

namespace WelreVio.ProgramAnalysis.MetadataSources
{
    class MacrofilterInputOuterDataSource : SinglePortMetadataSource
    {
        public MacrofilterInputOuterDataSource(FilterInstanceInput port) : base(port)
        {
        }

        /// <summary>
        /// Null if Port is not a FilterInstanceInput.
        /// </summary>
        public FilterInstanceInput FilterInstanceInput => Port as FilterInstanceInput;
    }
}
