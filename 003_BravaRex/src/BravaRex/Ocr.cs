using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace BravaRex {
    /// <summary> Csharp-Wrapper for selriren::OcrMlpModel.</summary>
    ///
    /// <remarks> <span class='tag'>Classes</span> </remarks>
    ///
    public partial class OcrMlpModel : OcrMlpModelBase {

        /// <summary> Returns true if the contents of left and right are equal.</summary>
        ///
        /// <param name="lhs"> Left.</param>
        /// <param name="rhs"> Right.</param>
        ///
        /// <returns> `System.Boolean`.</returns>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool Equals (OcrMlpModel lhs, OcrMlpModel rhs) {
            // Two null references compare equal; a null left side never equals a non-null right
            // side.
            return lhs==null? rhs==null: lhs.Equals(rhs);
        }

        /// <summary> Returns true if the contents of this and other are equal.</summary>
        ///
        /// <param name="other"> Other.</param>
        ///
        /// <returns> `System.Boolean`.</returns>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Equals (OcrMlpModel other) {
            AssertDisposed();
            if (other==null) return false;
            // Compares native contents, not addresses, so two wrappers over different copies can
            // be equal.
            var r = Module1.TestOcrMlpModelEqual(GetNativeRef(), other.GetNativeRef());
            // Keeps both wrappers reachable until the native comparison returns, so neither is
            // finalized and freed mid-call.
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            return r;
        }

        /// <remarks> See <see cref="BravaRex.OcrMlpModel.Equals(BravaRex.OcrMlpModel)"/>.</remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj) {
            AssertDisposed();
            if (obj == null) return false;
            var t = obj.GetType();
            // Exact runtime types must match, so a derived instance never equals this base-typed
            // one.
            if (this.GetType() != t) { GC.KeepAlive(this); return false; }
            return this.Equals((OcrMlpModel)obj);
        }

        /// <remarks>Copies the contents of rhs.</remarks>
        [SpecialName]
        public unsafe void @op_Assign(OcrMlpModel rhs) {
            AssertDisposed();
            // An owning source has its contents copied into this wrapper's own native object. A
            // borrowing source is shared by pointer instead, and this wrapper then borrows too.
            if (rhs.IsDataOwner)
                Module1.CopyOcrMlpModel(rhs.GetNativeRef(), GetNativeRef());
            else
                SetPtr(rhs.GetNativePtr(), false);
            // If this wrapper owned its previous native object and the pointer differs, SetPtr has
            // already freed it.
            GC.KeepAlive(this);
        }
    }

    /// <summary> Holds a pointer to a native selriren::OcrModel.</summary>
    ///
    /// <remarks> <span class='tag'>Structs</span> </remarks>
    ///
    public abstract class NativeOcrModelBase : IDisposable {
        private unsafe selriren.OcrModel* ptr;
        private bool disposed;
        private bool isDataOwner;

        private unsafe void Release()
        {
            // Only an owner frees native memory; a borrower just drops its pointer, so the real
            // owner must outlive it.
            if (ptr!=null && isDataOwner)
            {
                // The destructor runs before the memory is returned, and the block is released
                // with the same size it was allocated with.
                Module1.DestructOcrModel(ptr);
                Module1.delete(ptr, 8ul);
            }
            // Clearing the pointer makes a second Release a no-op, so repeated disposal never
            // frees twice.
            ptr = null;
        }

        /// <summary> Throws System.ObjectDisposedException if struct is disposed.</summary>
        ///
        protected void AssertDisposed()
        {
            if (disposed)
                throw new ObjectDisposedException(GetType().Name);
            // Keeps the object reachable through the check, so a finalizer cannot release the
            // pointer the caller is about to read.
            GC.KeepAlive(this);
        }

        internal unsafe void SetPtr(selriren.OcrModel* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            AssertDisposed();
            var old_ptr = ptr;
            ptr = new_ptr;
            // The old object is freed only when it was owned and is being replaced by a different
            // pointer. Reassigning the same pointer therefore never frees live data.
            if (isDataOwner && old_ptr!= new_ptr && old_ptr!=null) {
                Module1.DestructOcrModel(old_ptr);
                Module1.delete(old_ptr, 8ul);
            }
            // Ownership is set after the old pointer is freed, because the free must use the old
            // ownership flag.
            isDataOwner = owner;
        }

        /// <summary>Creates a new instance from a native pointer.</summary>
        ///
        /// <param name="ptr">Native pointer.</param>
        /// <param name="ownData">Indicates if this instance is owner of the native memory it references.</param>
        ///
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe NativeOcrModelBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) {
            // The pointer is taken as given; with ownData true, this instance frees it on
            // disposal.
            this.ptr = (selriren.OcrModel*)ptr.ToPointer();
            disposed = false;
            isDataOwner = ownData;
        }

        internal unsafe NativeOcrModelBase (selriren.OcrModel* own) {
            // This overload always takes ownership.
            ptr = own; disposed = false; isDataOwner = true;
        }
        internal unsafe NativeOcrModelBase (selriren.OcrModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) {
            ptr = own; disposed = false; this.isDataOwner = isDataOwner;
        }
        internal bool IsDataOwner {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return isDataOwner; }
        }
        internal unsafe selriren.OcrModel* GetNativePtr () {
            AssertDisposed(); return ptr;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal unsafe selriren.OcrModel* GetNativeRef () {
            // Returns the same pointer as GetNativePtr; both throw once the object is disposed.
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
                // The address stays valid only while this wrapper lives and holds ownership, or
                // while the real owner lives.
                var res = new IntPtr(ptr);
                GC.KeepAlive(this); return res;
            }
        }
        public bool IsDisposed {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return disposed; }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // Only an explicit Dispose marks the object disposed; the finalizer path frees memory
            // but leaves the flag unchanged.
            if(disposing) {
                disposed = true;
                Release();
            }
            else {
                Release();
            }
        }
        public void Dispose() {
            Dispose (true);
            // The native memory is already freed, so finalization is suppressed to avoid releasing
            // again.
            GC.SuppressFinalize(this);
            GC.KeepAlive( this );
        }
    }

    /// <summary> Csharp-Wrapper for selriren::OcrModel.</summary>
    ///
    /// <remarks> <span class='tag'>Classes</span> </remarks>
    ///
    public abstract class NativeOcrModelWrapper : NativeOcrModelBase {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeOcrModelWrapper (IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) { }
        internal unsafe NativeOcrModelWrapper (selriren.OcrModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) { }
        internal unsafe NativeOcrModelWrapper (selriren.OcrModel* own) : base(own) { }
    }

    /// <summary> Csharp-Wrapper for selriren::OcrModel.</summary>
    ///
    /// <remarks> <span class='tag'>Classes</span> </remarks>
    ///
    public abstract class OcrModelBase: NativeOcrModelWrapper {
        internal unsafe OcrModelBase (selriren.OcrModel* native) : base(native) { }

        /// <remarks> Determine whether the specified object is equal to the current object.</remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals(object other)
        {
            // Null pointers on both sides compare equal. A null on just one side compares unequal
            // and skips the native call.
            AssertDisposed ();
            if(other == null) return false;
            // This is a direct cast, so a non-model argument throws InvalidCastException instead
            // of returning false.
            var casted = (NativeOcrModelBase)other;
            if (casted == null) return false;
            if (GetNativePtr() == null && casted.GetNativePtr() == null) { GC.KeepAlive(this); return true; }
            if (GetNativePtr() != null && casted.GetNativePtr() != null) {
                var r = Module1.TestOcrModelEqual(GetNativeRef(), casted.GetNativeRef());
                GC.KeepAlive(this); return r;
            }
            GC.KeepAlive(this); return false;
        }

        /// <summary> Hash Function.</summary>
        ///
        /// <remarks> <span class='tag'>Member of OcrModelBase</span> </remarks>
        ///
        /// <returns> `System.Int32`.</returns>
        ///
        public override int GetHashCode() {
            AssertDisposed();
            // The hash depends only on the runtime type, which keeps it consistent with content
            // equality. The cost is that all instances of one type collide.
            var r = this.GetType().GetHashCode();
            GC.KeepAlive(this);
            return r;
        }
    }

    /// <summary> Csharp-Wrapper for selriren::OcrModel.</summary>
    ///
    /// <remarks> <span class='tag'>Structs</span> </remarks>
    [DebuggerDisplay("IsTrained={IsTrained}")]
    public partial class OcrModel : OcrModelBase {
        /// <summary> Returns true if the contents of left and right are equal.</summary>
        ///
        /// <param name="lhs"> Left.</param>
        /// <param name="rhs"> Right.</param>
        ///
        /// <returns> `System.Boolean`.</returns>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool Equals (OcrModel lhs, OcrModel rhs) {
            // Two null references compare equal; a null left side never equals a non-null right
            // side.
            return lhs==null? rhs==null: lhs.Equals(rhs);
        }

        /// <summary> Returns true if the contents of this and other are equal.</summary>
        ///
        /// <param name="other"> Other.</param>
        ///
        /// <returns> `System.Boolean`.</returns>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Equals (OcrModel other) {
            AssertDisposed();
            if (other==null) return false;
            // Compares native contents, and both wrappers are kept alive until the call returns.
            var r = Module1.TestOcrModelEqual(GetNativeRef(), other.GetNativeRef());
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            return r;
        }

        /// <remarks> See <see cref="BravaRex.OcrModel.Equals(BravaRex.OcrModel)"/>.</remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj) {
            AssertDisposed();
            if (obj == null) return false;
            var t = obj.GetType();
            // Only objects of exactly the same runtime type can compare equal.
            if (this.GetType() != t) { GC.KeepAlive(this); return false; }
            return this.Equals((OcrModel)obj);
        }

        /// <remarks>Copies the contents of rhs.</remarks>
        [SpecialName]
        public unsafe void @op_Assign(OcrModel rhs) {
            AssertDisposed();
            // An owning source is deep-copied into this object. A borrowing source is shared by
            // pointer, and this wrapper becomes a borrower too.
            if (rhs.IsDataOwner)
                Module1.CopyOcrModel(rhs.GetNativeRef(), GetNativeRef());
            else
                SetPtr(rhs.GetNativePtr(), false);
            GC.KeepAlive(this);
        }
    }
}
