namespace BravaRex {
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Windows;
    /// <summary>
    /// Definition of fitting field for arc fitting.
    /// </summary>
    [DebuggerDisplay("Width={Width}")]
    public partial class ArcFittingField {
        /// <summary>
        /// Held by value, so later changes to the arc a caller passed in do not reach this field.
        /// </summary>
        private Arc2D m_axis;
        private Single m_width;

        public ArcFittingField(Arc2D axis, Single width) {
            m_axis = axis;
            m_width = width;
        }

        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public new static System.Boolean Equals(ArcFittingField lhs, ArcFittingField rhs) { return ((lhs == null) ? rhs == null : lhs.Equals(rhs)); }
        /// <category>Equality</category> <summary>Compares this object to another for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public System.Boolean Equals(ArcFittingField other){
            unsafe {
                if (other == null) {
                    return false;
                }
                // The axis and width must both match; width uses float Equals, so NaN widths
                // compare equal.
                System.Boolean returnValue_ = (m_axis.Equals(other.m_axis) && (m_width.Equals(other.m_width)) ? 1 : 0) != 0;


                GC.KeepAlive(this);


                return returnValue_;
            }

        }

        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override Boolean Equals(Object obj) {
            unsafe {
                if (obj == null) {
                    return false;
                }

                // Requires an exact type match, so derived fields never equal a base instance.
                Type objType = obj.GetType();
                if (this.GetType() != objType) {
                    return false;
                }

                return this.Equals((ArcFittingField) obj);
            }

        }

        public override int GetHashCode() {
            unsafe {
                // Combines the same two fields as Equals, keeping hash and equality consistent.
                System.Int32 _returnValue = (m_axis.GetHashCode() ^
                       m_width.GetHashCode() );
                GC.KeepAlive(this);
                return _returnValue;

            }
        }

        #region Properties

        /// <summary>
        /// Axis arc of the fitting filed.
        /// </summary>
        public Arc2D Axis { set { m_axis = value; } }

        /// <summary>
        /// Width of the fitting field.
        /// </summary>
        public Single Width { set { m_width = value; } }

        #endregion

        /// <category>Assign</category> <summary>Perform a deep copy of the data contained in @c rhs object.</summary>
        [SpecialName]
        public void op_Assign(ArcFittingField rhs) {
            // Copies the values in place, so this instance keeps its identity. A null rhs throws
            // NullReferenceException before any field changes.
            ref Arc2D tmpAxis = ref m_axis;
            { tmpAxis = rhs.m_axis; }
            { m_width = rhs.m_width; }

        }

    }//End of class
}//End of namespace
