/*
 * Wraps a pointer to a native selriren.AnyCameraModel in managed classes that track whether that
 * pointer is owned and must be released. AnyCameraHandle holds the pointer, an ownership flag and
 * a disposed flag, and every pointer accessor runs AssertDisposed first, so any use after Dispose
 * raises ObjectDisposedException. AnyCameraModelBase adds equality that compares native contents
 * through selriren.global_.Equals. AnyCameraModel adds typed equality, a deep-copy assignment and
 * disposal of its three per-model wrapper objects. After construction, ownership changes only
 * through SetPtr, which releases an owned pointer it replaces.
 */
namespace BravaRex {
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
    /// <summary>
    /// The pointer is read and written only through the members below, and ReleaseNative clears it,
    /// so an owned pointer is handed to delete at most once per release path.
    /// </summary>
    public abstract class AnyCameraHandle : IDisposable {
        private unsafe selriren.AnyCameraModel* ptr;
        private bool disposed;
        private bool isDataOwner;

        /// <summary>
        /// Passes the pointer to selriren.global_.delete only when it is non-null and owned, then
        /// clears ptr in every case so a repeated call deletes nothing. The size constant must stay
        /// the same as the one in SetPtr.
        /// </summary>
        private unsafe void ReleaseNative() {
            selriren.AnyCameraModel* current = ptr;
            if (current != null && isDataOwner) {
                selriren.global_.delete(current, 112UL);
            }
            ptr = null;
        }

        /// <summary>
        /// Every pointer accessor passes through this gate; GC.KeepAlive keeps this object
        /// reachable up to the end of the check.
        /// </summary>
        protected void AssertDisposed() {
            if (disposed) {
                throw new ObjectDisposedException(this.GetType().Name);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The old pointer is deleted only if this object owned it, it is non-null and it differs
        /// from new_ptr, so setting the same pointer again keeps it alive. The owner flag is
        /// written last because the deletion must be decided by the ownership of the previous
        /// pointer, not the new one.
        /// </summary>
        internal unsafe void SetPtr(selriren.AnyCameraModel* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner) {
            AssertDisposed();
            selriren.AnyCameraModel* previous = ptr;
            ptr = new_ptr;
            if (isDataOwner && previous != new_ptr && previous != null) {
                selriren.global_.delete(previous, 112UL);
            }
            isDataOwner = owner;
        }

        /// <summary>
        /// Public way to wrap a raw address; ownData decides whether Dispose or finalization will
        /// delete it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe AnyCameraHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) {
            this.ptr = (selriren.AnyCameraModel*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }

        /// <summary>
        /// This form always takes ownership of own.
        /// </summary>
        internal unsafe AnyCameraHandle(selriren.AnyCameraModel* own) {
            ptr = own;
            disposed = false;
            isDataOwner = true;
        }

        internal unsafe AnyCameraHandle(selriren.AnyCameraModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) {
            ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }

        /// <summary>
        /// AnyCameraModel.op_Assign reads this to choose between a deep copy and sharing the other
        /// object's memory.
        /// </summary>
        internal bool IsDataOwner {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return isDataOwner; }
        }

        internal unsafe selriren.AnyCameraModel* GetNativePtr() {
            AssertDisposed();
            return ptr;
        }

        /// <summary>
        /// Returns the same pointer as GetNativePtr after the same disposal check.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.AnyCameraModel* GetNativeRef() {
            AssertDisposed();
            return ptr;
        }

        /// <summary>
        /// Gives IntPtr.Zero when the wrapped pointer is null, and throws instead of returning
        /// anything once the object is disposed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IntPtr Handle {
            get {
                AssertDisposed();
                IntPtr handle;
                unsafe {
                    handle = new IntPtr(ptr);
                }
                GC.KeepAlive(this);
                return handle;
            }
        }

        public bool IsDisposed {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return disposed; }
        }

        #region IDisposable pattern
        /// <summary>
        /// Dispose(true) sets disposed before releasing so that later accessor calls throw;
        /// Dispose(false), called by the finalizer, only releases the pointer.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                disposed = true;
                ReleaseNative();
            }
            else {
                ReleaseNative();
            }
        }

        /// <summary>
        /// SuppressFinalize keeps the finalizer from running after this explicit release, which
        /// would find ptr already null anyway.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        ~AnyCameraHandle() {
            Dispose(false);
        }
        #endregion
    }

    /// <summary>
    /// Forwards each constructor form unchanged to AnyCameraHandle.
    /// </summary>
    public abstract class AnyCameraHandleBase : AnyCameraHandle {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public AnyCameraHandleBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) {
        }

        internal unsafe AnyCameraHandleBase(selriren.AnyCameraModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) {
        }

        internal unsafe AnyCameraHandleBase(selriren.AnyCameraModel* own) : base(own) {
        }
    }

    /// <summary>
    /// Adds equality by native contents; this constructor always takes ownership of native.
    /// </summary>
    public abstract class AnyCameraModelBase : AnyCameraHandleBase {
        internal unsafe AnyCameraModelBase(selriren.AnyCameraModel* native) : base(native) {
        }

        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override Boolean Equals(Object other) {
            // Any non-AnyCameraHandle argument gives false. Two null pointers compare equal,
            // exactly one null pointer gives false, and two non-null pointers are compared by
            // selriren.global_.Equals. If other is disposed, its GetNativePtr throws
            // ObjectDisposedException.
            unsafe {
                AssertDisposed();

                if (other == null) {
                    return false;
                }

                AnyCameraHandle otherHandle = other as AnyCameraHandle;
                if (otherHandle == null) {
                    return false;
                }

                if ((this.GetNativePtr() == null) && (otherHandle.GetNativePtr() == null)) {
                    GC.KeepAlive(this);

                    return true;

                }
                else if ((this.GetNativePtr() != null) && (otherHandle.GetNativePtr() != null)) {

                    var returnValue_ = selriren.global_.Equals(this.GetNativeRef(), otherHandle.GetNativeRef());

                    GC.KeepAlive(this);

                    return returnValue_;

                }
                else {

                    GC.KeepAlive(this);

                    return false;

                }
            }
        }

        /// <summary>
        /// The hash is that of the runtime type, so all live instances of one type share it and it
        /// stays the same when the native contents change; hashed collections then rely on Equals.
        /// </summary>
        public override int GetHashCode() {
            AssertDisposed();
            System.Int32 _returnValue = this.GetType().GetHashCode();
            GC.KeepAlive(this);
            return _returnValue;
        }
    }

    /// <summary>
    /// Wrapper for AnyCameraModel union.
    /// </summary>
    public partial class AnyCameraModel : AnyCameraModelBase {
        /// <summary>
        /// These wrappers are disposed together with the model, and each may be null because
        /// Dispose calls them through the null-conditional operator.
        /// </summary>
        private readonly PinholeCameraModel m_pinholeCameraModel;
        private readonly TelecentricCameraModel m_telecentricCameraModel;
        private readonly LineScanCameraModel m_lineScanCameraModel;

        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public new static System.Boolean Equals(AnyCameraModel lhs, AnyCameraModel rhs) { return ((lhs == null) ? rhs == null : lhs.Equals(rhs)); }
        /// <category>Equality</category> <summary>Compares this object to another for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public System.Boolean Equals(AnyCameraModel other){
            // Passes both pointers straight to selriren.global_.Equals, with none of the
            // null-pointer cases of the base override. other.GetNativeRef throws if other is
            // disposed, and the KeepAlive calls keep both wrappers reachable until the native call
            // returns.
            unsafe {
                AssertDisposed();

                if (other == null) {
                    return false;
                }

                var returnValue_ = selriren.global_.Equals(this.GetNativeRef(), other.GetNativeRef());

                GC.KeepAlive(this);
                GC.KeepAlive(other);
                GC.KeepAlive(this);

                return returnValue_;
            }

        }

        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override Boolean Equals(Object obj)
        {
            // Requires exactly the same runtime type, so a derived instance never equals a plain
            // AnyCameraModel here, then defers to the typed overload.
            AssertDisposed();

            if (obj == null) {
                return false;
            }

            Type objType = obj.GetType();
            if (this.GetType() != objType) {
                GC.KeepAlive(this);
                return false;
            }

            return this.Equals((AnyCameraModel) obj);

        }

        #region Properties

        /// <summary>
        /// Change the type of the union to the specified value.
        /// This method will change the type of the union, but will not change the actual data! All the relevant data will reside
        /// in the wrapper objects.
        /// </summary>
        public AnyCameraModelType Tag { set { AssertDisposed(); unsafe { if (*(Int32 *)(GetNativePtr()) != (Int32)value) { selriren.global_.setTag(GetNativePtr(), (selriren.AnyCameraModelType.Type)value); } } GC.KeepAlive(this); } }

        /// <summary>
        /// Perform a deep copy of the data contained in @c rhs object.
        /// </summary>
        [SpecialName]
        public void op_Assign(AnyCameraModel rhs) {
            AssertDisposed();

            unsafe {

                // When rhs owns its buffer, the contents are copied into this object's existing
                // native buffer, and this object keeps its own pointer and ownership. Otherwise
                // SetPtr drops this object's pointer, deleting it if owned, and points at rhs's
                // memory without owning it. That memory then stays usable only as long as whatever
                // owns it keeps it. A null rhs throws NullReferenceException here.
                if (rhs.IsDataOwner) {

                    /* In case the rhs object is data owner, we perform a deep copy operation */
                    selriren.AnyCameraModel* rhsNative_ = rhs.GetNativeRef();
                    selriren.global_.op_Assign_AnyCameraModel(GetNativeRef(), rhsNative_);

                }
                else {

                    /* In case the rhs object doesn't own the underlying memory, the data ownership will
                     * not be transferred to our object */
                    SetPtr(rhs.GetNativePtr(), false);

                }

                GC.KeepAlive(this);

            }
        }
        #endregion

        public void Validate() {
        }

        #region IDisposable pattern
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // Disposes the base handle first, then the line-scan, telecentric and pinhole
            // wrappers. The nested finally blocks make each later step run even if an earlier one
            // throws. On the finalizer path only the base pointer is released and the wrapper
            // fields are left untouched.
            if (disposing) {
                try {
                    base.Dispose(true);
                }
                finally {
                    try {
                        ((IDisposable)m_lineScanCameraModel)?.Dispose();
                    }
                    finally {
                        try {
                            ((IDisposable)m_telecentricCameraModel)?.Dispose();
                        }
                        finally {
                            ((IDisposable)m_pinholeCameraModel)?.Dispose();
                        }
                    }
                }
            }
            else {
                base.Dispose(false);
            }
        }
        #endregion
    }//End of class
}//End of namespace
