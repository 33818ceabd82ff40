using System;
using System.Runtime.ExceptionServices;
namespace BravaRex
{
    public abstract partial class NativeObject3 : IDisposable
    {
        /// <summary>
        /// The native path; null after cleanup.
        /// </summary>
        private unsafe selriren.Path * ptr;
        private bool disposed;
        private bool isDataOwner;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public unsafe NativeObject3(IntPtr ptr, bool ownData)
        {
            this.ptr = (selriren.Path *) (ptr.ToPointer());
            this.disposed = false;
            this.isDataOwner = ownData;
        }
        /// <summary>
        /// Takes ownership; disposal will destroy and free the pointer.
        /// </summary>
        internal unsafe NativeObject3(selriren.Path * own)
        {
            this.ptr = own;
            this.disposed = false;
            this.isDataOwner = true;
        }
        internal unsafe NativeObject3(selriren.Path * own, bool isDataOwner)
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
        internal unsafe selriren.Path * GetNativePtr()
        {
            this.AssertDisposed();
            return this.ptr;
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal unsafe selriren.Path * GetNativeRef()
        {
            this.AssertDisposed();
            return this.ptr;
        }
    }
}
