using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using selriren;

namespace BravaRex
{
	public abstract class OcrMlpModelHandle : IDisposable
    {
        private unsafe selriren.OcrMlpModel* ptr;

        private bool disposed;

        private bool isDataOwner;

		/// <summary>
		/// The pointer is cleared first so repeated release is harmless. The 8 passed to delete is
		/// the native OCR model size; only an owner destroys and frees it.
		/// </summary>
		private void ReleaseNative() {
            unsafe {
                selriren.OcrMlpModel* local_0 = this.ptr;
                this.ptr = null;
                if (local_0 != null) {
                    if (this.isDataOwner) {
                        Module1.DestructOcrMlpModel(local_0);
                        Module1.delete(local_0, 8UL);
                    }
                }
            }
        }

        protected void AssertDisposed() {
            if (disposed) {
                throw new ObjectDisposedException(GetType().Name);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The old model is freed only if it was owned and differs from the new pointer; the owner
        /// flag then follows the argument.
        /// </summary>
        internal unsafe void SetPtr(selriren.OcrMlpModel* new_ptr,
                                    [MarshalAs(UnmanagedType.U1)] bool owner) {
            AssertDisposed();

            selriren.OcrMlpModel* old_ptr = this.ptr;
            this.ptr = new_ptr;

            // Dispose of the old pointer only if it is owned
            // and if it differs from the new pointer.
            if (this.isDataOwner && old_ptr != new_ptr) {
                if (old_ptr != null) {
                    Module1.DestructOcrMlpModel(old_ptr);
                    Module1.delete(old_ptr, 8UL);
                }
            }

            this.isDataOwner = owner;
        }
		
		 /// <summary>
        /// Creates a .NET wrapper around a C++ <see cref="selriren.OcrMlpModel"/> object.
        ///
        /// The complexity of properly disposing of the C++ object means
        /// that this constructor should only be used by advanced users.
        /// </summary>
        /// <param name="ptr">A raw int pointer returned byt the 'Handle' property on an existing <see cref="selriren.OcrMlpModel"/> object.</param>
        /// <param name="ownData">
        /// Whether or not this .NET object owns the underlying <see cref="selriren.OcrMlpModel"/> object.
        /// Note that if <paramref name="ownData"/> is true the caller itself must own the underlying
        /// <see cref="selriren.OcrMlpModel"/> object.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe OcrMlpModelHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) {
              // The pointer is adopted without copying. Two owning wrappers over one pointer would
              // free it twice.
              this.ptr = (selriren.OcrMlpModel*)ptr.ToPointer();
              this.disposed = false;
              this.isDataOwner = ownData;
        }
		
		/// <summary>
		/// Construct a .NET wrapper around a C++ that owns an
		/// <see cref="selriren.OcrMlpModel"/> object.
		/// </summary>
		/// <param name="own">C++ object to wrap.</param>
		internal unsafe OcrMlpModelHandle(selriren.OcrMlpModel* own) {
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
		internal unsafe OcrMlpModelHandle(selriren.OcrMlpModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) {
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
		internal unsafe selriren.OcrMlpModel* GetNativePtr() {
			AssertDisposed();
			return this.ptr;
		}
		
		/// <summary>
		/// Returns native reference.
		/// </summary>
		/// <returns>Native reference.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal unsafe selriren.OcrMlpModel* GetNativeRef() {
			AssertDisposed();
			return this.ptr;
		}
        /// <summary>
        /// The disposed flag is set before release so later accessors throw instead of returning
        /// null.
        /// </summary>
        private void MarkDisposedAndRelease() {
            this.disposed = true;
			ReleaseNative();
        }

        /// <summary>
        /// A raw pointer to the underlying <see cref="selriren.OcrMlpModel"/> object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe IntPtr Handle
		{
			get {
				AssertDisposed();
				// The returned pointer is borrowed; it dangles once this wrapper is disposed or
				// finalized.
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
        /// This method frees up memory used by the underlying <see cref="selriren.OcrMlpModel"/>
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
            // The finalizer path releases native memory without setting the disposed flag.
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
			// The finalizer is suppressed after explicit release to avoid a second free.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
    }

    /// <summary>
	/// Base class for C# <see cref="selriren.OcrMlpModel"/> wrappers.
    /// </summary>
    public abstract class OcrMlpModelHandleBase : OcrMlpModelHandle {

        /// <summary>
        /// Creates a .NET wrapper around a C++ <see cref="selriren.OcrMlpModel"/> object.
        ///
        /// The complexity of properly disposing of the C++ object means
        /// that this constructor should only be used by advanced users.
        /// </summary>
        /// <param name="ptr">A raw int pointer returned byt the 'Handle' property on an existing <see cref="selriren.OcrMlpModel"/> object.</param>
        /// <param name="ownData">
        /// Whether or not this .NET object owns the underlying <see cref="selriren.OcrMlpModel"/> object.
        /// Note that if <paramref name="ownData"/> is true the caller itself must own the underlying
        /// <see cref="selriren.OcrMlpModel"/> object.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public OcrMlpModelHandleBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) {
        }
		
        internal unsafe OcrMlpModelHandleBase(selriren.OcrMlpModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) {
        }
		
		internal unsafe OcrMlpModelHandleBase(selriren.OcrMlpModel* own) : base(own) {
		}
    }

    /// <summary>
    /// The C# interface for working with <see cref="selriren.OcrMlpModel"/>.
    /// </summary>
    public abstract class OcrMlpModelBase : OcrMlpModelHandleBase {
		/// <summary>
		/// Wrappers built this way always own their native model.
		/// </summary>
		internal unsafe OcrMlpModelBase(selriren.OcrMlpModel* native) : base(native) {}

        /// <summary>
        /// Test for equality/inequality with another <see cref="OcrMlpModelBase"/> interface.
        /// </summary>
        /// <param name="other">
        /// The other <see cref="OcrMlpModelBase"/> interface.
        /// </param>
        /// <returns>
        /// <c>false</c> if the other is not the native type or if its contents are
        /// differnt.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals(object other) {
            AssertDisposed();
            if (other == null) {
                return false;
            }
            // Any OcrMlpModelHandle is accepted, not only the exact runtime type.
            OcrMlpModelHandle otherObject = other as OcrMlpModelHandle;
            if (otherObject == null) {
                return false;
            }
            // Two null models are equal; one null and one non-null fall through to false.
            if (this.GetNativePtr() == null && otherObject.GetNativePtr() == null) {
                GC.KeepAlive(this);
                return true;
            }

            if (this.GetNativePtr() != null && otherObject.GetNativePtr() != null) {
                selriren.OcrMlpModel* local_0 = GetNativeRef();
                selriren.OcrMlpModel* local_1 = otherObject.GetNativeRef();
                // Equality is the native content comparison, not pointer identity.
                bool ret = Module1.TestOcrMlpModelEqual(local_0, local_1);
                GC.KeepAlive(this);

                return ret;
            }

            GC.KeepAlive(this);
            return false;
        }

        /// <summary>
        /// The hash depends only on the runtime type, which stays consistent with content equality,
        /// but all models of one type collide.
        /// </summary>
        public override int GetHashCode() {
            AssertDisposed();
            int ret = GetType().GetHashCode();
            GC.KeepAlive(this);
            return ret;
        }
    }
}
