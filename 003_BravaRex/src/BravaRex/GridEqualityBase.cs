using System;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// Compares 3d point grids by their native contents.
    /// </summary>
    public abstract class GridEqualityBase : NativeGridBase
    {
        internal unsafe GridEqualityBase( selriren.Point3DGrid* native )
            : base( native )
        {
        }

        /// <summary>
        /// Returns true if an instance refers to an equal native object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals( Object other )
        {
            AssertDisposed();
            if( null == other ) return false;
            // Any NativeHandleBase3 is accepted, not only the same derived type.
            NativeHandleBase3 rhs = other as NativeHandleBase3;
            if( null == rhs ) return false;

            // Two null pointers are equal, and exactly one null pointer is unequal. The native
            // routine is called only when both pointers are set.
            if( GetNativePtr() == null && rhs.GetNativePtr() == null )
            {
                GC.KeepAlive(this);
                return true;
            }

            if( GetNativePtr() != null && rhs.GetNativePtr() != null )
            {
                selriren.Point3DGrid* p_lhs = GetNativeRef();
                selriren.Point3DGrid* p_rhs = rhs.GetNativeRef();
                bool retval = Module1.any( p_lhs, p_rhs );
                GC.KeepAlive(this);
                return retval;
            }

            GC.KeepAlive(this);
            return false;
        }

        /// <summary>
        /// Returns a hash code for an instance.
        /// </summary>
        public override int GetHashCode()
        {
            AssertDisposed();
            // The hash depends only on the type, so all instances of a type share it. This stays
            // consistent with content equality and with mutation.
            int retval = GetType().GetHashCode();
            GC.KeepAlive(this);
            return retval;
        }
    }
}
