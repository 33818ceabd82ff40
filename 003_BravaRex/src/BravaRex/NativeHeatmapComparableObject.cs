/*
 * Gives heatmap wrappers value equality: any NativeHeatmapObject is accepted, two null pointers
 * are equal, a null and a set pointer are not, and two set pointers are compared by the native
 * heatmap test.
 */
#pragma warning disable
using System;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    public abstract class NativeHeatmapComparableObject : NativeHeatmapDataObject
    {
        internal unsafe NativeHeatmapComparableObject(selriren.Heatmap* native) : base(native) { }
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
            // An object that is not a NativeHeatmapObject leaves o null after the as cast and is
            // never equal.
            var o = other as NativeHeatmapObject;
            if (o == null)
            {
                return false;
            }
            if (GetNativePtr() == null && o.GetNativePtr() == null)
            {
                GC.KeepAlive(this);
                return true;
            }
            if (GetNativePtr() != null && o.GetNativePtr() != null)
            {
                var ret = SelrirenModule.TestHeatmapEqual(GetNativeRef(), o.GetNativeRef());
                // KeepAlive holds this instance reachable until the native comparison has
                // returned.
                GC.KeepAlive(this);
                return ret;
            }
            GC.KeepAlive(this);
            return false;
        }
        public override int GetHashCode()
        {
            AssertDisposed();
            // The hash depends only on the runtime type, so all instances of one type share it
            // regardless of their native content.
            int hash = GetType().GetHashCode();
            GC.KeepAlive(this);
            return hash;
        }
    }
}
