/*
 * Holds a native image value coordinate transform behind a disposable managed wrapper that uses
 * the same pointer, ownership flag and disposed flag as the histogram wrappers.
 * NativeTransformHandle checks for disposal through AssertDisposed before handing out the pointer,
 * and it releases native memory through Destroy on disposal. NativeTransformBase only forwards
 * constructors. TransformBase adds equality decided by one native comparison and a hash based on
 * the runtime type alone.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace BravaRex
{
/// <summary>Base class for all wrappers that use a native type.</summary> 
public unsafe abstract partial class NativeTransformHandle : IDisposable
{

unsafe private selriren.ImageValueCoordinateTransform* ptr;


private bool disposed;


/// <summary>
/// Records whether this wrapper owns the native object or only borrows a pointer owned elsewhere.
/// </summary>
private bool isDataOwner;

/// <summary>Checks if the object was disposed.</summary> 
protected void AssertDisposed()
{
if (disposed)
{
throw new ObjectDisposedException(GetType().Name);
}
GC.KeepAlive(this);
}

[EditorBrowsableAttribute(EditorBrowsableState.Never)]
public unsafe NativeTransformHandle( IntPtr ptr, [MarshalAsAttribute(UnmanagedType.U1)] bool ownData )
{
this.ptr = (selriren.ImageValueCoordinateTransform*)ptr.ToPointer();
disposed = false;
// With ownData false, freeing the pointer is left to whoever created it.
isDataOwner = ownData;
}

internal unsafe NativeTransformHandle( selriren.ImageValueCoordinateTransform* own )
{
ptr = own;
disposed = false;
// This constructor always takes ownership of own.
isDataOwner = true;
}

internal unsafe NativeTransformHandle( selriren.ImageValueCoordinateTransform* own, [MarshalAsAttribute(UnmanagedType.U1)] bool isDataOwner )
{
ptr = own;
disposed = false;
this.isDataOwner = isDataOwner;
}

internal bool IsDataOwner
{
[return: MarshalAsAttribute(UnmanagedType.U1)]
get
{
return isDataOwner;
}
}

internal unsafe selriren.ImageValueCoordinateTransform* GetNativePtr()
{
AssertDisposed();
return ptr;
}

[EditorBrowsableAttribute(EditorBrowsableState.Never)]
internal unsafe selriren.ImageValueCoordinateTransform* GetNativeRef()
{
AssertDisposed();
return ptr;
}

private void DestroyWithFinalize()
{
disposed = true;
Destroy();
}

/// <summary>The native pointer for interoperability.</summary> 
[EditorBrowsableAttribute(EditorBrowsableState.Never)]
public unsafe IntPtr Handle
{
get
{
AssertDisposed();
IntPtr _Result = new IntPtr(ptr);
GC.KeepAlive(this);
return _Result;
}
} 
/// <summary>Specifies if the object is disposed.</summary> 
public bool IsDisposed
{
[return: MarshalAsAttribute(UnmanagedType.U1)]
get
{
return disposed;
}
}

/// <summary>Specific disposal method.</summary> 
[HandleProcessCorruptedStateExceptionsAttribute()]
protected virtual void Dispose( [MarshalAsAttribute(UnmanagedType.U1)] bool disposing )
{
// With disposing true, the wrapper is marked disposed before Destroy runs, so later accesses
// throw. With false, only Destroy is called.
if (disposing)
{
disposed = true;
Destroy();
}
else
{
Destroy();
}
}

/// <summary>IDisposable.Dispose(); Frees up managed and unmanaged ressources.</summary> 
public void Dispose()
{
// A repeated call does not throw, because this path skips AssertDisposed.
Dispose(true);
GC.SuppressFinalize(this);
GC.KeepAlive(this);
}
} 
/// <summary>Base class for all wrappers that use a native type.</summary> 
public abstract class NativeTransformBase: NativeTransformHandle
{

[EditorBrowsableAttribute(EditorBrowsableState.Never)]
public unsafe NativeTransformBase( IntPtr ptr, [MarshalAsAttribute(UnmanagedType.U1)] bool ownData )
: base(ptr, ownData)
{}

internal unsafe NativeTransformBase( selriren.ImageValueCoordinateTransform* own, [MarshalAsAttribute(UnmanagedType.U1)] bool isDataOwner )
: base(own, isDataOwner)
{}

internal unsafe NativeTransformBase( selriren.ImageValueCoordinateTransform* own )
: base(own)
{}
} 
/// <summary>Common base for classes wrapping native types.</summary> 
public abstract class TransformBase: NativeTransformBase
{

internal unsafe TransformBase( selriren.ImageValueCoordinateTransform* native )
: base(native)
{}

/// <summary>
/// Accepts any NativeTransformHandle. Two null pointers are equal and one null pointer is unequal.
/// Two non-null pointers are decided by EqualImageValueCoordTransform alone, and a disposed other
/// throws ObjectDisposedException.
/// </summary>
[return: MarshalAsAttribute(UnmanagedType.U1)]
public override unsafe bool Equals(object other)
{
AssertDisposed();


if (other == null)
{
return false;
}
NativeTransformHandle otmp_other = other as NativeTransformHandle;
if (otmp_other == null)
{
return false;
}
if (GetNativePtr() == null && otmp_other.GetNativePtr() == null)
{
GC.KeepAlive(this);
return true;
}
if (GetNativePtr() != null && otmp_other.GetNativePtr() != null)
{
selriren.ImageValueCoordinateTransform* native = GetNativeRef();
selriren.ImageValueCoordinateTransform* other_native = otmp_other.GetNativeRef();
bool _Result;
{
_Result = NativeApi.EqualImageValueCoordTransform(native, other_native);
GC.KeepAlive(this);
return _Result;
}
}
GC.KeepAlive(this);
return false;
}

public override int GetHashCode()
{
AssertDisposed();


// Depends only on the runtime type, so it stays consistent with the native equality above.
int _ret = GetType().GetHashCode();
GC.KeepAlive(this);
return _ret;
}
} 
}
