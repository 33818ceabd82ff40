#pragma warning disable
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// Heatmap class holds the heatmap ramp and its thresholds of an image and provides access to this data to change their values.
    /// </summary>
    [DebuggerDisplay("LowerThreshold={LowerThreshold}, MiddleThreshold={MiddleThreshold}, UpperThreshold={UpperThreshold}")]
    public partial class Heatmap : NativeHeatmapComparableObject
    {
        /// <summary>
        /// Compare the specified <paramref name="lhs"/> and <paramref name="rhs"/> instances of <see cref="Heatmap"/> for equality.
        /// </summary>
        /// <param name="lhs">The left hand side <see cref="Heatmap"/> to compare against the <paramref name="rhs"/>.</param>
        /// <param name="rhs">The right hand side <see cref="Heatmap"/> to compare against the <paramref name="lhs"/>.</param>
        /// <returns>Whether the two <see cref="Heatmap"/> are equal to each other.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(Heatmap lhs, Heatmap rhs)
        {
            // A null lhs equals only a null rhs.
            return ((lhs == null) ? (rhs == null) : lhs.Equals(rhs));
        }

        /// <summary>
        /// Whether the <c>this</c> and <paramref name="other"/> instances of <see cref="Heatmap"/> are equal.
        /// </summary>
        /// <param name="other"> A <see cref="Heatmap"/> instance to compare against this instance.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Equals(Heatmap other)
        {
            // Throws ObjectDisposedException on a disposed instance, even when other is null.
            AssertDisposed();

            if (other == null)
            {
                return false;
            }

            // Heatmaps are compared by native value through the same call the base class uses.
            var ret = SelrirenModule.TestHeatmapEqual(GetNativeRef(), other.GetNativeRef());

            // Keeps both wrappers alive through the native call, so their heatmaps are not freed
            // by finalization.
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);

            return ret;
        }

        /// <summary>
        /// Whether the <c>this</c> and <paramref name="obj"/> instances of <see cref="Heatmap"/> are equal. 
        /// We call this functionm if someone does something against an instance which is exposed as <see cref="Object"/> instead of <see cref="Heatmap"/>.
        /// </summary>
        /// <param name="obj"> An objetc which is supposed to be a <see cref="Heatmap"/> instance to compare against this instance.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(Object obj)
        {
            AssertDisposed();

            if (obj == null)
            {
                return false;
            }
            // The exact runtime types must match, which is stricter than the base Equals.
            Type this_type = GetType();
            Type other_type = obj.GetType();
            if (this_type != other_type)
            {
                GC.KeepAlive(this);
                return false;
            }
            return Equals((Heatmap)obj);
        }
    }
}
