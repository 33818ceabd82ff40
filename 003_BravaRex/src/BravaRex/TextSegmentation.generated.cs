/*
 * Wraps a native selriren.TextSegmentation pointer with the same owned-or-borrowed disposal scheme
 * used for ByteBuffer, plus SetPtr for swapping the pointer after construction.
 * NativeSegmentationBase frees only what it owns, through Module1.delete. SegmentationObjectBase
 * compares two wrappers through Module1.atz, and TextSegmentation narrows equality to exactly
 * matching runtime types. Disposing a TextSegmentation first releases its native data and then
 * disposes its two method fields, each step wrapped so that a throw in one does not skip the rest.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    public abstract class NativeSegmentationBase : IDisposable
    {
        private unsafe selriren.TextSegmentation* ptr;
        private bool disposed;
        /// <summary>
        /// Decides whether Module1.delete is called on the pointer when it is released or replaced.
        /// </summary>
        private bool isDataOwner;

        /// <summary>
        /// Frees only a non-null owned pointer, then nulls the field regardless, so a repeat call
        /// frees nothing.
        /// </summary>
        private unsafe void ReleaseNativeData()
        {
            selriren.TextSegmentation* current = ptr;
            if (current != null && isDataOwner)
            {
                Module1.delete((void*)current, 208ul);
            }
            ptr = null;
        }
        protected void AssertDisposed()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Installs new_ptr before freeing the old one. It frees only when the old pointer was
        /// owned and differs from the new one, so reassigning the same pointer keeps it alive. The
        /// owner argument then sets the ownership flag: for example, SetPtr(p, false) on a wrapper
        /// owning q frees q and leaves p to whoever owns it. Calling it after Dispose(true) throws
        /// before anything changes.
        /// </summary>
        internal unsafe void SetPtr(selriren.TextSegmentation* new_ptr, [MarshalAs( UnmanagedType.I1 )] bool owner)
        {
            AssertDisposed();
            selriren.TextSegmentation* old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && old_ptr != new_ptr)
            {
                Module1.delete((void*)old_ptr, 208ul);
            }
            isDataOwner = owner;
        }
        /// <summary>
        /// ownData says whether this wrapper frees the address when it is released or replaced.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeSegmentationBase(IntPtr ptr, [MarshalAs( UnmanagedType.I1 )] bool ownData)
        {
            this.ptr = (selriren.TextSegmentation*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }
        /// <summary>
        /// Internal form that always takes ownership.
        /// </summary>
        internal unsafe NativeSegmentationBase(selriren.TextSegmentation* own)
        {
            ptr = own;
            disposed = false;
            isDataOwner = true;
        }
        internal unsafe NativeSegmentationBase(selriren.TextSegmentation* own, [MarshalAs( UnmanagedType.I1 )] bool isDataOwner)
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
        internal unsafe selriren.TextSegmentation* GetNativePtr()
        {
            AssertDisposed();
            return ptr;
        }
        /// <summary>
        /// Same pointer as GetNativePtr; after Dispose(false) both return null without throwing,
        /// because only Dispose(true) sets the disposed flag.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.TextSegmentation* GetNativeRef()
        {
            AssertDisposed();
            return ptr;
        }
        /// <summary>
        /// IntPtr view of the pointer; it throws after Dispose(true) and is IntPtr.Zero once the
        /// pointer is null.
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
        /// Both paths release the native data; only the disposing path also sets the flag, so later
        /// accessors throw ObjectDisposedException.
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
        /// Runs the disposing path and stops finalization for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }

    public abstract class SegmentationHandleBase : NativeSegmentationBase
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SegmentationHandleBase(IntPtr ptr, [MarshalAs( UnmanagedType.I1 )] bool ownData)
           : base (ptr, ownData)
        {
        }
        internal unsafe SegmentationHandleBase(selriren.TextSegmentation* own, [MarshalAs( UnmanagedType.I1 )] bool isDataOwner)
           : base (own, isDataOwner)
        {
        }
        internal unsafe SegmentationHandleBase(selriren.TextSegmentation* own)
           : base (own)
        {
        }
    }

    public abstract class SegmentationObjectBase : SegmentationHandleBase
    {
        /// <summary>
        /// Two null pointers count as equal, a null and a non-null pointer as unequal, and two live
        /// pointers are decided by Module1.atz. The other object may be any NativeSegmentationBase,
        /// and reading its pointer throws if it was disposed.
        /// </summary>
        [return:MarshalAs( UnmanagedType.I1 )]
        public override unsafe bool Equals(object other)
        {
            AssertDisposed();
            if (other == null) { return false; }
            NativeSegmentationBase converted = other as NativeSegmentationBase;
            if (converted == null) { return false; }
            if (GetNativePtr() == null && converted.GetNativePtr() == null)
            {
                GC.KeepAlive(this);
                return true;
            }
            else if (GetNativePtr() != null && converted.GetNativePtr() != null)
            {
                bool returnValue = Module1.atz(GetNativeRef(), converted.GetNativeRef());
                GC.KeepAlive(this);
                return returnValue;
            }
            GC.KeepAlive(this);
            return false;
        }
        /// <summary>
        /// The hash is only the runtime type's hash, so all instances of one type share it; this
        /// stays consistent with pointer-based equality within that type.
        /// </summary>
        public override int GetHashCode()
        {
            AssertDisposed();
            int result = GetType().GetHashCode();
            GC.KeepAlive(this);
            return result;
        }
        internal unsafe SegmentationObjectBase(selriren.TextSegmentation* native)
           : base(native)
        {
        }
        internal unsafe SegmentationObjectBase(selriren.TextSegmentation* native, [MarshalAs( UnmanagedType.I1 )] bool isDataOwner)
           : base(native, isDataOwner)
        {
        }
    }


    public partial class TextSegmentation:SegmentationObjectBase
    {
        /// <summary>
        /// Disposed by Dispose(true) after the native data has been released; a null field is
        /// skipped by the null-conditional call.
        /// </summary>
        private readonly TextSegmentationMethod m_segmentation;
        private readonly TextThresholdingMethod m_extraction;

        /// <summary>
        /// Null-safe comparison: two nulls are equal, a null lhs against a non-null rhs is not, and
        /// otherwise lhs's typed Equals decides.
        /// </summary>
        [return:MarshalAs( UnmanagedType.I1 )]
        public static bool Equals(TextSegmentation lhs, TextSegmentation rhs)
        {
            return lhs == null ? rhs == null : lhs.Equals(rhs);
        }
        /// <summary>
        /// Hands both native pointers straight to Module1.atz, with no null-pointer branches. A
        /// disposed other throws ObjectDisposedException from GetNativeRef, and GC.KeepAlive holds
        /// other until the native call returns.
        /// </summary>
        [return:MarshalAs( UnmanagedType.I1 )]
        public unsafe bool Equals(TextSegmentation other)
        {
            AssertDisposed();
            if (other == null) { return false; }
            bool returnValue = Module1.atz(GetNativeRef(), other.GetNativeRef());
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            return returnValue;
        }
        /// <summary>
        /// Requires exactly the same runtime type, so a subclass instance never equals a plain
        /// TextSegmentation through this overload; otherwise it defers to the typed overload.
        /// </summary>
        [return:MarshalAs( UnmanagedType.I1 )]
        public override bool Equals(object obj)
        {
            AssertDisposed();
            if (obj == null) { return false; }
            Type ownType = obj.GetType();
            if (GetType() != ownType)
            {
                GC.KeepAlive(this);
                return false;
            }
            return Equals((TextSegmentation)obj);
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// The nested try/finally blocks fix the order: base native release first, then
        /// m_extraction, then m_segmentation, and each later step still runs if an earlier one
        /// throws. The non-disposing path releases only the native data and leaves the managed
        /// fields alone.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs( UnmanagedType.I1 )] bool disposing)
        {
            if (disposing)
            {
                // dispose managed resources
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
                        try
                        {
                            ((IDisposable)m_extraction)?.Dispose();
                        }
                        finally
                        {
                            try
                            {
                                ((IDisposable)m_segmentation)?.Dispose();
                            }
                            finally
                            {
                            }
                        }
                    }
                }
            }
            else
            {
                // do not dispose managed resources
                base.Dispose(false);
            }
        }
    }
}
