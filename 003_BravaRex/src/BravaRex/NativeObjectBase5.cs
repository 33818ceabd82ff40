/*
 * Adds no state or behaviour to NativeObject5. Each of its three constructors passes its arguments
 * straight to the matching base constructor, and the single-pointer form makes the instance own
 * its data.
 */
namespace BravaRex
{
    using System;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

#pragma warning disable 1591

    public abstract class NativeObjectBase5 : NativeObject5
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeObjectBase5(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
            : base(ptr, ownData) { }

        internal unsafe NativeObjectBase5(selriren.QRCode* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
            : base(own, isDataOwner) { }
        internal unsafe NativeObjectBase5(selriren.QRCode* own)
            : base(own) { }
    }
}
