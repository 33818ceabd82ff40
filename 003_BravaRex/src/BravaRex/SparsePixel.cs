/*
 * Value type pairing a 16-bit column position X with an 8-bit pixel value.
 */
using System.Diagnostics;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    [DebuggerDisplay("X={X}, Value={Value}")]
    public partial struct SparsePixel
    {
        private ushort m_x;
        private byte m_value;

        public override int GetHashCode()
        {
            int result;
            result = m_value.GetHashCode();
            // The hash is Value XOR X. Both types hash to their own numeric value, so X=3 with
            // Value=3 gives 0.
            return result ^ m_x.GetHashCode();
        }

        public override string ToString()
        {
            // Formats as "X, Value", for example "12, 200".
            return string.Format("{0}, {1}", X, Value);
        }

        public byte Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public ushort X
        {
            get { return m_x; }
            set { m_x = value; }
        }
    }
}
