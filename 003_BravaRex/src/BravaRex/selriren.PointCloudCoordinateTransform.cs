using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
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
    public abstract class TransformHandleBase : NativeTransformBase2
    {
        /// <summary>
        /// Not for consumption by client code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe TransformHandleBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] Boolean ownData )
            : base( ptr, ownData )
        {

            // No code here
        }
        /// <summary>
        /// Ownership follows isDataOwner; a borrowed transform is not released by this wrapper.
        /// </summary>
        internal unsafe TransformHandleBase(selriren.PointCloudCoordinateTransform* own, [MarshalAs(UnmanagedType.U1)] Boolean isDataOwner )
            : base( own, isDataOwner )
        {

            // No code here
        }
        /// <summary>
        /// This form always takes ownership of the native transform.
        /// </summary>
        internal unsafe TransformHandleBase(selriren.PointCloudCoordinateTransform* own)
            : base( own )
        {

            // No code here
        }
    }
}
