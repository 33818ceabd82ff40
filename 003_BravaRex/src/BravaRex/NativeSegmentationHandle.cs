/*
 * Base wrapper that holds a pointer to a native selriren.TextSegmentationMethod together with a
 * flag saying whether this handle owns it. Owned data is released with Module1.delete and size 96,
 * either on disposal or when SetPtr swaps in a different pointer. Borrowed data is only forgotten.
 * Accessors call AssertDisposed first, so after Dispose(true) they throw ObjectDisposedException.
 * GC.KeepAlive keeps the wrapper reachable until the raw pointer has been read.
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
public abstract class NativeSegmentationHandle : IDisposable {
	private unsafe selriren.TextSegmentationMethod* ptr;
	private bool disposed;
	private bool isDataOwner;

	unsafe private void FreeNativeData() {
		selriren.TextSegmentationMethod* pointer = ptr;
		// Only owned, non-null data is deleted. The field is cleared in every case, so a second
		// call deletes nothing.
		if(pointer != null && isDataOwner) {
			selriren.TextSegmentationMethod* ptr = pointer;
			Module1.delete(ptr, 96);
		}
		ptr = null;
	}

	protected void AssertDisposed() {
		if(disposed) {
			throw new System.ObjectDisposedException(base.GetType().Name);
		}
		// Keeps this wrapper reachable up to this point, so it cannot be collected while a caller
		// is still reading its pointer.
		GC.KeepAlive(this);
	}

	internal unsafe void SetPtr(selriren.TextSegmentationMethod* new_ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool owner) {
		AssertDisposed();
		selriren.TextSegmentationMethod* textSegmentationMethodPtr = ptr;
		// The new pointer is stored before the old one is released. The comparison keeps a pointer
		// passed in again from being deleted while it is still held. Ownership then follows the
		// owner argument.
		ptr = new_ptr;
		if(isDataOwner && textSegmentationMethodPtr != new_ptr) {
			selriren.TextSegmentationMethod* ptr = textSegmentationMethodPtr;
			Module1.delete(ptr, 96);
		}
		isDataOwner = owner;
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public unsafe NativeSegmentationHandle(System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) {
		this.ptr = (selriren.TextSegmentationMethod*)((void*)ptr);
		disposed = false;
		isDataOwner = ownData;
	}

	internal unsafe NativeSegmentationHandle(selriren.TextSegmentationMethod* own) {
		ptr = own;
		disposed = false;
		// The single-pointer constructor always takes ownership, so disposal deletes the object.
		isDataOwner = true;
	}

	internal unsafe NativeSegmentationHandle(selriren.TextSegmentationMethod* own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) {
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

	internal unsafe selriren.TextSegmentationMethod* GetNativePtr() {
		AssertDisposed();
		return ptr;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal unsafe selriren.TextSegmentationMethod* GetNativeRef() {
		AssertDisposed();
		return ptr;
	}

	unsafe private void DestroyNativeData() {
		disposed = true;
		FreeNativeData();
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public unsafe System.IntPtr Handle {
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
		// Only the disposing branch sets disposed. The other branch still deletes owned data and
		// nulls the pointer, but IsDisposed stays false.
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
