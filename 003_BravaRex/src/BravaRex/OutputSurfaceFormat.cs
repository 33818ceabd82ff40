using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Linq;

namespace BravaRex {
    /// <summary> Csharp-Wrapper for selriren::OutputSurfaceFormat.</summary>
    ///
    /// <remarks> <span class='tag'>Structs</span> </remarks>
    ///
    /// <param name="xScale">X scale.</param>
    /// <param name="yScale">Y scale.</param>
    /// <param name="zScale">Z scale.</param>
    /// <param name="zOffset">Z offset.</param>
    /// <param name="pointType">Point type.</param>
    /// <param name="multipointHeight">Multipoint height.</param>
    /// 
    [DebuggerDisplay("XScale={XScale}, YScale={YScale}, ZScale={ZScale}, ZOffset={ZOffset}")]
    public class OutputSurfaceFormat {
        public OutputSurfaceFormat (double xScale, double yScale, double zScale, double zOffset, PlainType pointType, SurfaceMultipointHeight multipointHeight) {
            m_xScale = xScale;
            m_yScale = yScale;
            m_zScale = zScale;
            m_zOffset = zOffset;
            m_pointType = pointType;
            m_multipointHeight = multipointHeight;
        }

        private double m_xScale;

        /// <summary> Sets the struct field XScale.</summary>
        ///
        /// <value> `System.Double`.</value>
        ///
        public double XScale {
            set { m_xScale = value; }
        }

        private double m_yScale;

        /// <summary> Sets the struct field YScale.</summary>
        ///
        /// <value> `System.Double`.</value>
        ///
        public double YScale {
            set { m_yScale = value; }
        }

        private double m_zScale;

        /// <summary> Sets the struct field ZScale.</summary>
        ///
        /// <value> `System.Double`.</value>
        ///
        public double ZScale {
            set { m_zScale = value; }
        }

        private double m_zOffset;

        /// <summary> Sets the struct field ZOffset.</summary>
        ///
        /// <value> `System.Double`.</value>
        ///
        public double ZOffset {
            set { m_zOffset = value; }
        }

        private PlainType m_pointType;

        /// <summary> Sets the struct field PointType.</summary>
        ///
        /// <value> `PlainType`.</value>
        ///
        public PlainType PointType {
            set { m_pointType = value; }
        }

        private SurfaceMultipointHeight m_multipointHeight;

        /// <summary> Sets the struct field MultipointHeight.</summary>
        ///
        /// <value> `SurfaceMultipointHeight`.</value>
        ///
        public SurfaceMultipointHeight MultipointHeight {
            set { m_multipointHeight = value; }
        }

        /// <summary> Returns true if the contents of left and right are equal.</summary>
        ///
        /// <param name="lhs"> Left.</param>
        /// <param name="rhs"> Right.</param>
        ///
        /// <returns> `System.Boolean`.</returns>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(OutputSurfaceFormat lhs, OutputSurfaceFormat rhs)
        {
            // Two null references compare equal; a null left side never equals a non-null right
            // side.
            return lhs==null? rhs==null: lhs.Equals(rhs);
        }

        /// <summary> Returns true if the contents of this and other are equal.</summary>
        ///
        /// <param name="other"> Other.</param>
        ///
        /// <returns> `System.Boolean`.</returns>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(OutputSurfaceFormat other) {
            if (other==null) return false;
            // Doubles use Double.Equals, so NaN equals NaN, while 0.0 and -0.0 also compare equal.
            var r = m_xScale.Equals(other.m_xScale) && m_yScale.Equals(other.m_yScale) && m_zScale.Equals(other.m_zScale) && m_zOffset.Equals(other.m_zOffset) && m_pointType.Equals(other.m_pointType) && m_multipointHeight.Equals(other.m_multipointHeight);
            GC.KeepAlive(this);
            return r;
        }

        /// <remarks> See <see cref="BravaRex.OutputSurfaceFormat.Equals(BravaRex.OutputSurfaceFormat)"/>.</remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj) {
            if (obj == null) return false;
            var t = obj.GetType();
            // Only objects of exactly the same runtime type compare equal.
            if (GetType() != t) {return false;}
            return this.Equals((OutputSurfaceFormat)obj);
        }

        /// <remarks>Creates a 32-bit hash from the contents of the struct</remarks>
        public override int GetHashCode() {
            // XOR of field hashes: swapping equal scales gives the same hash, and two identical
            // values cancel to zero.
            var hash = m_xScale.GetHashCode() ^ m_yScale.GetHashCode() ^ m_zScale.GetHashCode() ^ m_zOffset.GetHashCode() ^ m_pointType.GetHashCode() ^ m_multipointHeight.GetHashCode();
            GC.KeepAlive(this); return hash;
        }

        /// <remarks>Copies the contents of rhs.</remarks>
        [SpecialName]
        public void @op_Assign(OutputSurfaceFormat rhs) {
            // Every field is a value type, so this is a full independent copy.
            m_xScale = rhs.m_xScale; m_yScale = rhs.m_yScale; m_zScale = rhs.m_zScale; m_zOffset = rhs.m_zOffset; m_pointType = rhs.m_pointType; m_multipointHeight = rhs.m_multipointHeight;
        }
    }
}
