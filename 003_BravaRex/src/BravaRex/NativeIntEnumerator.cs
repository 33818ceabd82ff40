/*
 * Walks a native vector of ints held inside a NativeMoObject, reading each element with
 * Module1.VectorCount and Module1.VectorAt and an element size of sizeof(int). An index that
 * starts at -1 tracks the position, and current caches the last element read. Disposal marks the
 * enumerator disposed and clears the pointer. After that, every member throws
 * ObjectDisposedException.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using BravaRex;
using NativeInterop;

namespace BravaRex {
internal class NativeIntEnumerator : System.Collections.Generic.IEnumerator<int>, System.Collections.IEnumerator {
	/// <summary>
	/// Position of the element held in current. It is -1 before the first element, both after
	/// construction and after Reset.
	/// </summary>
	private int index;
	private unsafe NativeInterop.NativeMoObject* nativeArray;
	private int current;
	private bool isDisposed;
	/// <summary>
	/// FreeNativeArray releases the vector only when this is true. The constructor sets it to
	/// false.
	/// </summary>
	private bool arrayOwner;

	unsafe private void DestroyNativeArray() {
		FreeNativeArray();
	}

	public virtual void Reset() {
		if(isDisposed) {
			throw new System.ObjectDisposedException("Enumerator");
		}
		// Only the index is rewound. Current keeps the last value read until the next successful
		// MoveNext.
		index = -1;
	}

	public virtual int Current {
		get {
			if(isDisposed) {
				throw new System.ObjectDisposedException("Enumerator");
			}
			return current;
		}
	}

	object IEnumerator.Current {
		get {
			if(isDisposed) {
				throw new System.ObjectDisposedException("Enumerator");
			}
			return Current;
		}
	}

	unsafe public NativeIntEnumerator(NativeInterop.NativeMoObject* nativeArray) {
		index = -1;
		this.nativeArray = nativeArray;
		isDisposed = false;
		arrayOwner = false;
	}

	unsafe private void FreeNativeArray() {
		// The enumerator is marked disposed before anything is released, so it becomes unusable
		// even when it does not own the vector.
		isDisposed = true;
		if(arrayOwner) {
			NativeInterop.NativeMoObject* pointer = nativeArray;
			if(pointer != null) {
				NativeInterop.NativeMoObject* toFree = nativeArray;
				Module1.ati(toFree);
				// The 16 matches the declared size of NativeMoObject. Module1.ati is the same call
				// that NativeMoObject.Destruct makes.
				Module1.delete(toFree, 16);
			}
		}
		nativeArray = null;
	}

	private void AssertDisposed() {
		if(isDisposed) {
			throw new System.ObjectDisposedException("Enumerator");
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
		if(disposing) {
			FreeNativeArray();
		} else {
			FreeNativeArray();
		}
	}

	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	unsafe public virtual bool MoveNext() {
		if(isDisposed) {
			throw new System.ObjectDisposedException("Enumerator");
		}
		// The count is read again on every call. With 3 elements, index goes 0, 1, 2. The next
		// call sees 2 + 1 >= 3, returns false and leaves index at 2.
		if(index + 1 >= Module1.VectorCount(nativeArray, sizeof(int))) {
			return false;
		}
		index++;
		current = *(int*)Module1.VectorAt(nativeArray, index, sizeof(int));
		return true;
	}
}
}
