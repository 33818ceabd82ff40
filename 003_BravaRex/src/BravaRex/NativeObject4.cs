/*
 * Owns or borrows a pointer to a native gray model, tracking whether the wrapper owns it and
 * whether it has been disposed. An owned pointer is destructed and deleted when SetPtr replaces it
 * or when disposal releases it; a borrowed one is only dropped. AssertDisposed guards every
 * accessor, so after Dispose() any access throws ObjectDisposedException naming the concrete type.
 */
#pragma warning disable
using System;
using System.ComponentModel;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    public abstract class NativeObject4 : IDisposable
    {
        private unsafe selriren.GrayModel2* ptr;
        private bool disposed;
        private bool isDataOwner;
        /// <summary>
        /// The pointer is nulled even when it is not owned, which makes repeated release calls
        /// harmless.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            selriren.GrayModel2* p;
            var hostValue = ptr;
            if (hostValue != null && isDataOwner)
            {
                p = hostValue;
                SelrirenModule.DestructGrayModel2(p);
                SelrirenModule.delete(p, 8ul);
            }
            ptr = null;
        }
        protected void AssertDisposed()
        {
            if (disposed)
                throw new ObjectDisposedException(GetType().Name);
            GC.KeepAlive(this);
        }
        internal unsafe void SetPtr(selriren.GrayModel2* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            AssertDisposed();
            var old_ptr = ptr;
            ptr = new_ptr;
            // Frees the old object only when this wrapper owned it, it is non-null and it differs
            // from the new one; replacing a pointer with itself therefore never destroys it, even
            // if the owner flag changes.
            if (isDataOwner && (IntPtr)old_ptr != (IntPtr)new_ptr && old_ptr != null)
            {
                SelrirenModule.DestructGrayModel2(old_ptr);
                SelrirenModule.delete(old_ptr, 8ul);
            }
            // Set last so the free decision above uses the ownership that applied to the old
            // pointer.
            isDataOwner = owner;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeObject4(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
        {
            this.ptr = (selriren.GrayModel2*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }
        /// <summary>
        /// Wrapping a raw native pointer without a flag makes this instance its owner, so disposal
        /// will destruct and delete it.
        /// </summary>
        internal unsafe NativeObject4(selriren.GrayModel2* own)
        {
            ptr = own;
            disposed = false;
            isDataOwner = true;
        }
        internal unsafe NativeObject4(selriren.GrayModel2* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
        {
            ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }
        /// <exclude/>
        internal bool IsDataOwner
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return isDataOwner; }
        }
        internal unsafe selriren.GrayModel2* GetNativePtr()
        {
            AssertDisposed();
            return ptr;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.GrayModel2* GetNativeRef()
        {
            AssertDisposed();
            return ptr;
        }
        private void DisposeNative()
        {
            disposed = true;
            ReleaseNative();
        }
        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe IntPtr Handle
        {
            get
            {
                AssertDisposed();
                // Exposes the raw address as an IntPtr; it is zero once the pointer has been
                // released without disposal.
                var ret = new IntPtr(ptr);
                GC.KeepAlive(this);
                return ret;
            }
        }
        /// <exclude/>
        public bool IsDisposed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return disposed;
            }
        }
        /// <summary>
        /// When disposing is false, the pointer is released but the disposed flag is not set.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false the native object is still released and ptr cleared, but
            // disposed stays false, so accessors keep working and return null.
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
}
