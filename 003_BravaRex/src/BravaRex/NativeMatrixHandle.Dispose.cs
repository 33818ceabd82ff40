using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
namespace BravaRex
{
    public abstract partial class NativeMatrixHandle : IDisposable
    {
        ~NativeMatrixHandle()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }
        /// <summary>
        /// Frees only owned memory; borrowed pointers are just cleared so repeated calls do
        /// nothing.
        /// </summary>
        private unsafe void CleanupIfNeeded()
        {
            selriren.DataMatrixCodeParams * ptr = this.ptr;
            if (ptr != null && isDataOwner)
            {
                selriren.DataMatrixCodeParams * preferred_ptr = ptr;
                NativeAllocator.Delete(preferred_ptr, 112UL);
            }
            this.ptr = null;
        }
        private void DisposeUnmanagedOnly()
        {
            disposed = true;
            CleanupIfNeeded();
        }
        /// <summary>
        /// Exposes the raw pointer; throws once disposed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe IntPtr Handle
        {
            get
            {
                AssertDisposed();
                IntPtr handle = new IntPtr(this.ptr);
                GC.KeepAlive(this);
                return handle;
            }
        }
        public bool IsDisposed
        {
            get
            {
                return this.disposed;
            }
        }
        /// <summary>
        /// True if disposing is explicit (i.e. call to Dispose), false if to be assumed
        /// to be an implicit call through a finalizer.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit path sets the disposed flag; both paths free the same memory.
            if (disposing)
            {
                // Free unmanaged objects
                disposed = true;
                CleanupIfNeeded();
            }
            else
            {
                CleanupIfNeeded();
            }
            return;
        }
        /// <summary>
        /// Prevents the finalizer from running a second cleanup.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
