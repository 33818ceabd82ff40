using System;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;

namespace BravaRex
{
    ///
    /// Base class used for marshal-by-reference classes. Mainly serves to assure that
    /// each individual unmanaged object is disposed whether or not the user remember
    /// to call Dispose().
    ///
    public abstract partial class NativeRegionHandle : IDisposable
    {
        /// <summary>
        /// The raw native pointer. It may be null, and whether this object owns it is held in
        /// isDataOwner.
        /// </summary>
        private unsafe selriren.Region* ptr;
        private bool disposed;
        private bool isDataOwner;

        /// <summary>
        /// Every native access goes through this check, so a disposed wrapper throws instead of
        /// handing out a stale pointer.
        /// </summary>
        protected void AssertDisposed()
        {
            if (disposed)
                throw new ObjectDisposedException(GetType().Name);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// The caller decides ownership. Pass ownData false for memory this wrapper must not treat
        /// as its own.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeRegionHandle( IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
        {
            this.ptr = (selriren.Region*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }

        /// <summary>
        /// This overload always marks the wrapper as owning the native data.
        /// </summary>
        internal unsafe NativeRegionHandle(selriren.Region* own)
        {
            this.ptr = own;
            disposed = false;
            isDataOwner = true;
        }

        internal unsafe NativeRegionHandle(selriren.Region* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
        {
            this.ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }

        internal bool IsDataOwner { [return: MarshalAs(UnmanagedType.U1)] get { return isDataOwner; } }

        //-----------------------------------------------------------------------------------
        // API to let internal BravaRex managed classes get at the unmanaged pointer (and check disposed state):
        internal unsafe selriren.Region* GetNativePtr()
        {
            // Throws ObjectDisposedException after Dispose(true) instead of returning the pointer.
            AssertDisposed();
            return ptr;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.Region* GetNativeRef()
        {
            AssertDisposed();
            return ptr;
        }
        /// <summary>
        /// Marks the object disposed before releasing, so later accessors throw rather than reach
        /// released memory.
        /// </summary>
        private void Dispose_imp_TS()
        {
            disposed = true;
            Dispose_imp();
        }

        /// <summary>
        /// Handle of the native SELRIREN structure which this object wraps.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe IntPtr Handle
        {
            get
            {
                AssertDisposed();
                // Wraps the pointer as an IntPtr. A null native pointer gives IntPtr.Zero.
                var ntivePtr = new IntPtr(ptr);
                var result = ntivePtr;
                // Keeps this wrapper reachable until the handle value has been read.
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Allows you to find out whether or not this object has been disposed (and is no longer usable).
        /// </summary>
        public bool IsDisposed { [return: MarshalAs(UnmanagedType.U1)] get { return disposed; } }

        /// <summary>
        /// This method is here for allow developers that want to derive from this object the ability
        /// to dispose of unmanaged resources when they're not supposed to dispose of managed ones.
        /// </summary>
        /// <param name="disposing">True if the object is disposing; false if being called from the finalizer.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the explicit path sets the disposed flag. The finalizer path (disposing false)
            // calls Dispose_imp without changing it.
            if (disposing)
            {
                disposed = true;
                Dispose_imp();
            }
            else
                Dispose_imp();
        }

        public void Dispose()
        {
            // Releases first, then suppresses finalization so the release does not run a second
            // time from the finalizer.
            Dispose(true);
            GC.SuppressFinalize(this);
            // Stops the object being collected before Dispose has fully returned.
            GC.KeepAlive(this);
        }
    }

    ///
    /// For managed classes that wrap a client-supplied, already existing unmanaged pointer.
    ///
    public abstract class NativeRegionWrapper : NativeRegionHandle
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeRegionWrapper(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData)
        {
        }

        // Trusted constructor for BravaRex classes
        internal unsafe NativeRegionWrapper(selriren.Region* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner)
        {
        }

        // Trusted constructor for BravaRex classes
        internal unsafe NativeRegionWrapper(selriren.Region* own) : base(own)
        {
        }
    }

    ///
    /// Represents an equivalence class comprised of Selriren objects having the same reference or having the same data address.
    ///
    public abstract class RegionBase : NativeRegionWrapper
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals(object other)
        {
            // Comparing a disposed region throws rather than returning false.
            AssertDisposed();
            if (other == null)
                return false;

            // Any NativeRegionHandle can match, not only the same derived type.
            var rhs = other as NativeRegionHandle;
            if (rhs == null)
                return false;

            // Two wrappers holding null pointers count as equal. Note that rhs.GetNativePtr also
            // throws if rhs is disposed.
            if (GetNativePtr() == null && rhs.GetNativePtr() == null)
            {
                GC.KeepAlive(this);
                return true;
            }
            else if (GetNativePtr() != null && rhs.GetNativePtr() != null)
            {
                var l = GetNativeRef();
                var r = rhs.GetNativeRef();
                // When both pointers are non-null, equality is decided by Module1.adf on the two
                // native objects.
                var result = Module1.adf(l, r);
                GC.KeepAlive(this);
                return result;
            }
            else
            {
                // A null pointer never equals a non-null one.
                GC.KeepAlive(this);
                return false;
            }
        }

        /// <summary>
        /// This simply hashes on the object's type.
        /// </summary>
        public override int GetHashCode()
        {
            // All instances of a type share one hash. This stays consistent with the native
            // equality, which the hash cannot see, at the cost of every instance landing in one
            // bucket.
            AssertDisposed();
            var result = GetType().GetHashCode();
            GC.KeepAlive(this);
            return result;
        }

        // Trusted constructors for BravaRex classes
        internal unsafe RegionBase(selriren.Region* native) : base(native)
        {
        }
    }

    /// <summary>
    /// A Region is a collection of Points identifying a blob, or logically-contiguous
    /// subsets, of interesting pixels in an image.
    /// </summary>
    [DebuggerDisplay("FrameWidth={FrameWidth}, FrameHeight={FrameHeight}, Size={Size}, Capacity={Capacity}, Empty={Empty}"), DebuggerTypeProxy(typeof(RegionDebugView))]
    public partial class Region : RegionBase
    {
            /// <summary>
            /// Determine if two Region instances are equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(Region lhs, Region rhs)
        {
            // Null-safe static form. Two nulls are equal.
            return (lhs == null) ? (rhs == null) : lhs.Equals(rhs);
        }

            /// <summary>
            /// Determine if another Region instance is equal to this one.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)] public unsafe bool Equals(Region other)
        {
            AssertDisposed();
            if (other == null)
            {
                return false;
            }
            // Unlike the base override, there is no null-pointer branch. Both pointers go straight
            // to Module1.adf.
            var lhs = GetNativeRef();
            var rhs = other.GetNativeRef();
            var result = Module1.adf(lhs, rhs);
            GC.KeepAlive(this);
            // Keeps the other wrapper alive so its native object is not finalized during the
            // native compare.
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            AssertDisposed();
            if (obj == null)
                return false;

            Type objectType = obj.GetType();
            // Requires the same runtime type, which is stricter than the RegionBase override.
            if (GetType() != objectType)
            {
                GC.KeepAlive(this);
                return false;
            }

            return this.Equals((Region)obj);
        }

        [SpecialName]
        public unsafe void op_Assign(Region rhs)
        {
            // Throws if this region is disposed. A null rhs throws when IsDataOwner is read.
            AssertDisposed();
            // An owning rhs has its native data handed to Module1.adc into this region's native
            // object. A non-owning rhs is instead shared by pointer and marked not owned.
            if (rhs.IsDataOwner)
            {
                var pixelBufRHS = rhs.GetNativeRef();
                Module1.adc(GetNativeRef(), pixelBufRHS);
            }
            else
                SetPtr(rhs.GetNativePtr(), false);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Debugger proxy. Each property forwards to the wrapped Region, so reading it from a disposed
    /// region throws.
    /// </summary>
    internal class RegionDebugView
    {
        private Region m_viewable;

        public RegionDebugView(Region viewable)
        {
            m_viewable = viewable;
        }

        public int Capacity { get { var result = m_viewable.Capacity; GC.KeepAlive(this); return result; } }
        public IntPtr Data { get { var result = m_viewable.Data; GC.KeepAlive(this); return result; } }
        public bool Empty { [return: MarshalAs(UnmanagedType.U1)] get { var result = m_viewable.Empty; GC.KeepAlive(this); return result; } }
        public Box Frame { get { var result = m_viewable.Frame; GC.KeepAlive(this); return result; } }
        public int FrameHeight { get { var result = m_viewable.FrameHeight; GC.KeepAlive(this); return result; } }
        public int FrameWidth { get { var result = m_viewable.FrameWidth; GC.KeepAlive(this); return result; } }

        public object[] Items
        {
            get
            {
                // Copies every point, so the cost grows with region size each time the debugger
                // expands it.
                var data = m_viewable.ToArray();
                var result = new object[data.Length];
                for (int i = 0; i < data.Length; ++i)
                {
                    result[i] = data[i];
                }
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Static on Region and the same for every instance.
        /// </summary>
        public int MaxSize { get { var result = Region.MaxSize; GC.KeepAlive(this); return result; } }
        public int Size { get { var result = m_viewable.Size; GC.KeepAlive(this); return result; } }
    }

    ///
    /// Base class used for marshal-by-reference classes. Mainly serves to assure that
    /// each individual unmanaged object is disposed whether or not the user remember
    /// to call Dispose().
    ///
    public abstract partial class NativeSampleHandle : IDisposable
    {
        /// <summary>
        /// Native character-sample pointer. It may be null, and whether this object owns it is held
        /// in isDataOwner.
        /// </summary>
        private unsafe selriren.CharacterSample* ptr;
        private bool disposed;
        private bool isDataOwner;

        /// <summary>
        /// Guards every native access on the sample wrapper. It throws once Dispose(true) has run.
        /// </summary>
        protected void AssertDisposed()
        {
            if (disposed)
                throw new ObjectDisposedException(GetType().Name);
            GC.KeepAlive(this);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeSampleHandle( IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
        {
            this.ptr = (selriren.CharacterSample*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }

        /// <summary>
        /// This overload always takes ownership of the native sample.
        /// </summary>
        internal unsafe NativeSampleHandle(selriren.CharacterSample* own)
        {
            this.ptr = own;
            disposed = false;
            isDataOwner = true;
        }

        internal unsafe NativeSampleHandle(selriren.CharacterSample* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
        {
            this.ptr = own;
            disposed = false;
            this.isDataOwner = isDataOwner;
        }

        internal bool IsDataOwner { [return: MarshalAs(UnmanagedType.U1)] get { return isDataOwner; } }

        //-----------------------------------------------------------------------------------
        // API to let internal BravaRex managed classes get at the unmanaged pointer (and check disposed state):
        internal unsafe selriren.CharacterSample* GetNativePtr()
        {
            AssertDisposed();
            return ptr;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.CharacterSample* GetNativeRef()
        {
            AssertDisposed();
            return ptr;
        }
        /// <summary>
        /// Sets the flag before releasing so concurrent accessors see the object as disposed.
        /// </summary>
        private void Dispose_imp_TS()
        {
            disposed = true;
            Dispose_imp();
        }

        /// <summary>
        /// Handle of the native SELRIREN structure which this object wraps.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe IntPtr Handle
        {
            get
            {
                AssertDisposed();
                var ntivePtr = new IntPtr(ptr);
                var result = ntivePtr;
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Allows you to find out whether or not this object has been disposed (and is no longer usable).
        /// </summary>
        public bool IsDisposed { [return: MarshalAs(UnmanagedType.U1)] get { return disposed; } }

        /// <summary>
        /// This method is here for allow developers that want to derive from this object the ability
        /// to dispose of unmanaged resources when they're not supposed to dispose of managed ones.
        /// </summary>
        /// <param name="disposing">True if the object is disposing; false if being called from the finalizer.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The finalizer path does not set disposed and only calls Dispose_imp.
            if (disposing)
            {
                disposed = true;
                Dispose_imp();
            }
            else
                Dispose_imp();
        }

        public void Dispose()
        {
            // Release first, then skip the finalizer so the sample is not released twice.
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }

    ///
    /// For managed classes that wrap a client-supplied, already existing unmanaged pointer.
    ///
    public abstract class NativeSampleWrapper : NativeSampleHandle
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeSampleWrapper(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData)
        {
        }

        // Trusted constructor for BravaRex classes
        internal unsafe NativeSampleWrapper(selriren.CharacterSample* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner)
        {
        }

        // Trusted constructor for BravaRex classes
        internal unsafe NativeSampleWrapper(selriren.CharacterSample* own) : base(own)
        {
        }
    }

    ///
    /// Represents an equivalence class comprised of Selriren objects having the same reference or having the same data address.
    ///
    public abstract class SampleBase : NativeSampleWrapper
    {
        // Trusted constructors for BravaRex classes
        internal unsafe SampleBase(selriren.CharacterSample* native) : base(native)
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals(object other)
        {
            AssertDisposed();
            if (other == null)
                return false;

            // Any NativeSampleHandle can match, whatever its derived type.
            var rhs = other as NativeSampleHandle;
            if (rhs == null)
                return false;

            // Both null pointers means equal. A disposed rhs throws here.
            if (GetNativePtr() == null && rhs.GetNativePtr() == null)
            {
                GC.KeepAlive(this);
                return true;
            }
            else if (GetNativePtr() != null && rhs.GetNativePtr() != null)
            {
                var l = GetNativeRef();
                var r = rhs.GetNativeRef();
                // Non-null pointers are compared by Module1.adg.
                var result = Module1.adg(l, r);
                GC.KeepAlive(this);
                return result;
            }
            else
            {
                // Exactly one null pointer is never equal.
                GC.KeepAlive(this);
                return false;
            }
        }

        /// <summary>
        /// This simply hashes on the object's type.
        /// </summary>
        public override int GetHashCode()
        {
            AssertDisposed();
            // A type-only hash, so it stays consistent with the native comparison used by Equals.
            var result = GetType().GetHashCode();
            GC.KeepAlive(this);
            return result;
        }
    }
}
