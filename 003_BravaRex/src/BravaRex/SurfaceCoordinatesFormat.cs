/*
 * Holds an offset and a scale for each of the two surface axes as mutable doubles, with value
 * equality over all four. The constructor and setters store values unchecked, and the Equals
 * overloads compare field by field. GetHashCode XORs the four hashes, and op_Assign overwrites all
 * four from another instance in place.
 */
namespace BravaRex
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    using size_t = System.IntPtr;
    using sbyte_t = System.SByte;
    using byte_t = System.Byte;

    /// <exclude />
    [DebuggerDisplay("XOffset={XOffset}, XScale={XScale}, YOffset={YOffset}, YScale={YScale}")]
    public partial class SurfaceCoordinatesFormat
    {
        /// <summary>
        /// All four fields take part in Equals, GetHashCode and op_Assign, so a new field needs
        /// adding to each.
        /// </summary>
        double m_xOffset;
        double m_xScale;
        double m_yOffset;
        double m_yScale;

        public SurfaceCoordinatesFormat(double xOffset, double xScale, double yOffset, double yScale)
        {
            // Setup member variables
            m_xOffset = xOffset;
            m_xScale = xScale;
            m_yOffset = yOffset;
            m_yScale = yScale;

        }

        public static bool Equals(SurfaceCoordinatesFormat lhs, SurfaceCoordinatesFormat rhs)
        {
            // Two nulls are equal and a null against a non-null is not; otherwise the instance
            // Equals decides.
            return lhs is null ? rhs is null : lhs.Equals(rhs);
        }

        public bool Equals(SurfaceCoordinatesFormat other)
        {
            if (other == null)
                return false;

            // double.Equals treats NaN as equal to NaN, so a format holding a NaN scale still
            // equals its copy.
            bool ret = (                m_xOffset.Equals(other.m_xOffset)
                            &&          m_xScale.Equals(other.m_xScale)
                            &&          m_yOffset.Equals(other.m_yOffset)
                            &&          m_yScale.Equals(other.m_yScale) );

            GC.KeepAlive(this);

            return ret;        
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
                return false;

            var otherType = obj.GetType();

            // Requires an exact type match, so a derived-class instance never equals a base
            // instance with the same values.
            if (GetType() != otherType)
                return false;

            return Equals((SurfaceCoordinatesFormat)obj);
        }

        public override int GetHashCode()
        {
            // XOR ignores field order: (XOffset, XScale, YOffset, YScale) = (1, 2, 3, 4) and (3,
            // 2, 1, 4) hash alike, and Equals tells them apart.
            int hash =              m_xOffset.GetHashCode() ^
                                    m_xScale.GetHashCode() ^
                                    m_yOffset.GetHashCode() ^
                                    m_yScale.GetHashCode();

            GC.KeepAlive(this);

            return hash;
        }

        [SpecialName]
        public void op_Assign(SurfaceCoordinatesFormat rhs)
        {
            // Overwrites this instance in place; a null rhs throws NullReferenceException before
            // any field changes.
            m_xOffset = rhs.m_xOffset;
            m_xScale = rhs.m_xScale;
            m_yOffset = rhs.m_yOffset;
            m_yScale = rhs.m_yScale;
        }

        /// <summary>
        /// Horizontal offset of the coordinate system.
        /// </summary>
        public double XOffset
        {
            get { return m_xOffset; }
            set
            {
                m_xOffset = value;
            }
            
        }
        /// <summary>
        /// Horizontal scale of the coordinate system.
        /// </summary>
        public double XScale
        {
            get { return m_xScale; }
            set
            {
                m_xScale = value;
            }
            
        }
        /// <summary>
        /// Vertical offset of the coordinate system.
        /// </summary>
        public double YOffset
        {
            get { return m_yOffset; }
            set
            {
                m_yOffset = value;
            }
            
        }
        /// <summary>
        /// Vertical scale of the coordinate system.
        /// </summary>
        public double YScale
        {
            get { return m_yScale; }
            set
            {
                m_yScale = value;
            }
            
        }
    }
}
