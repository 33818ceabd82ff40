namespace BravaRex
{
    using System;
    using System.Diagnostics;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    [DebuggerDisplay("Start={Start}, Length={Length}, IsDefault={IsDefault}")]
    public partial struct Range
    {
#pragma warning disable 1591, 414
        private int m_start;
        private int m_length;
#pragma warning restore 1591, 414
        /// <summary>
        /// The values are stored as given, with no check. A negative length or a start plus length
        /// that overflows is accepted.
        /// </summary>
        public Range(int start, int length)
        {
            m_start = start;
            m_length = length;
        }

        /// <summary>
        /// Compares two <see cref="Range"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(Range lhs, Range rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Compares this object instance to another <see cref="Range"/> instance for equality.
        /// </summary>
        /// <param name="other">The <see cref="Range"/> to compare to this one.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(Range other)
        {
            // For integers, Equals and == agree because there is no NaN case.
            return 
                m_start.Equals(other.m_start) 
                && m_length.Equals(other.m_length);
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
            // Only an exact Range matches a boxed argument.
            if (GetType() != objType) { return false; }
            return Equals((Range)obj);
        }

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        /// <returns>The hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The hash is the XOR of start and length. For example, (3, 5) and (5, 3) both hash to
            // 6 but compare unequal, and any range with start equal to length hashes to 0.
            return m_start.GetHashCode() ^ (m_length.GetHashCode());
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>A string that represents this instance.</returns>
        public override string ToString()
        {
            // The output is "Start, Length", for example "3, 5".
            return string.Format("{0}, {1}", Start, Length);
        }

        /// <summary>
        /// This is true when both fields match Default.
        /// </summary>
        public bool IsDefault {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return Equals(Default); }
        }

        public int Length
        {
            get { return m_length; }
            set
            {
                m_length = value;
            }
        }

        public int Start
        {
            get { return m_start; }
            set
            {
                m_start = value;
            }
        }

        /// <summary>
        /// Compares two <see cref="Range"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(Range lhs, Range rhs)
        {
            // The result is the same as Equals, because both fields are integers.
            return 
                lhs.m_start == rhs.m_start 
                && lhs.m_length == rhs.m_length;
        }
        /// <summary>
        /// Compares two <see cref="Range"/> instances for inequality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>false</c> if the values are equal; otherwise <c>true</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(Range lhs, Range rhs)
        {
            // This is the exact negation of ==.
            return !(lhs == rhs);
        }
    }
}
