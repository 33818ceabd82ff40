/*
 * Wraps a native TelecentricCameraModel block in a disposable managed object built on a raw
 * pointer, a disposed flag and an ownership flag; owned blocks are freed through Module1.delete
 * with 72 as the second argument. NativeTelecentricValueBase adds equality that hands two native
 * blocks to Module1.abi, and TelecentricCameraModel narrows that equality to exact-type matches.
 * TelecentricCameraModel also holds a LensDistortion. Its dispose path disposes that distortion
 * after the model's own native memory is released, even if that release throws.
 */
using System;

namespace BravaRex
{
    public unsafe abstract class NativeTelecentricModelBase : IDisposable  
    {
        private selriren.TelecentricCameraModel* ptr = null;
        private bool disposed = false;
        private bool isDataOwner = false;

        /// <summary>
        /// Deletes an owned, non-null block; the pointer is cleared either way, so a repeat call
        /// deletes nothing.
        /// </summary>
        private void ReleaseNative()
        {
            selriren.TelecentricCameraModel* current = ptr;
            if (current != null && isDataOwner)
            {
                Module1.delete(current, 72);
            }
            ptr = null;
        }

        /// <summary>
        /// Throws ObjectDisposedException with the runtime type name once disposed; the KeepAlive
        /// holds the wrapper reachable, so its block is not released while a caller works with the
        /// address.
        /// </summary>
        protected void AssertDisposed()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Deletes an owned old block only when new_ptr is a different address, then adopts owner
        /// as the new flag; replacing p with p leaves the block in place.
        /// </summary>
        internal void SetPtr(selriren.TelecentricCameraModel *new_ptr, bool owner)
		{
			AssertDisposed();
			selriren.TelecentricCameraModel *old_ptr = this.ptr;
			this.ptr = new_ptr;
            if (isDataOwner && (IntPtr)old_ptr != (IntPtr)new_ptr)
            {
				Module1.delete(old_ptr, 72);
			}
			isDataOwner = owner;
		}

        /// <summary>
        /// ownData true means Dispose will delete this memory, so it must not be freed elsewhere.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public NativeTelecentricModelBase(IntPtr ptr, bool ownData)
        {
            this.ptr = (selriren.TelecentricCameraModel*)ptr.ToPointer();
            this.disposed = false;
            this.isDataOwner = ownData;
        }

        internal NativeTelecentricModelBase(selriren.TelecentricCameraModel *own)
        {
            ptr = own;
            disposed = false;
            isDataOwner = true;
        }

        internal NativeTelecentricModelBase(selriren.TelecentricCameraModel *own, bool isDataOwner)
        {
            ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }

        internal bool IsDataOwner
        {
            get { return isDataOwner; }
        }

        internal selriren.TelecentricCameraModel* GetNativePtr()
        {
			AssertDisposed();
			return ptr;
		}

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal selriren.TelecentricCameraModel* GetNativeRef()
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
        /// With disposing true the object is marked disposed before release; with false the memory
        /// is only freed.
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

    public unsafe abstract class NativeTelecentricOwnedBase
        : NativeTelecentricModelBase  
    {
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public NativeTelecentricOwnedBase(IntPtr ptr, bool ownData)
            : base(ptr, ownData)
        { 
		}

        internal NativeTelecentricOwnedBase(selriren.TelecentricCameraModel *own, bool isDataOwner)
            : base(own, isDataOwner)
        { }

        internal NativeTelecentricOwnedBase(selriren.TelecentricCameraModel *own)
            : base(own)
        { }
    }

    public unsafe abstract class NativeTelecentricValueBase
        : NativeTelecentricOwnedBase  
    {
        /// <summary>
        /// Null pointers on both sides are equal, two non-null pointers go to Module1.abi, and a
        /// single null pointer is unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            AssertDisposed();
            if (other == null)
            {
                return (false);
            }
            NativeTelecentricModelBase onative = (NativeTelecentricModelBase)other;
            if (onative == null)
            {
                return (false);
            }
            if (GetNativePtr() == null && onative.GetNativePtr() == null)
            {
                GC.KeepAlive(this);
                return (true);
            }
            if (GetNativePtr() != null && onative.GetNativePtr() != null)
            {
                selriren.TelecentricCameraModel *lhs = GetNativeRef();
                selriren.TelecentricCameraModel *rhs = onative.GetNativeRef();
                bool result = Module1.abi(lhs, rhs);
                GC.KeepAlive(this);
                return (result);
            }
            GC.KeepAlive(this);
            return (false);
        }

        /// <summary>
        /// Returns the runtime type's hash, so all instances of one class share it and Equals
        /// settles every lookup.
        /// </summary>
        public override int GetHashCode()
        {
            AssertDisposed();
            int type_hash = this.GetType().GetHashCode();
            GC.KeepAlive(this);
            return (type_hash);
        }

        //------------------------------------------------------------
        // Constructors
        //------------------------------------------------------------
        internal NativeTelecentricValueBase(selriren.TelecentricCameraModel *native)
            : base(native)
        { }
    }

    #region TelecentricCameraModel ---------------------------

    public unsafe partial class TelecentricCameraModel
        : NativeTelecentricValueBase  
    {
        public static bool Equals(TelecentricCameraModel lhs, TelecentricCameraModel rhs)
        {
            if (lhs == null)
            {
                return (rhs == null);
            }
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Throws ObjectDisposedException if either wrapper is disposed; KeepAlive on both keeps
        /// their blocks valid until Module1.abi returns.
        /// </summary>
        public bool Equals(TelecentricCameraModel other)
        {
            AssertDisposed();
            if (other == null)
            {
                return (false);
            }

            bool result;
            selriren.TelecentricCameraModel *lhs = GetNativeRef();
            selriren.TelecentricCameraModel *rhs = other.GetNativeRef();
            result = Module1.abi(lhs, rhs);
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            return (result);
        }

        /// <summary>
        /// Only an object of exactly the same runtime type can compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            AssertDisposed();
            if (obj == null)
            {
                return (false);
            }
            Type type = obj.GetType();
            if (this.GetType() != type)
            {
                GC.KeepAlive(this);
                return (false);
            }
            bool result = Equals((TelecentricCameraModel)obj);
            return (result);
        }

        //------------------------------------------------------------
        // Properties and methods
        //------------------------------------------------------------
        public void ReservedHook()
        { 
        }

        /// <summary>
        /// Readonly, so it is fixed once the object is constructed; the Dispose override releases
        /// it together with the model.
        /// </summary>
        private readonly LensDistortion m_distortion;

        //------------------------------------------------------------
        // Overrides
        //------------------------------------------------------------
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Public Dispose calls this with true. The base then releases the model's native block
            // and sets disposed, and the inner finally disposes m_distortion even if that release
            // throws; the ?. skips a null field.
            if (disposing)
            {
                try
                {
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        m_distortion?.Dispose();
                    }
                }
                return;
            }
            // With disposing false only the model's own native memory is released; m_distortion, a
            // separate managed object, is left to its own cleanup.
            base.Dispose(false);
        }
    }
    #endregion // TelecentricCameraModel 
}
