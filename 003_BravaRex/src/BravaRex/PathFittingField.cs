/*
 * Wraps a native path fitting field in a disposable managed object. NativePathFittingBase holds
 * the native pointer with ownership and disposed flags and sends its pointer accessors and SetPtr
 * through AssertDisposed. It destroys and frees the native object only when it owns it, by calling
 * Module1.afs and then Module1.delete. PathFittingBase adds equality that treats two null pointers
 * as equal and otherwise uses the result of Module1.ane, plus a hash based on the runtime type
 * alone. PathFittingField adds exact-type equality and also disposes its Path field m_axis when it
 * is disposed with disposing set to true.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace BravaRex {
    /// <summary> Holds a pointer to a native selriren::PathFittingField.</summary>
    ///
    /// <remarks> <span class='tag'>Structs</span> </remarks>
    ///
    public abstract class NativePathFittingBase : IDisposable {
        /// <summary>
        /// The native object this wrapper refers to; it may be null.
        /// </summary>
        private unsafe selriren.PathFittingField* ptr;
        private bool disposed;
        /// <summary>
        /// True only when this wrapper must destroy and free ptr. A wrapper that does not own ptr
        /// leaves the native object alone.
        /// </summary>
        private bool isDataOwner;

        private unsafe void Release()
        {
            // Only owned memory is released, but ptr is cleared in every case, so later accessors
            // return null.
            if (ptr!=null && isDataOwner)
            {
                // The object is first handed to Module1.afs as a NativeInterop.NativeRecord16D
                // pointer and only then freed, and SetPtr repeats the same pair in the same order.
                Module1.afs((NativeInterop.NativeRecord16D*)ptr);
                Module1.delete(ptr, 32ul);
            }
            ptr = null;
        }

        /// <summary> Throws System.ObjectDisposedException if struct is disposed.</summary>
        ///
        protected void AssertDisposed()
        {
            // The pointer accessors, Handle and SetPtr fail here after disposal; IsDataOwner and
            // IsDisposed skip this check.
            if (disposed)
                throw new ObjectDisposedException(GetType().Name);
            GC.KeepAlive(this);
        }

        internal unsafe void SetPtr(selriren.PathFittingField* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            AssertDisposed();
            var old_ptr = ptr;
            ptr = new_ptr;
            // The old object is freed only if it was owned, is not null and differs from the new
            // one. Passing the current pointer back therefore changes only the ownership flag and
            // never destroys the object in use.
            if (isDataOwner && old_ptr!= new_ptr && old_ptr!=null) {
                Module1.afs((NativeInterop.NativeRecord16D*)old_ptr);
                Module1.delete(old_ptr, 32ul);
            }
            // The flag is set after the old object is handled, so the freeing decision above uses
            // the previous ownership.
            isDataOwner = owner;
        }

        /// <summary>Creates a new instance from a native pointer.</summary>
        ///
        /// <param name="ptr">Native pointer.</param>
        /// <param name="ownData">Indicates if this instance is owner of the native memory it references.</param>
        ///
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativePathFittingBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) {
            // IntPtr.Zero gives a null pointer, and Release and SetPtr then free nothing.
            this.ptr = (selriren.PathFittingField*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }

        /// <summary>
        /// This constructor always takes ownership, so Dispose will destroy and free the object.
        /// </summary>
        internal unsafe NativePathFittingBase (selriren.PathFittingField* own) {
            ptr = own; disposed = false; isDataOwner = true;
        }
        /// <summary>
        /// With isDataOwner false, the caller keeps responsibility for the native object.
        /// </summary>
        internal unsafe NativePathFittingBase (selriren.PathFittingField* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) {
            ptr = own; disposed = false; this.isDataOwner = isDataOwner;
        }
        internal bool IsDataOwner {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return isDataOwner; }
        }
        /// <summary>
        /// GetNativePtr and GetNativeRef both return the raw, possibly null pointer after the
        /// disposal check.
        /// </summary>
        internal unsafe selriren.PathFittingField* GetNativePtr () {
            AssertDisposed(); return ptr;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.PathFittingField* GetNativeRef () {
            AssertDisposed(); return ptr;
        }
        /// <summary>Address of native data.</summary>
        ///
        /// <value> `System.IntPtr`.</value>
        ///
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe IntPtr Handle {
            get {
                AssertDisposed();
                // A null pointer gives IntPtr.Zero.
                var res = new IntPtr(ptr);
                GC.KeepAlive(this); return res;
            }
        }
        /// <summary>
        /// Can be read after disposal without throwing.
        /// </summary>
        public bool IsDisposed {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return disposed; }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // Both paths release owned native memory, but only disposing set to true sets the flag
            // that makes later accessors throw.
            if(disposing) {
                disposed = true;
                Release();
            }
            else {
                Release();
            }
        }
        /// <summary>
        /// Runs the disposing path and then tells the runtime that no finalization is needed.
        /// </summary>
        public void Dispose() {
            Dispose (true);
            GC.SuppressFinalize(this);
            GC.KeepAlive( this );
        }
    }

    /// <summary> Csharp-Wrapper for selriren::PathFittingField.</summary>
    ///
    /// <remarks> <span class='tag'>Structs</span> </remarks>
    ///
    public abstract class NativePathFittingWrapper : NativePathFittingBase {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativePathFittingWrapper (IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) { }
        internal unsafe NativePathFittingWrapper (selriren.PathFittingField* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) { }
        internal unsafe NativePathFittingWrapper (selriren.PathFittingField* own) : base(own) { }
    }

    /// <summary> Csharp-Wrapper for selriren::PathFittingField.</summary>
    ///
    /// <remarks> <span class='tag'>Classes</span> </remarks>
    ///
    public abstract class PathFittingBase: NativePathFittingWrapper {
        internal unsafe PathFittingBase (selriren.PathFittingField* native) : base(native) { }

        /// <remarks> Determine whether the specified object is equal to the current object.</remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals(object other)
        {
            AssertDisposed ();
            if(other == null) return false;
            // This is a direct cast, so an argument outside the NativePathFittingBase hierarchy
            // throws InvalidCastException.
            var casted = (NativePathFittingBase)other;
            if (casted == null) return false;
            // Two null pointers are equal and exactly one null pointer is unequal; only two
            // non-null pointers reach Module1.ane, whose result is returned.
            if (GetNativePtr() == null && casted.GetNativePtr() == null) { GC.KeepAlive(this); return true; }
            if (GetNativePtr() != null && casted.GetNativePtr() != null) {
                var r = Module1.ane(GetNativeRef(), casted.GetNativeRef());
                GC.KeepAlive(this); return r;
            }
            GC.KeepAlive(this); return false;
        }

        /// <summary> Hash Function.</summary>
        ///
        /// <remarks> <span class='tag'>Member of PathFittingBase</span> </remarks>
        ///
        /// <returns> `System.Int32`.</returns>
        ///
        public override int GetHashCode() {
            AssertDisposed();
            // Only the runtime type feeds the hash, so instances that Equals calls equal always
            // hash alike, whatever their native content.
            var r = this.GetType().GetHashCode();
            GC.KeepAlive(this);
            return r;
        }
    }

    /// <summary> Csharp-Wrapper for selriren::PathFittingField.</summary>
    ///
    /// <remarks> <span class='tag'>Classes</span> </remarks>
    ///
    [DebuggerDisplay("Width={Width}")]
    public partial class PathFittingField : PathFittingBase {

        /// <summary>
        /// A Path owned by this field, disposed together with it when Dispose is called with
        /// disposing set to true.
        /// </summary>
        private readonly Path m_axis;

        /// <summary> Returns true if the contents of left and right are equal.</summary>
        ///
        /// <param name="lhs"> Left.</param>
        /// <param name="rhs"> Right.</param>
        ///
        /// <returns> `System.Boolean`.</returns>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool Equals (PathFittingField lhs, PathFittingField rhs) {
            return lhs==null? rhs==null: lhs.Equals(rhs);
        }

        /// <summary> Returns true if the contents of this and other are equal.</summary>
        ///
        /// <param name="other"> Other.</param>
        ///
        /// <returns> `System.Boolean`.</returns>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Equals (PathFittingField other) {
            // Disposal is checked before the null test, so a disposed instance throws even when
            // other is null.
            AssertDisposed();
            if (other==null) return false;
            // Keeps both wrappers alive across the native comparison; other must not be disposed,
            // because its GetNativeRef would throw.
            var r = Module1.ane(GetNativeRef(), other.GetNativeRef());
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            return r;
        }

        /// <remarks> See <see cref="BravaRex.PathFittingField.Equals(BravaRex.PathFittingField)"/>.</remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj) {
            AssertDisposed();
            if (obj == null) return false;
            var t = obj.GetType();
            // Runtime types must match exactly, so a derived field never equals a plain
            // PathFittingField.
            if (this.GetType() != t) { GC.KeepAlive(this); return false; }
            return this.Equals((PathFittingField)obj);
        }

        public void Prepare() {
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose ([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // The finally block disposes m_axis even when releasing the native object throws.
            if(disposing) {
                try {
                    base.Dispose(true);
                }
                finally {
                    ((IDisposable)m_axis).Dispose();
                }
            }
            else {
                // The other path releases only the native object and leaves m_axis alone.
                base.Dispose(false);
            }
        }
    }
}
