using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
namespace BravaRex
{
    /// <summary>
    /// Owns or borrows one native data code of 128 bytes; an owned one is destroyed and then freed
    /// on cleanup.
    /// </summary>
    public abstract class NativeCodeHandle : IDisposable
    {
        private unsafe selriren.DataCode * ptr;
        private bool disposed;
        private bool isDataOwner;
        ~NativeCodeHandle()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }
        /// <summary>
        /// Destroy must run before Delete because it releases what the block points to; freeing the
        /// block first would lose those references.
        /// </summary>
        private unsafe void CleanupIfNeeded()
        {
            selriren.DataCode * current_ptr = this.ptr;
            if (current_ptr != null && this.isDataOwner)
            {
                selriren.DataCode * preferred_ptr = current_ptr;
                NativeDataCode.Destroy(preferred_ptr);
                NativeAllocator.Delete(preferred_ptr, 128UL);
            }
            // Clearing the pointer makes later cleanup calls harmless, whether from Dispose or the
            // finalizer.
            this.ptr = null;
        }
        protected void AssertDisposed()
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Releases the old pointer only when owned, non-null and different from the new one, so
        /// re-assigning the current pointer keeps it alive.
        /// </summary>
        internal unsafe void SetPtr(selriren.DataCode * new_ptr, bool owner)
        {
            this.AssertDisposed();
            selriren.DataCode * preferred_ptr = this.ptr;
            this.ptr = new_ptr;
            if (this.isDataOwner && preferred_ptr != new_ptr && preferred_ptr != null)
            {
                NativeDataCode.Destroy(preferred_ptr);
                NativeAllocator.Delete(preferred_ptr, 128UL);
            }
            // Ownership changes only after the old pointer is handled under the previous flag.
            this.isDataOwner = owner;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeCodeHandle(IntPtr ptr, bool ownData)
        {
            this.ptr = (selriren.DataCode *) (ptr.ToPointer());
            this.disposed = false;
            this.isDataOwner = ownData;
        }
        /// <summary>
        /// Takes ownership; disposal will destroy and free.
        /// </summary>
        internal unsafe NativeCodeHandle(selriren.DataCode * own)
        {
            this.ptr = own;
            this.disposed = false;
            this.isDataOwner = true;
        }
        internal unsafe NativeCodeHandle(selriren.DataCode * own, bool isDataOwner)
        {
            this.ptr = own;
            this.disposed = false;
            this.isDataOwner = isDataOwner;
        }
        internal bool IsDataOwner
        {
            get
            {
                return this.isDataOwner;
            }
        }
        internal unsafe selriren.DataCode * GetNativePtr()
        {
            this.AssertDisposed();
            return this.ptr;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.DataCode * GetNativeRef()
        {
            this.AssertDisposed();
            return this.ptr;
        }
        private void DisposeUnmanagedOnly()
        {
            this.disposed = true;
            CleanupIfNeeded();
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe IntPtr Handle
        {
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
            // Explicit disposal sets the disposed flag so later access throws; the finalizer path
            // only frees memory.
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
        /// Suppressing finalization after cleanup avoids a second native release.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
