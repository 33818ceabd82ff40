namespace BravaRex {
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
    /// <summary>
    /// Arc shape in the plane.
    /// </summary>
    [DebuggerDisplay("Radius={Radius}, StartAngle={StartAngle}, SweepAngle={SweepAngle}, X={X}, Y={Y}")]
    public partial struct Arc2D {
        private Point2D m_center;
        private Single m_radius;
        private Single m_startAngle;
        private Single m_sweepAngle;

        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean Equals(Arc2D lhs, Arc2D rhs) { return lhs.Equals(rhs); }
        /// <category>Equality</category> <summary>Compares this object to another for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean Equals(Arc2D other){
            unsafe {
                // Uses field-wise Equals, so NaN values compare equal, while operator== would
                // report them unequal.
                return ((((m_center.Equals(other.m_center) && (m_radius.Equals(other.m_radius))) && (m_startAngle.Equals(other.m_startAngle))) && (m_sweepAngle.Equals(other.m_sweepAngle)))?1 : 0) != 0;
            }
        }

        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override Boolean Equals(Object obj) {
            unsafe {
                if (obj == null) {
                    return false;
                }

                Type objType = obj.GetType();
                if (this.GetType() != objType) {
                    return false;
                }

                return this.Equals((Arc2D) obj);
            }
        }

        public override int GetHashCode() {
            unsafe {
                // XOR of the four field hashes. Swapping values between fields that hash alike
                // leaves the hash unchanged, but Equals still tells such arcs apart.
                return m_center.GetHashCode() ^
                       m_radius.GetHashCode() ^
                       m_startAngle.GetHashCode() ^
                       m_sweepAngle.GetHashCode();

            }
        }

        public override String ToString() {
            unsafe {
                return String.Format("{0}, {1}, {2}, {3}, {4}, {5}", Center, Radius, StartAngle, SweepAngle, X, Y);
            }
        }

        #region Static Operators
        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator==(Arc2D lhs, Arc2D rhs) {
            // All four fields use IEEE comparison: NaN never matches, and 0 equals -0.
            return ((lhs.m_center == rhs.m_center && (lhs.m_radius == rhs.m_radius) && (lhs.m_startAngle == rhs.m_startAngle) && (lhs.m_sweepAngle == rhs.m_sweepAngle))?1 : 0) != 0;
        }
        #endregion Static Operators
        #region Static Operators
        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator!=(Arc2D lhs, Arc2D rhs) {
            // Always the negation of ==.
            return ((lhs == rhs) ? 0 : 1) != 0;
        }
        #endregion Static Operators
        #region Properties

        /// <summary>
        /// Center of the arc.
        /// </summary>
        public Point2D Center { get { return m_center; } set { m_center = value; } }

        /// <summary>
        /// Radius of the arc.
        /// </summary>
        public Single Radius { get { return m_radius; } set { m_radius = value; } }

        /// <summary>
        /// Angle of the start of the arc from 0 to 2Pi counterclockwise.
        /// </summary>
        public Single StartAngle { get { return m_startAngle; } set { m_startAngle = value; } }

        /// <summary>
        /// Angle the arc spans from 0 to 2pi counterclockwise.
        /// </summary>
        public Single SweepAngle { get { return m_sweepAngle; } set { m_sweepAngle = value; } }
        /// <summary>
        /// X component of the point.
        /// </summary>
        public Single X { get { return m_center.X; } }
        /// <summary>
        /// Y component of the point.
        /// </summary>
        public Single Y { get { return m_center.Y; } }
        #endregion

    }//End of class

}//End of namespace
