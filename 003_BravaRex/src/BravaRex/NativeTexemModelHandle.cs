/*
 * Base wrapper for a pointer to a native selriren.TexemModel plus an ownership flag. An owned
 * model is released by Module1.DestructTexemModel followed by Module1.delete with size 8. This
 * happens when the handle is disposed, or when SetPtr replaces it with a different non-null
 * pointer. Every accessor first runs AssertDisposed, so after Dispose(true) it throws
 * ObjectDisposedException. TexemModelValue and TexemModel rely on these accessors for equality and
 * assignment.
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
public abstract class NativeTexemModelHandle : IDisposable {
	private unsafe selriren.TexemModel* ptr;
	private bool disposed;
	private bool isDataOwner;

	unsafe private void FreeNativeData() {
		selriren.TexemModel* pointer = ptr;
		// Only an owned, non-null model is destroyed and deleted. The pointer is nulled
		// regardless, so calling this twice releases nothing the second time.
		if(pointer != null && isDataOwner) {
			selriren.TexemModel* toFree = ptr;
			Module1.DestructTexemModel(toFree);
			Module1.delete(toFree, 8);
		}
		ptr = null;
	}

	protected void AssertDisposed() {
		if(disposed) {
			throw new System.ObjectDisposedException(base.GetType().Name);
		}
		GC.KeepAlive(this);
	}

	internal unsafe void SetPtr(selriren.TexemModel* new_ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool owner) {
		AssertDisposed();
		selriren.TexemModel* m_texemModelPtr = ptr;
		ptr = new_ptr;
		// The new pointer is stored first. The old model is released only if this handle owned it,
		// it differs from the new one and it is non-null. Ownership of the new pointer comes from
		// the owner argument.
		if(isDataOwner && m_texemModelPtr != new_ptr && m_texemModelPtr != null) {
			selriren.TexemModel* ptr = m_texemModelPtr;
			Module1.DestructTexemModel(ptr);
			Module1.delete(ptr, 8);
		}
		isDataOwner = owner;
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public unsafe NativeTexemModelHandle(System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) {
		this.ptr = (selriren.TexemModel*)((void*)ptr);
		disposed = false;
		isDataOwner = ownData;
	}

	internal unsafe NativeTexemModelHandle(selriren.TexemModel* own) {
		ptr = own;
		disposed = false;
		// Constructing from a bare pointer makes this handle the owner, so disposal will destroy
		// and delete the model.
		isDataOwner = true;
	}

	internal unsafe NativeTexemModelHandle(selriren.TexemModel* own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) {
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

	internal unsafe selriren.TexemModel* GetNativePtr() {
		AssertDisposed();
		return ptr;
	}

	/// <summary>
	/// Returns the same pointer as GetNativePtr, after the same disposal check.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal unsafe selriren.TexemModel* GetNativeRef() {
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
		// Only the disposing branch sets disposed. The other branch still releases owned data and
		// nulls the pointer, so IsDisposed keeps reporting false.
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
