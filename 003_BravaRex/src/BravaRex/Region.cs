using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex
{
    public abstract partial class NativeRegionHandle
    {
        ~NativeRegionHandle()
        {
            Dispose(false);
        }

        private unsafe void Dispose_imp()
        {
            if (ptr != null && isDataOwner)
            {
                Module1.DestructRegion(ptr);
                Module1.@delete(ptr, 24UL);
            }
            ptr = null;
        }

        internal unsafe void SetPtr(selriren.Region* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            AssertDisposed();
            selriren.Region* old = ptr;
            ptr = new_ptr;
            if (isDataOwner && old != new_ptr && old != null)
            {
                Module1.DestructRegion(old);
                Module1.@delete(old, 24UL);
            }
            isDataOwner = owner;
        }
    }

    public partial class Region
    {
        /// <summary>
        /// An empty region with an empty frame.
        /// </summary>
        public Region() : this(0, 0)
        {
        }

        /// <summary>
        /// An empty region in a frame of the given size.
        /// </summary>
        public unsafe Region(int frameWidth, int frameHeight) : base((selriren.Region*)Module1.@new(24UL))
        {
            Module1.ConstructRegion(GetNativeRef(), frameWidth, frameHeight);
        }

        /// <summary>
        /// A copy of another region.
        /// </summary>
        public unsafe Region(Region other) : this(0, 0)
        {
            Module1.adc(GetNativeRef(), other.GetNativeRef());
        }

        /// <summary>
        /// A region of the given runs, sorted by row and then column.
        /// </summary>
        public unsafe Region(int frameWidth, int frameHeight, IList<PointRun> runs) : this(frameWidth, frameHeight)
        {
            var sorted = new List<PointRun>(runs);
            sorted.Sort((a, b) => a.Y != b.Y ? a.Y.CompareTo(b.Y) : a.X.CompareTo(b.X));
            Module1.SetRegionRuns(GetNativeRef(), sorted.ToArray(), sorted.Count);
        }

        /// <summary>
        /// The largest number of runs a region holds.
        /// </summary>
        public static int MaxSize { get { return int.MaxValue / 12; } }

        /// <summary>
        /// The number of point runs.
        /// </summary>
        public unsafe int Size { get { AssertDisposed(); return ((selriren.RegionData*)GetNativePtr())->Count; } }

        public unsafe int Capacity { get { AssertDisposed(); return ((selriren.RegionData*)GetNativePtr())->Capacity; } }

        public unsafe IntPtr Data { get { AssertDisposed(); return (IntPtr)((selriren.RegionData*)GetNativePtr())->Runs; } }

        public bool Empty { [return: MarshalAs(UnmanagedType.U1)] get { return Size == 0; } }

        public unsafe int FrameWidth { get { AssertDisposed(); return ((selriren.RegionData*)GetNativePtr())->FrameWidth; } }

        public unsafe int FrameHeight { get { AssertDisposed(); return ((selriren.RegionData*)GetNativePtr())->FrameHeight; } }

        public Box Frame { get { return new Box(0, 0, FrameWidth, FrameHeight); } }

        /// <summary>
        /// The point run at the given index.
        /// </summary>
        public unsafe PointRun this[int index]
        {
            get
            {
                if (index < 0 || index >= Size)
                    throw new ArgumentOutOfRangeException("index");
                return ((selriren.RegionData*)GetNativePtr())->Runs[index];
            }
        }

        public unsafe PointRun[] ToArray()
        {
            AssertDisposed();
            return Module1.GetRegionRuns(GetNativeRef());
        }

        /// <summary>
        /// The number of pixels in the region.
        /// </summary>
        public int Area
        {
            get
            {
                int area = 0;
                foreach (var run in ToArray())
                    area += run.Length;
                return area;
            }
        }
    }
}
