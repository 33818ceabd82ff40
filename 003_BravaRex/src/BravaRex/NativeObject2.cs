/*
 * Base for managed wrappers around a native ColorizeImageState pointer, tracking whether the
 * wrapper is disposed and whether it owns the native data. GetNativePtr, GetNativeRef and Handle
 * call AssertDisposed first, so they throw ObjectDisposedException once the wrapper is disposed;
 * ColorizeImageState.op_Assign reads IsDataOwner to choose between a native copy and sharing the
 * pointer.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using System.ComponentModel;

namespace BravaRex
{
public abstract partial class NativeObject2 : IDisposable
{

	protected void AssertDisposed()
	{
		// Returns normally while the object is not disposed and throws once it is.
		if (this.disposed)
		{
			throw new ObjectDisposedException(base.GetType().Name);
		}
		GC.KeepAlive(this);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public unsafe NativeObject2(IntPtr ptr, bool ownData)
	{
		IntPtr intPtr = ptr;
		this.ptr = (selriren.ColorizeImageState*)intPtr.ToPointer();
		this.disposed = false;
		this.isDataOwner = ownData;
	}

	internal unsafe NativeObject2(selriren.ColorizeImageState* own)
	{
		this.ptr = own;
		this.disposed = false;
		// A wrapper built from a pointer alone is treated as owning the native data.
		this.isDataOwner = true;
	}

	internal unsafe NativeObject2(selriren.ColorizeImageState* own, bool isDataOwner)
	{
		this.ptr = own;
		this.disposed = false;
		this.isDataOwner = isDataOwner;
	}

	internal bool IsDataOwner
	{
		get
		{
			return this.isDataOwner;
		}
	}

	internal unsafe selriren.ColorizeImageState* GetNativePtr()
	{
		this.AssertDisposed();
		return this.ptr;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal unsafe selriren.ColorizeImageState* GetNativeRef()
	{
		this.AssertDisposed();
		return this.ptr;
	}

	private void ClearOwnerData()
	{
		this.disposed = true;
		this.__ClearOwnerData();
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public unsafe IntPtr Handle
	{
		get
		{
			this.AssertDisposed();
			IntPtr result = new IntPtr(this.ptr);
			GC.KeepAlive(this);
			return result;
		}
	}

	public bool IsDisposed
	{
		get
		{
			return this.disposed;
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose(bool disposing)
	{
		// Only the disposing path marks the object disposed; both paths call __ClearOwnerData.
		if (disposing)
		{
			this.disposed = true;
			this.__ClearOwnerData();
		}
		else
		{
			this.__ClearOwnerData();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		// Tells the runtime not to finalize this instance after explicit disposal.
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	private unsafe selriren.ColorizeImageState* ptr;

	private bool disposed;

	private bool isDataOwner;
}
}
