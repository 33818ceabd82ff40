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
	public abstract class MlpModelHandle : IDisposable
    {
        private unsafe selriren.MlpModel* ptr;

        private bool disposed;

        private bool isDataOwner;

		/// <summary>
		/// Same release rule as the matrix handle: clear first, then destroy and free only when
		/// owned. The 8 passed to delete is the native model size.
		/// </summary>
		private void ReleaseNative() {
            unsafe {
                selriren.MlpModel* local_0 = this.ptr;
                this.ptr = null;
                if (local_0 != null) {
                    if (this.isDataOwner) {
                        Module1.DestructMlpModel(local_0);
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
        /// Replaces the wrapped model. An owned old model is destroyed only when it differs from
        /// the new one, and ownership then follows the owner argument.
        /// </summary>
        internal unsafe void SetPtr(selriren.MlpModel* new_ptr,
                                    [MarshalAs(UnmanagedType.U1)] bool owner) {
            AssertDisposed();

            selriren.MlpModel* old_ptr = this.ptr;
            this.ptr = new_ptr;

            // Dispose of the old pointer only if it is owned
            // and if it differs from the new pointer.
            if (this.isDataOwner && old_ptr != new_ptr) {
                if (old_ptr != null) {
                    Module1.DestructMlpModel(old_ptr);
                    Module1.delete(old_ptr, 8UL);
                }
            }

            this.isDataOwner = owner;
        }
		
		 /// <summary>
        /// Creates a .NET wrapper around a C++ <see cref="selriren.MlpModel"/> object.
        ///
        /// The complexity of properly disposing of the C++ object means
        /// that this constructor should only be used by advanced users.
        /// </summary>
        /// <param name="ptr">A raw int pointer returned byt the 'Handle' property on an existing <see cref="selriren.MlpModel"/> object.</param>
        /// <param name="ownData">
        /// Whether or not this .NET object owns the underlying <see cref="selriren.MlpModel"/> object.
        /// Note that if <paramref name="ownData"/> is true the caller itself must own the underlying
        /// <see cref="selriren.MlpModel"/> object.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe MlpModelHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) {
              // The pointer is adopted as is; only one wrapper may hold it with ownData true.
              this.ptr = (selriren.MlpModel*)ptr.ToPointer();
              this.disposed = false;
              this.isDataOwner = ownData;
        }
		
		/// <summary>
		/// Construct a .NET wrapper around a C++ that owns an
		/// <see cref="selriren.MlpModel"/> object.
		/// </summary>
		/// <param name="own">C++ object to wrap.</param>
		internal unsafe MlpModelHandle(selriren.MlpModel* own) {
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
		internal unsafe MlpModelHandle(selriren.MlpModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) {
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
		internal unsafe selriren.MlpModel* GetNativePtr() {
			AssertDisposed();
			return this.ptr;
		}
		
		/// <summary>
		/// Returns native reference.
		/// </summary>
		/// <returns>Native reference.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal unsafe selriren.MlpModel* GetNativeRef() {
			AssertDisposed();
			return this.ptr;
		}
        /// <summary>
        /// The disposed flag is set before release so later accessors throw rather than return a
        /// dangling pointer.
        /// </summary>
        private void MarkDisposedAndRelease() {
            this.disposed = true;
			ReleaseNative();
        }

        /// <summary>
        /// A raw pointer to the underlying <see cref="selriren.MlpModel"/> object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe IntPtr Handle
		{
			get {
				AssertDisposed();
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
        /// This method frees up memory used by the underlying <see cref="selriren.MlpModel"/>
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
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
    }

    /// <summary>
	/// Base class for C# <see cref="selriren.MlpModel"/> wrappers.
    /// </summary>
    public abstract class MlpModelHandleBase : MlpModelHandle {

        /// <summary>
        /// Creates a .NET wrapper around a C++ <see cref="selriren.MlpModel"/> object.
        ///
        /// The complexity of properly disposing of the C++ object means
        /// that this constructor should only be used by advanced users.
        /// </summary>
        /// <param name="ptr">A raw int pointer returned byt the 'Handle' property on an existing <see cref="selriren.MlpModel"/> object.</param>
        /// <param name="ownData">
        /// Whether or not this .NET object owns the underlying <see cref="selriren.MlpModel"/> object.
        /// Note that if <paramref name="ownData"/> is true the caller itself must own the underlying
        /// <see cref="selriren.MlpModel"/> object.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public MlpModelHandleBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) {
        }
		
        internal unsafe MlpModelHandleBase(selriren.MlpModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) {
        }
		
		internal unsafe MlpModelHandleBase(selriren.MlpModel* own) : base(own) {
		}
    }

    /// <summary>
    /// The C# interface for working with <see cref="selriren.MlpModel"/>.
    /// </summary>
    public abstract class MlpModelBase : MlpModelHandleBase {
		/// <summary>
		/// Wrappers built through this constructor always own the native model.
		/// </summary>
		internal unsafe MlpModelBase(selriren.MlpModel* native) : base(native) {}

        /// <summary>
        /// Test for equality/inequality with another <see cref="MlpModelBase"/> interface.
        /// </summary>
        /// <param name="other">
        /// The other <see cref="MlpModelBase"/> interface.
        /// </param>
        /// <returns>
        /// <c>false</c> if the other is not the native type or if its contents are
        /// differnt.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals(object other) {
            // Comparing a disposed model throws rather than returning false.
            AssertDisposed();
            if (other == null) {
                return false;
            }
            // Any MlpModelHandle is accepted, including other subclasses, so this comparison is
            // looser than the exact-type check in MlpModel.
            MlpModelHandle otherObject = other as MlpModelHandle;
            if (otherObject == null) {
                return false;
            }
            // Two null models compare equal. A null model and a non-null model reach the final
            // return false.
            if (this.GetNativePtr() == null && otherObject.GetNativePtr() == null) {
                GC.KeepAlive(this);
                return true;
            }

            if (this.GetNativePtr() != null && otherObject.GetNativePtr() != null) {
                selriren.MlpModel* local_0 = GetNativeRef();
                selriren.MlpModel* local_1 = otherObject.GetNativeRef();
                // Equality is the native content comparison, not pointer identity.
                bool ret = Module1.TestMlpModelEqual(local_0, local_1);
                GC.KeepAlive(this);

                return ret;
            }

            GC.KeepAlive(this);
            return false;
        }

        /// <summary>
        /// All instances of one runtime type hash alike, which stays consistent with the
        /// content-based Equals. Every model of the same type falls in one hash bucket.
        /// </summary>
        public override int GetHashCode() {
            AssertDisposed();
            int ret = GetType().GetHashCode();
            GC.KeepAlive(this);
            return ret;
        }
    }

    /// <summary>
	/// Neural Network.
    /// </summary>
    public partial class MlpModel : MlpModelBase {
        /// <summary>
		/// Equality comparison.
        /// </summary>
        /// <param name="lhs">left hand operand.</param>
        /// <param name="rhs">right hand operand.</param>
        /// <returns>
		/// <c>true</c> if <paramref name="lhs" /> and
		/// <paramref name="rhs" /> represent the same value.
        /// and <c>false</c> otherwise.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(MlpModel lhs, MlpModel rhs)
        {
			// Two null references are equal; a null left side against a non-null right side is
			// false.
			return (lhs == null) ? (rhs == null) : lhs.Equals(rhs);
        }

        /// <summary>
        /// Equality comparison.
        /// </summary>
        /// <param name="other">right hand operand.</param>
        /// <returns>
		/// <c>true</c> if the specified <c>MlpModel</c> is equal to the current
		/// <c>MlpModel</c> and <c>false</c> otherwise.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Equals(MlpModel other)
        {
			AssertDisposed();
            if (other == null) {
                return false;
            }

            selriren.MlpModel* local_0 = GetNativeRef();
            selriren.MlpModel* local_1 = other.GetNativeRef();
            // This compares contents natively and does not check for null native pointers, unlike
            // the base override.
            bool result = Module1.TestMlpModelEqual(local_0, local_1);
            GC.KeepAlive(this);
            // Both wrappers are kept alive across the native call so neither finalizer can free a
            // model mid-comparison.
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Equality comparison.
        /// </summary>
        /// <param name="obj">right hand operand.</param>
        /// <returns>
		/// <c>true</c> if the specified <c>MlpModel</c> is equal to the current
		/// <c>MlpModel</c> and <c>false</c> otherwise.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
			AssertDisposed();
            if (obj == null) {
                return false;
            }

            Type objType = obj.GetType();
            // Only exactly the same runtime type is compared. Subclasses never equal an MlpModel
            // here.
            if (GetType() != objType) {
                GC.KeepAlive(this);
                return false;
            }

            return Equals((MlpModel)obj);

        }

        /// <summary>
        /// Assign the rhs parameter to current instance.
        /// If rhs is owner then its native model is copied into the current instance, otherwise shallow copy
        /// is executed.
        /// </summary>
        /// <param name="rhs">
        /// Object to be assigned.
        /// </param>
        [SpecialName]
        public unsafe void op_Assign(MlpModel rhs) {
            AssertDisposed();
            // An owning source is deep-copied into this model, and this model keeps its own
            // pointer. A non-owning source is shared: this wrapper then points at the same model
            // without owning it, and any model it owned before is destroyed.
            if (rhs.IsDataOwner) {
                selriren.MlpModel* local_0 = rhs.GetNativeRef();
                selriren.MlpModel* local_1 = this.GetNativeRef();
                Module1.CopyMlpModel(local_0, local_1);
            } else {
                SetPtr(rhs.GetNativePtr(), false);
            }
            GC.KeepAlive(this);
        }
    }
}
