using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// The bins of a histogram over [DomainStart, DomainEnd).
    /// </summary>
    public partial class Histogram
    {
        /// <summary>
        /// A histogram of binCount empty bins covering [domainStart, domainEnd).
        /// </summary>
        public Histogram(float domainStart, float domainEnd, int binCount) : this()
        {
            BinCount = binCount;
            DomainStart = domainStart;
            BinSize = binCount > 0 ? (domainEnd - domainStart) / binCount : 0f;
        }

        public Histogram(Histogram other) : this()
        {
            op_Assign(other);
        }

        public static int MaxSize { get { return int.MaxValue / 8; } }

        private unsafe selriren.Histogram* Native { get { AssertDisposed(); return GetNativePtr(); } }

        public unsafe float DomainStart { get { return Native->DomainStart; } set { Native->DomainStart = value; } }

        public unsafe float BinSize { get { return Native->BinSize; } set { Native->BinSize = value; } }

        public float DomainLength { get { return BinSize * BinCount; } }

        public float DomainEnd { get { return DomainStart + DomainLength; } }

        public int Size { get { return BinCount; } }

        public int Capacity { get { return BinCount; } }

        public bool Empty { [return: MarshalAs(UnmanagedType.U1)] get { return BinCount == 0; } }

        public unsafe IntPtr Data { get { return (IntPtr)Native->Bins.Begin; } }

        /// <summary>
        /// The value of the bin at index.
        /// </summary>
        public unsafe double this[int index]
        {
            get { return *(double*)Module1.VectorAt(&Native->Bins, index, 8); }
            set { *(double*)Module1.VectorAt(&Native->Bins, index, 8) = value; }
        }

        public double[] ToArray()
        {
            var result = new double[BinCount];
            for (int i = 0; i < result.Length; i++)
                result[i] = this[i];
            return result;
        }
    }

    /// <summary>
    /// The points of a path and whether it is closed.
    /// </summary>
    public partial class Path
    {
        public Path(IEnumerable<Point2D> points, [MarshalAs(UnmanagedType.U1)] bool closed) : this()
        {
            foreach (var point in points)
                Add(point);
            Closed = closed;
        }

        public Path([MarshalAs(UnmanagedType.U1)] bool closed) : this()
        {
            Closed = closed;
        }

        public Path(Path other) : this()
        {
            op_Assign(other);
        }

        public static int MaxSize { get { return int.MaxValue / 8; } }

        /// <summary>
        /// Paths are equal when they hold the same points and are both closed or both open.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(Path other)
        {
            AssertDisposed();
            if (other == null || Closed != other.Closed || Size != other.Size)
                return false;
            for (int i = 0; i < Size; i++)
            {
                if (!this[i].Equals(other[i]))
                    return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        private unsafe selriren.Path* Native { get { AssertDisposed(); return GetNativePtr(); } }

        public unsafe int Size { get { return Module1.VectorCount(Native, 8); } }

        public int Capacity { get { return Size; } }

        public bool Empty { [return: MarshalAs(UnmanagedType.U1)] get { return Size == 0; } }

        public unsafe IntPtr Data { get { return (IntPtr)(*(byte**)Native); } }

        public unsafe bool Closed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return ((byte*)Native)[16] != 0; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { ((byte*)Native)[16] = (byte)(value ? 1 : 0); }
        }

        public unsafe Point2D this[int index]
        {
            get { return *(Point2D*)Module1.VectorAt(Native, index, 8); }
            set { *(Point2D*)Module1.VectorAt(Native, index, 8) = value; }
        }

        public unsafe void Add(Point2D point)
        {
            *(Point2D*)Module1.VectorInsert(Native, Size, 8) = point;
        }

        public unsafe void Clear()
        {
            Module1.VectorClear(Native);
        }

        public Point2D[] ToArray()
        {
            var result = new Point2D[Size];
            for (int i = 0; i < result.Length; i++)
                result[i] = this[i];
            return result;
        }
    }

    /// <summary>
    /// A profile: values along a line, sampled at XScale steps.
    /// </summary>
    public partial class Profile
    {
        public static int MaxSize { get { return int.MaxValue / 4; } }

        public unsafe float XScale { get { AssertDisposed(); return Module1.GetPlot(GetNativePtr()).XScale; } }

        public unsafe float[] ToArray() { AssertDisposed(); return (float[])Module1.GetPlot(GetNativePtr()).Values.Clone(); }

        public int Size { get { return ToArray().Length; } }

        public int Capacity { get { return Size; } }

        public bool Empty { [return: MarshalAs(UnmanagedType.U1)] get { return Size == 0; } }

        public IntPtr Data { get { return IntPtr.Zero; } }
    }

    public partial class GoProfile
    {
        public static int MaxSize { get { return int.MaxValue / 4; } }

        public unsafe float XOffset { get { AssertDisposed(); return Module1.GetPlot(GetNativePtr()).XOffset; } }

        public unsafe float XScale { get { AssertDisposed(); return Module1.GetPlot(GetNativePtr()).XScale; } }

        public unsafe float[] ToArray() { AssertDisposed(); return (float[])Module1.GetPlot(GetNativePtr()).Values.Clone(); }

        public int Size { get { return ToArray().Length; } }

        public int Capacity { get { return Size; } }

        public bool Empty { [return: MarshalAs(UnmanagedType.U1)] get { return Size == 0; } }

        public IntPtr Data { get { return IntPtr.Zero; } }
    }

    public partial class GoPointPlot
    {
        public static int MaxSize { get { return int.MaxValue / 8; } }

        public unsafe Point2D[] ToArray() { AssertDisposed(); return (Point2D[])Module1.GetPlot(GetNativePtr()).Points.Clone(); }

        public int Size { get { return ToArray().Length; } }

        public int Capacity { get { return Size; } }

        public bool Empty { [return: MarshalAs(UnmanagedType.U1)] get { return Size == 0; } }

        public IntPtr Data { get { return IntPtr.Zero; } }
    }

    /// <summary>
    /// The counts of a confusion table and the rates computed from them.
    /// </summary>
    public partial class ConfusionTable
    {
        private unsafe selriren.ConfusionTable* Native { get { AssertDisposed(); return GetNativePtr(); } }

        public unsafe long FalsePositive { get { return Native->FalsePositive; } set { Native->FalsePositive = value; } }

        public unsafe long FalseNegative { get { return Native->FalseNegative; } set { Native->FalseNegative = value; } }

        public unsafe long TrueNegative { get { return Native->TrueNegative; } set { Native->TrueNegative = value; } }

        public long ConditionPositive { get { return TruePositive + FalseNegative; } }

        public long ConditionNegative { get { return TrueNegative + FalsePositive; } }

        public float Recall { get { return Ratio(TruePositive, ConditionPositive); } }

        public float Precision { get { return Ratio(TruePositive, TruePositive + FalsePositive); } }

        public float FalsePositiveRate { get { return Ratio(FalsePositive, ConditionNegative); } }

        public float FPR { get { return FalsePositiveRate; } }

        public float F1Score { get { return Ratio(2 * TruePositive, 2 * TruePositive + FalsePositive + FalseNegative); } }

        public long TotalPopulation { get { return ConditionPositive + ConditionNegative; } }

        public float Accuracy { get { return Ratio(TruePositive + TrueNegative, TotalPopulation); } }

        /// <summary>
        /// The mean of the rates of the positive and of the negative cases found.
        /// </summary>
        public float BalancedAccuracy { get { return (Recall + Ratio(TrueNegative, ConditionNegative)) / 2; } }

        /// <summary>
        /// A copy of another table's counts.
        /// </summary>
        public ConfusionTable(ConfusionTable other) : this()
        {
            TruePositive = other.TruePositive;
            FalsePositive = other.FalsePositive;
            TrueNegative = other.TrueNegative;
            FalseNegative = other.FalseNegative;
        }

        /// <summary>
        /// Matthews correlation coefficient.
        /// </summary>
        public float MCC
        {
            get
            {
                double tp = TruePositive, fp = FalsePositive, tn = TrueNegative, fn = FalseNegative;
                double d = Math.Sqrt((tp + fp) * (tp + fn) * (tn + fp) * (tn + fn));
                return d == 0 ? 0f : (float)((tp * tn - fp * fn) / d);
            }
        }

        private static float Ratio(long numerator, long denominator)
        {
            return denominator == 0 ? 0f : (float)numerator / denominator;
        }
    }

    /// <summary>
    /// A heatmap: an image of values and the minimum, medium and maximum that colour them.
    /// </summary>
    public partial class Heatmap
    {
        public unsafe Heatmap(Image image, int minimum, int medium, int maximum) : this()
        {
            Module1.CopyImage((selriren.Image*)GetNativeRef(), (selriren.Image*)image.Handle);
            int* thresholds = (int*)((byte*)GetNativeRef() + 56);
            thresholds[0] = minimum;
            thresholds[1] = medium;
            thresholds[2] = maximum;
        }

        internal struct HeatmapValues
        {
            public Image Image;
            public int Minimum;
            public int Medium;
            public int Maximum;
        }

        /// <summary>
        /// The values of a heatmap; the image shares the heatmap's pixels.
        /// </summary>
        internal static unsafe HeatmapValues Values(Heatmap heatmap)
        {
            int* thresholds = (int*)((byte*)heatmap.GetNativeRef() + 56);
            return new HeatmapValues { Image = new Image((IntPtr)heatmap.GetNativeRef(), false), Minimum = thresholds[0], Medium = thresholds[1], Maximum = thresholds[2] };
        }
    }

    public partial class Image
    {
        public unsafe Image(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base((selriren.Image*)ptr.ToPointer())
        {
            SetPtr((selriren.Image*)ptr.ToPointer(), ownData);
        }

        /// <summary>
        /// An image of the given format with a copy of the pixels, taken from data or, when it is
        /// null, from dataPointer.
        /// </summary>
        public Image(int width, int height, int pitch, PlainType type, int depth, byte[] data, IntPtr dataPointer) : this()
        {
            Reset(width, height, pitch, type, depth, data, dataPointer);
        }

        /// <summary>
        /// A bitmap of the image scaled to the given size.
        /// </summary>
        public System.Drawing.Bitmap CreateBitmap(int width, int height, [MarshalAs(UnmanagedType.U1)] bool highScalingQuality)
        {
            using (var full = CreateBitmap())
            {
                var result = new System.Drawing.Bitmap(width, height);
                using (var graphics = System.Drawing.Graphics.FromImage(result))
                {
                    graphics.InterpolationMode = highScalingQuality ? System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic : System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    graphics.DrawImage(full, 0, 0, width, height);
                }
                return result;
            }
        }

        /// <summary>
        /// Makes this image a copy of another.
        /// </summary>
        public void Reset(Image other)
        {
            op_Assign(other);
        }
    }

    /// <summary>
    /// A region given by its kind: a pixel region, or a shape such as a rectangle kept in the
    /// native object.
    /// </summary>
    public partial class ShapeRegion
    {
        public ShapeRegion(Region region) : this()
        {
            SetRegion(region);
        }

        public ShapeRegion(Rectangle2D rectangle) : this()
        {
            Rectangle = rectangle;
        }

        public Region Region { get { AssertDisposed(); return m_region; } }

        public void SetRegion(Region region)
        {
            Tag = ShapeRegionType.Region;
            m_region.Reset(region);
        }

        public unsafe Rectangle2D Rectangle
        {
            get
            {
                AssertDisposed();
                object value = Module1.GetObject<object>((byte*)GetNativePtr() + 8);
                return value is Rectangle2D ? (Rectangle2D)value : new Rectangle2D();
            }
            set
            {
                Tag = ShapeRegionType.Rectangle;
                Module1.SetObject((byte*)GetNativePtr() + 8, value);
            }
        }
    }

    public partial class Region
    {
        /// <summary>
        /// Makes this region a copy of another.
        /// </summary>
        public unsafe void Reset(Region other)
        {
            AssertDisposed();
            Module1.adc(GetNativeRef(), other.GetNativeRef());
        }
    }
}
