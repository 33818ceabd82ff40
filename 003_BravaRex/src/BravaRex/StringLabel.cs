/*
 * A text label placed at a Point2D position, with value equality. Null text is allowed and is
 * handled in equality and hashing.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    [DebuggerDisplay("Text={Text}")]
    public struct StringLabel
    {
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator ==(StringLabel lhs, StringLabel rhs)
        {
            // String == compares by value, so null text equals only null text.
            return lhs.m_text == rhs.m_text && lhs.m_position == rhs.m_position;
        }
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator !=(StringLabel lhs, StringLabel rhs)
        {
            return !(lhs == rhs);
        }

        private string m_text;
        private Point2D m_position;

        public StringLabel(string text, Point2D position)
        {
            m_text = text;
            m_position = position;
        }

        public static bool Equals(StringLabel lhs, StringLabel rhs)
        {
            return lhs.Equals(rhs);
        }

        public bool Equals(StringLabel other)
        {
            // The static string.Equals accepts null on either side without throwing.
            return string.Equals(m_text, other.m_text) && m_position.Equals(other.m_position);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            var lhsType = GetType();
            var rhsType = obj.GetType();
            if (lhsType != rhsType) { return false; }
            return Equals((StringLabel)obj);
        }

        public override int GetHashCode()
        {
            // Null text hashes as 0, so the result is then just the position's hash.
            return (m_text == null ? 0 : m_text.GetHashCode()) ^ m_position.GetHashCode();
        }

        public override string ToString()
        {
            // Formats as "Text, Position". Null text prints as empty.
            return string.Format("{0}, {1}", Text, Position);
        }

        public Point2D Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }
}
