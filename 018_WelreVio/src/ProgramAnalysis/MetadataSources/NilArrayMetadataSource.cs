/*
 * Single-port source for nil array data; every instance shares one fake port created with -1 and
 * reports IsProvidingNilData.
 */
using WelreVio.Program;

namespace WelreVio.ProgramAnalysis.MetadataSources
{
    internal class NilArrayMetadataSource : SinglePortMetadataSource
    {
        private static readonly Port FakeNilPort = new FakeMetadataSourcePort(-1);

        public NilArrayMetadataSource()
            : base(FakeNilPort)
        {
        }

        internal override bool IsProvidingNilData => true;
    }
}
