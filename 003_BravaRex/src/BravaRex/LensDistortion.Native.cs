/*
 * Wraps a native LensDistortion block in a managed IDisposable object that tracks three things:
 * the raw pointer, whether the object is disposed, and whether it owns the native memory.
 * NativeObjectBase4 holds that state. Its constructors set the pointer and the ownership flag,
 * SetPtr swaps pointers, and Dispose and ReleaseNative return owned memory through Module1.delete.
 * Every accessor first calls AssertDisposed, so any use after Dispose throws
 * ObjectDisposedException. NativeValueObjectBase and LensDistortion add value equality that hands
 * two native blocks to Module1.abk, and LensDistortion's K1 writes straight into the native
 * memory.
 */
using System;

namespace BravaRex
{
    public unsafe abstract class NativeObjectBase4 : IDisposable  
    {
        private selriren.LensDistortion* ptr = null;
        private bool disposed = false;
        /// <summary>
        /// True means this wrapper deletes the block on release; false means the block is only
        /// referenced and is freed by someone else.
        /// </summary>
        private bool isDataOwner = false;

        /// <summary>
        /// Deletes only a block that is non-null and owned, then clears the pointer either way, so
        /// a second call deletes nothing.
        /// </summary>
        private void ReleaseNative()
        {
            selriren.LensDistortion* current = ptr;
            if (current != null && isDataOwner)
            {
                Module1.delete(current, 48);
            }
            ptr = null;
        }

        /// <summary>
        /// Throws ObjectDisposedException with the runtime type name once disposed; the KeepAlive
        /// keeps the wrapper reachable up to here, so a finalizer cannot free the block while a
        /// caller still uses its address.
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
        /// An owned old block is deleted only when the address changes: a wrapper owning p that
        /// gets SetPtr(p, true) keeps p, while SetPtr(q, false) deletes p and leaves q unowned.
        /// </summary>
        internal void SetPtr(selriren.LensDistortion *new_ptr, bool owner)
		{
			AssertDisposed();
			selriren.LensDistortion *old_ptr = this.ptr;
			this.ptr = new_ptr;
            if (isDataOwner && (IntPtr)old_ptr != (IntPtr)new_ptr)
            {
				Module1.delete(old_ptr, 48);
			}
			isDataOwner = owner;
		}

        /// <summary>
        /// Set ownData only when no other code frees this memory, because Dispose will delete it.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public NativeObjectBase4(IntPtr ptr, bool ownData)
        {
            this.ptr = (selriren.LensDistortion*)ptr.ToPointer();
            this.disposed = false;
            this.isDataOwner = ownData;
        }

        internal NativeObjectBase4(selriren.LensDistortion *own)
        {
            ptr = own;
            disposed = false;
            isDataOwner = true;
        }

        internal NativeObjectBase4(selriren.LensDistortion *own, bool isDataOwner)
        {
            ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }

        internal bool IsDataOwner
        {
            get { return isDataOwner; }
        }

        internal selriren.LensDistortion* GetNativePtr()
        {
			AssertDisposed();
			return ptr;
		}

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal selriren.LensDistortion* GetNativeRef()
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
        /// With disposing true the object is marked disposed before release, so later calls throw;
        /// with false only the native memory is freed and the flag is left as it was.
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

    public unsafe abstract class NativeOwnedObjectBase
        : NativeObjectBase4  
    {
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public NativeOwnedObjectBase(IntPtr ptr, bool ownData)
            : base(ptr, ownData)
        { 
		}

        internal NativeOwnedObjectBase(selriren.LensDistortion *own, bool isDataOwner)
            : base(own, isDataOwner)
        { }

        internal NativeOwnedObjectBase(selriren.LensDistortion *own)
            : base(own)
        { }
    }

    public unsafe abstract class NativeValueObjectBase
        : NativeOwnedObjectBase  
    {
        /// <summary>
        /// Two null pointers are equal, two non-null pointers are compared by Module1.abk on the
        /// native contents, and one null with one non-null is unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            AssertDisposed();
            if (other == null)
            {
                return (false);
            }
            NativeObjectBase4 onative = (NativeObjectBase4)other;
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
                selriren.LensDistortion *lhs = GetNativeRef();
                selriren.LensDistortion *rhs = onative.GetNativeRef();
                bool result = Module1.abk(lhs, rhs);
                GC.KeepAlive(this);
                return (result);
            }
            GC.KeepAlive(this);
            return (false);
        }

        /// <summary>
        /// Hashes only the runtime type, so every instance of a class shares one hash code and
        /// lookups rely on Equals.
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
        internal NativeValueObjectBase(selriren.LensDistortion *native)
            : base(native)
        { }
    }

    #region LensDistortion -----------------------------------

    [System.Diagnostics.DebuggerDisplay("K1={K1}, K2={K2}, P1={P1}, P2={P2}, K3={K3}")]
    public unsafe partial class LensDistortion
        : NativeValueObjectBase  
    {
        public static bool Equals(LensDistortion lhs, LensDistortion rhs)
        {
            if (lhs == null)
            {
                return (rhs == null);
            }
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// The other wrapper must be undisposed, or its GetNativeRef throws; KeepAlive on both
        /// holds their blocks alive until Module1.abk returns.
        /// </summary>
        public bool Equals(LensDistortion other)
        {
            AssertDisposed();
            if (other == null)
            {
                return (false);
            }

            bool result;
            selriren.LensDistortion *lhs = GetNativeRef();
            selriren.LensDistortion *rhs = other.GetNativeRef();
            result = Module1.abk(lhs, rhs);
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            return (result);
        }

        /// <summary>
        /// An exact runtime-type match is required, so a derived instance never equals a plain
        /// LensDistortion through this overload.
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
            bool result = Equals((LensDistortion)obj);
            return (result);
        }

        //------------------------------------------------------------
        // Properties and methods
        //------------------------------------------------------------
        public float K1 { set
        {
            // Writes the value as a float into the first four bytes of the native block, so every
            // wrapper sharing this address sees the change.
            AssertDisposed();
            *(float*)GetNativePtr() = value;
            GC.KeepAlive(this);
        }
        }

    }
    #endregion // LensDistortion 
}
