/*
 * Holds an optional RotationLimits3D as a stored object plus a HasValue flag, and the Reset
 * overloads switch between the empty and filled states. The native record pointer is exposed
 * through NativeNullable and is not written by these members.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace BravaRex
{
    internal class NullableRotationLimits3D : INullable<RotationLimits3D>
    {
        private unsafe NativeInterop.NativeRecord104A* optional;
        private RotationLimits3D obj;


        public virtual bool HasValue
        {
            [return:MarshalAs( UnmanagedType.I1 )]
            get; private set;
        }

        public virtual RotationLimits3D Value
        {
            get
            {
                // Reading an empty instance throws InvalidOperationException rather than returning
                // null.
                if (!HasValue) { throw new System.InvalidOperationException("Cannot get a value from an empty NullableRef"); }
                return obj;
            }
        }

        public unsafe NativeInterop.NativeRecord104A* NativeNullable
        {
            get { return optional; }
        }

        public virtual void Reset()
        {
            obj = null;
            HasValue = false;
        }

        /// <summary>
        /// HasValue becomes true even when newValue is null, so Value then returns null instead of
        /// throwing.
        /// </summary>
        public virtual void Reset(RotationLimits3D newValue)
        {
            obj = newValue;
            HasValue = true;
        }
    }
}
