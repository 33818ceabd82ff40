using System;
using System.Runtime.ExceptionServices;
namespace BravaRex
{
    public abstract partial class NativeObject3 : IDisposable
    {
        protected void AssertDisposed()
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Swaps the native pointer; an owned old pointer is destroyed and freed unless it equals
        /// the new one, so assigning the same pointer twice never frees it.
        /// </summary>
        internal unsafe void SetPtr(selriren.Path * new_ptr, bool owner)
        {
            this.AssertDisposed();
            selriren.Path * preferred_ptr = this.ptr;
            this.ptr = new_ptr;
            if (this.isDataOwner && preferred_ptr != new_ptr)
            {
                selriren.Path * resource_ptr = preferred_ptr;
                if (resource_ptr != null)
                {
                    PathApi.DestroyPointArray((NativeInterop.NativeRecord16D *) (resource_ptr));
                    NativeAllocator.Delete(resource_ptr, 24UL);
                }
            }
            // Ownership is set after the old pointer is released, so the old flag decides that
            // release.
            this.isDataOwner = owner;
        }
    }
}
