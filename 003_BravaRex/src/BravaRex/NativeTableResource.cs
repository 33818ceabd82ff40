/*
 * Declares NativeTableResource, which owns or borrows one native ConfusionTable pointer, and
 * NativeTableHandle, which only forwards its constructors. Unlike the model resources, releasing
 * owned table memory calls Module1.delete with a size and makes no destructor call first.
 * Otherwise the same rules apply: owned memory is freed on release or replacement, borrowed memory
 * is only dropped, and every pointer accessor throws after Dispose.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace BravaRex
{
	public abstract class NativeTableResource : IDisposable
	{
		private void ReleaseNative()
		{
			unsafe
			{
				selriren.ConfusionTable* ptr = this.ptr;
				// Memory is freed only when it is owned and non-null. The field is cleared in
				// every case, so a repeated release does nothing.
				if (ptr != null && this.isDataOwner)
				{
					Module1.delete(ptr, 328UL);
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
		/// The new pointer is stored before the old one is deleted. Ownership of the new pointer
		/// comes from owner, not from the previous state.
		/// </summary>
		internal unsafe void SetPtr(selriren.ConfusionTable* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
		{
			this.AssertDisposed();
			selriren.ConfusionTable* ptr = this.ptr;
			this.ptr = new_ptr;
			if (this.isDataOwner)
			{
				if (ptr != new_ptr)
				{
					Module1.delete(ptr, 328UL);
				}
			}
			this.isDataOwner = owner;
		}

		/// <summary>
		/// The IntPtr is reinterpreted as a ConfusionTable pointer, and ownData decides whether
		/// this wrapper frees it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe NativeTableResource(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
		{
			this.ptr = (selriren.ConfusionTable*)ptr.ToPointer();
			this.disposed = false;
			this.isDataOwner = ownData;
		}

		internal unsafe NativeTableResource(selriren.ConfusionTable* own)
		{
			this.ptr = own;
			this.disposed = false;
			this.isDataOwner = true;
		}

		internal unsafe NativeTableResource(selriren.ConfusionTable* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
		{
			this.ptr = own;
			this.disposed = false;
			this.isDataOwner = isDataOwner;
		}

		internal bool IsDataOwner { [return: MarshalAs(UnmanagedType.U1)] get { return this.isDataOwner; } }

		internal unsafe selriren.ConfusionTable* GetNativePtr()
		{
			this.AssertDisposed();
			return this.ptr;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal unsafe selriren.ConfusionTable* GetNativeRef()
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
			// The non-disposing path frees memory without marking the wrapper disposed.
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

		private unsafe selriren.ConfusionTable* ptr;

		private bool disposed;

		private bool isDataOwner;
	}
	public abstract class NativeTableHandle : NativeTableResource
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NativeTableHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData)
		{
		}

		internal unsafe NativeTableHandle(selriren.ConfusionTable* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner)
		{
		}

		/// <summary>
		/// The single-pointer constructor makes the wrapper the owner.
		/// </summary>
		internal unsafe NativeTableHandle(selriren.ConfusionTable* own) : base(own)
		{
		}
	}
}
