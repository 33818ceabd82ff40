namespace BravaRex
{
    using System;
    using System.Diagnostics;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    [DebuggerDisplay("Point={Point}, Magnitude={Magnitude}, IsDefault={IsDefault}")]
    public partial struct ProfileRidge
    {
#pragma warning disable 1591, 414
        private float m_point;
        private float m_magnitude;
        private Polarity m_polarity;
#pragma warning restore 1591, 414
        public ProfileRidge(float point, float magnitude, Polarity polarity)
        {
            m_point = point;
            m_magnitude = magnitude;
            m_polarity = polarity;
        }

        /// <summary>
        /// Compares two <see cref="ProfileRidge"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(ProfileRidge lhs, ProfileRidge rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Compares this object instance to another <see cref="ProfileRidge"/> instance for equality.
        /// </summary>
        /// <param name="other">The <see cref="ProfileRidge"/> to compare to this one.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(ProfileRidge other)
        {
            // Equals treats NaN as equal to NaN. The == operator does not, so the two can disagree
            // for a ridge holding NaN.
            return 
                m_point.Equals(other.m_point) 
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
            // A different runtime type, including another profile struct with the same fields,
            // never compares equal.
            if (GetType() != objType) { return false; }
            return Equals((ProfileRidge)obj);
        }

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        /// <returns>The hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The hash combines the three field hashes by XOR. Equal ridges (under Equals) always
            // get equal hashes through this combination.
            return m_point.GetHashCode() ^ (m_magnitude.GetHashCode() ^ (m_polarity.GetHashCode()));
        }

        public override string ToString()
        {
            // The output is "Point, Magnitude, Polarity" and uses the current culture for numbers.
            return string.Format("{0}, {1}, {2}", Point, Magnitude, Polarity);
        }

        /// <summary>
        /// This is true when every field matches Default under Equals.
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

        public float Point
        {
            get { return m_point; }
            set
            {
                m_point = value;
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

        /// <summary>
        /// Compares two <see cref="ProfileRidge"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(ProfileRidge lhs, ProfileRidge rhs)
        {
            // This uses IEEE float comparison, so a NaN Point or Magnitude makes == false and !=
            // true.
            return 
                lhs.m_point == rhs.m_point 
                && lhs.m_magnitude == rhs.m_magnitude 
                && lhs.m_polarity == rhs.m_polarity;
        }
        /// <summary>
        /// Compares two <see cref="ProfileRidge"/> instances for inequality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>false</c> if the values are equal; otherwise <c>true</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(ProfileRidge lhs, ProfileRidge rhs)
        {
            // This is always the exact negation of ==.
            return !(lhs == rhs);
        }
    }
}
