namespace BravaRex
{
    using System;
    using System.Diagnostics;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    [DebuggerDisplay("Point1={Point1}, Point2={Point2}, Width={Width}, IsDefault={IsDefault}")]
    public partial struct ProfileSection
    {
#pragma warning disable 1591, 414
        private float m_point1;
        private float m_point2;
        private float m_width;
#pragma warning restore 1591, 414
        public ProfileSection(float point1, float point2, float width)
        {
            m_point1 = point1;
            m_point2 = point2;
            m_width = width;
        }

        /// <summary>
        /// Compares two <see cref="ProfileSection"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(ProfileSection lhs, ProfileSection rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Compares this object instance to another <see cref="ProfileSection"/> instance for equality.
        /// </summary>
        /// <param name="other">The <see cref="ProfileSection"/> to compare to this one.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(ProfileSection other)
        {
            // Equals treats NaN as equal to NaN, while == below does not.
            return 
                m_point1.Equals(other.m_point1) 
                && m_point2.Equals(other.m_point2) 
                && m_width.Equals(other.m_width);
        }

        /// <summary>
        /// Compares this object instance to another object for equality.
        /// </summary>
        /// <param name="obj">The object to be compared.</param>
        /// <returns>Is <c>true</c> if the underlying var types are the same
        /// and the value is equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            var objType = obj.GetType();
            // Only a boxed ProfileSection can match. A ProfileStripe with the same Point1, Point2
            // and Width is still unequal.
            if (GetType() != objType) { return false; }
            return Equals((ProfileSection)obj);
        }

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        /// <returns>The hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The XOR combination is symmetric. For example, sections (1, 2, w) and (2, 1, w) get
            // the same hash but compare unequal.
            return m_point1.GetHashCode() ^ (m_point2.GetHashCode() ^ (m_width.GetHashCode()));
        }

        /// <summary>
        /// The output is "Point1, Point2, Width" and is formatted with the current culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}", Point1, Point2, Width);
        }

        /// <summary>
        /// This is true when all three fields match Default under Equals.
        /// </summary>
        public bool IsDefault {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return Equals(Default); }
        }

        public float Point1
        {
            get { return m_point1; }
            set
            {
                m_point1 = value;
            }
        }

        public float Point2
        {
            get { return m_point2; }
            set
            {
                m_point2 = value;
            }
        }

        public float Width
        {
            get { return m_width; }
            set
            {
                m_width = value;
            }
        }

        /// <summary>
        /// Compares two <see cref="ProfileSection"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(ProfileSection lhs, ProfileSection rhs)
        {
            // This uses IEEE comparison, so a NaN field makes == false.
            return 
                lhs.m_point1 == rhs.m_point1 
                && lhs.m_point2 == rhs.m_point2 
                && lhs.m_width == rhs.m_width;
        }
        /// <summary>
        /// Compares two <see cref="ProfileSection"/> instances for inequality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>false</c> if the values are equal; otherwise <c>true</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(ProfileSection lhs, ProfileSection rhs)
        {
            // This is the exact negation of ==.
            return !(lhs == rhs);
        }
    }
}
