/*
 * Managed region handle. Equality is decided by the native ShapeRegionEquals routine, and the Tag
 * setter writes the region type into the native object. op_Assign either copies native data from a
 * data-owning source or rebinds this wrapper to share the source's pointer without owning it.
 * Explicit disposal releases the base native resource, then the polygon, then the region, each
 * step in a finally so a failure in one step does not skip the later releases.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    public partial class ShapeRegion : ShapeRegionBase2
    {
        private readonly Region m_region;
        private readonly Path m_polygon;

        public static bool Equals(ShapeRegion lhs, ShapeRegion rhs)
        {
            var lhsNull = ReferenceEquals(lhs, null);
            // Two nulls are equal. A null left side against a non-null right side is not.
            if (lhsNull) { return ReferenceEquals(rhs, null); }
            return lhs.Equals(rhs);
        }

        public unsafe bool Equals(ShapeRegion other)
        {
            AssertDisposed();
            if (ReferenceEquals(other, null)) { return false; }
            // GetNativeRef on each side runs that wrapper's disposed check, so a disposed argument
            // also throws before the native comparison.
            var result = Module1.ShapeRegionEquals(GetNativeRef(), other.GetNativeRef());
            // Keeps both wrappers reachable until the native call has finished with their
            // pointers.
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            GC.KeepAlive(this);
            return result;
        }

        public override bool Equals(object obj)
        {
            AssertDisposed();
            if (obj == null) { return false; }
            var lhsType = GetType();
            var rhsType = obj.GetType();
            // An exact runtime type match is required, so an object of a different type never
            // equals this one through this overload.
            if (lhsType != rhsType) { GC.KeepAlive(this); return false; }
            return Equals((ShapeRegion)obj);
        }

        public unsafe ShapeRegionType Tag
        {
            set
            {
                AssertDisposed();
                // The managed enum is cast directly to the native enum type, which keeps its
                // numeric value unchanged.
                Module1.SetShapeRegionType((selriren.ShapeRegion*)GetNativePtr(), (selriren.ShapeRegionType.Type)value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        public unsafe void op_Assign(ShapeRegion rhs)
        {
            AssertDisposed();
            // An owning source has its native contents copied into this object's native data. A
            // non-owning source is shared by pointer, with false passed to SetPtr as the ownership
            // flag.
            if (rhs.IsDataOwner)
            {
                Module1.CopyAssignShapeRegion(GetNativeRef(), rhs.GetNativeRef());
            }
            else
            {
                SetPtr(rhs.GetNativePtr(), false);
            }
            GC.KeepAlive(this);
        }

        public void Reinitialize()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    try
                    {
                        m_polygon.Dispose();
                    }
                    finally
                    {
                        m_region.Dispose();
                    }
                }
            }
            else
            {
                // The finalizer path leaves m_polygon and m_region alone, because other
                // finalizable objects may already have been finalized by then.
                base.Dispose(false);
            }
        }
    }
}
