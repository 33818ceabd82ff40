/*
 * Wraps a native surface pointer in a disposable object and adds value comparison and data access
 * on top. NativeSurfaceHandle keeps the pointer, a disposed flag and an ownership flag, and it
 * frees the pointer through the native shared-pointer release only when it owns it.
 * ValueComparableSurfaceBase compares handles by native content. Surface reads its width from
 * native memory, reloads data through typed Reset overloads and copies another surface with
 * op_Assign. Members that read the pointer check the disposed flag first, so after Dispose they
 * throw ObjectDisposedException.
 */
namespace BravaRex
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    using size_t = System.IntPtr;
    using sbyte_t = System.SByte;
    using byte_t = System.Byte;

    public abstract class NativeSurfaceHandle : IDisposable
    {
        /// <summary>
        /// isDataOwner decides whether this handle frees ptr; a non-owning handle only borrows a
        /// pointer it never releases. disposed makes later pointer accessors throw.
        /// </summary>
        unsafe selriren.Surface* ptr;
        bool disposed;
        bool isDataOwner;

        /// <summary>
        /// Frees only a non-null, owned pointer, then clears ptr in every case, so a later call
        /// frees nothing.
        /// </summary>
        unsafe void ReleasePtr()
        {
            selriren.Surface* old_ptr = ptr;

            if (old_ptr != null && isDataOwner)
                Module1.selrirenSurface_free_shared_ptr(old_ptr, 1u);

            ptr = null;
        }

        protected void AssertDisposed()
        {
            if (disposed)
                throw new ObjectDisposedException(GetType().Name);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The old pointer is freed only if this handle owned it, it is non-null and it differs
        /// from new_ptr, so passing the current pointer again never frees it. The ownership flag
        /// changes only after that check, so the old flag governs the old pointer and the new flag
        /// the new one.
        /// </summary>
        internal unsafe void SetPtr(selriren.Surface* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            AssertDisposed();
            selriren.Surface* old_ptr = ptr;
            ptr = new_ptr;

            if (isDataOwner && new_ptr != old_ptr && old_ptr != null)
                Module1.selrirenSurface_free_shared_ptr(old_ptr, 1u);

            this.isDataOwner = owner;
        }

        /// <summary>
        /// Adopts a raw address from the caller; ownData = true makes this handle free it on
        /// Dispose.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeSurfaceHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
        {
            this.ptr = (selriren.Surface*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }

        /* Initializes a new instance of the <see cref="BravaRex.Surface" /> class. */
        internal unsafe NativeSurfaceHandle(selriren.Surface* own)
        {
            // This overload always takes ownership.
            ptr = own;
            disposed = false;
            isDataOwner = true;
        }

        internal unsafe NativeSurfaceHandle(selriren.Surface* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
        {
            ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }

        internal bool IsDataOwner
        {
            
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return isDataOwner;
            }
            
        }

        /// <summary>
        /// GetNativePtr and GetNativeRef both return the raw pointer after the disposed check. The
        /// pointer stays valid only until an owning handle is disposed or SetPtr replaces it.
        /// </summary>
        internal unsafe selriren.Surface* GetNativePtr()
        {
            AssertDisposed();
            return ptr;
        }

        /// <summary>
        /// Returns a pointer which can be used within the unsafe context.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.Surface* GetNativeRef()
        {
            AssertDisposed();
            return ptr;
        }

        void Delete()
        {
            disposed = true;
            ReleasePtr();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe IntPtr Handle
        {
            get
            {
                AssertDisposed();
                // GC.KeepAlive keeps this handle reachable until the address has been read.
                IntPtr rc = (IntPtr)ptr;
                GC.KeepAlive(this);
                return rc;
            }
        }

        /// <summary>
        /// Returns a value indicating whether the object was disposed or not.
        /// </summary>
        public bool IsDisposed
        {
            
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return disposed;
            }
            
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches free an owned pointer. Only disposing = true marks the handle
            // disposed, so after the false branch the accessors still pass their check but return
            // a null pointer.
            if (disposing)
            {
                disposed = true;
                ReleasePtr();
            }
            else
            {
                ReleasePtr();
            }
        }

        /// <summary>
        /// Releases all resource used by the <see cref="BravaRex.Surface" /> object.
        /// </summary>
        /// <remarks>
        /// Call <see cref="Dispose"><strong>Dispose</strong></see> when you are finished using the <see cref="BravaRex.Surface" />. The
        /// <see cref="Dispose"><strong>Dispose</strong></see> method leaves the <see
        /// cref="BravaRex.Surface" /> in an unusable state. After calling
        /// <see cref="Dispose"><strong>Dispose</strong></see>, you must release all references to the
        /// <see cref="BravaRex.Surface" /> so the garbage collector can reclaim the memory that
        /// the <see cref="BravaRex.Surface" /> was occupying.
        /// </remarks>
        public void Dispose()
        {
            // A second call frees nothing more, because the first call left ptr null.
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }

    public abstract class NativeSurfaceHandleBase : NativeSurfaceHandle
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeSurfaceHandleBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData)
        {
        }

        /* Initializes a new instance of the <see cref="BravaRex.Surface" /> class. */
        internal unsafe NativeSurfaceHandleBase(selriren.Surface* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner)
        {
        }

        /* Initializes a new instance of the <see cref="BravaRex.Surface" /> class. */
        internal unsafe NativeSurfaceHandleBase(selriren.Surface* own) : base(own)
        {
        }

    }
    
    public abstract class ValueComparableSurfaceBase : NativeSurfaceHandleBase
    {
        /// <summary>
        /// Accepts any NativeSurfaceHandle, not only the same type. Two null pointers are equal,
        /// one null pointer is unequal, and two non-null pointers go to the native equality
        /// function. A disposed handle on either side throws ObjectDisposedException, because
        /// GetNativePtr checks both.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals(object other)
        {
            AssertDisposed();
            if (other == null)
            {
                return false;
            }

            NativeSurfaceHandle otherSurface = other as NativeSurfaceHandle;

            if (otherSurface == null)
                return false;
            
            if (GetNativePtr() == null && otherSurface.GetNativePtr() == null)
            {
                GC.KeepAlive(this);
                return true;
            }
            else if (GetNativePtr() != null && otherSurface.GetNativePtr() != null)
            {
                selriren.Surface* lhs = GetNativeRef();
                bool ret = Module1.selrirenEquals(lhs, otherSurface.GetNativeRef());
                GC.KeepAlive(this);
                return ret;
            }
            else
            {
                GC.KeepAlive(this);
                return false;
            }
            
        }

        /* Serves as a hash function for a particular type.<returns>A hash code for the current <see cref="T:System.Object" />.</returns> */
        public override int GetHashCode()
        {
            AssertDisposed();
            // The hash depends only on the runtime type. Every Surface gets the same value, and
            // Reset or op_Assign never changes it.
            int hash = GetType().GetHashCode();
            GC.KeepAlive(this);
            return hash;
        }

        /* Initializes a new instance of the <see cref="BravaRex.Surface" /> class. */
        internal unsafe ValueComparableSurfaceBase(selriren.Surface* native) : base(native)
        {
        }

    }

    [DebuggerDisplay("Width={Width}, Height={Height}, Pitch={Pitch}, Type={Type}")]
    public partial class Surface : ValueComparableSurfaceBase
    {
        public unsafe int Width
        {
            get
            {
                AssertDisposed();
                // Reads the first int stored at the native pointer and returns it as the width.
                int ret = ((int*)GetNativePtr())[0];
                GC.KeepAlive(this);
                return ret;
            }
            
        }

        /// <summary>
        /// Each Reset overload passes width, height and the array to a native reset variant chosen
        /// by element type. float, int, short, ushort, sbyte and byte map to variants 1 to 6 in
        /// that order.
        /// </summary>
        public unsafe void Reset(int width, int height, float[] data)
        {
            AssertDisposed();
            Module1.selrirenSurface_reset_1(GetNativeRef(), width, height, data);
            GC.KeepAlive(this);
        }

        public unsafe void Reset(int width, int height, int[] data)
        {
            AssertDisposed();
            Module1.selrirenSurface_reset_2(GetNativeRef(), width, height, data);
            GC.KeepAlive(this);
        }

        public unsafe void Reset(int width, int height, short[] data)
        {
            AssertDisposed();
            Module1.selrirenSurface_reset_3(GetNativeRef(), width, height, data);
            GC.KeepAlive(this);
        }

        public unsafe void Reset(int width, int height, ushort[] data)
        {
            AssertDisposed();
            Module1.selrirenSurface_reset_4(GetNativeRef(), width, height, data);
            GC.KeepAlive(this);
        }

        public unsafe void Reset(int width, int height, sbyte[] data)
        {
            AssertDisposed();
            Module1.selrirenSurface_reset_5(GetNativeRef(), width, height, data);
            GC.KeepAlive(this);
        }

        public unsafe void Reset(int width, int height, byte[] data)
        {
            AssertDisposed();
            Module1.selrirenSurface_reset_6(GetNativeRef(), width, height, data);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns a per-type sentinel: negative infinity for float and double, the minimum for
        /// sbyte, short and int, and the maximum for byte, long, ushort, uint and ulong. For
        /// example, called with short it gives -32768, and with byte it gives 255. The cast through
        /// object is needed because a concrete value cannot be cast straight to a type parameter.
        /// </summary>
        public static T Infinity<T>()
        {
            if (typeof(float).Equals(typeof(T)))
                return (T)(object)float.NegativeInfinity;

            if (typeof(double).Equals(typeof(T)))
                return (T)(object)double.NegativeInfinity;
                
            if (typeof(byte).Equals(typeof(T)))
                return (T)(object)byte.MaxValue;
                
            if (typeof(sbyte).Equals(typeof(T)))
                return (T)(object)sbyte.MinValue;
                
            if (typeof(short).Equals(typeof(T)))
                return (T)(object)short.MinValue;
                
            if (typeof(int).Equals(typeof(T)))
                return (T)(object)int.MinValue;
                
            if (typeof(long).Equals(typeof(T)))
                return (T)(object)long.MaxValue;
                
            if (typeof(ushort).Equals(typeof(T)))
                return (T)(object)ushort.MaxValue;
                
            if (typeof(uint).Equals(typeof(T)))
                return (T)(object)uint.MaxValue;
                
            if (typeof(ulong).Equals(typeof(T)))
                return (T)(object)ulong.MaxValue;
                
            throw new NotSupportedException("Type does not expose infinity value or is not supported by the Surface type.");
        }

        [SpecialName]
        public unsafe void op_Assign(Surface other)
        {
            AssertDisposed();
            // Both handles are checked for disposal before the native assignment copies other into
            // this one; a null other throws NullReferenceException.
            selriren.Surface* other_ptr = other.GetNativeRef();
            Module1.selrirenSurface_op_assign(GetNativeRef(), other_ptr);
            GC.KeepAlive(this);
        }

    }
}
