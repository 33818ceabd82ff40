/*
 * A managed pair of a frame rectangle and a mask, with no native state. Equality and hashing use
 * both fields. The properties are write-only and let the pair be changed in place, as op_Assign
 * also does.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    public class ShapeRegionDeprecated
    {
        private Rectangle2D m_frame;
        private RectangularRoiMask m_mask;

        public ShapeRegionDeprecated(Rectangle2D frame, RectangularRoiMask mask)
        {
            m_frame = frame;
            m_mask = mask;
        }

        public static bool Equals(ShapeRegionDeprecated lhs, ShapeRegionDeprecated rhs)
        {
            var lhsNull = ReferenceEquals(lhs, null);
            // Two nulls are equal. A null left side against a non-null right side is not.
            if (lhsNull) { return ReferenceEquals(rhs, null); }
            return lhs.Equals(rhs);
        }

        public bool Equals(ShapeRegionDeprecated other)
        {
            if (ReferenceEquals(other, null)) { return false; }
            // Equal only when both the frame and the mask report equality through their own
            // Equals.
            var result = m_frame.Equals(other.m_frame) && m_mask.Equals(other.m_mask);
            GC.KeepAlive(this);
            return result;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            var lhsType = GetType();
            var rhsType = obj.GetType();
            // An exact runtime type match is required before the typed comparison runs.
            if (lhsType != rhsType) { return false; }
            return Equals((ShapeRegionDeprecated)obj);
        }

        public override int GetHashCode()
        {
            // XOR of the two field hashes. Both fields also decide Equals, so equal objects hash
            // alike.
            var result = m_mask.GetHashCode() ^ m_frame.GetHashCode();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Write-only setter. There is no getter, so the frame can be replaced but not read back
        /// through this property.
        /// </summary>
        public Rectangle2D Frame
        {
            set { m_frame = value; }
        }

        public RectangularRoiMask Mask
        {
            set { m_mask = value; }
        }

        [SpecialName]
        public void op_Assign(ShapeRegionDeprecated rhs)
        {
            // Overwrites both fields with rhs's fields. A null rhs throws NullReferenceException
            // here.
            m_frame = rhs.m_frame;
            m_mask = rhs.m_mask;
        }
    }
}
