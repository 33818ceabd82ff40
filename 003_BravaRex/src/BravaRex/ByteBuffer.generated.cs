/*
 * Wraps a native selriren.ByteBuffer pointer in a disposable managed object built in three layers.
 * NativeByteBufferBase holds the pointer, an ownership flag and a disposed flag. Its pointer
 * accessors check AssertDisposed first, and disposal frees the native data only when this wrapper
 * owns it. ByteBufferHandleBase only forwards constructors, ByteBufferObjectBase adds
 * pointer-based equality, and ByteBuffer exposes size, data and resizing by reading the native
 * struct or calling Module1 functions. Calls that reach native memory are followed by
 * GC.KeepAlive(this), so the wrapper stays reachable until the native work has returned.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    /// <summary>
    /// Debugger proxy named by ByteBuffer's DebuggerTypeProxy attribute; it keeps the buffer it is
    /// given and exposes no members of its own.
    /// </summary>
    internal class ByteBufferDebugView
    {
        private ByteBuffer buffer;

        public ByteBufferDebugView(ByteBuffer buffer)
        {
            this.buffer = buffer;

            // A null buffer is rejected with ArgumentNullException, so no view is created for it
            // even though the field was assigned first.
            if (buffer == null) { throw new System.ArgumentNullException("buffer"); }

        }
    }

    public abstract class NativeByteBufferBase : IDisposable
    {
        /// <summary>
        /// Native buffer this wrapper points at; it becomes null once ReleaseNativeData has run.
        /// </summary>
        private unsafe selriren.ByteBuffer* ptr;
        private bool disposed;
        /// <summary>
        /// When false, the native buffer belongs to someone else, and releasing only drops the
        /// pointer without freeing it.
        /// </summary>
        private bool isDataOwner;

        /// <summary>
        /// Frees through Module1.avf only when the pointer is non-null and owned, then clears the
        /// field in every case, so a second call finds null and frees nothing.
        /// </summary>
        private unsafe void ReleaseNativeData()
        {
            selriren.ByteBuffer* current = ptr;
            if (current != null && isDataOwner)
            {
                Module1.avf(current, 1u);
            }
            ptr = null;
        }
        /// <summary>
        /// Throws ObjectDisposedException with the runtime type name only after Dispose(true);
        /// Dispose(false) leaves the flag false, so accessors then return a null pointer instead of
        /// throwing.
        /// </summary>
        protected void AssertDisposed()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Adopts a raw address from managed callers; ownData decides whether this wrapper frees it
        /// on disposal.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeByteBufferBase(IntPtr ptr, [MarshalAs( UnmanagedType.I1 )] bool ownData)
        {
            this.ptr = (selriren.ByteBuffer*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }
        /// <summary>
        /// Internal form that always takes ownership of the pointer it is given.
        /// </summary>
        internal unsafe NativeByteBufferBase(selriren.ByteBuffer* own)
        {
            ptr = own;
            disposed = false;
            isDataOwner = true;
        }
        internal unsafe NativeByteBufferBase(selriren.ByteBuffer* own, [MarshalAs( UnmanagedType.I1 )] bool isDataOwner)
        {
            ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }
        internal bool IsDataOwner
        {
            [return:MarshalAs( UnmanagedType.I1 )]
            get { return isDataOwner; }
        }
        internal unsafe selriren.ByteBuffer* GetNativePtr()
        {
            AssertDisposed();
            return ptr;
        }
        /// <summary>
        /// Returns the same pointer as GetNativePtr; both throw after Dispose(true) and return null
        /// after Dispose(false).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.ByteBuffer* GetNativeRef()
        {
            AssertDisposed();
            return ptr;
        }
        /// <summary>
        /// Exposes the pointer as an IntPtr for interop; it is IntPtr.Zero when the pointer is
        /// null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe IntPtr Handle
        {
            get
            {
                AssertDisposed();
                IntPtr returnValue = new IntPtr((void*)ptr);
                GC.KeepAlive(this);
                return returnValue;
            }
        }
        public bool IsDisposed
        {
            [return:MarshalAs( UnmanagedType.I1 )]
            get { return disposed; }
        }
        /// <summary>
        /// Both branches release the native data; only the disposing branch also sets the disposed
        /// flag, which is what makes later accessor calls throw.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs( UnmanagedType.I1 )] bool disposing)
        {
            if (disposing)
            {
                disposed = true;
                ReleaseNativeData();
            }
            else
            {
                ReleaseNativeData();
            }
        }
        /// <summary>
        /// Runs the disposing path, then suppresses finalization so no finalizer runs for this
        /// object afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }

    public abstract class ByteBufferHandleBase : NativeByteBufferBase
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ByteBufferHandleBase(IntPtr ptr, [MarshalAs( UnmanagedType.I1 )] bool ownData)
           : base (ptr, ownData)
        {
        }
        internal unsafe ByteBufferHandleBase(selriren.ByteBuffer* own, [MarshalAs( UnmanagedType.I1 )] bool isDataOwner)
           : base (own, isDataOwner)
        {
        }
        internal unsafe ByteBufferHandleBase(selriren.ByteBuffer* own)
           : base (own)
        {
        }
    }

    public abstract class ByteBufferObjectBase : ByteBufferHandleBase
    {
        /// <summary>
        /// Two wrappers are equal when both pointers are null, or when both are non-null and
        /// Module1.avg reports a match; a null pointer against a non-null one is unequal. Any
        /// NativeByteBufferBase can be compared, not only the same type, and a disposed other
        /// throws ObjectDisposedException from its GetNativePtr.
        /// </summary>
        [return:MarshalAs( UnmanagedType.I1 )]
        public override unsafe bool Equals(object other)
        {
            AssertDisposed();
            if (other == null) { return false; }
            NativeByteBufferBase converted = other as NativeByteBufferBase;
            if (converted == null) { return false; }
            if (GetNativePtr() == null && converted.GetNativePtr() == null)
            {
                GC.KeepAlive(this);
                return true;
            }
            else if (GetNativePtr() != null && converted.GetNativePtr() != null)
            {
                bool returnValue = Module1.avg(GetNativeRef(), converted.GetNativeRef());
                GC.KeepAlive(this);
                return returnValue;
            }
            GC.KeepAlive(this);
            return false;
        }
        /// <summary>
        /// The hash depends only on the runtime type, so every ByteBuffer hashes alike whatever its
        /// contents; equal buffers of one type land in the same bucket, at the cost of collisions.
        /// </summary>
        public override int GetHashCode()
        {
            AssertDisposed();
            int result = GetType().GetHashCode();
            GC.KeepAlive(this);
            return result;
        }
        internal unsafe ByteBufferObjectBase(selriren.ByteBuffer* native)
           : base(native)
        {
        }
        internal unsafe ByteBufferObjectBase(selriren.ByteBuffer* native, [MarshalAs( UnmanagedType.I1 )] bool isDataOwner)
           : base(native, isDataOwner)
        {
        }
    }


    [DebuggerTypeProxy(typeof(ByteBufferDebugView))]
    [DebuggerDisplay("Size = {Size}")]
    public partial class ByteBuffer:ByteBufferObjectBase
    {
         
        /// <summary>
        /// Forwards newSize to Module1.avj exactly as given.
        /// </summary>
        public unsafe void Resize(int newSize)
        {
            Module1.avj(GetNativePtr(), newSize);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Passes the caller's raw address and byte count to Module1.avi, so newData must stay
        /// valid for the length of the call.
        /// </summary>
        public unsafe void Set(IntPtr newData, int dataSize)
        {
            Module1.avi(GetNativePtr(), newData.ToPointer(), dataSize);
             GC.KeepAlive(this);
        }
        /// <summary>
        /// Takes another ByteBuffer as the source. A null sourceData throws NullReferenceException,
        /// and a disposed one throws ObjectDisposedException, before any native call is made.
        /// </summary>
        public unsafe void Set(Int32 size, ByteBuffer sourceData)
        {
            Module1.avi(GetNativePtr(), size, sourceData.GetNativePtr());
            GC.KeepAlive(this);
        }
        public unsafe void Set(Int32 size)
        {
            Module1.avi(GetNativePtr(), size);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Treats the first 32-bit integer of the native struct as the size.
        /// </summary>
        public unsafe System.Int32 Size
        {
            get { System.Int32 returnValue = *(Int32*)(GetNativePtr()); GC.KeepAlive(this); return returnValue; }
        }
        /// <summary>
        /// Uses the same offset-zero read as Size and is true exactly when that integer is 0.
        /// </summary>
        public unsafe bool Empty
        {
            [return:MarshalAs( UnmanagedType.I1 )]
            get { bool returnValue = *(Int32*)(GetNativePtr()) == 0; GC.KeepAlive(this); return returnValue; }
        }
        /// <summary>
        /// Wraps the address returned by Module1.avh as an IntPtr; once returned, the IntPtr does
        /// not keep this wrapper alive.
        /// </summary>
        public unsafe IntPtr Data
        {
            get { IntPtr returnValue = new IntPtr(Module1.avh(GetNativePtr())); GC.KeepAlive(this); return returnValue; }
        }
        /// <summary>
        /// A fixed constant returned without touching native state.
        /// </summary>
        public static int MaxBufferSize
        {
            get { return 536870912; }
        }
    }
}
