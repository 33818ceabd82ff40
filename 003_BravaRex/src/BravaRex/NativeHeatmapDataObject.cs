/*
 * Forwards its three constructors unchanged to NativeHeatmapObject, which holds the heatmap
 * pointer, the ownership flag and the disposed state.
 */
#pragma warning disable
using System;
using System.ComponentModel;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    public abstract class NativeHeatmapDataObject : NativeHeatmapObject
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeHeatmapDataObject(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) { }
        /// <summary>
        /// The caller picks ownership here, whereas the single-pointer form below makes the wrapper
        /// the owner.
        /// </summary>
        internal unsafe NativeHeatmapDataObject(selriren.Heatmap* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) { }
        internal unsafe NativeHeatmapDataObject(selriren.Heatmap* own) : base(own) { }
    }
}
