/*
 * Base wrapper for a pointer to a native selriren.Tensor plus an ownership flag. An owned tensor
 * is released in two steps, Module1.asq and then Module1.delete with size 64. This happens on
 * disposal, or when SetPtr replaces it with a different non-null pointer. Each accessor runs
 * AssertDisposed first, so after Dispose(true) they throw ObjectDisposedException. TensorValue and
 * Tensor build their equality and assignment on GetNativePtr, GetNativeRef and SetPtr.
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
public abstract class NativeTensorHandle2 : IDisposable {
	private unsafe selriren.Tensor* ptr;
	private bool disposed;
	private bool isDataOwner;

	unsafe private void FreeNativeData() {
		selriren.Tensor* pointer = ptr;
		// Borrowed or null pointers are left alone. The field is nulled either way, so repeated
		// calls release nothing a second time.
		if(pointer != null && isDataOwner) {
			selriren.Tensor* toFree = ptr;
			Module1.asq(toFree);
			Module1.delete(toFree, 64);
		}
		ptr = null;
	}

	protected void AssertDisposed() {
		if(disposed) {
			throw new System.ObjectDisposedException(base.GetType().Name);
		}
		GC.KeepAlive(this);
	}

	internal unsafe void SetPtr(selriren.Tensor* new_ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool owner) {
		AssertDisposed();
		selriren.Tensor* tensorPtr = ptr;
		ptr = new_ptr;
		// Suppose the handle owns A and is called with B: it now holds B and releases A. If it is
		// called with A again instead, nothing is released and only the ownership flag changes.
		if(isDataOwner && tensorPtr != new_ptr && tensorPtr != null) {
			Module1.asq(tensorPtr);
			Module1.delete(tensorPtr, 64);
		}
		isDataOwner = owner;
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public unsafe NativeTensorHandle2(System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) {
		this.ptr = (selriren.Tensor*)((void*)ptr);
		disposed = false;
		isDataOwner = ownData;
	}

	internal unsafe NativeTensorHandle2(selriren.Tensor* own) {
		ptr = own;
		disposed = false;
		// Taking a bare pointer means taking ownership, so disposal will release this tensor.
		isDataOwner = true;
	}

	internal unsafe NativeTensorHandle2(selriren.Tensor* own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) {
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

	internal unsafe selriren.Tensor* GetNativePtr() {
		AssertDisposed();
		return ptr;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal unsafe selriren.Tensor* GetNativeRef() {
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
			// The pointer comes back as an IntPtr while this handle keeps any ownership it has.
			// Once the handle releases its owned data, the value no longer points to a live
			// tensor.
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
		// Only the disposing branch sets disposed. Both branches release owned data and clear the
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
