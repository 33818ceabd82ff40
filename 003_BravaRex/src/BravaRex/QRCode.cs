namespace BravaRex
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    [DebuggerDisplay("Text={Text}, Version={Version}")]
    public partial class QRCode : ComparableNativeObject
    {
        /// <summary>
        /// The position is held as its own disposable object, and Dispose(true) releases it.
        /// </summary>
        private readonly Path m_position;

        /// <summary>
        /// Compares two <see cref="QRCode"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(QRCode lhs, QRCode rhs)
        {
            // Two nulls are equal. A null left side with a non-null right side gives false.
            return lhs == null ? rhs == null : lhs.Equals(rhs);
        }

        /// <summary>
        /// Compares this object instance to another <see cref="QRCode"/> instance for equality.
        /// </summary>
        /// <param name="other">The <see cref="QRCode"/> to compare to this one.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(QRCode other)
        {
            // This throws on a disposed left side before any native pointer is read.
            AssertDisposed();
            if (other == null) { return false; }
            unsafe
            {
                // Equality comes from the native comparison of both values. Both wrappers are kept
                // alive until it returns.
                var result = Module1.aox(GetNativeRef(), other.GetNativeRef());
                GC.KeepAlive(this);
                GC.KeepAlive(other);
                return result;
            }
        }

        /// <summary>
        /// Compares this object instance to another object for equality.
        /// </summary>
        /// <param name="obj">The other object to be compared.</param>
        /// <returns>Is <c>true</c> if <paramref name="obj"/> and this instance
        /// are the same instance or if both are equal in respect to the native pointer type;
        /// otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            AssertDisposed();
            if (obj == null) { return false; }
            var objType = obj.GetType();
            // An exact type match is required. Otherwise the result is false without calling the
            // base pointer comparison.
            if (GetType() != objType) {
                GC.KeepAlive(this);
                return false;
            }
            return Equals((QRCode)obj);
        }

        /// <summary>
        /// Assigns the given <see cref="QRCode"/> value to this one.
        /// </summary>
        /// <param name="rhs">The <see cref="QRCode"/> value to be assigned to this one.</param>
        [SpecialName]
        public unsafe void op_Assign(QRCode rhs)
        {
            AssertDisposed();
            // An owning source is copied natively into this instance's own memory.
            if (rhs.IsDataOwner) {
                unsafe {
                    Module1.aov(GetNativeRef(), rhs.GetNativeRef());
                }
            } else {
                // A non-owning source makes this instance share the source's pointer as a
                // non-owner, so this instance will not free it.
                SetPtr(rhs.GetNativePtr(), false);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// This is a no-op, so calling it changes nothing on the wrapper.
        /// </summary>
        public void Refresh()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Managed members may only be touched on an explicit Dispose, not from the finalizer.
            if (disposing)
            {
                try
                {
                    // The base is released first. The finally block ensures the position is
                    // disposed even if the base throws.
                    base.Dispose(true);
                }
                finally
                {
                    ((IDisposable)m_position).Dispose();
                }
            }
            else
            {
                // On the finalizer path only the base runs, because the position object may
                // already be finalized.
                base.Dispose(false);
            }
        }
    }
}
