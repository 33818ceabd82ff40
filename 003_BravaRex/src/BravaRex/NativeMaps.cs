using System;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// A map that resamples an image: for each output pixel, where to read it.
    /// </summary>
    public class SpatialMap : IDisposable
    {
        private unsafe selriren.SpatialMap* ptr;

        public unsafe SpatialMap()
        {
            ptr = (selriren.SpatialMap*)Module1.@new(64UL);
        }

        public unsafe SpatialMap(SpatialMap other) : this()
        {
            Module1.CopyObject(other.ptr, ptr);
        }

        public unsafe IntPtr Handle { get { return (IntPtr)ptr; } }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe override bool Equals(object obj)
        {
            var other = obj as SpatialMap;
            return other != null && Module1.TestObjectEqual(ptr, other.ptr);
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        public unsafe void Dispose()
        {
            if (ptr != null)
                Module1.DestroyNative(ptr);
            ptr = null;
        }
    }

    /// <summary>
    /// A map that rectifies images of a calibrated camera.
    /// </summary>
    public class RectificationMap : IDisposable
    {
        private unsafe selriren.RectificationMap* ptr;

        public unsafe RectificationMap()
        {
            ptr = (selriren.RectificationMap*)Module1.@new(64UL);
        }

        public unsafe RectificationMap(RectificationMap other) : this()
        {
            Module1.CopyObject(other.ptr, ptr);
        }

        public unsafe IntPtr Handle { get { return (IntPtr)ptr; } }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe override bool Equals(object obj)
        {
            var other = obj as RectificationMap;
            return other != null && Module1.TestObjectEqual(ptr, other.ptr);
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        public unsafe void Dispose()
        {
            if (ptr != null)
                Module1.DestroyNative(ptr);
            ptr = null;
        }
    }

    /// <summary>
    /// The transform between the world plane and a rectified image.
    /// </summary>
    public class RectificationTransform : IDisposable
    {
        private unsafe selriren.RectificationTransform* ptr;

        public unsafe RectificationTransform()
        {
            ptr = (selriren.RectificationTransform*)Module1.@new(64UL);
        }

        public unsafe RectificationTransform(RectificationTransform other) : this()
        {
            Module1.CopyObject(other.ptr, ptr);
        }

        public unsafe IntPtr Handle { get { return (IntPtr)ptr; } }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe override bool Equals(object obj)
        {
            var other = obj as RectificationTransform;
            return other != null && Module1.TestObjectEqual(ptr, other.ptr);
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        public unsafe void Dispose()
        {
            if (ptr != null)
                Module1.DestroyNative(ptr);
            ptr = null;
        }
    }

    /// <summary>
    /// A principal component analysis model.
    /// </summary>
    public class PCAModel : IDisposable
    {
        private unsafe selriren.PCAModel* ptr;

        public unsafe PCAModel()
        {
            ptr = (selriren.PCAModel*)Module1.@new(64UL);
        }

        public unsafe PCAModel(PCAModel other) : this()
        {
            Module1.CopyObject(other.ptr, ptr);
        }

        public unsafe IntPtr Handle { get { return (IntPtr)ptr; } }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe override bool Equals(object obj)
        {
            var other = obj as PCAModel;
            return other != null && Module1.TestObjectEqual(ptr, other.ptr);
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        public unsafe void Dispose()
        {
            if (ptr != null)
                Module1.DestroyNative(ptr);
            ptr = null;
        }
    }

}
