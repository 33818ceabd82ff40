/*
 * Adds nothing to NativeHandleOwner. Its constructors pass the pointer and ownership flag straight
 * through, and the pointer-only constructor makes the instance the owner.
 */
namespace BravaRex
{
using System;
using System.ComponentModel;   // EditorBrowsable
using System.Runtime.InteropServices;   // Marshal

public abstract class NativeHandleOwnerBase : NativeHandleOwner
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public NativeHandleOwnerBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
        : base(ptr, ownData)
    {
    }

    internal unsafe NativeHandleOwnerBase(selriren.CircleFittingMap* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
        : base(own, isDataOwner)
    {
    }

    internal unsafe NativeHandleOwnerBase(selriren.CircleFittingMap* own)
        : base(own)
    {
    }
}
}
