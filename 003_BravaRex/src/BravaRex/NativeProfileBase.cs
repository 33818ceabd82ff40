/*
 * Owns or borrows one native profile pointer and tracks disposal. The accessors and the Handle
 * property go through AssertDisposed, so they throw ObjectDisposedException after Dispose. The
 * ownership flag is fixed at construction and read by subclasses, and IsDataOwner and IsDisposed
 * stay readable after disposal.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Runtime.ExceptionServices;

namespace BravaRex {
	/// <summary>
	/// Dispose-able class
	/// </summary>
	public abstract partial class NativeProfileBase : IDisposable {
		private unsafe selriren.GoProfile* ptr;
		private bool disposed;
		private bool isDataOwner;
		
		protected void AssertDisposed() 
		{
			// Throws once the disposed flag is set and otherwise just returns.
			if (this.disposed) {
				throw new ObjectDisposedException(this.GetType().Name);
			}
			GC.KeepAlive(this);
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)] 
		public unsafe NativeProfileBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) 
		{
			// The handle is taken as is, with no null check.
			this.ptr = (selriren.GoProfile*)ptr.ToPointer();
			this.disposed = false;
			this.isDataOwner = ownData;
		}
		
		internal unsafe NativeProfileBase(selriren.GoProfile* own) 
		{
			this.ptr = own;
			this.disposed = false;
			// A wrapper built from a typed pointer alone is marked as owner.
			this.isDataOwner = true;
		}
		
		internal unsafe NativeProfileBase(selriren.GoProfile* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) 
		{
			this.ptr = own;
			this.disposed = false;
			this.isDataOwner = isDataOwner;
		}
		
		internal bool IsDataOwner 
		{
			[return: MarshalAs(UnmanagedType.U1)] 
			get 
			{
				return this.isDataOwner;
			}
		}
		
		internal unsafe selriren.GoProfile* GetNativePtr() 
		{
			this.AssertDisposed();
			// GetNativePtr and GetNativeRef return the same pointer with the same disposal check.
			return this.ptr;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)] 
		internal unsafe selriren.GoProfile* GetNativeRef() 
		{
			this.AssertDisposed();
			return this.ptr;
		}
		
		private void CleanUp() 
		{
			// Same steps as Dispose(true).
			this.disposed = true;
			this.ReleaseUnmanaged();
		}
		
		/// <summary>
		/// The handle to the native pointer
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)] 
		public unsafe IntPtr Handle 
		{
			get 
			{
				this.AssertDisposed();
				var returnValue = (IntPtr)this.ptr;
				GC.KeepAlive(this);
				return returnValue;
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
		
		[HandleProcessCorruptedStateExceptions] 
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
		{
			// Setting disposed before release makes later accessor calls throw; the false path
			// calls ReleaseUnmanaged without setting the flag.
			if (disposing) {
				this.disposed = true;
				this.ReleaseUnmanaged();
			}
			else {
				this.ReleaseUnmanaged();
			}
		}
		
		public void Dispose() 
		{
			this.Dispose(true);
			// Keeps the runtime from running a finalizer for this object once it has been
			// disposed.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
