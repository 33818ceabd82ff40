/*
 * Holds a raw pointer to a native CircleFittingMap together with a flag telling whether this
 * wrapper owns it. Only an owning wrapper destroys the native object, first through
 * DestructFittingMap and then through delete. This happens both when SetPtr replaces the pointer
 * and when Dispose or the finalizer releases it. The pointer accessors call AssertDisposed first,
 * so they throw once Dispose() has run.
 */
namespace BravaRex
{
using System;
using System.ComponentModel;   // EditorBrowsable
using System.Runtime.ExceptionServices;  // HandleProcessCorruptedStateExceptions
using System.Runtime.InteropServices;   // Marshal

public abstract class NativeHandleOwner : IDisposable
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe NativeHandleOwner(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
    {
        this.ptr = (selriren.CircleFittingMap*) ptr.ToPointer();
        disposed = false;
        isDataOwner = ownData;
    }

    internal unsafe NativeHandleOwner(selriren.CircleFittingMap* own)
    {
        ptr = own;
        disposed = false;
        isDataOwner = true;
    }

    internal unsafe NativeHandleOwner(selriren.CircleFittingMap* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
    {
        ptr = own;
        disposed = false;
        this.isDataOwner = isDataOwner;
    }

    /// <summary>
    /// Runs only when Dispose() was never called, because Dispose() suppresses finalization.
    /// </summary>
    ~NativeHandleOwner()
    {
        Dispose(false);
    }

    /// <summary>
    /// ptr is nulled whether or not this wrapper owned it, so a second release does nothing and a
    /// borrowed pointer is simply forgotten.
    /// </summary>
    unsafe void ReleaseNativePtr()
    {
        selriren.CircleFittingMap* current = ptr;
        if (current != null && isDataOwner)
        {
            Module1.DestructFittingMap((selriren.FittingMap*) current);
            Module1.delete(current, 24UL);
        }
        ptr = null;
    }

    protected void AssertDisposed()
    {
        if (disposed)
            throw new ObjectDisposedException(GetType().Name);

        GC.KeepAlive(this);
    }

    /// <summary>
    /// The old pointer is destroyed only if this wrapper owned it, it is non-null, and it differs
    /// from the new one. For example, an owner holding A that gets SetPtr(B, false) destroys A and
    /// then borrows B. SetPtr(A, false) keeps A alive and just gives up ownership.
    /// </summary>
    internal unsafe void SetPtr(selriren.CircleFittingMap* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
    {
        AssertDisposed();
        selriren.CircleFittingMap* old = ptr;
        ptr = new_ptr;
        if (isDataOwner && old != new_ptr && old != null)
        {
            Module1.DestructFittingMap((selriren.FittingMap*) old);
            Module1.delete(old, 24UL);
        }
        isDataOwner = owner;
    }

    internal bool IsDataOwner
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get { return isDataOwner; }
    }

    internal unsafe selriren.CircleFittingMap* GetNativePtr()
    {
        AssertDisposed();
        return ptr;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal unsafe selriren.CircleFittingMap* GetNativeRef()
    {
        AssertDisposed();
        return ptr;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe IntPtr Handle
    {
        get
        {
            AssertDisposed();
            IntPtr __result0 = new IntPtr(ptr);
            GC.KeepAlive(this);
            return __result0;
        }
    }

    public bool IsDisposed
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get { return disposed; }
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            disposed = true;
            ReleaseNativePtr();
        }
        else
        {
            ReleaseNativePtr();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    unsafe selriren.CircleFittingMap* ptr;
    bool disposed;
    bool isDataOwner;
}
}
