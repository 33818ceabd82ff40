/*
 * Wraps a native selriren.LineScanCameraModel with the same handle scheme. LineScanHandle keeps
 * the pointer, ownership flag and disposed flag, and releases an owned pointer on Dispose, on
 * finalization or when SetPtr replaces it. LineScanModelBase adds equality that compares native
 * contents, and LineScanCameraModel adds typed equality and disposes its distortion wrapper along
 * with the model. Every pointer accessor checks the disposed flag first, so any member used after
 * Dispose throws ObjectDisposedException.
 */
namespace BravaRex {
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Windows;
    public abstract class LineScanHandle : IDisposable {
        private unsafe selriren.LineScanCameraModel* ptr;
        private bool disposed;
        private bool isDataOwner;

        /// <summary>
        /// Deletes only an owned non-null pointer, then clears ptr so repeated calls have no
        /// effect.
        /// </summary>
        private unsafe void ReleaseNative() {
            selriren.LineScanCameraModel* current = ptr;
            if (current != null && isDataOwner) {
                selriren.global_.delete(current, 104UL);
            }
            ptr = null;
        }

        protected void AssertDisposed() {
            if (disposed) {
                throw new ObjectDisposedException(this.GetType().Name);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Deletes the previous pointer when this object owned it and it differs from new_ptr, so
        /// assigning the same pointer again keeps it. The owner flag is written last so the
        /// deletion follows the ownership that applied to the previous pointer.
        /// </summary>
        internal unsafe void SetPtr(selriren.LineScanCameraModel* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner) {
            AssertDisposed();
            selriren.LineScanCameraModel* previous = ptr;
            ptr = new_ptr;
            if (isDataOwner && previous != new_ptr) {
                selriren.global_.delete(previous, 104UL);
            }
            isDataOwner = owner;
        }

        /// <summary>
        /// ownData decides whether this wrapper deletes the pointer when it is released.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe LineScanHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) {
            this.ptr = (selriren.LineScanCameraModel*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }

        /// <summary>
        /// This form always takes ownership of own.
        /// </summary>
        internal unsafe LineScanHandle(selriren.LineScanCameraModel* own) {
            ptr = own;
            disposed = false;
            isDataOwner = true;
        }

        internal unsafe LineScanHandle(selriren.LineScanCameraModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) {
            ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }

        internal bool IsDataOwner {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return isDataOwner; }
        }

        internal unsafe selriren.LineScanCameraModel* GetNativePtr() {
            AssertDisposed();
            return ptr;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.LineScanCameraModel* GetNativeRef() {
            AssertDisposed();
            return ptr;
        }

        /// <summary>
        /// Gives IntPtr.Zero when wrapping a null pointer; throws once the object is disposed.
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
        /// Dispose(true) marks the object disposed before releasing; Dispose(false), run by the
        /// finalizer, only releases.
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
        /// SuppressFinalize stops the finalizer once the release has happened here.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        ~LineScanHandle() {
            Dispose(false);
        }
        #endregion
    }

    public abstract class LineScanHandleBase : LineScanHandle {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public LineScanHandleBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) {
        }

        internal unsafe LineScanHandleBase(selriren.LineScanCameraModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) {
        }

        internal unsafe LineScanHandleBase(selriren.LineScanCameraModel* own) : base(own) {
        }
    }

    public abstract class LineScanModelBase : LineScanHandleBase {
        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override Boolean Equals(Object other) {
            // Any non-LineScanHandle argument gives false. Two null pointers compare equal,
            // exactly one null pointer gives false, and two non-null pointers go to
            // selriren.global_.Equals. A disposed other throws from its GetNativePtr.
            unsafe {
                AssertDisposed();

                if (other == null) {
                    return false;
                }

                LineScanHandle otherHandle = other as LineScanHandle;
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
        /// Uses the runtime type's hash, so the value does not change when the native model changes
        /// and objects of one type always hash alike.
        /// </summary>
        public override int GetHashCode() {
            AssertDisposed();
            System.Int32 _returnValue = this.GetType().GetHashCode();
            GC.KeepAlive(this);
            return _returnValue;
        }

        /// <summary>
        /// This constructor always takes ownership of native.
        /// </summary>
        internal unsafe LineScanModelBase(selriren.LineScanCameraModel* native) : base(native) {
        }
    }

    /// <summary>
    /// LineScan camera model
    /// </summary>
    public partial class LineScanCameraModel : LineScanModelBase {
        /// <summary>
        /// Disposed together with the model; a null value is tolerated.
        /// </summary>
        private readonly LensDistortion m_distortion;

        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public new static System.Boolean Equals(LineScanCameraModel lhs, LineScanCameraModel rhs) { return ((lhs == null) ? rhs == null : lhs.Equals(rhs)); }
        /// <category>Equality</category> <summary>Compares this object to another for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public System.Boolean Equals(LineScanCameraModel other){
            // Passes both pointers directly to selriren.global_.Equals, with no special case for
            // null pointers as in the base override. other.GetNativeRef throws if other is
            // disposed.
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
            // An exact runtime type match is required before the typed comparison, so a derived
            // instance is never equal here.
            AssertDisposed();

            if (obj == null) {
                return false;
            }

            Type objType = obj.GetType();
            if (this.GetType() != objType) {
                GC.KeepAlive(this);
                return false;
            }

            return this.Equals((LineScanCameraModel) obj);

        }

        public void Validate() {
        }

        #region IDisposable pattern
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // The finally block disposes the distortion wrapper even if base disposal throws; the
            // finalizer path releases only the base pointer.
            if (disposing) {
                try {
                    base.Dispose(true);
                }
                finally {
                    ((IDisposable)m_distortion)?.Dispose();
                }
            }
            else {
                base.Dispose(false);
            }
        }
        #endregion
    }//End of class
}//End of namespace
