namespace BravaRex
{
    using System;
    using System.Diagnostics;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    [DebuggerDisplay("Point={Point}, Magnitude={Magnitude}, IsDefault={IsDefault}")]
    public partial struct ProfileEdge
    {
#pragma warning disable 1591, 414
        private float m_point;
        private float m_magnitude;
        private EdgeTransition m_transition;
#pragma warning restore 1591, 414
        public ProfileEdge(float point, float magnitude, EdgeTransition transition)
        {
            m_point = point;
            m_magnitude = magnitude;
            m_transition = transition;
        }

        /// <summary>
        /// Compares two <see cref="ProfileEdge"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(ProfileEdge lhs, ProfileEdge rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Compares this object instance to another <see cref="ProfileEdge"/> instance for equality.
        /// </summary>
        /// <param name="other">The <see cref="ProfileEdge"/> to compare to this one.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(ProfileEdge other)
        {
            // Float Equals treats NaN as equal to NaN, while the == operator below does not. For
            // example, an edge with Point = NaN equals itself through Equals but not through ==.
            return 
                m_point.Equals(other.m_point) 
                && m_magnitude.Equals(other.m_magnitude) 
                && m_transition.Equals(other.m_transition);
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
            // Only an exact ProfileEdge matches. A boxed value of any other type gives false.
            if (GetType() != objType) { return false; }
            return Equals((ProfileEdge)obj);
        }

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        /// <returns>The hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The hash is an XOR of the three field hashes. Edges whose fields are swapped between
            // Point and Magnitude can therefore hash alike, but they still compare unequal.
            return m_point.GetHashCode() ^ (m_magnitude.GetHashCode() ^ (m_transition.GetHashCode()));
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>A string that represents this instance.</returns>
        public override string ToString()
        {
            // The output is "Point, Magnitude, Transition" and is formatted with the current
            // culture, so the decimal separator can vary.
            return string.Format("{0}, {1}, {2}", Point, Magnitude, Transition);
        }

        /// <summary>
        /// This compares against Default with Equals, so a NaN field is matched the same way Equals
        /// matches it.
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

        public EdgeTransition Transition
        {
            get { return m_transition; }
            set
            {
                m_transition = value;
            }
        }

        /// <summary>
        /// Compares two <see cref="ProfileEdge"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(ProfileEdge lhs, ProfileEdge rhs)
        {
            // This uses IEEE comparison: NaN fields make the operator return false even for the
            // same value, unlike Equals.
            return 
                lhs.m_point == rhs.m_point 
                && lhs.m_magnitude == rhs.m_magnitude 
                && lhs.m_transition == rhs.m_transition;
        }
        /// <summary>
        /// Compares two <see cref="ProfileEdge"/> instances for inequality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>false</c> if the values are equal; otherwise <c>true</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(ProfileEdge lhs, ProfileEdge rhs)
        {
            // This is defined as the negation of ==, so it returns true for any edge with a NaN
            // field.
            return !(lhs == rhs);
        }
    }
}
