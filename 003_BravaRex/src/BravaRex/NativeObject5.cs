/*
 * Holds one pointer to native data with a disposed flag and an ownership flag, and gives
 * subclasses guarded access to the pointer. GetNativePtr, GetNativeRef and Handle each call
 * AssertDisposed first, so any use after Dispose throws ObjectDisposedException. Dispose() runs
 * Dispose(true), which marks the instance disposed and calls OnFreeNativePointer, then takes it
 * off the finalization queue. The finalizer runs Dispose(false), which calls OnFreeNativePointer
 * without setting the flag.
 */
namespace BravaRex
{
    using System;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

#pragma warning disable 1591, 169

    /// <summary>
    /// Provides a base class for a class that has a ptr to native data.
    /// </summary>
    public abstract partial class NativeObject5 : IDisposable
    {
        private unsafe selriren.QRCode* ptr;
        private bool disposed;
        /// <summary>
        /// Set from ownData or isDataOwner at construction; the single-pointer constructor always
        /// sets it to true.
        /// </summary>
        private bool isDataOwner;

        /// <summary>
        /// Raises a <see cref="System.ObjectDisposedException"/> if this instance has been disposed previously.
        /// </summary>
        protected void AssertDisposed()
        {
            if (disposed) {
                throw new ObjectDisposedException(GetType().Name);
            }
            // Keeps this instance reachable until the check has finished, so its finalizer cannot
            // run in the middle of it.
            GC.KeepAlive(this);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeObject5(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
        {
            // Converts the IntPtr to a typed pointer; only the address is stored, not the data
            // behind it.
            this.ptr = (selriren.QRCode*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }
        internal unsafe NativeObject5(selriren.QRCode* own)
        {
            this.ptr = own;
            disposed = false;
            isDataOwner = true;
        }
        internal unsafe NativeObject5(selriren.QRCode* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
        {
            this.ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }

        internal bool IsDataOwner {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return isDataOwner; }
        }

        internal unsafe selriren.QRCode* GetNativePtr()
        {
            AssertDisposed();
            return this.ptr;
        }

        /// <summary>
        /// Returns the same pointer as GetNativePtr, after the same disposed check.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.QRCode* GetNativeRef()
        {
            AssertDisposed();
            return this.ptr;
        }

        /// <summary>
        /// Same two steps as the disposing branch of Dispose(bool): the flag is set first, then
        /// OnFreeNativePointer runs.
        /// </summary>
        private void FreeNativePointer()
        {
            disposed = true;
            OnFreeNativePointer();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe IntPtr Handle
        {
            get
            {
                AssertDisposed();
                var ret = new IntPtr(ptr);
                // Keeps the instance alive until the pointer has been read, so finalization cannot
                // run OnFreeNativePointer before the value is returned.
                GC.KeepAlive(this);
                return ret;
            }
        }

        public bool IsDisposed {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return disposed; }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Once this is set, every later pointer accessor throws through AssertDisposed.
                disposed = true;
                OnFreeNativePointer();
            }
            else
            {
                OnFreeNativePointer();
            }
        }

        ~NativeObject5()
        {
            Dispose(false);
        }

        // The bulk of the clean-up code is implemented in Dispose(bool)
        public void Dispose()
        {
            Dispose(true);
            // Finalization is now unnecessary
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
