using System;
using System.Diagnostics;
namespace BravaRex
{
    [DebuggerDisplay("Text={Text}")]
    public partial class DataMatrix
    {
        /// <summary>
        /// A null text is stored as given; Equals and GetHashCode then throw NullReferenceException
        /// on it.
        /// </summary>
        public DataMatrix(Rectangle2D position, String text, DataMatrixType type)
        {
            m_position = position;
            m_text = text;
            m_type = type;
        }
        public static bool Equals(DataMatrix lhs, DataMatrix rhs)
        {
            return (lhs == null) ? rhs == null : lhs.Equals(rhs);
        }
        /// <summary>
        /// Compares position, text and type; text comparison is ordinal and case-sensitive.
        /// </summary>
        public bool Equals(DataMatrix other)
        {
            if (other == null)
            {
                return false;
            }
            bool t = m_position.Equals(other.m_position) && m_text.Equals(other.m_text) && m_type.Equals(other.m_type);
            GC.KeepAlive(this);
            return t;
        }
        /// <summary>
        /// Only exactly the same runtime type can be equal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (GetType() != obj.GetType())
            {
                GC.KeepAlive(this);
                return false;
            }
            DataMatrix x = (DataMatrix) (obj);
            return this.Equals(x);
        }
        /// <summary>
        /// XOR combines the three field hashes, so two fields with equal hashes cancel out.
        /// </summary>
        public override int GetHashCode()
        {
            int y = m_type.GetHashCode() ^ m_text.GetHashCode();
            int h = m_position.GetHashCode() ^ y;
            GC.KeepAlive(this);
            return h;
        }
        /// <summary>
        /// These properties are write-only; values are read back only through Equals, hashing and
        /// op_Assign.
        /// </summary>
        public Rectangle2D Position
        {
            set
            {
                m_position = value;
            }
        }
        public String Text
        {
            set
            {
                m_text = value;
            }
        }
        public DataMatrixType Type
        {
            set
            {
                m_type = value;
            }
        }
        /// <summary>
        /// Copies the fields; the text string is shared, not cloned. Throws if rhs is null.
        /// </summary>
        public void op_Assign(DataMatrix rhs)
        {
            m_position = rhs.m_position;
            m_text = rhs.m_text;
            m_type = rhs.m_type;
        }
        private Rectangle2D m_position;
        private String m_text;
        private DataMatrixType m_type;
    }
}
