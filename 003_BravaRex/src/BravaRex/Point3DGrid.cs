using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// An axis aligned grid of 3d points.
    ///
    /// </summary>
    [DebuggerDisplay("Width={Width}, Height={Height}, Area={Area}, Size={Size}, Empty={Empty}")]
    public partial class Point3DGrid : GridEqualityBase
    {
        /// <summary>
        /// Returns true if the two instances are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool Equals( Point3DGrid lhs, Point3DGrid rhs )
        {
            // A null left side equals only a null right side; otherwise the instance comparison
            // decides, so a null right side gives false.
            return ( null == lhs )?( null == rhs ) : (  lhs.Equals( rhs ) );
        }

        /// <summary>
        /// Returns true if two instances are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Equals( Point3DGrid other )
        {
            AssertDisposed();
            if( null == other ) return false;
            // Contents are compared by the native routine, so two wrappers over distinct native
            // grids can still compare equal.
            selriren.Point3DGrid* lhs = this.GetNativeRef();

            selriren.Point3DGrid* p_rhs = other.GetNativeRef();

            bool retval = Module1.any( lhs,p_rhs );

            // Keeps both wrappers reachable until the native comparison returns, so a finalizer
            // cannot release either native grid during the call.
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
            // The runtime types must match exactly, so a derived instance never equals a base
            // instance.
            if( lhs_type != rhs_type )
            {
                GC.KeepAlive(this);
                return false;
            }

            return Equals( (Point3DGrid)obj );
        }

        /// <summary>
        /// Assigns  this .NET object to point to the same native object a right hand side instance.
        /// </summary>
        [SpecialName]
        public unsafe void op_Assign( Point3DGrid rhs )
        {
            AssertDisposed();
            // An owning source has its native contents copied into this instance's own native
            // grid. A borrowing source is shared by pointer instead, and this instance becomes a
            // non-owner.
            if( rhs.IsDataOwner )
            {
                selriren.Point3DGrid* srhs = rhs.GetNativeRef();

                Module1.cyr( this.GetNativeRef(), srhs );
            }
            else
            {
                // SetPtr releases the grid this instance held before, if it owned it, and then
                // records that this instance does not own the shared one.
                this.SetPtr( rhs.GetNativePtr(), false );
            }

            GC.KeepAlive(this);
        }
    }
}
