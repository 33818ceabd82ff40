namespace BravaRex
{
    using System;
    using System.Diagnostics;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    [DebuggerDisplay("Point1={Point1}, Point2={Point2}, Width={Width}, Magnitude={Magnitude}, IsDefault={IsDefault}")]
    public partial struct ProfileStripe
    {
#pragma warning disable 1591, 414
        private float m_point1;
        private float m_point2;
        private float m_width;
        private float m_magnitude;
        private Polarity m_polarity;
#pragma warning restore 1591, 414
        public ProfileStripe(float point1, float point2, float width, float magnitude, Polarity polarity)
        {
            m_point1 = point1;
            m_point2 = point2;
            m_width = width;
            m_magnitude = magnitude;
            m_polarity = polarity;
        }

        /// <summary>
        /// Compares two <see cref="ProfileStripe"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(ProfileStripe lhs, ProfileStripe rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Compares this object instance to another <see cref="ProfileStripe"/> instance for equality.
        /// </summary>
        /// <param name="other">The <see cref="ProfileStripe"/> to compare to this one.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(ProfileStripe other)
        {
            // All five fields must match. Float fields use Equals semantics, so NaN matches NaN
            // here.
            return 
                m_point1.Equals(other.m_point1) 
                && m_point2.Equals(other.m_point2) 
                && m_width.Equals(other.m_width) 
                && m_magnitude.Equals(other.m_magnitude) 
                && m_polarity.Equals(other.m_polarity);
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
            // Only an exact ProfileStripe can match, even when another type has the same field
            // values.
            if (GetType() != objType) { return false; }
            return Equals((ProfileStripe)obj);
        }

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        /// <returns>The hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // This is a nested XOR of the five field hashes. Swapping Point1 and Point2 leaves the
            // hash unchanged.
            return m_point1.GetHashCode() ^ (m_point2.GetHashCode() ^ (m_width.GetHashCode() ^ (m_magnitude.GetHashCode() ^ (m_polarity.GetHashCode()))));
        }

        public override string ToString()
        {
            // The output is "Point1, Point2, Width, Magnitude, Polarity" and is formatted with the
            // current culture.
            return string.Format("{0}, {1}, {2}, {3}, {4}", Point1, Point2, Width, Magnitude, Polarity);
        }

        /// <summary>
        /// This is true when all five fields match Default under Equals.
        /// </summary>
        public bool IsDefault {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return Equals(Default); }
        }

        public float Magnitude
        {
            get { return m_magnitude; }
            set
            {
                m_magnitude = value;
            }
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

        public Polarity Polarity
        {
            get { return m_polarity; }
            set
            {
                m_polarity = value;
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
        /// Compares two <see cref="ProfileStripe"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(ProfileStripe lhs, ProfileStripe rhs)
        {
            // This uses IEEE float comparison, so a NaN in any float field makes == false, unlike
            // Equals.
            return 
                lhs.m_point1 == rhs.m_point1 
                && lhs.m_point2 == rhs.m_point2 
                && lhs.m_width == rhs.m_width 
                && lhs.m_magnitude == rhs.m_magnitude 
                && lhs.m_polarity == rhs.m_polarity;
        }
        /// <summary>
        /// Compares two <see cref="ProfileStripe"/> instances for inequality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>false</c> if the values are equal; otherwise <c>true</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(ProfileStripe lhs, ProfileStripe rhs)
        {
            // This is the exact negation of ==.
            return !(lhs == rhs);
        }
    }
}
