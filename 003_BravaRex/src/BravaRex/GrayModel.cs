#pragma warning disable
using System;
using System.Resources;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// This class represents the grayscale ramp of an image.
    /// </summary>
    public partial class GrayModel : GrayModelBase
    {
        /// <summary>
        /// Compare the specified <paramref name="lhs"/> and <paramref name="rhs"/> instances of <see cref="GrayModel"/> for equality.
        /// </summary>
        /// <param name="lhs">The left hand side <see cref="GrayModel"/> to compare against the <paramref name="rhs"/>.</param>
        /// <param name="rhs">The right hand side <see cref="GrayModel"/> to compare against the <paramref name="lhs"/>.</param>
        /// <returns>Whether the two <see cref="GrayModel"/> are equal to each other.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(GrayModel lhs, GrayModel rhs)
        {
            // A null lhs equals only a null rhs; otherwise the instance overload decides, so a
            // null rhs gives false.
            return ((lhs == null) ? (rhs == null) : lhs.Equals(rhs));
        }

        /// <summary>
        /// Whether the <c>this</c> and <paramref name="other"/> instances of <see cref="GrayModel"/> are equal.
        /// </summary>
        /// <param name="other"> A <see cref="GrayModel"/> instance to compare against this instance.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Equals(GrayModel other)
        {
            // Throws ObjectDisposedException on a disposed instance, even when other is null.
            AssertDisposed();

            if (other == null)
            {
                return false;
            }

            // Equality is decided by the native comparison of the two models, not by reference.
            var ret = SelrirenModule.TestGrayModelEqual(GetNativeRef(), other.GetNativeRef());

            // Keeps both wrappers reachable until the native comparison returns, so neither native
            // model is released by finalization while in use.
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);

            return ret;
        }

        /// <summary>
        /// Whether the <c>this</c> and <paramref name="obj"/> instances of <see cref="GrayModel"/> are equal. 
        /// We call this functionm if someone does something against an instance which is exposed as <see cref="Object"/> instead of <see cref="GrayModel"/>.
        /// </summary>
        /// <param name="obj"> An objetc which is supposed to be a <see cref="GrayModel"/> instance to compare against this instance.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(Object obj)
        {
            AssertDisposed();

            if (obj == null)
            {
                return false;
            }
            // The exact runtime types must match, so a derived instance never equals a base one
            // through this overload.
            Type this_type = GetType();
            Type other_type = obj.GetType();
            if (this_type != other_type)
            {
                GC.KeepAlive(this);
                return false;
            }
            // The cast cannot fail here because the runtime types were checked to be identical.
            return Equals((GrayModel)obj);
        }

        /// <summary>
        /// Overload for the = operator.
        /// </summary>
        /// <param name="rhs">the right had side operand</param>
        public unsafe void op_Assign(GrayModel rhs)
        {
            AssertDisposed();

            // An owning source has its native data copied into this instance's own storage, so the
            // two stay independent.
            if (rhs.IsDataOwner)
            {
                SelrirenModule.CopyGrayModel(rhs.GetNativeRef(), GetNativeRef());
            }
            else
            {
                // A non-owning source is shared by pointer, and this instance becomes non-owning
                // too, so it will not free memory it did not allocate.
                SetPtr(rhs.GetNativePtr(), false);
            }

            GC.KeepAlive(this);
        }
    }
}
