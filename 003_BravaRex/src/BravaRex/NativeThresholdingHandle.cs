/*
 * Base wrapper for a pointer to a native selriren.TextThresholdingMethod with a flag for whether
 * this handle owns it. Owned data is freed with Module1.delete and size 112. This happens on
 * disposal, or when SetPtr installs a different pointer. Non-owned data is only forgotten.
 * Accessors check disposal first and throw ObjectDisposedException afterwards, while GC.KeepAlive
 * keeps the wrapper reachable through each pointer read.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using BravaRex;

namespace BravaRex {
public abstract class NativeThresholdingHandle : IDisposable {
	private unsafe selriren.TextThresholdingMethod* ptr;
	private bool disposed;
	private bool isDataOwner;

	unsafe private void FreeNativeData() {
		selriren.TextThresholdingMethod* pointer = ptr;
		// Only owned, non-null data is deleted. The field is always cleared, so a later call finds
		// nothing to delete.
		if(pointer != null && isDataOwner) {
			selriren.TextThresholdingMethod* ptr = pointer;
			Module1.delete(ptr, 112);
		}
		ptr = null;
	}

	protected void AssertDisposed() {
		if(disposed) {
			throw new System.ObjectDisposedException(base.GetType().Name);
		}
		GC.KeepAlive(this);
	}

	internal unsafe void SetPtr(selriren.TextThresholdingMethod* new_ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool owner) {
		AssertDisposed();
		selriren.TextThresholdingMethod* textThresholdingMethodPtr = ptr;
		ptr = new_ptr;
		// The replacement pointer is stored before the old one is freed. The inequality test keeps
		// the handle from deleting the pointer it has just been given. The owner argument then
		// decides who releases the new pointer.
		if(isDataOwner && textThresholdingMethodPtr != new_ptr) {
			selriren.TextThresholdingMethod* ptr = textThresholdingMethodPtr;
			Module1.delete(ptr, 112);
		}
		isDataOwner = owner;
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public unsafe NativeThresholdingHandle(System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) {
		this.ptr = (selriren.TextThresholdingMethod*)((void*)ptr);
		disposed = false;
		isDataOwner = ownData;
	}

	internal unsafe NativeThresholdingHandle(selriren.TextThresholdingMethod* own) {
		ptr = own;
		disposed = false;
		// A bare pointer is adopted with ownership, so disposal deletes it.
		isDataOwner = true;
	}

	internal unsafe NativeThresholdingHandle(selriren.TextThresholdingMethod* own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) {
		ptr = own;
		disposed = false;
		this.isDataOwner = isDataOwner;
	}

	internal bool IsDataOwner {
		[return: MarshalAs(UnmanagedType.U1)]
		get {
			return isDataOwner;
		}
	}

	internal unsafe selriren.TextThresholdingMethod* GetNativePtr() {
		AssertDisposed();
		return ptr;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal unsafe selriren.TextThresholdingMethod* GetNativeRef() {
		AssertDisposed();
		return ptr;
	}

	unsafe private void DestroyNativeData() {
		disposed = true;
		FreeNativeData();
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public unsafe System.IntPtr Handle {
		// The IntPtr carries the raw pointer without transferring ownership. If this handle owns
		// the data, the value is invalid once the handle releases it.
		get {
			AssertDisposed();
			System.IntPtr tmp = new System.IntPtr(ptr);
			System.IntPtr handle = tmp;
			GC.KeepAlive(this);
			return handle;
		}
	}

	public bool IsDisposed {
		[return: MarshalAs(UnmanagedType.U1)]
		get {
			return disposed;
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
		// Only the disposing branch sets disposed. Both branches free owned data and clear the
		// pointer.
		if(disposing) {
			disposed = true;
			FreeNativeData();
		} else {
			FreeNativeData();
		}
	}

	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
}
