namespace BravaRex {
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
    /// <summary>
    /// Circle shape in the plane.
    /// </summary>
    [DebuggerDisplay("Radius={Radius}, X={X}, Y={Y}")]
    public partial struct Circle2D {
        private Point2D m_center;
        private Single m_radius;

        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean Equals(Circle2D lhs, Circle2D rhs) { return lhs.Equals(rhs); }
        /// <category>Equality</category> <summary>Compares this object to another for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean Equals(Circle2D other){
            unsafe {
                // Compares the floats with Equals, so NaN radii count as equal here, unlike in
                // operator==.
                return ((m_center.Equals(other.m_center) && (m_radius.Equals(other.m_radius)))?1 : 0) != 0;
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

                return this.Equals((Circle2D) obj);
            }
        }

        public override int GetHashCode() {
            unsafe {
                // Equal circles give equal hashes, since both parts use the same field equality as
                // Equals.
                return m_center.GetHashCode() ^
                       m_radius.GetHashCode();

            }
        }

        public override String ToString() {
            unsafe {
                // X and Y repeat the center coordinates in the output.
                return String.Format("{0}, {1}, {2}, {3}", Center, Radius, X, Y);
            }
        }

        #region Static Operators
        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator==(Circle2D lhs, Circle2D rhs) {
            // Uses float ==, so a circle with a NaN radius never equals itself through this
            // operator, though Equals reports true.
            return ((lhs.m_center == rhs.m_center && (lhs.m_radius == rhs.m_radius))?1 : 0) != 0;
        }
        #endregion Static Operators
        #region Static Operators
        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator!=(Circle2D lhs, Circle2D rhs) {
            // Defined as the exact negation of ==, so the two operators always agree.
            return ((lhs == rhs) ? 0 : 1) != 0;
        }
        #endregion Static Operators
        #region Properties

        /// <summary>
        /// Center of the circle.
        /// </summary>
        public Point2D Center { get { return m_center; } set { m_center = value; } }
        /// <summary>
        /// Radius of the circle.
        /// </summary>
        public Single Radius { get { return m_radius; } set { m_radius = value; } }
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
