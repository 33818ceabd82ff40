/*
 * Gives native-pointer wrappers value equality. Two instances are equal when both hold no pointer,
 * or when both hold one and Module1.aox reports the pointed-to data equal. Both methods first run
 * AssertDisposed. The hash code depends only on the runtime type, so equal instances of one type
 * always hash alike.
 */
namespace BravaRex
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

#pragma warning disable 1591

    public abstract class ComparableNativeObject : NativeObjectBase5
    {
        internal unsafe ComparableNativeObject(selriren.QRCode* native)
            : base(native)
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals(object other)
        {
            AssertDisposed();

            if (other == null) { return false; }

            var otherNative = other as NativeObject5;
            if (otherNative == null) { return false; }

            // Calling GetNativePtr on the other object runs that object's own disposed check, so a
            // disposed argument throws ObjectDisposedException instead of returning false.
            if (GetNativePtr() == null && otherNative.GetNativePtr() == null) {
                GC.KeepAlive(this);
                return true;
            } else if (GetNativePtr() != null && otherNative.GetNativePtr() != null) {
                var result = Module1.aox(GetNativeRef(), otherNative.GetNativeRef());
                GC.KeepAlive(this);
                return result;
            } else {
                GC.KeepAlive(this);
                return false;
            }
        }

        public override int GetHashCode()
        {
            AssertDisposed();
            var ret = GetType().GetHashCode();
            GC.KeepAlive(this);
            return ret;
        }
    }
}
