/*
 * Owns or borrows one native golden template model pointer and tracks disposal. The ownership flag
 * decides whether the native object is destroyed and deleted, on release or when SetPtr replaces
 * the pointer. Once Dispose has run, the accessors throw ObjectDisposedException through
 * AssertDisposed, while IsDataOwner and IsDisposed can still be read.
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
	public abstract class NativeObjectBase3 : IDisposable {
		private unsafe selriren.GoldenTemplate2Model* ptr;
		private bool disposed;
		private bool isDataOwner;
		
		private unsafe void ReleaseUnmanaged() 
		{
			var non_null_ptr = this.ptr;
			// Only an owned, non-null pointer is destroyed then deleted; the pointer is nulled in
			// every case. A second Dispose finds it null and frees nothing, and a borrowed pointer
			// is left to its owner.
			if (non_null_ptr != default(selriren.GoldenTemplate2Model*) && (this.isDataOwner)) {
				var non_null_local_ptr = non_null_ptr;
				Module1.GoldenTemplate2Model_Destroy(non_null_local_ptr);
				Module1.delete(non_null_local_ptr, 8ul);
			}
			this.ptr = default(selriren.GoldenTemplate2Model*);
		}
		
		protected void AssertDisposed() 
		{
			// Throws once the disposed flag is set and otherwise just returns.
			if (this.disposed) {
				throw new ObjectDisposedException(this.GetType().Name);
			}
			GC.KeepAlive(this);
		}
		
		internal unsafe void SetPtr(selriren.GoldenTemplate2Model* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner) 
		{
			this.AssertDisposed();
			var ptr_local = this.ptr;
			this.ptr = new_ptr;
			// The old ownership flag decides whether the old pointer is freed. Example: owning A
			// and calling SetPtr(B, false) frees A; calling SetPtr(A, true) while owning A frees
			// nothing.
			if (this.isDataOwner && ptr_local != new_ptr && ptr_local != default(selriren.GoldenTemplate2Model*)) {
				Module1.GoldenTemplate2Model_Destroy(ptr_local);
				Module1.delete(ptr_local, 8ul);
			}
			// Updated last, so the flag describes the new pointer only after the old one has been
			// handled.
			this.isDataOwner = owner;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)] 
		public unsafe NativeObjectBase3(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) 
		{
			// The handle is taken as is, with no null check.
			this.ptr = (selriren.GoldenTemplate2Model*)ptr.ToPointer();
			this.disposed = false;
			this.isDataOwner = ownData;
		}
		
		internal unsafe NativeObjectBase3(selriren.GoldenTemplate2Model* own) 
		{
			this.ptr = own;
			this.disposed = false;
			// A wrapper built from a typed pointer alone always owns it.
			this.isDataOwner = true;
		}
		
		internal unsafe NativeObjectBase3(selriren.GoldenTemplate2Model* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) 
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
		
		internal unsafe selriren.GoldenTemplate2Model* GetNativePtr() 
		{
			this.AssertDisposed();
			return this.ptr;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)] 
		internal unsafe selriren.GoldenTemplate2Model* GetNativeRef() 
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
			// Setting disposed first makes later accessor calls throw; the false path releases the
			// pointer without setting the flag.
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
			// Tells the runtime not to run a finalizer for this object, since its native pointer
			// has already been released.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
