/*
 * Gives gray model wrappers value equality: Equals accepts any NativeObject4 and decides by the
 * native pointers both sides hold, calling the native comparison only when both are set.
 * GetHashCode depends on the runtime type alone.
 */
#pragma warning disable
using System;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>An abstract wrapper for a class with value comparison.</summary>
    public abstract class NativeComparableObject : NativeDataObject
    {
        /// <summary>
        /// Hands the pointer up the base chain, whose single-pointer constructor makes this
        /// instance the owner.
        /// </summary>
        internal unsafe NativeComparableObject(selriren.GrayModel2* native) : base(native) { }
        /// <summary>
        /// Whether the <c>this</c> and <paramref name="other"/> instances and equal.
        /// </summary>
        /// <param name="other"> An object to compare against this instance.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals(Object other)
        {
            AssertDisposed();
            if (other == null)
            {
                return false;
            }
            var o = other as NativeObject4;
            if (o == null)
            {
                return false;
            }
            // Two empty wrappers are equal; an empty one and a set one fall through to false
            // below.
            if (GetNativePtr() == null && o.GetNativePtr() == null)
            {
                GC.KeepAlive(this);
                return true;
            }
            if (GetNativePtr() != null && o.GetNativePtr() != null)
            {
                var ret = SelrirenModule.TestGrayModel2Equal(GetNativeRef(), o.GetNativeRef());
                GC.KeepAlive(this);
                return ret;
            }
            GC.KeepAlive(this);
            return false;
        }
        public override int GetHashCode()
        {
            AssertDisposed();
            // Every instance of one runtime type gets the same hash, whatever its native contents.
            int hash = GetType().GetHashCode();
            GC.KeepAlive(this);
            return hash;
        }
    }
}
