/*
 * Wraps a raw selriren.Point3DGrid pointer together with a disposed flag and an ownership flag,
 * and hands the grid to Module1.anv only when the ownership flag is set. Pointer accessors check
 * the disposed flag first, so once Dispose(true) runs they throw ObjectDisposedException.
 * GridEqualityBase and Point3DGrid read the pointer through GetNativePtr or GetNativeRef.
 * Point3DGrid.op_Assign checks IsDataOwner on the source, then either calls Module1.cyr or shares
 * the pointer as a non-owner through SetPtr.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// Owns or references a native 3d point grid and releases it on disposal.
    /// </summary>
    public abstract class NativeHandleBase3 : IDisposable
    {
        /// <summary>
        /// Not for consumption by client code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeHandleBase3( IntPtr ptr, [MarshalAs(UnmanagedType.U1)] Boolean ownData )
        {
            this.ptr = (selriren.Point3DGrid*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }
        /// <summary>
        /// A pointer passed without a flag is recorded as owned, so disposal will pass it to
        /// Module1.anv.
        /// </summary>
        internal unsafe NativeHandleBase3( selriren.Point3DGrid* own )
        {
            ptr = own;
            disposed = false;
            isDataOwner = true;
        }
        internal unsafe NativeHandleBase3( selriren.Point3DGrid* own, [MarshalAs(UnmanagedType.U1)] Boolean isDataOwner )
        {
            ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }

        private unsafe void ReleaseNative()
        {
            // Setting ptr to null afterwards in every case makes a second release a no-op: for
            // example, Dispose() followed by a later Dispose(false) finds null and skips
            // Module1.anv.
            selriren.Point3DGrid* current = ptr;
            if( current != null && isDataOwner )
            {
                Module1.anv( current, 1u );
            }
            ptr = null;
        }

        protected void AssertDisposed()
        {
            if( disposed )
            {
                throw new ObjectDisposedException( GetType().Name );
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The release decision uses the old ownership flag before it is replaced. With isDataOwner
        /// true, old A and new B, A is released. Passing the same pointer A again releases nothing
        /// and only updates the flag to the value of owner.
        /// </summary>
        internal unsafe void SetPtr( selriren.Point3DGrid* new_ptr, [MarshalAs(UnmanagedType.U1)] Boolean owner )
        {
            AssertDisposed();
            selriren.Point3DGrid* old_ptr = ptr;
            ptr = new_ptr;
            if( isDataOwner && old_ptr != new_ptr && old_ptr != null )
            {
                Module1.anv( old_ptr, 1u );
            }
            isDataOwner = owner;
        }

        internal Boolean IsDataOwner
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return isDataOwner;
            }
        }

        internal unsafe selriren.Point3DGrid* GetNativePtr()
        {
            AssertDisposed();
            return ptr;
        }

        /// <summary>
        /// Returns the same value as GetNativePtr, and likewise throws once the instance is
        /// disposed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.Point3DGrid* GetNativeRef()
        {
            AssertDisposed();
            return ptr;
        }

        /// <summary>
        /// Not for consumption by client code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe IntPtr Handle
        {
            get
            {
                AssertDisposed();
                // The IntPtr is a plain copy of the address and carries no ownership, so Dispose
                // may release the grid while a caller still holds the handle.
                IntPtr handle = new IntPtr( ptr );
                GC.KeepAlive(this);
                return handle;
            }
        }

        /// <summary>
        /// Returns true if this instance has been disposed.
        /// </summary>
        public Boolean IsDisposed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return disposed;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)] Boolean disposing )
        {
            if( disposing )
            {
                disposed = true;
                ReleaseNative();
            }
            else
            {
                ReleaseNative();
            }
        }

        /// <summary>
        /// Releases the native object when this instance owns it.
        /// </summary>
        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        unsafe selriren.Point3DGrid* ptr;
        Boolean disposed;
        Boolean isDataOwner;
    }
}
