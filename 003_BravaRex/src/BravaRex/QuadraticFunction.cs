namespace BravaRex
{
    using System;
    using System.Diagnostics;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    [DebuggerDisplay("A={Quadratic}, B={Linear}, C={Constant}, IsDefault={IsDefault}")]
    public partial struct QuadraticFunction
    {
#pragma warning disable 1591, 414
        private float m_a;
        private float m_b;
        private float m_c;
#pragma warning restore 1591, 414
        public QuadraticFunction(float a, float b, float c)
        {
            m_a = a;
            m_b = b;
            m_c = c;
        }

        /// <summary>
        /// Compares two <see cref="QuadraticFunction"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(QuadraticFunction lhs, QuadraticFunction rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Compares this object instance to another <see cref="QuadraticFunction"/> instance for equality.
        /// </summary>
        /// <param name="other">The <see cref="QuadraticFunction"/> to compare to this one.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(QuadraticFunction other)
        {
            // NaN coefficients count as equal here but not under ==.
            return 
                m_a.Equals(other.m_a) 
                && m_b.Equals(other.m_b) 
                && m_c.Equals(other.m_c);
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
            // Only an exact QuadraticFunction can match.
            if (GetType() != objType) { return false; }
            return Equals((QuadraticFunction)obj);
        }

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        /// <returns>The hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The hash is an XOR of the coefficient hashes. For example, (a, b, c) and (b, a, c)
            // hash alike but are unequal.
            return m_a.GetHashCode() ^ (m_b.GetHashCode() ^ (m_c.GetHashCode()));
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>A string that represents this instance.</returns>
        public override string ToString()
        {
            // The coefficients are printed in the order Quadratic, Linear, Constant, using the
            // current culture.
            return string.Format("{0}, {1}, {2}", Quadratic, Linear, Constant);
        }

        /// <summary>
        /// Quadratic is the a coefficient.
        /// </summary>
        public float Quadratic
        {
            get { return m_a; }
            set
            {
                m_a = value;
            }
        }

        /// <summary>
        /// Linear is the b coefficient.
        /// </summary>
        public float Linear
        {
            get { return m_b; }
            set
            {
                m_b = value;
            }
        }

        /// <summary>
        /// Constant is the c coefficient.
        /// </summary>
        public float Constant
        {
            get { return m_c; }
            set
            {
                m_c = value;
            }
        }

        /// <summary>
        /// This is true when all three coefficients match Default under Equals.
        /// </summary>
        public bool IsDefault {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return Equals(Default); }
        }

        /// <summary>
        /// Compares two <see cref="QuadraticFunction"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(QuadraticFunction lhs, QuadraticFunction rhs)
        {
            // This uses IEEE comparison, so any NaN coefficient makes == false.
            return 
                lhs.m_a == rhs.m_a 
                && lhs.m_b == rhs.m_b 
                && lhs.m_c == rhs.m_c;
        }
        /// <summary>
        /// Compares two <see cref="QuadraticFunction"/> instances for inequality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>false</c> if the values are equal; otherwise <c>true</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(QuadraticFunction lhs, QuadraticFunction rhs)
        {
            // This is the exact negation of ==.
            return !(lhs == rhs);
        }
    }
}
