/*
 * Metadata source for arrays of a known size, identified by that size alone.
 */
using WelreVio.Program;
using System.Collections.Generic;
using System.Diagnostics;

namespace WelreVio.ProgramAnalysis.MetadataSources
{
    [DebuggerDisplay("{port.Name} ({GetType().Name, nq})")]
    class FixedSizeArrayMetadataSource : SinglePortMetadataSource
    {
        /// <summary>
        /// One fake port per size, shared by every source constructed with that size.
        /// </summary>
        private static readonly Dictionary<int, FakeMetadataSourcePort> PortDummies = new Dictionary<int, FakeMetadataSourcePort>();

        private readonly int arraySize;

        public FixedSizeArrayMetadataSource(int arraySize) : base(GetPort(arraySize))
        {
            this.arraySize = arraySize;
        }

        public FixedSizeArrayMetadataSource(OutputPort arraySizeSource) : base(arraySizeSource)
        {
            // The size is set to -1 when it comes from an output port; Equals and GetHashCode use
            // only this field.
            arraySize = -1;
        }

        public int ArraySize => arraySize;

        public override int GetHashCode()
        {
            return arraySize;
        }

        public override bool Equals(object obj)
        {
            if (obj is FixedSizeArrayMetadataSource otherFixedArray)
            {
                // Compares sizes only, so two sources of size 4 are equal even when created
                // separately.
                return arraySize == otherFixedArray.arraySize;
            }
            return false;
        }

        private static FakeMetadataSourcePort GetPort(int arraySize)
        {
            if (!PortDummies.TryGetValue(arraySize, out var port))
            {
                port = new FakeMetadataSourcePort(arraySize);
                PortDummies.Add(arraySize, port);
            }

            return port;
        }
    }
}
