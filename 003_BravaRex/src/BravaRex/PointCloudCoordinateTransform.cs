using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// A LocationCoordinateTransform extended with an offset.
    ///
    /// The final offset ImageUnit -> WorldUnit is:
    /// Offset * LocationCoordinateTransform
    /// </summary>
    [DebuggerDisplay("Offset={Offset}, LocationCoordinateTransform={LocationCoordinateTransform}")]
    public partial class PointCloudCoordinateTransform : TransformEqualityBase
    {
        /// <summary>
        /// Returns true if the two instances are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool Equals( PointCloudCoordinateTransform lhs, PointCloudCoordinateTransform rhs )
        {
            // A null left side equals only a null right side; otherwise the instance comparison
            // decides.
            return ( null == lhs )?( null == rhs ) : (  lhs.Equals( rhs ) );
        }

        /// <summary>
        /// Returns true if two instances are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Equals( PointCloudCoordinateTransform other )
        {
            AssertDisposed();
            if( null == other ) return false;
            selriren.PointCloudCoordinateTransform* lhs = this.GetNativeRef();

            selriren.PointCloudCoordinateTransform* p_rhs = other.GetNativeRef();
            // The native routine compares transform contents, not addresses.
            bool retval = Module1.aor( lhs,p_rhs );

            // Keeps both wrappers reachable until the native call returns, so neither native
            // transform is released during the comparison.
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);

            return retval;
        }

        /// <summary>
        /// Returns true if an instance is equal to an object.
        ///
        /// This method will return false if the specified object does not have the same type as this instance.
        /// </summary>
        [return : MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals( Object obj )
        {
            AssertDisposed();
            if( null == obj ) return false;
            Type lhs_type = GetType();
            Type rhs_type = obj.GetType();
            // The runtime types must match exactly; a derived instance never equals this type.
            if( lhs_type != rhs_type )
            {
                GC.KeepAlive(this);
                return false;
            }

            return Equals( (PointCloudCoordinateTransform)obj );
        }

        /// <summary>
        /// Sets the native Offset property
        /// </summary>
        public unsafe double Offset
        {
            set {
                // The setter writes the first double of the native object, so it depends on Offset
                // being the first field of the native layout.
                AssertDisposed();
                ((double*)GetNativePtr())[0] = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Assigns  this .NET object to point to the same native object a right hand side instance.
        /// </summary>
        [SpecialName]
        public unsafe void op_Assign( PointCloudCoordinateTransform rhs )
        {
            AssertDisposed();
            // An owning source is copied by value into this instance's native transform. A
            // borrowing source is shared by pointer, and this instance stops owning.
            if( rhs.IsDataOwner )
            {
                selriren.PointCloudCoordinateTransform* srhs = rhs.GetNativeRef();

                Module1.aoc( this.GetNativeRef(), srhs );
            }
            else
            {
                // SetPtr releases this instance's previous transform first, if it owned it.
                this.SetPtr( rhs.GetNativePtr(), false );
            }

            GC.KeepAlive(this);
        }
        INullable<ImageValueCoordinateTransform> m_valueCoordinateTransform;
    }
}
