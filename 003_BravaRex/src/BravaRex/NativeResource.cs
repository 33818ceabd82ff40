/*
 * Owns or borrows one native COMModel pointer and controls its lifetime. isDataOwner decides
 * whether releasing or replacing the pointer destructs and deletes the native object. The disposed
 * flag, set by Dispose, makes every pointer accessor throw ObjectDisposedException through
 * AssertDisposed.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace BravaRex
{
	public abstract class NativeResource : IDisposable
	{
		private void ReleaseNative()
		{
			unsafe
			{
				selriren.COMModel* ptr = this.ptr;
				if (ptr != null && this.isDataOwner)
				{
					selriren.COMModel* toFree = ptr;
					Module1.DestructCOMModel(toFree);
					Module1.delete(toFree, 8UL);
				}
				this.ptr = null;
			}
		}

		protected void AssertDisposed()
		{
			if (this.disposed)
			{
				throw new ObjectDisposedException(base.GetType().Name);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Example: a borrower holding P calls SetPtr(Q, true). P is left alone because it was not
		/// owned, and the wrapper now owns Q.
		/// </summary>
		internal unsafe void SetPtr(selriren.COMModel* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
		{
			this.AssertDisposed();
			selriren.COMModel* ptr = this.ptr;
			this.ptr = new_ptr;
			if (this.isDataOwner)
			{
				if (ptr != new_ptr)
				{
					if (ptr != null)
					{
						Module1.DestructCOMModel(ptr);
						Module1.delete(ptr, 8UL);
					}
				}
			}
			this.isDataOwner = owner;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe NativeResource(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
		{
			this.ptr = (selriren.COMModel*)ptr.ToPointer();
			this.disposed = false;
			this.isDataOwner = ownData;
		}

		/// <summary>
		/// Defaults to ownership, so a wrapper built from a bare pointer will destruct and delete
		/// it when released.
		/// </summary>
		internal unsafe NativeResource(selriren.COMModel* own)
		{
			this.ptr = own;
			this.disposed = false;
			this.isDataOwner = true;
		}

		internal unsafe NativeResource(selriren.COMModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
		{
			this.ptr = own;
			this.disposed = false;
			this.isDataOwner = isDataOwner;
		}

		internal bool IsDataOwner { [return: MarshalAs(UnmanagedType.U1)] get { return this.isDataOwner; } }

		internal unsafe selriren.COMModel* GetNativePtr()
		{
			this.AssertDisposed();
			return this.ptr;
		}

		/// <summary>
		/// Returns the same pointer as GetNativePtr; both throw once the wrapper is disposed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal unsafe selriren.COMModel* GetNativeRef()
		{
			this.AssertDisposed();
			return this.ptr;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe IntPtr Handle
		{
			get
			{
				this.AssertDisposed();
				IntPtr intPtr = new IntPtr(this.ptr);
				IntPtr result = intPtr;
				GC.KeepAlive(this);
				return result;
			}
		}

		public bool IsDisposed { [return: MarshalAs(UnmanagedType.U1)] get { return this.disposed; } }

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Sets disposed before releasing, so the accessors refuse the pointer even if the
			// release throws.
			if (disposing)
			{
				this.disposed = true;
				this.ReleaseNative();
			}
			else
			{
				this.ReleaseNative();
			}
		}

		/// <summary>
		/// Calling Dispose twice is harmless: the first call nulls the pointer, so the second
		/// release finds nothing to free.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		private unsafe selriren.COMModel* ptr;

		private bool disposed;

		private bool isDataOwner;
	}
}
