/*
 * Holds a native golden template through a raw pointer, a disposed flag and an ownership flag.
 * Only an owning handle destructs and frees the template, and it does so on either Dispose path or
 * when SetPtr replaces the pointer. A non-owning handle simply forgets the pointer. Every pointer
 * accessor calls AssertDisposed first, so use after Dispose throws ObjectDisposedException.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
	public abstract class NativeGoldenTemplateHandle : IDisposable
	{
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The disposing path also marks the object disposed; the other path only releases
			// native memory.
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
			selriren.GrayGoldenTemplate* template = this.ptr;
			if (template != null && this.isDataOwner)
			{
				Module1.DestructGrayGoldenTemplate(template);
				Module1.@delete(template, 128UL);
			}
			// Clearing the pointer makes a repeated Dispose free nothing, because the null check
			// above then fails.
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
				// Uses the runtime type's name, so the message names the derived wrapper rather
				// than this base class.
				throw new ObjectDisposedException(base.GetType().Name);
			}
			GC.KeepAlive(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe NativeGoldenTemplateHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
		{
			this.ptr = (selriren.GrayGoldenTemplate*)ptr.ToPointer();
			this.disposed = false;
			this.isDataOwner = ownData;
		}

		internal unsafe NativeGoldenTemplateHandle(selriren.GrayGoldenTemplate* own)
		{
			this.ptr = own;
			this.disposed = false;
			// A bare pointer implies ownership, so this handle will free the template on disposal.
			this.isDataOwner = true;
		}

		internal unsafe NativeGoldenTemplateHandle(selriren.GrayGoldenTemplate* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
		{
			this.ptr = own;
			this.disposed = false;
			this.isDataOwner = isDataOwner;
		}

		internal unsafe void SetPtr(selriren.GrayGoldenTemplate* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
		{
			this.AssertDisposed();
			selriren.GrayGoldenTemplate* ptr = this.ptr;
			this.ptr = new_ptr;
			// The old template is freed only if it was owned, is non-null and differs from the new
			// one. SetPtr with the current pointer and false therefore just gives up ownership.
			if (this.isDataOwner && ptr != new_ptr && ptr != null)
			{
				Module1.DestructGrayGoldenTemplate(ptr);
				Module1.@delete(ptr, 128UL);
			}
			// The ownership flag changes only after the old pointer was judged under the previous
			// flag.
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

		internal unsafe selriren.GrayGoldenTemplate* GetNativePtr()
		{
			this.AssertDisposed();
			return this.ptr;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal unsafe selriren.GrayGoldenTemplate* GetNativeRef()
		{
			this.AssertDisposed();
			return this.ptr;
		}

		private unsafe selriren.GrayGoldenTemplate* ptr;

		private bool disposed;

		private bool isDataOwner;
	}
}
