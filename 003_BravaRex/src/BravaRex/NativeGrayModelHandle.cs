/*
 * Holds a native gray model through a raw pointer plus disposed and ownership flags. Native memory
 * is released only when this handle owns the model, whether on Dispose, on the non-disposing
 * cleanup path, or when SetPtr swaps in a new pointer. Each accessor returning the pointer asserts
 * first, so a disposed handle throws instead of exposing it.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
	public abstract class NativeGrayModelHandle : IDisposable
	{
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Only explicit disposal sets the disposed flag; both paths destroy the native model
			// if owned.
			if (disposing)
			{
				this.disposed = true;
				this.DestroyObject();
				return;
			}
			this.DestroyObject();
		}

		private unsafe void DestroyObject()
		{
			selriren.GrayModel* model = this.ptr;
			if (model != null && this.isDataOwner)
			{
				Module1.DestructGrayModel(model);
				Module1.@delete(model, 8UL);
			}
			// The pointer is nulled even when not owned, so a later call sees null and frees
			// nothing.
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
				// After Dispose this getter throws instead of returning a zero handle.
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
				throw new ObjectDisposedException(base.GetType().Name);
			}
			GC.KeepAlive(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe NativeGrayModelHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
		{
			this.ptr = (selriren.GrayModel*)ptr.ToPointer();
			this.disposed = false;
			this.isDataOwner = ownData;
		}

		internal unsafe NativeGrayModelHandle(selriren.GrayModel* own)
		{
			this.ptr = own;
			this.disposed = false;
			// A pointer passed alone is treated as owned.
			this.isDataOwner = true;
		}

		internal unsafe NativeGrayModelHandle(selriren.GrayModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
		{
			this.ptr = own;
			this.disposed = false;
			this.isDataOwner = isDataOwner;
		}

		internal unsafe void SetPtr(selriren.GrayModel* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
		{
			this.AssertDisposed();
			selriren.GrayModel* ptr = this.ptr;
			this.ptr = new_ptr;
			// Frees the previous model only when it was owned, non-null and not the pointer being
			// set; passing the same pointer with false just drops ownership.
			if (this.isDataOwner && ptr != new_ptr && ptr != null)
			{
				Module1.DestructGrayModel(ptr);
				Module1.@delete(ptr, 8UL);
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

		internal unsafe selriren.GrayModel* GetNativePtr()
		{
			this.AssertDisposed();
			return this.ptr;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal unsafe selriren.GrayModel* GetNativeRef()
		{
			this.AssertDisposed();
			// Returns the same pointer as GetNativePtr, under the same disposal check.
			return this.ptr;
		}

		private unsafe selriren.GrayModel* ptr;

		private bool disposed;

		private bool isDataOwner;
	}
}
