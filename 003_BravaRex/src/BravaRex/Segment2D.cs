using System;
using System.Diagnostics;
namespace BravaRex
{
    /// <summary>
    /// The debugger shows Length, which is not a member of this struct.
    /// </summary>
    [DebuggerDisplay("X1={X1}, Y1={Y1}, X2={X2}, Y2={Y2}, Length={Length}")]
    public struct Segment2D
    {
        /// <summary>
        /// Both endpoints are compared in order, so a segment and its reverse are not equal.
        /// </summary>
        private Point2D m_point1;
        private Point2D m_point2;
        public Segment2D(Point2D point1, Point2D point2)
        {
            m_point1 = point1;
            m_point2 = point2;
        }
        /// <summary>
        /// Static helper that forwards to the instance comparison; it is never null-sensitive
        /// because the struct is a value type.
        /// </summary>
        public static bool Equals(Segment2D lhs, Segment2D rhs)
        {
            return lhs.Equals(rhs);
        }
        public bool Equals(Segment2D other)
        {
            return m_point1.Equals(other.m_point1) && m_point2.Equals(other.m_point2);
        }
        /// <summary>
        /// Rejects boxed values of any other type before unboxing, so the cast cannot throw.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (GetType() != obj.GetType())
            {
                return false;
            }
            Segment2D b = (Segment2D) (obj);
            return this.Equals(b);
        }
        /// <summary>
        /// XOR makes the hash symmetric, so a reversed segment hashes the same even though Equals
        /// says it differs.
        /// </summary>
        public override int GetHashCode()
        {
            return m_point2.GetHashCode() ^ m_point1.GetHashCode();
        }
        public override string ToString()
        {
            // Prints each point through its own ToString and then its raw coordinates again.
            return String.Format("{0}, {1}, {2}, {3}, {4}, {5}", Point1, Point2, m_point1.X, m_point1.Y, m_point2.X, m_point2.Y);
        }
        public Point2D Point1
        {
            get
            {
                return m_point1;
            }
            set
            {
                m_point1 = value;
            }
        }
        public Point2D Point2
        {
            get
            {
                return m_point2;
            }
            set
            {
                m_point2 = value;
            }
        }
        public float X1
        {
            get
            {
                return m_point1.X;
            }
        }
        public float X2
        {
            get
            {
                return m_point2.X;
            }
        }
        public float Y1
        {
            get
            {
                return m_point1.Y;
            }
        }
        public float Y2
        {
            get
            {
                return m_point2.Y;
            }
        }
        /// <summary>
        /// Uses the point operators rather than Equals, so the two paths stay in step only while
        /// Point2D keeps them consistent.
        /// </summary>
        public static bool operator == (Segment2D lhs, Segment2D rhs)
        {
            return lhs.m_point1 == rhs.m_point1 && lhs.m_point2 == rhs.m_point2;
        }
        public static bool operator != (Segment2D lhs, Segment2D rhs)
        {
            return !(lhs == rhs);
        }
    }
}
