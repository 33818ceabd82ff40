using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using selriren;

namespace BravaRex {
    public abstract class NativeMatrixHandle2 : IDisposable {
        private unsafe selriren.Matrix* ptr;

        private bool disposed;

        private bool isDataOwner;

		/// <summary>
		/// The field is cleared before anything is freed, so a second call finds null and does
		/// nothing. When the handle is not the owner, the pointer is only dropped and the native
		/// matrix stays alive.
		/// </summary>
		private void ReleaseNative() {
            unsafe {
                selriren.Matrix* local_0 = this.ptr;
                this.ptr = null;
                if (local_0 != null) {
                    if (this.isDataOwner) {
                        Module1.amr((NativeInterop.NativeRecord16A*)local_0);
                        // The 16 passed to delete matches the Size = 16 declared on
                        // selriren.Matrix. The record's data is released first, then the block
                        // itself; the two sizes must change together.
                        Module1.delete(local_0, 16UL);
                    }
                }
            }
        }

        protected void AssertDisposed() {
            if (disposed) {
                throw new ObjectDisposedException(GetType().Name);
            }
            // KeepAlive keeps this wrapper reachable until the check is done, so a finalizer
            // cannot free the pointer while a caller is still using it.
            GC.KeepAlive(this);
        }

        internal unsafe void SetPtr(selriren.Matrix* new_ptr,
                                    [MarshalAs(UnmanagedType.U1)] bool owner) {
            AssertDisposed();

            selriren.Matrix* old_ptr = this.ptr;
            // The new pointer is stored before the old one is freed. Passing in the pointer
            // already held is a no-op for freeing, so a self-assignment never frees live data.
            this.ptr = new_ptr;

            // Dispose of the old pointer only if it is owned
            // and if it differs from the new pointer.
            if (this.isDataOwner && old_ptr != new_ptr) {
                if (old_ptr != null) {
                    Module1.amr((NativeInterop.NativeRecord16A*)old_ptr);
                    Module1.delete(old_ptr, 16UL);
                }
            }

            // Ownership is updated only after the old pointer has been handled, because the
            // release decision must use the old owner flag.
            this.isDataOwner = owner;
        }
		
		 /// <summary>
        /// Creates a .NET wrapper around a C++ <see cref="selriren.Matrix"/> object.
        ///
        /// The complexity of properly disposing of the C++ object means
        /// that this constructor should only be used by advanced users.
        /// </summary>
        /// <param name="ptr">A raw int pointer returned byt the 'Handle' property on an existing <see cref="selriren.Matrix"/> object.</param>
        /// <param name="ownData">
        /// Whether or not this .NET object owns the underlying <see cref="selriren.Matrix"/> object.
        /// Note that if <paramref name="ownData"/> is true the caller itself must own the underlying
        /// <see cref="selriren.Matrix"/> object.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe NativeMatrixHandle2(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) {
              // The wrapper adopts the raw pointer as given. If ownData is true and another
              // wrapper also owns it, both will free it.
              this.ptr = (selriren.Matrix*)ptr.ToPointer();
              this.disposed = false;
              this.isDataOwner = ownData;
        }
		
		/// <summary>
		/// Construct a .NET wrapper around a C++ that owns an
		/// <see cref="selriren.Matrix"/> object.
		/// </summary>
		/// <param name="own">C++ object to wrap.</param>
		internal unsafe NativeMatrixHandle2(selriren.Matrix* own) {
			this.ptr = own;
			this.disposed = false;
			this.isDataOwner = true;
		}
		
		 /// <summary>
		/// Construct a .NET wrapper around a C++ object.
		/// </summary>
		/// <param name="own">C++ object to wrap.</param>
        /// <param name="isDataOwner">
        /// Whether this object owns the data provided or not. Note that if
        /// <paramref name="isDataOwner"/> is true then the caller must be
        /// the owner of the given C++ object as well.
        /// </param>
		internal unsafe NativeMatrixHandle2(selriren.Matrix* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) {
			this.ptr = own;
			this.disposed = false;
			this.isDataOwner = isDataOwner;
		}

		/// <summary>
		/// Whether this object owns the data provided or not.
		/// </summary>
        internal bool IsDataOwner
        {
			[return: MarshalAs(UnmanagedType.U1)]
		    get { return this.isDataOwner; }
        }
		
		/// <summary>
		/// Returns native pointer.
		/// </summary>
		/// <returns>Native pointer.</returns>
		internal unsafe selriren.Matrix* GetNativePtr() {
			AssertDisposed();
			return this.ptr;
		}
		
		/// <summary>
		/// Returns native reference.
		/// </summary>
		/// <returns>Native reference.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal unsafe selriren.Matrix* GetNativeRef() {
			AssertDisposed();
			return this.ptr;
		}
        /// <summary>
        /// Marking disposed before releasing means any later accessor throws instead of handing
        /// back a freed or null pointer.
        /// </summary>
        private void MarkDisposedAndRelease() {
            this.disposed = true;
			ReleaseNative();
        }

        /// <summary>
        /// A raw pointer to the underlying <see cref="selriren.Matrix"/> object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe IntPtr Handle
		{
			get {
				AssertDisposed();
				// The handle returns the pointer without transferring ownership. It is only valid
				// while this wrapper is alive and undisposed.
				IntPtr ptr = new IntPtr(this.ptr);
				IntPtr result = ptr;
				GC.KeepAlive(this);
				return result;
			}
		}
		
		/// <summary>
		/// Whether the object has been disposed.
		/// </summary>
		public bool IsDisposed
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				return this.disposed;
			}
		}
		
        /// <summary>
        /// Release any resources used by this object.
        ///
        /// This method frees up memory used by the underlying <see cref="selriren.Matrix"/>
        /// object.
        ///
        /// It is not thread safe.
        /// </summary>
        /// <param name="disposing">
        /// If <c>true</c> then both managed and unmanaged resources are released.
        /// If <c>false</c> then only unmanaged resources are released.
        /// </param>
		[HandleProcessCorruptedStateExceptions]
        protected virtual void
        Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only explicit disposal sets the disposed flag. On the finalizer path the pointer is
            // released but the flag stays false, so accessors return null instead of throwing.
            if (disposing == true) {
                // dispose managed resources
                this.disposed = true;
				
				ReleaseNative();
            }
            else
            {
                // dispose unmanaged resources

				ReleaseNative();
            }
        }
		
		/// <summary>
		/// Disposes the wrapped type.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// The finalizer is suppressed after release so the native memory is not freed twice.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
    }

    /// <summary>
	/// Base class for C# <see cref="selriren.Matrix"/> wrappers.
    /// </summary>
    public abstract class NativeMatrixObject : NativeMatrixHandle2 {

        /// <summary>
        /// Creates a .NET wrapper around a C++ <see cref="selriren.Matrix"/> object.
        ///
        /// The complexity of properly disposing of the C++ object means
        /// that this constructor should only be used by advanced users.
        /// </summary>
        /// <param name="ptr">A raw int pointer returned byt the 'Handle' property on an existing <see cref="selriren.Matrix"/> object.</param>
        /// <param name="ownData">
        /// Whether or not this .NET object owns the underlying <see cref="selriren.Matrix"/> object.
        /// Note that if <paramref name="ownData"/> is true the caller itself must own the underlying
        /// <see cref="selriren.Matrix"/> object.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeMatrixObject(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) {
        }
		
        internal unsafe NativeMatrixObject(selriren.Matrix* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) {
		}
		
		internal unsafe NativeMatrixObject(selriren.Matrix* own) : base(own) {
		}
    }
}

namespace selriren {
    /// <summary>
	/// C++ native class declaration that matches <see cref="selriren.Matrix"/> native memory layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
	[global::System.Runtime.CompilerServices.NativeCppClassAttribute]
    public struct Matrix {
        /// <summary>
        /// This single long is only a placeholder. Size = 16 fixes the managed size to match the
        /// native layout that the delete calls assume.
        /// </summary>
        private long data;

        /// <summary>
        /// Releases the native data held by the given matrix.
        /// </summary>
        [SpecialName]
        public static unsafe void ReleaseData(Matrix* matrix) {
			Module1.amr((NativeInterop.NativeRecord16A*)matrix);
        }
    }
}
