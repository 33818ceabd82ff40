/*
 * Three splitting settings: maximum distance, minimum area and an optional maximum area. They come
 * with value equality and an IsDefault check against the Default instance. A null MaxArea is a
 * distinct state that counts in equality, hashing and formatting.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    [DebuggerDisplay("MaxDistance={MaxDistance}, MinArea={MinArea}, MaxArea={MaxArea}, IsDefault={IsDefault}")]
    public partial struct SplittingParams
    {
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator ==(SplittingParams lhs, SplittingParams rhs)
        {
            // The int? is compared with Equals, so two nulls are equal and null never equals a set
            // value.
            return lhs.m_maxDistance == rhs.m_maxDistance && lhs.m_minArea == rhs.m_minArea && lhs.m_maxArea.Equals(rhs.m_maxArea);
        }
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator !=(SplittingParams lhs, SplittingParams rhs)
        {
            return !(lhs == rhs);
        }

        private int m_maxDistance;
        private int m_minArea;
        private int? m_maxArea;

        public SplittingParams(int maxDistance, int minArea, int? maxArea)
        {
            m_maxDistance = maxDistance;
            m_minArea = minArea;
            m_maxArea = maxArea;
        }

        public static bool Equals(SplittingParams lhs, SplittingParams rhs)
        {
            return lhs.Equals(rhs);
        }

        public bool Equals(SplittingParams other)
        {
            return m_maxDistance.Equals(other.m_maxDistance) && m_minArea.Equals(other.m_minArea) && m_maxArea.Equals(other.m_maxArea);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            var lhsType = GetType();
            var rhsType = obj.GetType();
            if (lhsType != rhsType) { return false; }
            return Equals((SplittingParams)obj);
        }

        public override int GetHashCode()
        {
            // A nullable with no value hashes as 0, so a null MaxArea adds nothing. For example,
            // 10, 4, null gives 10^4 = 14.
            return m_maxDistance.GetHashCode() ^ (m_minArea.GetHashCode() ^ m_maxArea.GetHashCode());
        }

        public override string ToString()
        {
            // A null MaxArea formats as empty text, for example "10, 4, ".
            return string.Format("{0}, {1}, {2}", MaxDistance, MinArea, MaxArea);
        }

        public bool IsDefault
        {
            [return: MarshalAs(UnmanagedType.I1)]
            get
            { return Equals(Default); }
        }

        public int? MaxArea
        {
            get { return m_maxArea; }
            set { m_maxArea = value; }
        }

        public int MaxDistance
        {
            get { return m_maxDistance; }
            set { m_maxDistance = value; }
        }

        public int MinArea
        {
            get { return m_minArea; }
            set { m_minArea = value; }
        }
    }
}
