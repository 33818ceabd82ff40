using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
/// <summary>
/// This is a supporting API that is not expected to be used directly.
/// </summary>
public abstract class FittingMapBase : FittingMapHandleBase
{
    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    /// <returns>true if the specified System.Object instance is equal to the current instance; otherwise, false.</returns>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    [return: MarshalAs(UnmanagedType.U1)]
    public override unsafe bool Equals(object other)
    {
        // Every public member checks the disposed flag first, so a disposed wrapper throws instead
        // of touching a released native pointer.
        AssertDisposed();
        if (other == null)
        {
            return false;
        }
        // The cast targets FittingMapHandle, not FittingMapBase, so any handle-derived wrapper can
        // compare equal here while unrelated objects return false.
        FittingMapHandle otherAsBase = other as FittingMapHandle;
        if (otherAsBase == null)
        {
            return false;
        }
        // Two wrappers holding no native object compare equal without calling into native code,
        // because the native comparison needs both pointers.
        if (((this.GetNativePtr() == null) && (otherAsBase.GetNativePtr() == null)))
        {
            GC.KeepAlive(this);
            return true;
        }
        // The native comparison decides equality by content, so two distinct native objects with
        // equal data compare equal.
        if (((this.GetNativePtr() != null) && (otherAsBase.GetNativePtr() != null)))
        {
            bool __local_return__ = (NativeModule.TestFittingMapEqual(this.GetNativeRef(), otherAsBase.GetNativeRef()));
            GC.KeepAlive(this);
            return __local_return__;
        }
        // Reaching this point means exactly one side has a native object, which never counts as
        // equal.
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current Object.</returns>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    public override int GetHashCode()
    {
        // The hash depends only on the runtime type, because equality is decided natively by
        // content and no content hash is available. All instances of one type share a bucket, so
        // hashed lookups degrade to linear scans.
        AssertDisposed();
        int retval;
        retval = (GetType().GetHashCode());
        GC.KeepAlive(this);
        return retval;
    }

    // non-static constructor
    internal unsafe FittingMapBase(selriren.FittingMap* native) : base(native)
    {
        // This class is abstract.
    }
}

public partial class FittingMap : FittingMapBase
{
    /// <summary>
    /// Determines whether the specified object instances are considered equal.
    /// </summary>
    /// <param name="lhs">The first object to compare.</param>
    /// <param name="rhs">The second object to compare.</param>
    /// <returns>true if the objects are considered equal; otherwise, false. If both objects are null references, the method returns true.</returns>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(FittingMap lhs, FittingMap rhs)
    {
        // Two null references are equal, and a null left side is never dereferenced.
        return lhs != null ? lhs.Equals(rhs) : rhs == null;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool Equals(FittingMap other)
    {
        AssertDisposed();
        if (other == null)
        {
            return false;
        }
        // Both wrappers are kept alive past the native call so the finalizer cannot release either
        // pointer while native code still reads it.
        bool __local_return__ = ((this.GetNativePtr() == null) || (other.GetNativePtr() == null)) ? (this.GetNativePtr() == other.GetNativePtr()) : (NativeModule.TestFittingMapEqual(this.GetNativeRef(), other.GetNativeRef()));
        GC.KeepAlive(this);
        GC.KeepAlive(other);
        GC.KeepAlive(this);
        return __local_return__;
    }

    /// <summary>
    /// Determines whether the specified object instance is considered equal to the current instance.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>true if the objects are considered equal; otherwise, false. If the passed object is null, the method returns false.</returns>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        AssertDisposed();
        if (obj == null)
        {
            return false;
        }
        // An exact type match is required, so a derived instance never equals a base instance
        // through this overload.
        if (this.GetType() != obj.GetType())
        {
            GC.KeepAlive(this);
            return false;
        }
        return this.Equals((FittingMap)(obj));
    }

    /// <summary>
    /// Assignment operator.
    /// </summary>
    /// <param name="rhs">Value to be assigned to this object.</param>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe void op_Assign(FittingMap rhs)
    {
        AssertDisposed();
        // An owning source has its native data copied into this wrapper's own native object, so
        // the two stay independent. A borrowing source makes this wrapper borrow the same pointer,
        // and it then stops owning anything.
        if (rhs.IsDataOwner)
        {
            NativeModule.CopyFittingMap(rhs.GetNativeRef(), this.GetNativeRef());
        }
        else
        {
            SetPtr(rhs.GetNativePtr(), false);
        }
        GC.KeepAlive(this);
    }
}

/// <summary>
/// Base for wrappers that either own a native object and destroy it on release, or borrow one and
/// leave it alone. The isDataOwner flag decides which.
/// </summary>
public abstract class NativeObject : IDisposable
{
    private unsafe selriren.ArcFittingMap* ptr;
    private bool disposed;
    private bool isDataOwner;

    /// <summary>
    /// Release is idempotent: the pointer is cleared after the first call, so a later Dispose or
    /// finalizer pass does nothing. A borrowed pointer is only forgotten, never freed.
    /// </summary>
    private unsafe void Release()
    {
        if ((ptr != null))
        {
            if (isDataOwner)
            {
                selriren.ArcFittingMap* __local_ptr__ = ptr;
                // The destructor runs before the memory is freed, mirroring a C++ delete. The size
                // passed to the deallocator must match the native object size.
                NativeModule.DestructFittingMap(((selriren.FittingMap*)(__local_ptr__)));
                NativeModule.delete(__local_ptr__, 32ul);
            }
        }
        ptr = null;
    }

    /// <summary>
    /// Assertion that this object is not disposed.
    /// </summary>
    /// <exception cref="System.ObjectDisposedException">Exception is thrown if object is disposed.</exception>
    protected void AssertDisposed()
    {
        // Only an explicit Dispose sets this flag; a finalizer pass releases the native object
        // without setting it.
        if (disposed)
        {
            throw (new ObjectDisposedException(GetType().Name));
        }
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Internal helper method to set the native reference to the specified value, no matter what.
    /// 
    /// If the object currently owns a native reference, that reference is releases (or "deleted").
    /// If the object currently wraps a native reference, it simply replaces the wrapped reference with
    /// the specified value.
    /// 
    /// This method should be used carefully, as only one object can be the data owner for a particula
    /// native element, but this method must update the dispose semantics for this object..
    /// </summary>
    /// <param name="new_ptr">The new native reference.</param>
    /// <param name="owner">Whether this object is to become the data owner of the specified element.</param>
    /// <exception cref="System.ObjectDisposedException">Exception is thrown if object is disposed.</exception>
    internal unsafe void SetPtr(selriren.ArcFittingMap* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
    {
        AssertDisposed();
        selriren.ArcFittingMap* old_ptr = ptr;
        ptr = new_ptr;
        // The old object is destroyed only if this wrapper owned it and it is not the pointer
        // being installed. Otherwise, reassigning the same pointer would free memory that is still
        // in use.
        if (((isDataOwner && (old_ptr != new_ptr)) && (old_ptr != null)))
        {
            selriren.ArcFittingMap* __local_ptr__ = old_ptr;
            if ((__local_ptr__ != null))
            {
                NativeModule.DestructFittingMap(((selriren.FittingMap*)(__local_ptr__)));
                NativeModule.delete(__local_ptr__, 32ul);
            }
        }
        // Ownership is updated after any old object has been released, so the old object's fate
        // follows the previous ownership, not the new one.
        isDataOwner = owner;
    }

    /// <summary>
    /// Constructs an object wrapping the specified native object.
    /// </summary>
    /// <param name="ptr">The native object to be wrapped.</param>
    /// <param name="ownData">True if the new instance is to own the native data, False otherwise.
    /// Typically this should be false.</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe NativeObject(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
        : this(((selriren.ArcFittingMap*)(ptr.ToPointer())), ownData)
    {
    }

    // non-static constructor
    internal unsafe NativeObject(selriren.ArcFittingMap* own)
        : base()
    {
        // This constructor always takes ownership, so the wrapper destroys the native object on
        // release.
        ptr = own;
        disposed = false;
        isDataOwner = true;
    }

    // non-static constructor
    internal unsafe NativeObject(selriren.ArcFittingMap* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
        : base()
    {
        ptr = own;
        disposed = false;
        this.isDataOwner = isDataOwner;
    }

    internal bool IsDataOwner
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return isDataOwner;
        }
    }

    /// <summary>
    /// GetNativePtr and GetNativeRef return the same pointer; both refuse to run after disposal.
    /// </summary>
    internal unsafe selriren.ArcFittingMap* GetNativePtr()
    {
        AssertDisposed();
        return ptr;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal unsafe selriren.ArcFittingMap* GetNativeRef()
    {
        AssertDisposed();
        return ptr;
    }

    /// <summary>
    /// Returns a pointer to the underlying native C++ object.
    /// </summary>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe IntPtr Handle
    {
        get
        {
            AssertDisposed();
            // The returned handle is not tracked, so it dangles once this wrapper is disposed or
            // finalized if the wrapper owned the object.
            IntPtr __local_return__ = new IntPtr(ptr);
            GC.KeepAlive(this);
            return __local_return__;
        }
    }

    /// <summary>
    /// Additional property to verify the disposed state.
    /// </summary>
    /// <returns>Returns the state of the disposed flag.</returns>
    public bool IsDisposed
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return disposed;
        }
    }

    /// <summary>
    /// Dispose(Boolean) - provide IDisposable semantics for this object
    /// 
    /// If disposing is true, we are inside an explicit call to Dispose(): the object is marked
    /// as disposed and the owned native object is released.
    /// If disposing is false, only the owned native object is released.
    /// </summary>
    /// <param name="disposing">True if the object is being disposed explicitly.</param>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // The disposing path sets the flag before releasing, so any later member call throws
        // instead of seeing a null pointer.
        if (disposing)
        {
            // Explicit Dispose() call.
            disposed = true;
            Release();
        }
        else
        {
            // Called by the .NET runtime garbage collector.
            Release();
        }
    }

    /// <summary>
    /// Release unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        // Finalization is suppressed only after the native object has been released, so a throw
        // during release still leaves the finalizer as a fallback.
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

public abstract class NativeArcBase : NativeObject
{
    // non-static constructor
    [EditorBrowsable(EditorBrowsableState.Never)]
    public NativeArcBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
        : base(ptr, ownData)
    {
        // This class is abstract.
    }

    // non-static constructor
    internal unsafe NativeArcBase(selriren.ArcFittingMap* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
        : base(own, isDataOwner)
    {
        // This class is abstract.
    }

    // non-static constructor
    internal unsafe NativeArcBase(selriren.ArcFittingMap* own)
        : base(own)
    {
        // This class is abstract.
    }
}

public partial class ArcFittingMap : NativeArcBase
{
    // This class contains a safe native reference that needs to be released when
    // the containing object is disposed.
    private readonly FittingMap m_fittingMap;

    public void NoOp()
    {
    }

    /// <summary>
    /// Dispose(Boolean) - provide IDisposable semantics for this object
    /// 
    /// If disposing is true, we are inside an explicit call to Dispose(): the base object is
    /// disposed and the contained fitting map is disposed as well.
    /// If disposing is false, only the base object releases its native data.
    /// </summary>
    /// <param name="disposing">True if the object is being disposed explicitly.</param>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // The try/finally disposes the contained fitting map even if the base release throws.
        if (disposing)
        {
            try
            {
                base.Dispose(true);
            }
            finally
            {
                ((IDisposable)m_fittingMap)?.Dispose();
            }
            return;
        }
        // On the finalizer path the contained map is left alone, since it is a managed object with
        // its own finalization.
        base.Dispose(false);
    }
}
}
