/*
 * Wraps a raw native pointer together with a disposed flag and an ownership flag. Subclasses reach
 * the pointer through GetNativePtr, GetNativeRef or Handle, and each first calls AssertDisposed,
 * so any use after an explicit Dispose throws ObjectDisposedException. Dispose() runs
 * Dispose(true), which sets the flag and then calls ReleaseNative, and then suppresses
 * finalization. If Dispose is never called, the finalizer runs Dispose(false), which calls
 * ReleaseNative without setting the flag.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    public abstract unsafe partial class NativeResourceBase : IDisposable
    {
        private selriren.SparseImage* ptr;
        private bool disposed;
        /// <summary>
        /// Set by each constructor and exposed through IsDataOwner. Derived op_Assign methods read
        /// it on the source to choose between copying native data and sharing the pointer.
        /// </summary>
        private bool isDataOwner;

        protected void AssertDisposed()
        {
            if (disposed)
                throw new ObjectDisposedException(GetType().Name);
            // Keeps this wrapper reachable at least until the check has run, so the finalizer
            // cannot run in the middle of it.
            GC.KeepAlive(this);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeResourceBase(IntPtr ptr, [MarshalAs(UnmanagedType.I1)] bool ownData)
        {
            // The IntPtr is reinterpreted as-is with no check, so IntPtr.Zero becomes a null
            // pointer.
            this.ptr = (selriren.SparseImage*)ptr.ToPointer();

            disposed = false;
            isDataOwner = ownData;
        }

        internal NativeResourceBase(selriren.SparseImage* own)
        {
            ptr = own;

            disposed = false;
            isDataOwner = true;
        }

        internal NativeResourceBase(selriren.SparseImage* own, [MarshalAs(UnmanagedType.I1)] bool isDataOwner)
        {
            ptr = own;

            disposed = false;
            this.isDataOwner = isDataOwner;
        }

        ~NativeResourceBase()
        {
            Dispose(false);
        }

        internal bool IsDataOwner
        {
            [return: MarshalAs(UnmanagedType.I1)]
            get { return isDataOwner; }
        }

        /// <summary>
        /// Returns the stored pointer only after the disposed check has passed.
        /// </summary>
        internal selriren.SparseImage* GetNativePtr()
        {
            AssertDisposed();
            return ptr;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal selriren.SparseImage* GetNativeRef()
        {
            // Same check and same pointer as GetNativePtr.
            AssertDisposed();
            return ptr;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public IntPtr Handle
        {
            get
            {
                AssertDisposed();
                // The pointer is copied before KeepAlive, so the wrapper stays reachable while the
                // value is being read.
                var result = (IntPtr)ptr;
                GC.KeepAlive(this);
                return result;
            }
        }

        public bool IsDisposed
        {
            [return: MarshalAs(UnmanagedType.I1)]
            get { return disposed; }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
        {
            // Only the explicit path marks the object disposed. The finalizer path releases native
            // memory without touching the flag.
            if (disposing)
            {
                disposed = true;
                ReleaseNative();
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from calling ReleaseNative a second time after an explicit
            // dispose.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
