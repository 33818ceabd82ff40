/*
 * Abstract image base with no state of its own. Each constructor passes its native pointer and
 * ownership flag straight to NativeResourceBase, which tracks lifetime.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    public abstract class NativeImageBase : NativeResourceBase
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeImageBase(IntPtr ptr, [MarshalAs(UnmanagedType.I1)] bool ownData)
            : base(ptr, ownData)
        {
        }

        internal unsafe NativeImageBase(selriren.SparseImage* own, [MarshalAs(UnmanagedType.I1)] bool isDataOwner)
            : base(own, isDataOwner)
        {
        }

        /// <summary>
        /// This overload reaches the base constructor that always marks the wrapper as the owner of
        /// the native data.
        /// </summary>
        internal unsafe NativeImageBase(selriren.SparseImage* own)
            : base(own)
        {
        }
    }
}
