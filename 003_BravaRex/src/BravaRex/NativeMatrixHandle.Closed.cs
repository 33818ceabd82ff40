using System;
namespace BravaRex
{
    public abstract partial class NativeMatrixHandle : IDisposable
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
        /// Same swap rule as for paths, but the 112-byte block is freed without a destroy call.
        /// </summary>
        internal unsafe void SetPtr(selriren.DataMatrixCodeParams * new_ptr, bool owner)
        {
            AssertDisposed();
            selriren.DataMatrixCodeParams * preferred_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && preferred_ptr != new_ptr)
            {
                if (preferred_ptr != null)
                {
                    NativeAllocator.Delete(preferred_ptr, 112UL);
                }
            }
            isDataOwner = owner;
        }
    }
}
