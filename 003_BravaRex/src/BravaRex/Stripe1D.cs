/*
 * Holds one detected stripe as seven mutable fields: two end points, width, magnitude, polarity
 * and two scan-line positions. The constructor and setters store values unchanged. The Equals
 * overloads compare all seven fields, GetHashCode mixes the same seven, and op_Assign overwrites
 * every field from another instance in place. Nothing is validated, so any combination of values
 * can be stored and compared.
 */
namespace BravaRex
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    using size_t = System.IntPtr;
    using sbyte_t = System.SByte;
    using byte_t = System.Byte;

    /// <summary>
    /// Plain value holder: equality and hashing compare every field, and the properties
    /// read and write those fields.
    /// </summary>
    [DebuggerDisplay("Width={Width}, Magnitude={Magnitude}, Position1={Position1}, Position2={Position2}")]
    public class Stripe1D
    {
        /// <summary>
        /// Each of these seven fields takes part in Equals, GetHashCode and op_Assign. A field
        /// added here has to be added to all three, or equal objects could hash differently or an
        /// assignment could leave a stale value.
        /// </summary>
        Point2D m_point1;
        Point2D m_point2;
        float m_width;
        float m_magnitude;
        BravaRex.Polarity m_polarity;
        float m_position1;
        float m_position2;

        /// <summary>
        /// Arguments are stored as given, so a negative width or a Position1 larger than Position2
        /// is kept.
        /// </summary>
        public Stripe1D(Point2D point1, Point2D point2, float width, float magnitude, BravaRex.Polarity polarity, float position1, float position2)
        {
            // Setup member variables
            m_point1 = point1;
            m_point2 = point2;
            m_width = width;
            m_magnitude = magnitude;
            m_polarity = polarity;
            m_position1 = position1;
            m_position2 = position2;

        }

        /// <summary>
        /// Two nulls are equal and a null against a non-null is not; otherwise the typed instance
        /// Equals decides.
        /// </summary>
        public static bool Equals(Stripe1D lhs, Stripe1D rhs)
        {
            return lhs is null ? rhs is null : lhs.Equals(rhs);
        }

        public bool Equals(Stripe1D other)
        {
            // No == operator is declared in this class, so this is a reference check against null.
            if (other == null)
                return false;

            // float.Equals is used instead of ==, so two NaN values count as equal here; the &&
            // chain stops at the first field that differs.
            bool ret = (                m_point1.Equals(other.m_point1)
                            &&          m_point2.Equals(other.m_point2)
                            &&          m_width.Equals(other.m_width)
                            &&          m_magnitude.Equals(other.m_magnitude)
                            &&          m_polarity.Equals(other.m_polarity)
                            &&          m_position1.Equals(other.m_position1)
                            &&          m_position2.Equals(other.m_position2) );

            GC.KeepAlive(this);

            return ret;        
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
                return false;

            var otherType = obj.GetType();

            // Requires an exact runtime type match, so an instance of a derived class never equals
            // a plain Stripe1D, even with identical fields.
            if (GetType() != otherType)
                return false;

            return Equals((Stripe1D)obj);
        }

        public override int GetHashCode()
        {
            // XOR ignores field order, so Position1 = 1, Position2 = 2 hashes the same as the
            // swapped pair, and equal Position1 and Position2 cancel out; Equals still tells such
            // objects apart.
            int hash =              m_width.GetHashCode() ^
                                    m_magnitude.GetHashCode() ^
                                    m_position1.GetHashCode() ^
                                    m_position2.GetHashCode() ^
                                    m_polarity.GetHashCode() ^
                                    m_point1.GetHashCode() ^
                                    m_point2.GetHashCode();

            GC.KeepAlive(this);

            return hash;
        }

        [SpecialName]
        public void op_Assign(Stripe1D rhs)
        {
            // Copies every field of rhs into this instance, so references already held to it see
            // the new values. A null rhs throws NullReferenceException on the first read.
            m_point1 = rhs.m_point1;
            m_point2 = rhs.m_point2;
            m_width = rhs.m_width;
            m_magnitude = rhs.m_magnitude;
            m_polarity = rhs.m_polarity;
            m_position1 = rhs.m_position1;
            m_position2 = rhs.m_position2;
        }

        /// <summary>
        /// First end point of the stripe in surface coordinates.
        /// </summary>
        public BravaRex.Point2D Point1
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
        /// <summary>
        /// Second end point of the stripe in surface coordinates.
        /// </summary>
        public BravaRex.Point2D Point2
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
        /// <summary>
        /// Width of the stripe measured perpendicular to the stripe's longitudinal axis.
        /// </summary>
        public float Width
        {
            get
            {
                return m_width;
            }
            set
            {
                m_width = value;
            }
            
        }
        /// <summary>
        /// Mean height of the stripe (in surface value units).
        /// </summary>
        public float Magnitude
        {
            get
            {
                return m_magnitude;
            }
            set
            {
                m_magnitude = value;
            }
            
        }
        /// <summary>
        /// Polarity of the stripe.
        /// </summary>
        public BravaRex.Polarity Polarity
        {
            get
            {
                return m_polarity;
            }
            set
            {
                m_polarity = value;
            }
            
        }
        /// <summary>
        /// Position of the stripe's start along the scan line.
        /// </summary>
        public float Position1
        {
            get
            {
                return m_position1;
            }
            set
            {
                m_position1 = value;
            }
            
        }
        /// <summary>
        /// Position of the stripe's end along the scan line.
        /// </summary>
        public float Position2
        {
            get
            {
                return m_position2;
            }
            set
            {
                m_position2 = value;
            }
            
        }
    }
}
