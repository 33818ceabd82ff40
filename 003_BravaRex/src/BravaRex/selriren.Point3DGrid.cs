using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// An axis aligned grid of 3d points.
    ///
    /// </summary>
    public abstract class NativeGridBase : NativeHandleBase3
    {
        /// <summary>
        /// Not for consumption by client code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeGridBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] Boolean ownData )
            : base( ptr, ownData )
        {

            // No code here
        }
        /// <summary>
        /// Ownership is whatever isDataOwner says; a borrowed grid is never released by this
        /// wrapper.
        /// </summary>
        internal unsafe NativeGridBase(selriren.Point3DGrid* own, [MarshalAs(UnmanagedType.U1)] Boolean isDataOwner )
            : base( own, isDataOwner )
        {

            // No code here
        }
        /// <summary>
        /// This form always takes ownership of the native grid.
        /// </summary>
        internal unsafe NativeGridBase(selriren.Point3DGrid* own)
            : base( own )
        {

            // No code here
        }
    }
}
