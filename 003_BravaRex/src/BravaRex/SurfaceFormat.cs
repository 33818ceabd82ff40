/*
 * Describes a surface's size, element type and the offset and scale of its x, y and z axes as nine
 * mutable fields. It carries values only: the constructor and setters store them unchecked, and
 * the Equals overloads compare all nine. GetHashCode XORs the nine hashes, and op_Assign copies
 * all nine in place. The debugger display shows only width, height, XOffset, XScale and YOffset.
 */
namespace BravaRex
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    using size_t = System.IntPtr;
    using sbyte_t = System.SByte;
    using byte_t = System.Byte;

    [DebuggerDisplay("Width={Width}, Height={Height}, XOffset={XOffset}, XScale={XScale}, YOffset={YOffset}")]
    public partial class SurfaceFormat
    {
        /// <summary>
        /// Each of these nine fields is compared in Equals, hashed in GetHashCode and copied in
        /// op_Assign, so the three must stay in step when a field is added.
        /// </summary>
        int m_width;
        int m_height;
        BravaRex.PlainType m_type;
        double m_xOffset;
        double m_xScale;
        double m_yOffset;
        double m_yScale;
        double m_zOffset;
        double m_zScale;

        /// <summary>
        /// Nothing is checked, so zero or negative sizes and a zero scale are stored as given.
        /// </summary>
        public SurfaceFormat(int width, int height, BravaRex.PlainType type, double xOffset, double xScale, double yOffset, double yScale, double zOffset, double zScale)
        {
            // Setup member variables
            m_width = width;
            m_height = height;
            m_type = type;
            m_xOffset = xOffset;
            m_xScale = xScale;
            m_yOffset = yOffset;
            m_yScale = yScale;
            m_zOffset = zOffset;
            m_zScale = zScale;

        }

        public static bool Equals(SurfaceFormat lhs, SurfaceFormat rhs)
        {
            // Two nulls are equal and a null against a non-null is not; otherwise the instance
            // Equals decides.
            return lhs is null ? rhs is null : lhs.Equals(rhs);
        }

        public bool Equals(SurfaceFormat other)
        {
            if (other == null)
                return false;

            // The ints and the PlainType value compare exactly, while the doubles use
            // double.Equals, under which NaN equals NaN. The && chain stops at the first mismatch.
            bool ret = (                m_width.Equals(other.m_width)
                            &&          m_height.Equals(other.m_height)
                            &&          m_type.Equals(other.m_type)
                            &&          m_xOffset.Equals(other.m_xOffset)
                            &&          m_xScale.Equals(other.m_xScale)
                            &&          m_yOffset.Equals(other.m_yOffset)
                            &&          m_yScale.Equals(other.m_yScale)
                            &&          m_zOffset.Equals(other.m_zOffset)
                            &&          m_zScale.Equals(other.m_zScale) );

            GC.KeepAlive(this);

            return ret;        
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
                return false;

            var otherType = obj.GetType();

            // Requires an exact type match, so a derived-class instance never equals a base
            // SurfaceFormat.
            if (GetType() != otherType)
                return false;

            return Equals((SurfaceFormat)obj);
        }

        public override int GetHashCode()
        {
            // An int hashes to its own value, so width 4 with height 4 cancels to 0, the same as
            // width 7 with height 7; Equals still separates such formats.
            int hash =              m_width.GetHashCode() ^
                                    m_height.GetHashCode() ^
                                    m_xOffset.GetHashCode() ^
                                    m_xScale.GetHashCode() ^
                                    m_yOffset.GetHashCode() ^
                                    m_yScale.GetHashCode() ^
                                    m_zOffset.GetHashCode() ^
                                    m_zScale.GetHashCode() ^
                                    m_type.GetHashCode();

            GC.KeepAlive(this);

            return hash;
        }

        [SpecialName]
        public void op_Assign(SurfaceFormat rhs)
        {
            // Copies all nine fields from rhs in place; a null rhs throws NullReferenceException
            // before any field changes.
            m_width = rhs.m_width;
            m_height = rhs.m_height;
            m_type = rhs.m_type;
            m_xOffset = rhs.m_xOffset;
            m_xScale = rhs.m_xScale;
            m_yOffset = rhs.m_yOffset;
            m_yScale = rhs.m_yScale;
            m_zOffset = rhs.m_zOffset;
            m_zScale = rhs.m_zScale;
        }

        /// <summary>
        /// Width of the surface.
        /// </summary>
        public int Width
        {
            set
            {
                m_width = value;
            }
            get { return m_width; }
            
        }
        /// <summary>
        /// Height of the surface.
        /// </summary>
        public int Height
        {
            set
            {
                m_height = value;
            }
            get { return m_height; }
            
        }
        /// <summary>
        /// Value type of the surface.
        /// </summary>
        public BravaRex.PlainType Type
        {
            set
            {
                m_type = value;
            }
            get { return m_type; }
            
        }
        /// <summary>
        /// Horizontal offset of the surface coordinates.
        /// </summary>
        public double XOffset
        {
            set
            {
                m_xOffset = value;
            }
            get { return m_xOffset; }
            
        }
        /// <summary>
        /// Horizontal scale of the surface coordinates.
        /// </summary>
        public double XScale
        {
            set
            {
                m_xScale = value;
            }
            get { return m_xScale; }
            
        }
        /// <summary>
        /// Vertical offset of the surface coordinates.
        /// </summary>
        public double YOffset
        {
            set
            {
                m_yOffset = value;
            }
            get { return m_yOffset; }
            
        }
        /// <summary>
        /// Vertical scale of the surface coordinates.
        /// </summary>
        public double YScale
        {
            set
            {
                m_yScale = value;
            }
            get { return m_yScale; }
            
        }
        /// <summary>
        /// Offset of the surface values.
        /// </summary>
        public double ZOffset
        {
            set
            {
                m_zOffset = value;
            }
            get { return m_zOffset; }
            
        }
        /// <summary>
        /// Scale of the surface values.
        /// </summary>
        public double ZScale
        {
            set
            {
                m_zScale = value;
            }
            get { return m_zScale; }
            
        }
    }
}
