/*
 * Base for region wrappers that gives pointer-based equality. Two wrappers are equal when both
 * native pointers are null, or when both are non-null and native ShapeRegionEquals says so. Any
 * other mix of null and non-null pointers is unequal.
 */
using System;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    public abstract class ShapeRegionBase2 : ShapeRegionBase
    {
        internal unsafe ShapeRegionBase2(selriren.ShapeRegion* native)
            : base((NativeApi.ShapeRegion*)native)
        {
        }

        public override unsafe bool Equals(object other)
        {
            AssertDisposed();
            if (ReferenceEquals(other, null)) { return false; }
            // Any object that is not a NativeShapeRegionBase compares unequal.
            var rhs = other as NativeShapeRegionBase;

            if (ReferenceEquals(rhs, null)) { return false; }
            if (GetNativePtr() == null && rhs.GetNativePtr() == null)
            {
                GC.KeepAlive(this);
                return true;
            }
            if (GetNativePtr() != null && rhs.GetNativePtr() != null)
            {
                var result = Module1.ShapeRegionEquals(GetNativeRef(), rhs.GetNativeRef());
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return false;
        }

        public override int GetHashCode()
        {
            AssertDisposed();
            // Uses only the runtime type, never the native contents, so every instance of one type
            // gets the same hash code.
            int result = GetType().GetHashCode();
            GC.KeepAlive(this);
            return result;
        }
    }
}
