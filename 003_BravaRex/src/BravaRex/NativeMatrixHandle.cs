using System;
using System.ComponentModel;
namespace BravaRex
{
    public abstract partial class NativeMatrixHandle : IDisposable
    {
        /// <summary>
        /// Native parameter block; null after cleanup.
        /// </summary>
        private unsafe selriren.DataMatrixCodeParams * ptr;
        private bool disposed;
        private bool isDataOwner;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeMatrixHandle(IntPtr ptr, bool ownData)
        {
            this.ptr = (selriren.DataMatrixCodeParams *) (ptr.ToPointer());
            this.disposed = false;
            this.isDataOwner = ownData;
        }
        /// <summary>
        /// Takes ownership; disposal frees the 112-byte block.
        /// </summary>
        internal unsafe NativeMatrixHandle(selriren.DataMatrixCodeParams * own)
        {
            this.ptr = own;
            this.disposed = false;
            this.isDataOwner = true;
        }
        internal unsafe NativeMatrixHandle(selriren.DataMatrixCodeParams * own, bool isDataOwner)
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
        /// <summary>
        /// Both accessors throw once disposed and return the same pointer.
        /// </summary>
        internal unsafe selriren.DataMatrixCodeParams * GetNativePtr()
        {
            AssertDisposed();
            return this.ptr;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.DataMatrixCodeParams * GetNativeRef()
        {
            AssertDisposed();
            return this.ptr;
        }
    }
}
