using System;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// Compares point cloud coordinate transforms by their native contents.
    /// </summary>
    public abstract class TransformEqualityBase : TransformHandleBase
    {
        internal unsafe TransformEqualityBase( selriren.PointCloudCoordinateTransform* native )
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
            // Any NativeTransformBase2 is accepted, not only the same derived type.
            NativeTransformBase2 rhs = other as NativeTransformBase2;
            if( null == rhs ) return false;

            // Two null pointers are equal, and exactly one null pointer is unequal. The native
            // comparison runs only when both pointers are set.
            if( GetNativePtr() == null && rhs.GetNativePtr() == null )
            {
                GC.KeepAlive(this);
                return true;
            }

            if( GetNativePtr() != null && rhs.GetNativePtr() != null )
            {
                selriren.PointCloudCoordinateTransform* p_lhs = GetNativeRef();
                selriren.PointCloudCoordinateTransform* p_rhs = rhs.GetNativeRef();
                bool retval = Module1.aor( p_lhs, p_rhs );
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
            // The hash depends only on the type, which keeps it consistent with content equality
            // under mutation.
            int retval = GetType().GetHashCode();
            GC.KeepAlive(this);
            return retval;
        }
    }
}
