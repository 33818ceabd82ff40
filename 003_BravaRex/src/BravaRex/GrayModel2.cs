#pragma warning disable
using System;
using System.Resources;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// This class represents the grayscale ramp of an image.
    /// </summary>
    public partial class GrayModel2 : NativeComparableObject
    {
        /// <summary>
        /// Compare the specified <paramref name="lhs"/> and <paramref name="rhs"/> instances of <see cref="GrayModel2"/> for equality.
        /// </summary>
        /// <param name="lhs">The left hand side <see cref="GrayModel2"/> to compare against the <paramref name="rhs"/>.</param>
        /// <param name="rhs">The right hand side <see cref="GrayModel2"/> to compare against the <paramref name="lhs"/>.</param>
        /// <returns>Whether the two <see cref="GrayModel2"/> are equal to each other.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(GrayModel2 lhs, GrayModel2 rhs)
        {
            // A null lhs equals only a null rhs; otherwise the instance overload decides.
            return ((lhs == null) ? (rhs == null) : lhs.Equals(rhs));
        }

        /// <summary>
        /// Whether the <c>this</c> and <paramref name="other"/> instances of <see cref="GrayModel2"/> are equal.
        /// </summary>
        /// <param name="other"> A <see cref="GrayModel2"/> instance to compare against this instance.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Equals(GrayModel2 other)
        {
            // Throws ObjectDisposedException on a disposed instance, even when other is null.
            AssertDisposed();

            if (other == null)
            {
                return false;
            }

            // Equality is the native value comparison of the two models.
            var ret = SelrirenModule.TestGrayModel2Equal(GetNativeRef(), other.GetNativeRef());

            // Keeps both wrappers alive until the native call returns, so finalization cannot free
            // the models mid-compare.
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);

            return ret;
        }

        /// <summary>
        /// Whether the <c>this</c> and <paramref name="obj"/> instances of <see cref="GrayModel2"/> are equal. 
        /// We call this functionm if someone does something against an instance which is exposed as <see cref="Object"/> instead of <see cref="GrayModel2"/>.
        /// </summary>
        /// <param name="obj"> An objetc which is supposed to be a <see cref="GrayModel2"/> instance to compare against this instance.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(Object obj)
        {
            AssertDisposed();

            if (obj == null)
            {
                return false;
            }
            // Runtime types must match exactly. This narrows the base class check, which accepts
            // any NativeObject4.
            Type this_type = GetType();
            Type other_type = obj.GetType();
            if (this_type != other_type)
            {
                GC.KeepAlive(this);
                return false;
            }
            return Equals((GrayModel2)obj);
        }

        /// <summary>
        /// Overload for the = operator.
        /// </summary>
        /// <param name="rhs">the right had side operand</param>
        public unsafe void op_Assign(GrayModel2 rhs)
        {
            AssertDisposed();

            if (rhs.IsDataOwner)
            {
                // Copies native content when the source owns its data, leaving this instance's
                // ownership unchanged.
                SelrirenModule.CopyGrayModel2(rhs.GetNativeRef(), GetNativeRef());
            }
            else
            {
                // Shares the source pointer without taking ownership, so only the source frees it.
                SetPtr(rhs.GetNativePtr(), false);
            }

            GC.KeepAlive(this);
        }
    }
}
