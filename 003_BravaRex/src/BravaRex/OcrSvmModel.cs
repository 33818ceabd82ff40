/*
 * Wraps a native OCR SVM model pointer in a disposable managed object and compares or copies the
 * native contents. NativeOcrSvmModelBase holds the pointer, an ownership flag and a disposed flag,
 * and sends its pointer accessors and SetPtr through AssertDisposed. It destroys and frees native
 * memory only when the wrapper owns it, either on Dispose or when SetPtr replaces the pointer.
 * NativeOcrSvmModelWrapper only forwards constructors, and OcrSvmModelBase adds pointer-aware
 * equality and a hash based on type alone. OcrSvmModel adds typed equality through
 * Module1.TestOcrSvmModelEqual and an assignment that either copies native contents or shares the
 * source pointer without owning it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using System.Linq;

namespace BravaRex {
    /// <summary> Csharp-Wrapper for selriren::OcrSvmModel.</summary>
    ///
    /// <remarks> <span class='tag'>Classes</span> </remarks>
    ///
    public partial class OcrSvmModel : OcrSvmModelBase {

        /// <summary> Returns true if the contents of left and right are equal.</summary>
        ///
        /// <param name="lhs"> Left.</param>
        /// <param name="rhs"> Right.</param>
        ///
        /// <returns> `System.Boolean`.</returns>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool Equals (OcrSvmModel lhs, OcrSvmModel rhs) {
            // A null lhs equals only a null rhs; otherwise the instance Equals decides, and it
            // throws if lhs is disposed.
            return lhs==null? rhs==null: lhs.Equals(rhs);
        }

        /// <summary> Returns true if the contents of this and other are equal.</summary>
        ///
        /// <param name="other"> Other.</param>
        ///
        /// <returns> `System.Boolean`.</returns>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Equals (OcrSvmModel other) {
            // Disposal is checked before the null test, so a disposed instance throws even when
            // other is null.
            AssertDisposed();
            if (other==null) return false;
            // Compares the two native objects by content, not by address; other must also be
            // undisposed, because its GetNativeRef throws otherwise.
            var r = Module1.TestOcrSvmModelEqual(GetNativeRef(), other.GetNativeRef());
            // Keeps both wrappers reachable until the native comparison has returned, so neither
            // can be released while its pointer is in use.
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            return r;
        }

        /// <remarks> See <see cref="BravaRex.OcrSvmModel.Equals(BravaRex.OcrSvmModel)"/>.</remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj) {
            AssertDisposed();
            if (obj == null) return false;
            var t = obj.GetType();
            // The runtime types must match exactly, so an instance of a derived class never equals
            // a plain OcrSvmModel, and a plain one never equals a derived one.
            if (this.GetType() != t) { GC.KeepAlive(this); return false; }
            return this.Equals((OcrSvmModel)obj);
        }

        /// <remarks>Copies the contents of rhs.</remarks>
        [SpecialName]
        public unsafe void @op_Assign(OcrSvmModel rhs) {
            AssertDisposed();
            // An owning source has its native contents copied into this instance's existing native
            // object, so the two stay independent. A source that does not own its object is shared
            // instead: this instance then points at the same native object without owning it, and
            // SetPtr frees this instance's previous object if it owned one.
            if (rhs.IsDataOwner)
                Module1.CopyOcrSvmModel(rhs.GetNativeRef(), GetNativeRef());
            else
                SetPtr(rhs.GetNativePtr(), false);
            GC.KeepAlive(this);
        }
    }

    /// <summary> Holds a pointer to a native selriren::OcrSvmModel.</summary>
    ///
    /// <remarks> <span class='tag'>Structs</span> </remarks>
    ///
    public abstract class NativeOcrSvmModelBase : IDisposable {
        /// <summary>
        /// The native object this wrapper refers to; it may be null.
        /// </summary>
        private unsafe selriren.OcrSvmModel* ptr;
        private bool disposed;
        /// <summary>
        /// True only when this wrapper must destroy and free ptr. A wrapper that does not own ptr
        /// never frees it.
        /// </summary>
        private bool isDataOwner;

        private unsafe void Release()
        {
            // Only owned memory is destroyed and then freed, but ptr is cleared in every case, so
            // later reads see null.
            if (ptr!=null && isDataOwner)
            {
                Module1.DestructOcrSvmModel(ptr);
                Module1.delete(ptr, 8ul);
            }
            ptr = null;
        }

        /// <summary> Throws System.ObjectDisposedException if struct is disposed.</summary>
        ///
        protected void AssertDisposed()
        {
            // The pointer accessors, Handle and SetPtr run this check first; IsDataOwner and
            // IsDisposed do not.
            if (disposed)
                throw new ObjectDisposedException(GetType().Name);
            GC.KeepAlive(this);
        }

        internal unsafe void SetPtr(selriren.OcrSvmModel* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            AssertDisposed();
            var old_ptr = ptr;
            ptr = new_ptr;
            // For example, an owning wrapper on object A that is switched to B frees A. Switching
            // it to A again frees nothing and only updates the ownership flag, so the object it
            // now points at is never destroyed.
            if (isDataOwner && old_ptr!= new_ptr && old_ptr!=null) {
                Module1.DestructOcrSvmModel(old_ptr);
                Module1.delete(old_ptr, 8ul);
            }
            // The flag changes only after the old object is handled, so the freeing decision uses
            // the old ownership.
            isDataOwner = owner;
        }

        /// <summary>Creates a new instance from a native pointer.</summary>
        ///
        /// <param name="ptr">Native pointer.</param>
        /// <param name="ownData">Indicates if this instance is owner of the native memory it references.</param>
        ///
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeOcrSvmModelBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) {
            // IntPtr.Zero gives a null pointer, and Release and SetPtr then free nothing.
            this.ptr = (selriren.OcrSvmModel*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }

        /// <summary>
        /// Takes ownership, so Dispose will destroy and free this object.
        /// </summary>
        internal unsafe NativeOcrSvmModelBase (selriren.OcrSvmModel* own) {
            ptr = own; disposed = false; isDataOwner = true;
        }
        internal unsafe NativeOcrSvmModelBase (selriren.OcrSvmModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) {
            ptr = own; disposed = false; this.isDataOwner = isDataOwner;
        }
        internal bool IsDataOwner {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return isDataOwner; }
        }
        /// <summary>
        /// GetNativePtr and GetNativeRef both return the raw pointer, which can be null, and both
        /// throw once the wrapper is disposed.
        /// </summary>
        internal unsafe selriren.OcrSvmModel* GetNativePtr () {
            AssertDisposed(); return ptr;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.OcrSvmModel* GetNativeRef () {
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
            // Both paths release owned native memory, but only disposing set to true sets the
            // disposed flag that AssertDisposed checks.
            if(disposing) {
                disposed = true;
                Release();
            }
            else {
                Release();
            }
        }
        public void Dispose() {
            // Release has already run, so the runtime is told that this object needs no
            // finalization.
            Dispose (true);
            GC.SuppressFinalize(this);
            GC.KeepAlive( this );
        }
    }

    /// <summary> Csharp-Wrapper for selriren::OcrSvmModel.</summary>
    ///
    /// <remarks> <span class='tag'>Structs</span> </remarks>
    ///
    public abstract class NativeOcrSvmModelWrapper : NativeOcrSvmModelBase {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeOcrSvmModelWrapper (IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) { }
        internal unsafe NativeOcrSvmModelWrapper (selriren.OcrSvmModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) { }
        internal unsafe NativeOcrSvmModelWrapper (selriren.OcrSvmModel* own) : base(own) { }
    }

    /// <summary> Csharp-Wrapper for selriren::OcrSvmModel.</summary>
    ///
    /// <remarks> <span class='tag'>Classes</span> </remarks>
    ///
    public abstract class OcrSvmModelBase: NativeOcrSvmModelWrapper {
        internal unsafe OcrSvmModelBase (selriren.OcrSvmModel* native) : base(native) { }

        /// <remarks> Determine whether the specified object is equal to the current object.</remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals(object other)
        {
            AssertDisposed ();
            if(other == null) return false;
            // This is a direct cast, so an argument that is not a NativeOcrSvmModelBase throws
            // InvalidCastException.
            var casted = (NativeOcrSvmModelBase)other;
            if (casted == null) return false;
            // Two null pointers count as equal, and a null pointer against a non-null one counts
            // as unequal. Only two non-null pointers reach the native content comparison.
            if (GetNativePtr() == null && casted.GetNativePtr() == null) { GC.KeepAlive(this); return true; }
            if (GetNativePtr() != null && casted.GetNativePtr() != null) {
                var r = Module1.TestOcrSvmModelEqual(GetNativeRef(), casted.GetNativeRef());
                GC.KeepAlive(this); return r;
            }
            GC.KeepAlive(this); return false;
        }

        /// <summary> Hash Function.</summary>
        ///
        /// <remarks> <span class='tag'>Member of OcrSvmModelBase</span> </remarks>
        ///
        /// <returns> `System.Int32`.</returns>
        ///
        public override int GetHashCode() {
            AssertDisposed();
            // The hash depends only on the runtime type, so instances with equal content always
            // hash alike, and all instances of one type share a single hash value.
            var r = this.GetType().GetHashCode();
            GC.KeepAlive(this);
            return r;
        }
    }
}
