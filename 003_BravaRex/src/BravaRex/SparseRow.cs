/*
 * Value type describing one run in a sparse image: an int Start, a 16-bit row Y and a 16-bit
 * Length.
 */
using System.Diagnostics;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    [DebuggerDisplay("Start={Start}, Y={Y}, Length={Length}")]
    public partial struct SparseRow
    {
        private int m_start;
        private ushort m_y;
        private ushort m_length;

        public override int GetHashCode()
        {
            int result;
            result = (m_length.GetHashCode() ^ m_y.GetHashCode());
            // All three fields are XORed, and each hashes to its own value. For example, Start=5,
            // Y=2, Length=7 gives 5^(7^2) = 5^5 = 0.
            return (m_start.GetHashCode() ^ result);
        }

        public override string ToString()
        {
            // Formats as "Start, Y, Length", for example "40, 3, 12".
            return string.Format("{0}, {1}, {2}", Start, Y, Length);
        }

        public ushort Length
        {
            get { return m_length; }
            set { m_length = value; }
        }

        public int Start
        {
            get { return m_start; }
            set { m_start = value; }
        }

        public ushort Y
        {
            get { return m_y; }
            set { m_y = value; }
        }
    }
}
