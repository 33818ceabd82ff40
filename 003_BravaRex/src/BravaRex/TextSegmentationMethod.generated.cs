/*
 * Wraps a native selriren.TextSegmentationMethod with pointer-based equality and two mutators.
 * NativeMethodBase only forwards constructors to NativeSegmentationHandle, and
 * NativeSegmentationMethodBase compares pointers through Module1.atx. TextSegmentationMethod adds
 * type-exact equality, an Algorithm setter that writes straight into the native struct, and
 * op_Assign, which either passes both structs to Module1.atu or shares rhs's pointer without
 * owning it.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace BravaRex
{
    public abstract class NativeMethodBase : NativeSegmentationHandle
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeMethodBase(IntPtr ptr, [MarshalAs( UnmanagedType.I1 )] bool ownData)
           : base (ptr, ownData)
        {
        }
        internal unsafe NativeMethodBase(selriren.TextSegmentationMethod* own, [MarshalAs( UnmanagedType.I1 )] bool isDataOwner)
           : base (own, isDataOwner)
        {
        }
        internal unsafe NativeMethodBase(selriren.TextSegmentationMethod* own)
           : base (own)
        {
        }
    }

    public abstract class NativeSegmentationMethodBase : NativeMethodBase
    {
        /// <summary>
        /// Accepts any NativeObject as the other side. Two null pointers are equal, one null is
        /// unequal, and two live pointers are compared by Module1.atx.
        /// </summary>
        [return:MarshalAs( UnmanagedType.I1 )]
        public override unsafe bool Equals(object other)
        {
            AssertDisposed();
            if (other == null) { return false; }
            NativeObject converted = other as NativeObject;
            if (converted == null) { return false; }
            if (GetNativePtr() == null && converted.GetNativePtr() == null)
            {
                GC.KeepAlive(this);
                return true;
            }
            else if (GetNativePtr() != null && converted.GetNativePtr() != null)
            {
                bool returnValue = Module1.atx(GetNativeRef(), converted.GetNativeRef());
                GC.KeepAlive(this);
                return returnValue;
            }
            GC.KeepAlive(this);
            return false;
        }
        /// <summary>
        /// Hashes by runtime type alone, so instances of one type share a hash whatever their
        /// native contents.
        /// </summary>
        public override int GetHashCode()
        {
            AssertDisposed();
            int result = GetType().GetHashCode();
            GC.KeepAlive(this);
             return result;
        }
        internal unsafe NativeSegmentationMethodBase(selriren.TextSegmentationMethod* native)
           : base(native)
        {
        }
        internal unsafe NativeSegmentationMethodBase(selriren.TextSegmentationMethod* native, [MarshalAs( UnmanagedType.I1 )] bool isDataOwner)
           : base(native, isDataOwner)
        {
        }
    }


    [DebuggerDisplay("MinBlobSize={MinBlobSize}, MaxBlobSize={MaxBlobSize}, CharacterSize={CharacterSize}, SmoothProjection={SmoothProjection}, MaxDistance={MaxDistance}")]
    public partial class TextSegmentationMethod:NativeSegmentationMethodBase
    {
        /// <summary>
        /// Null-safe: two nulls are equal, and otherwise lhs's typed Equals decides.
        /// </summary>
        [return:MarshalAs( UnmanagedType.I1 )]
        public static bool Equals(TextSegmentationMethod lhs, TextSegmentationMethod rhs)
        {
            return lhs == null ? rhs == null : lhs.Equals(rhs);
        }
        /// <summary>
        /// Passes both pointers to Module1.atx with no null-pointer branches; a disposed other
        /// throws ObjectDisposedException from GetNativeRef.
        /// </summary>
        [return:MarshalAs( UnmanagedType.I1 )]
        public unsafe bool Equals(TextSegmentationMethod other)
        {
            AssertDisposed();
            if (other == null) { return false; }
            bool returnValue = Module1.atx(GetNativeRef(), other.GetNativeRef());
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            return returnValue;
        }
        /// <summary>
        /// Only objects of exactly this runtime type reach the typed comparison; any other type
        /// returns false.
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
            return Equals((TextSegmentationMethod)obj);
        }

        /// <summary>
        /// Stores the enum's integer value in the first 32 bits of the native struct; for example,
        /// a member with value 2 writes 2 at offset zero.
        /// </summary>
        public unsafe SegmentationAlgorithm Algorithm
        {
            set
            {
                AssertDisposed();
                *(int*)GetNativePtr() = (int)value;
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// The rhs decides the path. An owning rhs has its native struct passed, together with this
        /// object's, to Module1.atu. A borrowing rhs makes this object point at the same native
        /// struct with ownership false, so both then refer to one struct that neither of them
        /// frees. A null rhs throws NullReferenceException at rhs.IsDataOwner.
        /// </summary>
        [SpecialName]
        public unsafe void op_Assign(TextSegmentationMethod rhs)
        {
            AssertDisposed();
            // Copy the primitive data 
            if (rhs.IsDataOwner)
            { 
                Module1.atu(this.GetNativeRef(), rhs.GetNativeRef());
            }
            else
            {
                this.SetPtr(rhs.GetNativePtr(), false);
            }
            GC.KeepAlive(this);
        }
    }
}
