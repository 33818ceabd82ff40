/*
 * Applies the same ownership scheme as the camera-model handles to a native selriren.FittingMap.
 * The wrapper holds a pointer, an ownership flag and a disposed flag, and every accessor checks
 * the disposed flag before returning the pointer. Releasing an owned map differs in one way: it
 * calls DestructFittingMap before passing the pointer to delete. FittingMapHandleBase only
 * forwards its constructors.
 */
namespace BravaRex {
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
    public abstract class FittingMapHandle : IDisposable {
        private unsafe selriren.FittingMap* ptr;
        private bool disposed;
        private bool isDataOwner;

        /// <summary>
        /// Runs DestructFittingMap and then delete, in that order, only for an owned non-null
        /// pointer. It clears ptr afterwards so a second call does nothing.
        /// </summary>
        private unsafe void ReleaseNative() {
            selriren.FittingMap* current = ptr;
            if (current != null && isDataOwner) {
                selriren.global_.DestructFittingMap(current);
                selriren.global_.delete(current, 8UL);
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
        /// The previous map goes through the same destruct-then-delete pair only if it is owned,
        /// non-null and different from new_ptr. The owner flag is stored after that check so the
        /// old flag decides what happens to the old pointer.
        /// </summary>
        internal unsafe void SetPtr(selriren.FittingMap* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner) {
            AssertDisposed();
            selriren.FittingMap* previous = ptr;
            ptr = new_ptr;
            if (isDataOwner && previous != new_ptr && previous != null) {
                selriren.global_.DestructFittingMap(previous);
                selriren.global_.delete(previous, 8UL);
            }
            isDataOwner = owner;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe FittingMapHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) {
            this.ptr = (selriren.FittingMap*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }

        /// <summary>
        /// This form always takes ownership of own.
        /// </summary>
        internal unsafe FittingMapHandle(selriren.FittingMap* own) {
            ptr = own;
            disposed = false;
            isDataOwner = true;
        }

        internal unsafe FittingMapHandle(selriren.FittingMap* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) {
            ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }

        internal bool IsDataOwner {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return isDataOwner; }
        }

        internal unsafe selriren.FittingMap* GetNativePtr() {
            AssertDisposed();
            return ptr;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.FittingMap* GetNativeRef() {
            AssertDisposed();
            return ptr;
        }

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
        /// Dispose(true) sets disposed so later calls throw; Dispose(false), run by the finalizer,
        /// only releases the map.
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
        /// SuppressFinalize stops the finalizer from running once the map has been released here.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        ~FittingMapHandle() {
            Dispose(false);
        }
        #endregion
    }//End of class

    public abstract class FittingMapHandleBase : FittingMapHandle {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public FittingMapHandleBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) {
        }

        internal unsafe FittingMapHandleBase(selriren.FittingMap* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) {
        }

        internal unsafe FittingMapHandleBase(selriren.FittingMap* own) : base(own) {
        }
    }//End of class

}//End of namespace
