/*
 * Declares NativeModelHandle, a forwarding layer over NativeResource for COMModel pointers, and
 * NativeFullResource, which owns or borrows one native COMModelFull pointer. The isDataOwner flag
 * decides whether release or SetPtr destructs and deletes the native object; a borrowed pointer is
 * simply dropped. Every pointer accessor goes through AssertDisposed, so after Dispose the wrapper
 * throws ObjectDisposedException instead of handing out the pointer.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace BravaRex
{
	public abstract class NativeModelHandle : NativeResource
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NativeModelHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData)
		{
		}

		internal unsafe NativeModelHandle(selriren.COMModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner)
		{
		}

		internal unsafe NativeModelHandle(selriren.COMModel* own) : base(own)
		{
		}
	}
	public abstract class NativeFullResource : IDisposable
	{
		/// <summary>
		/// The destruct-then-delete runs only for an owned, non-null pointer. The field is nulled
		/// either way, so a second release does nothing.
		/// </summary>
		private void ReleaseNative()
		{
			unsafe
			{
				selriren.COMModelFull* ptr = this.ptr;
				if (ptr != null && this.isDataOwner)
				{
					selriren.COMModelFull* toFree = ptr;
					Module1.DestructCOMModelFull(toFree);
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
		/// Stores the new pointer first, then frees the old one only if this wrapper owned it, it
		/// differs from the new one, and it is non-null. Example: an owner of P calling SetPtr(Q,
		/// false) destructs and deletes P, then borrows Q without owning it.
		/// </summary>
		internal unsafe void SetPtr(selriren.COMModelFull* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
		{
			this.AssertDisposed();
			selriren.COMModelFull* ptr = this.ptr;
			this.ptr = new_ptr;
			if (this.isDataOwner)
			{
				if (ptr != new_ptr)
				{
					if (ptr != null)
					{
						Module1.DestructCOMModelFull(ptr);
						Module1.delete(ptr, 8UL);
					}
				}
			}
			this.isDataOwner = owner;
		}

		/// <summary>
		/// The IntPtr is reinterpreted as a COMModelFull pointer, and ownership is taken from
		/// ownData.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe NativeFullResource(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
		{
			this.ptr = (selriren.COMModelFull*)ptr.ToPointer();
			this.disposed = false;
			this.isDataOwner = ownData;
		}

		internal unsafe NativeFullResource(selriren.COMModelFull* own)
		{
			this.ptr = own;
			this.disposed = false;
			this.isDataOwner = true;
		}

		internal unsafe NativeFullResource(selriren.COMModelFull* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
		{
			this.ptr = own;
			this.disposed = false;
			this.isDataOwner = isDataOwner;
		}

		internal bool IsDataOwner { [return: MarshalAs(UnmanagedType.U1)] get { return this.isDataOwner; } }

		internal unsafe selriren.COMModelFull* GetNativePtr()
		{
			this.AssertDisposed();
			return this.ptr;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal unsafe selriren.COMModelFull* GetNativeRef()
		{
			this.AssertDisposed();
			return this.ptr;
		}

		/// <summary>
		/// Exposes the raw pointer without transferring ownership; the pointer becomes invalid once
		/// an owning wrapper releases it.
		/// </summary>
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
			// Only the disposing path marks the wrapper disposed. The other path frees the native
			// data but leaves the accessors usable, and they then return a null pointer.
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

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		private unsafe selriren.COMModelFull* ptr;

		private bool disposed;

		private bool isDataOwner;
	}
}
