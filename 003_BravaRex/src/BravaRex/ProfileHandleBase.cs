using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// A profile is the height of the surface at each point in an image strip determined by the lens and manufacturer specific variables.
    ///
    /// The strip length is nImageCols and the width is one pixel.
    /// </summary>
    public abstract class ProfileHandleBase : NativeProfileBase2
    {
        /// <summary>
        /// Not for consumption by client code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe ProfileHandleBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] Boolean ownData )
            : base( ptr, ownData )
        {

            // No code here
        }
        /// <summary>
        /// Ownership follows isDataOwner; a borrowed profile is not released by this wrapper.
        /// </summary>
        internal unsafe ProfileHandleBase(selriren.Profile* own, [MarshalAs(UnmanagedType.U1)] Boolean isDataOwner )
            : base( own, isDataOwner )
        {

            // No code here
        }
        /// <summary>
        /// This form always takes ownership of the native profile.
        /// </summary>
        internal unsafe ProfileHandleBase(selriren.Profile* own)
            : base( own )
        {

            // No code here
        }
    }
}
