using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VideoBoxBase.Native;

namespace VideoBoxBase
{
    /// <summary>
    /// Pixel element type, in the engine's order of plain types.
    /// </summary>
    public enum ImagePixelType
    {
        Int8,
        UInt8,
        Mono8 = UInt8,
        Int16,
        UInt16,
        Int32,
        Real,
    }

    public enum VideoBoxSizeMode
    {
        Normal,
        Stretch,
        Zoom,
        Center,
    }

    public enum VideoBoxDisplayMode
    {
        Auto,
        GDI,
        DirectX,
    }

    public enum ZoomingVideoBoxMode
    {
        OriginalSize,
        FitToWindow,
        Manual,
    }

    /// <summary>
    /// Mask of a shape region, in the engine's order.
    /// </summary>
    public enum ShapeRegionType
    {
        Region,
        Rectangle,
        Circle,
        Polygon,
        Ring,
        Ellipse,
    }

    public enum VideoBoxPrimitiveType
    {
        BoxArray,
        CircleArray,
        EllipseArray,
        RingArray,
        ArcArray,
        RectangleArray,
        ShapeRegionArray,
        CoordinateSystemArray,
        SegmentArray,
        PointArray,
        LineArray,
        RegionArray,
        PathArray,
        StringLabelArray,
        LabeledRectangleArray,
    }

    public abstract partial class VideoBoxBase
    {
        private unsafe I2DRenderer* GetRenderer()
        {
            if (m_pRenderer == null)
                m_pRenderer = NativeModule.CreateRenderer();
            return m_pRenderer;
        }

        private unsafe void Init()
        {
            GetRenderer();
            m_DirectXInitError = null;
            OnGraphicSystemInitialized();
        }

        /// <summary>
        /// The renderer keeps the image and primitives while the window is re-created; it is freed
        /// once the control is disposed.
        /// </summary>
        private unsafe void Cleanup()
        {
            OnGraphicSystemTerminating();
            if (IsDisposed || Disposing)
                ReleaseUnmanaged();
        }

        private unsafe void ReleaseUnmanaged()
        {
            if (m_pRenderer != null)
            {
                NativeModule.DestroyRenderer(m_pRenderer);
                m_pRenderer = null;
            }
        }

        internal unsafe Base2DPrimitive* AddPrimitive(PrimitiveType2D type, int zOrder)
        {
            m_HasPrimitives = true;
            return NativeModule.AddPrimitive(GetRenderer(), type, zOrder);
        }

        internal unsafe void RemovePrimitive(Base2DPrimitive* primitive)
        {
            NativeModule.RemovePrimitive(m_pRenderer, primitive);
            Invalidate();
        }

        public unsafe void SetImage(int width, int height, int depth, ImagePixelType type, int pitch, void* data)
        {
            NativeModule.SetImage(GetRenderer(), width, height, depth, (int)type, pitch, data);
            if (data == null)
                width = height = 0;
            bool sizeChanged = width != m_ImageWidth || height != m_ImageHeight;
            m_ImageWidth = width;
            m_ImageHeight = height;
            if (sizeChanged)
                OnImageSizeChanged();
            Invalidate();
        }

        /// <summary>
        /// Where the image is drawn in the control, in control pixels.
        /// </summary>
        protected Rectangle ImageRectangle
        {
            get { return m_ImageRectangle; }
            set
            {
                m_ImageRectangle = value;
                Invalidate();
            }
        }

        private void CalculateImageRect()
        {
            Size client = ClientSize;
            Size image = new Size(m_ImageWidth, m_ImageHeight);
            switch (m_SizeMode)
            {
                case VideoBoxSizeMode.Stretch:
                    m_ImageRectangle = new Rectangle(Point.Empty, client);
                    break;
                case VideoBoxSizeMode.Zoom:
                    m_ImageRectangle = FitRectangle(image, client);
                    break;
                case VideoBoxSizeMode.Center:
                    m_ImageRectangle = new Rectangle((client.Width - image.Width) / 2, (client.Height - image.Height) / 2, image.Width, image.Height);
                    break;
                default:
                    m_ImageRectangle = new Rectangle(Point.Empty, image);
                    break;
            }
            Invalidate();
        }

        /// <summary>
        /// The largest rectangle of the image's proportions that fits the area, centred in it.
        /// </summary>
        protected static Rectangle FitRectangle(Size image, Size area)
        {
            if (image.Width <= 0 || image.Height <= 0)
                return Rectangle.Empty;
            double scale = Math.Min((double)area.Width / image.Width, (double)area.Height / image.Height);
            int width = (int)(image.Width * scale), height = (int)(image.Height * scale);
            return new Rectangle((area.Width - width) / 2, (area.Height - height) / 2, width, height);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (m_AutoImageSize)
                CalculateImageRect();
        }

        protected override unsafe void OnPaint(PaintEventArgs e)
        {
            NativeModule.Render(GetRenderer(), e.Graphics, ClientRectangle, BackColor, m_ImageRectangle, m_ImageWidth, m_ImageHeight);
            if (DesignMode)
                DrawDesignAdorner();
            base.OnPaint(e);
        }

        private void ShowInfo(object sender, EventArgs e)
        {
            MessageBox.Show(this, String.Format("Renderer: System.Drawing\r\nDisplay mode: {0}\r\nImage: {1} x {2}\r\nImage rectangle: {3}\r\nPrimitives: {4}",
                m_DisplayMode, m_ImageWidth, m_ImageHeight, m_ImageRectangle, m_HasPrimitives), "Display info");
        }
    }

    public partial class VideoBoxPrimitive
    {
        private unsafe Base2DPrimitive* GetPrimitive(PrimitiveType2D type)
        {
            if (m_Parent == null)
                throw new ObjectDisposedException("VideoBoxPrimitive");
            if (m_pPrimitive != null && NativeModule.GetPrimitiveType(m_pPrimitive) != type)
                ReleasePrimitive();
            if (m_pPrimitive == null)
            {
                m_pPrimitive = m_Parent.AddPrimitive(type, m_ZOrder);
                NativeModule.SetPrimitiveStyle(m_pPrimitive, m_Color, m_LineWidth);
            }
            return m_pPrimitive;
        }

        private unsafe void SetColor(Color color)
        {
            m_Color = color;
            if (m_pPrimitive != null)
                NativeModule.SetPrimitiveStyle(m_pPrimitive, m_Color, m_LineWidth);
        }

        private unsafe void Single(void* primitive, params float[] values)
        {
            NativeModule.SetItemsCount(primitive, 1);
            NativeModule.SetItem(primitive, 0, values);
            InvalidateParent();
        }

        private unsafe void Item(void* primitive, int index, params float[] values)
        {
            NativeModule.SetItem(primitive, index, values);
            InvalidateParent();
        }

        public unsafe void SetBox(int x, int y, int width, int height) { Single(GetBoxPrimitive(), x, y, width, height); }
        public unsafe void SetCircle(double x, double y, double radius) { Single(GetCirclePrimitive(), (float)x, (float)y, (float)radius); }
        public unsafe void SetEllipse(double x, double y, double width, double height, double angle) { Single(GetEllipsePrimitive(), (float)x, (float)y, (float)width, (float)height, (float)angle); }
        public unsafe void SetRing(double x, double y, double innerRadius, double outerRadius) { Single(GetRingPrimitive(), (float)x, (float)y, (float)innerRadius, (float)outerRadius); }
        public unsafe void SetArc(double x, double y, double radius, double startAngle, double sweepAngle) { Single(GetArcPrimitive(), (float)x, (float)y, (float)radius, (float)startAngle, (float)sweepAngle); }
        public unsafe void SetRectangle(double x, double y, double width, double height, double angle) { Single(GetRectanglePrimitive(), (float)x, (float)y, (float)width, (float)height, (float)angle); }
        public unsafe void SetShapeRegion(double x, double y, double width, double height, double angle, ShapeRegionType type) { Single(GetShapeRegionPrimitive(), (float)x, (float)y, (float)width, (float)height, (float)angle, (float)type); }
        public unsafe void SetCoordinateSystem(double x, double y, double angle, double scale) { Single(GetCoordinateSystemPrimitive(), (float)x, (float)y, (float)angle, (float)scale); }
        public unsafe void SetSegment(double x1, double y1, double x2, double y2) { Single(GetSegmentPrimitive(), (float)x1, (float)y1, (float)x2, (float)y2); }
        public unsafe void SetPoint(double x, double y) { Single(GetPointPrimitive(), (float)x, (float)y); }
        public unsafe void SetLine(double a, double b, double c) { Single(GetLinePrimitive(), (float)a, (float)b, (float)c); }

        public unsafe void SetRegion(int frameWidth, int frameHeight, void* data, int dataSize)
        {
            Region2DPrimitive* primitive = GetRegionPrimitive();
            NativeModule.SetItemsCount(primitive, 1);
            NativeModule.SetItemRegion(primitive, 0, frameWidth, frameHeight, data, dataSize);
            InvalidateParent();
        }

        public unsafe void SetPath(void* data, int dataSize, bool closed)
        {
            Path2DPrimitive* primitive = GetPathPrimitive();
            NativeModule.SetItemsCount(primitive, 1);
            NativeModule.SetItemPath(primitive, 0, data, dataSize, closed);
            InvalidateParent();
        }

        public unsafe void SetStringLabel(double x, double y, string text)
        {
            StringLabel2DPrimitive* primitive = GetStringLabelPrimitive();
            NativeModule.SetItemsCount(primitive, 1);
            NativeModule.SetItemText(primitive, 0, text, (float)x, (float)y);
            InvalidateParent();
        }

        public unsafe void SetLabeledRectangle(double x, double y, double width, double height, double angle, string text)
        {
            LabeledRectangle2DPrimitive* primitive = GetLabeledRectanglePrimitive();
            NativeModule.SetItemsCount(primitive, 1);
            NativeModule.SetItemText(primitive, 0, text, (float)x, (float)y, (float)width, (float)height, (float)angle);
            InvalidateParent();
        }

        public unsafe void SetHeatmap(int width, int height, int depth, ImagePixelType type, int pitch, void* data, int minThreshold, int midThreshold, int maxThreshold)
        {
            NativeModule.SetHeatmap(GetBitmapBoxPrimitive(), width, height, depth, (int)type, pitch, data, minThreshold, midThreshold, maxThreshold);
            InvalidateParent();
        }

        public unsafe void SetHeatmap(int width, int height, int depth, ImagePixelType type, int pitch, byte[] data, int minThreshold, int midThreshold, int maxThreshold)
        {
            fixed (byte* ptr = data)
                SetHeatmap(width, height, depth, type, pitch, ptr, minThreshold, midThreshold, maxThreshold);
        }

        private static readonly PrimitiveType2D[] arrayTypes =
        {
            PrimitiveType2D.Box, PrimitiveType2D.Circle, PrimitiveType2D.Ellipse, PrimitiveType2D.Ring, PrimitiveType2D.Arc,
            PrimitiveType2D.Rectangle, PrimitiveType2D.ShapeRegion, PrimitiveType2D.CoordinateSystem, PrimitiveType2D.Segment,
            PrimitiveType2D.Point, PrimitiveType2D.Line, PrimitiveType2D.Region, PrimitiveType2D.Path, PrimitiveType2D.StringLabel,
            PrimitiveType2D.LabeledRectangle,
        };

        public unsafe void SetArrayItemsCount(VideoBoxPrimitiveType type, int count)
        {
            if (count < 0 || count > MaxArrayItems)
                throw new ArgumentOutOfRangeException("count");
            NativeModule.SetItemsCount(GetPrimitive(arrayTypes[(int)type]), count);
            InvalidateParent();
        }

        public unsafe void SetBoxArrayItem(int i, int x, int y, int width, int height) { Item(GetBoxPrimitive(), i, x, y, width, height); }
        public unsafe void SetCircleArrayItem(int i, double x, double y, double radius) { Item(GetCirclePrimitive(), i, (float)x, (float)y, (float)radius); }
        public unsafe void SetEllipseArrayItem(int i, double x, double y, double width, double height, double angle) { Item(GetEllipsePrimitive(), i, (float)x, (float)y, (float)width, (float)height, (float)angle); }
        public unsafe void SetRingArrayItem(int i, double x, double y, double innerRadius, double outerRadius) { Item(GetRingPrimitive(), i, (float)x, (float)y, (float)innerRadius, (float)outerRadius); }
        public unsafe void SetArcArrayItem(int i, double x, double y, double radius, double startAngle, double sweepAngle) { Item(GetArcPrimitive(), i, (float)x, (float)y, (float)radius, (float)startAngle, (float)sweepAngle); }
        public unsafe void SetRectangleArrayItem(int i, double x, double y, double width, double height, double angle) { Item(GetRectanglePrimitive(), i, (float)x, (float)y, (float)width, (float)height, (float)angle); }
        public unsafe void SetShapeRegionArrayItem(int i, double x, double y, double width, double height, double angle, ShapeRegionType type) { Item(GetShapeRegionPrimitive(), i, (float)x, (float)y, (float)width, (float)height, (float)angle, (float)type); }
        public unsafe void SetCoordinateSystemArrayItem(int i, double x, double y, double angle, double scale) { Item(GetCoordinateSystemPrimitive(), i, (float)x, (float)y, (float)angle, (float)scale); }
        public unsafe void SetSegmentArrayItem(int i, double x1, double y1, double x2, double y2) { Item(GetSegmentPrimitive(), i, (float)x1, (float)y1, (float)x2, (float)y2); }
        public unsafe void SetPointArrayItem(int i, double x, double y) { Item(GetPointPrimitive(), i, (float)x, (float)y); }
        public unsafe void SetLineArrayItem(int i, double a, double b, double c) { Item(GetLinePrimitive(), i, (float)a, (float)b, (float)c); }
        public unsafe void SetRegionArrayItem(int i, int frameWidth, int frameHeight, void* data, int dataSize) { NativeModule.SetItemRegion(GetRegionPrimitive(), i, frameWidth, frameHeight, data, dataSize); InvalidateParent(); }
        public unsafe void SetPathArrayItem(int i, void* data, int dataSize, bool closed) { NativeModule.SetItemPath(GetPathPrimitive(), i, data, dataSize, closed); InvalidateParent(); }
        public unsafe void SetStringLabelArrayItem(int i, double x, double y, string text) { NativeModule.SetItemText(GetStringLabelPrimitive(), i, text, (float)x, (float)y); InvalidateParent(); }
        public unsafe void SetLabeledRectangleArrayItem(int i, double x, double y, double width, double height, double angle, string text) { NativeModule.SetItemText(GetLabeledRectanglePrimitive(), i, text, (float)x, (float)y, (float)width, (float)height, (float)angle); InvalidateParent(); }
    }

    public abstract partial class ZoomingVideoBoxBase
    {
        /// <summary>
        /// Zoom that shows the larger image side at 8192 pixels, never less than 4.
        /// </summary>
        private double GetMaxZoom()
        {
            return Math.Max(4d, 8192d / Math.Max(1, Math.Max(ImageWidth, ImageHeight)));
        }

        private void RecalculateManualSize()
        {
            Size image = new Size(ImageWidth, ImageHeight);
            switch (m_Mode)
            {
                case ZoomingVideoBoxMode.FitToWindow:
                    ImageRectangle = FitRectangle(image, ClientSize);
                    m_Zoom = image.Width > 0 ? (double)ImageRectangle.Width / image.Width : 1d;
                    break;
                case ZoomingVideoBoxMode.Manual:
                    ImageRectangle = new Rectangle(m_Translation, new Size((int)(image.Width * m_Zoom), (int)(image.Height * m_Zoom)));
                    break;
                default:
                    ImageRectangle = new Rectangle(Point.Empty, image);
                    m_Zoom = 1d;
                    break;
            }
            OnImageTransformationChanged();
        }
    }

    public sealed partial class GDIImage
    {
        /// <summary>
        /// Keeps a 32-bit copy of the image with rows bottom-up, as device-independent bitmaps
        /// store them.
        /// </summary>
        public unsafe void SetImageData(int width, int height, int channels, int type, int pitch, void* data)
        {
            CleanupBuffer();
            m_Width = width;
            m_Height = height;
            m_Pitch = width * 4;
            if (width <= 0 || height <= 0 || data == null)
                return;
            m_BmpInfo = (tagBITMAPINFO*)NativeModule.New(44ul);
            m_BmpInfo->Width = width;
            m_BmpInfo->Height = height;
            m_BmpInfo->Pitch = m_Pitch;
            m_BufferCapacity = (ulong)(m_Pitch * height);
            m_Buffer = (sbyte*)NativeModule.New(m_BufferCapacity);
            using (Bitmap bmp = NativeModule.ToBitmap(width, height, channels, type, pitch, (byte*)data))
            {
                var bd = bmp.LockBits(new Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                for (int y = 0; y < height; ++y)
                    Buffer.MemoryCopy((byte*)bd.Scan0 + (long)y * bd.Stride, (byte*)m_Buffer + (long)(height - 1 - y) * m_Pitch, m_Pitch, m_Pitch);
                bmp.UnlockBits(bd);
            }
        }
    }
}
