/*
 * Holds a native image through a raw pointer with disposed and ownership flags. An owning handle
 * destructs and frees the image on disposal or when SetPtr replaces it; a non-owning one only
 * drops the pointer. Pointer accessors assert first, so any access after Dispose throws
 * ObjectDisposedException.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
	public abstract class NativeImageHandle : IDisposable
	{
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// Setting the flag before destruction makes later accessor calls throw even if
				// cleanup fails partway.
				this.disposed = true;
				this.DestroyObject();
				return;
			}
			this.DestroyObject();
		}

		private unsafe void DestroyObject()
		{
			selriren.Image* image = this.ptr;
			if (image != null && this.isDataOwner)
			{
				Module1.DestructImage(image);
				Module1.@delete(image, 56UL);
			}
			// With the pointer cleared, a second Dispose skips the free.
			this.ptr = null;
		}

		private void Release()
		{
			this.disposed = true;
			this.DestroyObject();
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
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.disposed;
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		protected void AssertDisposed()
		{
			if (this.disposed)
			{
				// The message names the derived type, such as Image.
				throw new ObjectDisposedException(base.GetType().Name);
			}
			GC.KeepAlive(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe NativeImageHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
		{
			this.ptr = (selriren.Image*)ptr.ToPointer();
			this.disposed = false;
			this.isDataOwner = ownData;
		}

		internal unsafe NativeImageHandle(selriren.Image* own)
		{
			this.ptr = own;
			this.disposed = false;
			// The single-pointer constructor always takes ownership.
			this.isDataOwner = true;
		}

		internal unsafe NativeImageHandle(selriren.Image* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
		{
			this.ptr = own;
			this.disposed = false;
			this.isDataOwner = isDataOwner;
		}

		internal unsafe void SetPtr(selriren.Image* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
		{
			this.AssertDisposed();
			selriren.Image* ptr = this.ptr;
			this.ptr = new_ptr;
			// The old image is freed only if owned, non-null and different from the new pointer.
			// Re-setting the same pointer never frees it.
			if (this.isDataOwner && ptr != new_ptr && ptr != null)
			{
				Module1.DestructImage(ptr);
				Module1.@delete(ptr, 56UL);
			}
			this.isDataOwner = owner;
		}

		internal bool IsDataOwner
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.isDataOwner;
			}
		}

		internal unsafe selriren.Image* GetNativePtr()
		{
			this.AssertDisposed();
			return this.ptr;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal unsafe selriren.Image* GetNativeRef()
		{
			this.AssertDisposed();
			return this.ptr;
		}

		private unsafe selriren.Image* ptr;

		private bool disposed;

		private bool isDataOwner;
	}
}
