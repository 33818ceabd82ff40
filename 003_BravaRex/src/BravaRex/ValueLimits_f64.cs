using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// Describes an interval for valid values.
    ///
    /// If min or max is null, no limit on that side
    /// </summary>
    [DebuggerDisplay("MinValue={MinValue}, MaxValue={MaxValue}, IsEmptyInterval={IsEmptyInterval}")]
    public partial struct ValueLimits_f64
    {
        /// <summary>
        /// Constructs a new instance from the given limits
        /// </summary>
        public ValueLimits_f64( Double? minValue, Double? maxValue )
        {
            // Either bound may be null, which leaves the interval open on that side.
            m_minValue = minValue;
            m_maxValue = maxValue;
        }

        /// <summary>
        /// Sets the MaxValue property
        /// </summary>
        public Double? MaxValue
        {
            set
            {
                m_maxValue = value;
            }
        }

        /// <summary>
        /// Sets the MinValue property
        /// </summary>
        public Double? MinValue
        {
            set
            {
                m_minValue = value;
            }
        }

        /// <summary>
        /// Returns true if the two instances are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean Equals(ValueLimits_f64 lhs, ValueLimits_f64 rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Returns true if two instances are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean Equals(ValueLimits_f64 other)
        {
            // Nullable equality treats two nulls as equal and a null as unequal to any value, so
            // (null, 5) differs from (0, 5).
            return ( m_minValue.Equals( other.m_minValue) && m_maxValue.Equals( other.m_maxValue ) );
        }

        /// <summary>
        /// Returns true if an instance is equal to an object.
        ///
        /// This method will return false if the specified object does not have the same type as this instance.
        /// </summary>
        [return : MarshalAs(UnmanagedType.U1)]
        public override Boolean Equals( Object obj )
        {
            if( null == obj ) return false;
            Type lhs_type = GetType();
            Type rhs_type = obj.GetType();
            // A boxed value of any other type is never equal, even one holding the same numbers.
            if( lhs_type != rhs_type ) return false;

            return Equals( (ValueLimits_f64)obj );
        }

        /// <summary>
        /// Returns a hash code for an instance.
        /// </summary>
        public override Int32 GetHashCode()
        {
            // The XOR makes swapped bounds hash alike: (1, 2) and (2, 1) collide but compare
            // unequal. Equal instances always hash alike.
            return  m_maxValue.GetHashCode() ^
                    m_minValue.GetHashCode() ;
        }

        /// <summary>
        /// Returns a readable form of this instance
        /// </summary>
        public override String ToString()
        {
            // A null bound formats as empty text, so (null, 3) reads ", 3".
            return String.Format( "{0}, {1}", m_minValue, m_maxValue );
        }

        /// <summary>
        /// Determines whether two instances are equal
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator == (ValueLimits_f64 lhs, ValueLimits_f64 rhs)
        {
            return ( lhs.m_minValue.Equals(rhs.m_minValue) && lhs.m_maxValue.Equals(rhs.m_maxValue) );
        }

        /// <summary>
        /// Determines whether two instances differ
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator != (ValueLimits_f64 lhs, ValueLimits_f64 rhs)
        {
            // Defined as the negation of ==, so the two operators can never disagree.
            return (0 == (  (lhs == rhs) ? 1 : 0 ));
        }
        Double? m_minValue;
        Double? m_maxValue;
    }
}
