using System;
using System.Runtime.ExceptionServices;
namespace BravaRex
{
    public abstract partial class NativeObject3 : IDisposable
    {
        ~NativeObject3()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }
        /// <summary>
        /// Destroys the contents before freeing the 24-byte block, since the block holds the array
        /// descriptor. Borrowed pointers are only cleared.
        /// </summary>
        private unsafe void CleanupIfNeeded()
        {
            selriren.Path * preferred_ptr;
            selriren.Path * ptr = this.ptr;
            if (ptr != null && this.isDataOwner)
            {
                preferred_ptr = ptr;
                PathApi.DestroyPointArray((NativeInterop.NativeRecord16D *) (preferred_ptr));
                NativeAllocator.Delete(preferred_ptr, 24UL);
            }
            // Clearing the pointer makes a second cleanup a no-op.
            this.ptr = (selriren.Path *) (null);
        }
        private void DisposeUnmanagedOnly()
        {
            this.disposed = true;
            CleanupIfNeeded();
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public unsafe IntPtr Handle
        {
            // Throws once disposed, so a freed pointer is never handed out.
            get
            {
                this.AssertDisposed();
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
            // Only explicit disposal marks the object disposed; the finalizer path only releases
            // memory.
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
        /// Suppressing finalization after cleanup keeps native memory from being freed twice.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
