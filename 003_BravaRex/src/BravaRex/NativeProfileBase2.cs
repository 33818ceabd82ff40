/*
 * Wraps a raw selriren.Profile pointer with a disposed flag and an ownership flag that the
 * constructor sets. Each pointer accessor checks the disposed flag first and throws
 * ObjectDisposedException after Dispose(true), while IsDataOwner and IsDisposed stay readable
 * afterwards. ProfileEqualityBase.Equals fetches both sides through GetNativePtr and GetNativeRef
 * before handing them to Module1.ajc. Disposal in either mode goes through crn.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// Owns or references a native profile and releases it on disposal.
    /// </summary>
    public abstract partial class NativeProfileBase2 : IDisposable
    {
        /// <summary>
        /// Not for consumption by client code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeProfileBase2( IntPtr ptr, [MarshalAs(UnmanagedType.U1)] Boolean ownData )
        {
            this.ptr = (selriren.Profile*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }
        /// <summary>
        /// Without an explicit flag, the profile is recorded as owned.
        /// </summary>
        internal unsafe NativeProfileBase2( selriren.Profile* own )
        {
            ptr = own;
            disposed = false;
            isDataOwner = true;
        }
        internal unsafe NativeProfileBase2( selriren.Profile* own, [MarshalAs(UnmanagedType.U1)] Boolean isDataOwner )
        {
            ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }

        protected void AssertDisposed()
        {
            if( disposed )
            {
                throw new ObjectDisposedException( GetType().Name );
            }
            GC.KeepAlive(this);
        }

        internal Boolean IsDataOwner
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return isDataOwner;
            }
        }

        internal unsafe selriren.Profile* GetNativePtr()
        {
            AssertDisposed();
            return ptr;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.Profile* GetNativeRef()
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
                // The returned IntPtr copies only the address and confers no ownership.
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

        /// <summary>
        /// Only disposing=true marks the instance disposed. The false path calls crn but leaves
        /// disposed false, so AssertDisposed still passes afterwards.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)] Boolean disposing )
        {
            if( disposing )
            {
                disposed = true;
                crn();
            }
            else
            {
                crn();
            }
        }

        /// <summary>
        /// Releases the native object when this instance owns it.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs before SuppressFinalize, so the flag is set and crn has been
            // called by the time finalization is turned off. Nothing here checks the flag first,
            // so a repeated Dispose calls crn again.
            Dispose( true );
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        unsafe selriren.Profile* ptr;
        Boolean disposed;
        Boolean isDataOwner;
    }
}
