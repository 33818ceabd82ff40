namespace BravaRex
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    [DebuggerDisplay("XOffset={XOffset}, XScale={XScale}, Size={Size}, Capacity={Capacity}, Empty={Empty}")]
    [DebuggerTypeProxy(typeof(ProfileDebugView))]
    public partial class Profile : ProfileEqualityBase
    {
        /// <summary>
        /// Compares two <see cref="Profile"/> instances for equality.
        /// </summary>
        /// <param name="lhs">The instance on the left hand side of the operator.</param>
        /// <param name="rhs">The instance on the right hand side the operator.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(Profile lhs, Profile rhs)
        {
            // A null left side equals only a null right side, so two nulls compare equal;
            // otherwise the comparison goes to the instance Equals.
            return lhs == null ? rhs == null : lhs.Equals(rhs);
        }

        /// <summary>
        /// Compares this object instance to another <see cref="Profile"/> instance for equality.
        /// </summary>
        /// <param name="other">The <see cref="Profile"/> to compare to this one.</param>
        /// <returns>Is <c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(Profile other)
        {
            // This throws ObjectDisposedException before either native pointer is read, so a
            // disposed left side fails instead of comparing.
            AssertDisposed();
            // A null argument gives false rather than being passed on as a null native reference.
            if (other == null) { return false; }
            unsafe
            {
                // Equality is decided by the native comparison of the two wrapped values, not by
                // reference or pointer identity.
                var result = Module1.ajc(GetNativeRef(), other.GetNativeRef());
                // Both wrappers are kept alive until the native call returns. Otherwise a
                // finalizer could free the memory while it is still being read.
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
            // A disposed instance throws even when compared with null.
            AssertDisposed();
            if (obj == null) { return false; }
            var objType = obj.GetType();
            // Only the exact same runtime type can be equal. A derived or base type gives false
            // without any native call.
            if (GetType() != objType) {
                GC.KeepAlive(this);
                return false;
            }
            // The cast cannot fail here because the exact type was checked above.
            return Equals((Profile)obj);
        }

        public float XOffset
        {
            get
            {
                AssertDisposed();
                float ret;
                unsafe {
                    // XOffset is read as the first float of the native block, so it relies on that
                    // field being at offset zero.
                    ret = *((float*)GetNativePtr());
                }
                // This keeps the wrapper alive through the raw read so the finalizer cannot free
                // the block mid-access.
                GC.KeepAlive(this);
                return ret;
            }
            set
            {
                // The disposed check must come before the write, or the write could go to memory
                // that has already been freed.
                AssertDisposed();
                unsafe {
                    *((float*)GetNativePtr()) = value;
                }
                // This is the same lifetime guard as the getter, here after the raw write.
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Assigns the given <see cref="Profile"/> value to this one.
        /// </summary>
        /// <param name="rhs">The <see cref="Profile"/> value to be assigned to this one.</param>
        [SpecialName]
        public unsafe void op_Assign(Profile rhs)
        {
            AssertDisposed();
            // When the source owns its data, its contents are copied natively into this instance's
            // block, and the source keeps its own memory.
            if (rhs.IsDataOwner) {
                unsafe {
                    Module1.aiz(GetNativeRef(), rhs.GetNativeRef());
                }
            } else {
                // When the source does not own its data, this instance switches to the same native
                // pointer as a non-owner, so it shares the memory and never frees it.
                SetPtr(rhs.GetNativePtr(), false);
            }
            GC.KeepAlive(this);
        }
    }
}
