/*
 * Passes its three constructor forms straight through to NativeObject4 and adds nothing else, so
 * pointer ownership follows the base rules.
 */
#pragma warning disable
using System;
using System.ComponentModel;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    public abstract class NativeDataObject : NativeObject4
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeDataObject(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) { }
        /// <summary>
        /// The caller picks ownership here; the single-pointer form below always makes the new
        /// wrapper the owner.
        /// </summary>
        internal unsafe NativeDataObject(selriren.GrayModel2* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) { }
        internal unsafe NativeDataObject(selriren.GrayModel2* own) : base(own) { }
    }
}
