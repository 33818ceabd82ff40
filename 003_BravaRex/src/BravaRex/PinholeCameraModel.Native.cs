/*
 * Manages a native PinholeCameraModel block from managed code through a raw pointer, a disposed
 * flag and an ownership flag. NativePinholeModelBase frees an owned block through Module1.delete
 * with 80 as the second argument, both on dispose and when SetPtr swaps in a different address.
 * Each accessor throws ObjectDisposedException once the object is disposed. NativePinholeOwnedBase
 * only forwards its constructors, and no equality is defined for these wrappers.
 */
using System;

namespace BravaRex
{
    public unsafe abstract class NativePinholeModelBase : IDisposable  
    {
        private selriren.PinholeCameraModel* ptr = null;
        private bool disposed = false;
        private bool isDataOwner = false;

        /// <summary>
        /// Deletes only a non-null owned block, then clears the pointer either way, so a repeated
        /// call deletes nothing.
        /// </summary>
        private void ReleaseNative()
        {
            selriren.PinholeCameraModel* current = ptr;
            if (current != null && isDataOwner)
            {
                Module1.delete(current, 80);
            }
            ptr = null;
        }

        protected void AssertDisposed()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// When the old block is owned and differs from new_ptr, it is deleted first; passing the
        /// same address keeps it, and owner then replaces the ownership flag.
        /// </summary>
        internal void SetPtr(selriren.PinholeCameraModel *new_ptr, bool owner)
		{
			AssertDisposed();
			selriren.PinholeCameraModel *old_ptr = this.ptr;
			this.ptr = new_ptr;
            if (isDataOwner && (IntPtr)old_ptr != (IntPtr)new_ptr)
            {
				Module1.delete(old_ptr, 80);
			}
			isDataOwner = owner;
		}

        /// <summary>
        /// Ownership follows ownData, so pass true only for memory that nothing else frees, since
        /// Dispose will delete it.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public NativePinholeModelBase(IntPtr ptr, bool ownData)
        {
            this.ptr = (selriren.PinholeCameraModel*)ptr.ToPointer();
            this.disposed = false;
            this.isDataOwner = ownData;
        }

        internal NativePinholeModelBase(selriren.PinholeCameraModel *own)
        {
            ptr = own;
            disposed = false;
            isDataOwner = true;
        }

        internal NativePinholeModelBase(selriren.PinholeCameraModel *own, bool isDataOwner)
        {
            ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }

        internal bool IsDataOwner
        {
            get { return isDataOwner; }
        }

        internal selriren.PinholeCameraModel* GetNativePtr()
        {
			AssertDisposed();
			return ptr;
		}

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal selriren.PinholeCameraModel* GetNativeRef()
        {
			AssertDisposed();
			return ptr;
		}

        private void DestroyNative()
        {
            disposed = true;
            ReleaseNative();
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public IntPtr Handle
        {
            get
            {
                AssertDisposed();
                IntPtr handle = new IntPtr(ptr);
                IntPtr result = handle;
                GC.KeepAlive(this);
                return (result);
            }
        }

        public bool IsDisposed
        {
            get { return (disposed); }
        }

        /// <summary>
        /// The disposing path sets disposed before releasing, so later accessors throw; the other
        /// path only frees the memory.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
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
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }

    public unsafe abstract class NativePinholeOwnedBase
        : NativePinholeModelBase  
    {
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public NativePinholeOwnedBase(IntPtr ptr, bool ownData)
            : base(ptr, ownData)
        { 
		}

        internal NativePinholeOwnedBase(selriren.PinholeCameraModel *own, bool isDataOwner)
            : base(own, isDataOwner)
        { }

        internal NativePinholeOwnedBase(selriren.PinholeCameraModel *own)
            : base(own)
        { }
    }
}
