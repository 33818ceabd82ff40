/*
 * Wraps a native heatmap pointer together with an ownership flag and a disposed flag. Only an
 * owning wrapper destructs and deletes the native object, either when SetPtr replaces the pointer
 * or when disposal releases it; a non-owning wrapper just forgets the pointer. Every native
 * accessor first checks the disposed flag, so use after Dispose() throws ObjectDisposedException.
 */
#pragma warning disable
using System;
using System.ComponentModel;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    public abstract class NativeHeatmapObject : IDisposable
    {
        private unsafe selriren.Heatmap* ptr;
        private bool disposed;
        private bool isDataOwner;
        /// <summary>
        /// Runs destruct and then delete only for an owned, non-null pointer, and clears ptr in
        /// every case, so a second release finds null and does nothing.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            selriren.Heatmap* p;
            var hostValue = ptr;
            if (hostValue != null && isDataOwner)
            {
                p = hostValue;
                SelrirenModule.DestructImage((selriren.Image*)p);
                SelrirenModule.delete(p, 72ul);
            }
            ptr = null;
        }
        protected void AssertDisposed()
        {
            if (disposed)
                throw new ObjectDisposedException(GetType().Name);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// The new pointer is stored before the old one is freed. The old one is freed only if this
        /// wrapper owned it, it is non-null and it differs from the new one; for example, passing
        /// the current pointer with owner false keeps the native object alive and just drops
        /// ownership.
        /// </summary>
        internal unsafe void SetPtr(selriren.Heatmap* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            AssertDisposed();
            var old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && (IntPtr)old_ptr != (IntPtr)new_ptr)
            {
                if (old_ptr != null)
                {
                    SelrirenModule.DestructImage((selriren.Image*)old_ptr);
                    SelrirenModule.delete(old_ptr, 72ul);
                }
            }
            // Ownership is taken from the argument only after the old pointer has been handled
            // under the previous flag.
            isDataOwner = owner;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeHeatmapObject(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
        {
            this.ptr = (selriren.Heatmap*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }
        internal unsafe NativeHeatmapObject(selriren.Heatmap* own)
        {
            ptr = own;
            disposed = false;
            isDataOwner = true;
        }
        internal unsafe NativeHeatmapObject(selriren.Heatmap* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
        {
            ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }
        internal bool IsDataOwner
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return isDataOwner; }
        }
        internal unsafe selriren.Heatmap* GetNativePtr()
        {
            AssertDisposed();
            return ptr;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.Heatmap* GetNativeRef()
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
                var ret = new IntPtr(ptr);
                GC.KeepAlive(this);
                return ret;
            }
        }
        public bool IsDisposed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return disposed;
            }
        }
        /// <summary>
        /// When disposing is false, the pointer is released but the object is not marked disposed.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the disposing path sets disposed; with false the pointer is still released and
            // cleared, so later accessors return null instead of throwing.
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
