/*
 * Single-port metadata source that only hands its port to the base class.
 */
using WelreVio.Program;

namespace WelreVio.ProgramAnalysis.MetadataSources
{
    internal class ElementaryMetadataSource : SinglePortMetadataSource
    {
        public ElementaryMetadataSource(Port port) : base(port)
        {
        }
    }
}
