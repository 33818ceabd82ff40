// Stand-in for the native 2D renderer behind VideoBoxBase (NativeModule and the gdi32 blits it
// wraps). No native code: the "native" objects are managed objects reached through a pinned handle
// in a small unmanaged block, so 016's pointer-based code runs unchanged. The image and its
// overlays are drawn with System.Drawing into the control. Compiled into 016 (VideoBoxBase.dll).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using VideoBoxBase.Native;

namespace VideoBoxBase.Native
{
    public struct I2DRenderer { public IntPtr Handle; }
    public struct Base2DPrimitive { public IntPtr Handle; }
    public struct BoxPrimitive { public IntPtr Handle; }
    public struct Circle2DPrimitive { public IntPtr Handle; }
    public struct Ellipse2DPrimitive { public IntPtr Handle; }
    public struct Ring2DPrimitive { public IntPtr Handle; }
    public struct Arc2DPrimitive { public IntPtr Handle; }
    public struct Rectangle2DPrimitive { public IntPtr Handle; }
    public struct ShapeRegion2DPrimitive { public IntPtr Handle; }
    public struct CoordinateSystem2DPrimitive { public IntPtr Handle; }
    public struct Segment2DPrimitive { public IntPtr Handle; }
    public struct Point2DPrimitive { public IntPtr Handle; }
    public struct Line2DPrimitive { public IntPtr Handle; }
    public struct Region2DPrimitive { public IntPtr Handle; }
    public struct Path2DPrimitive { public IntPtr Handle; }
    public struct StringLabel2DPrimitive { public IntPtr Handle; }
    public struct LabeledRectangle2DPrimitive { public IntPtr Handle; }
    public struct HeatmapPrimitive { public IntPtr Handle; }

    public enum PrimitiveType2D
    {
        None, Box, Circle, Ellipse, Ring, Arc, Rectangle, ShapeRegion, CoordinateSystem, Segment, Point, Line,
        Region, Path, StringLabel, LabeledRectangle, Heatmap
    }

    /// <summary>One overlay item: its numbers, and a label, a region mask, a path or a bitmap as its type needs.</summary>
    internal class Item2D
    {
        public float[] P = new float[0];
        public string Text;
        public PointF[] Points;
        public bool Closed;
        public Bitmap Bitmap;
    }

    internal class Primitive2D
    {
        public PrimitiveType2D Type;
        public int ZOrder;
        public Color Color = Color.White;
        public float LineWidth = 2f;
        public List<Item2D> Items = new List<Item2D>();
    }

    internal class Renderer2D
    {
        public Bitmap Image;
        public List<Primitive2D> Primitives = new List<Primitive2D>();
    }

}

namespace VideoBoxBase
{
    public struct HDC__ { public int Unused; }
    /// <summary>Bitmap header: width, height (negative: top-down rows), bytes per row.</summary>
    public struct tagBITMAPINFO { public int Width; public int Height; public int Pitch; }

    public static unsafe class NativeModule
    {
        public static void Initialize()
        {
        }

        #region Handles

        internal static void* Alloc(object target)
        {
            IntPtr* block = (IntPtr*)Marshal.AllocHGlobal(IntPtr.Size);
            *block = GCHandle.ToIntPtr(GCHandle.Alloc(target));
            return block;
        }

        internal static T Get<T>(void* block) where T : class
        {
            return block == null ? null : (T)GCHandle.FromIntPtr(*(IntPtr*)block).Target;
        }

        internal static void Free(void* block)
        {
            if (block == null) return;
            GCHandle.FromIntPtr(*(IntPtr*)block).Free();
            Marshal.FreeHGlobal((IntPtr)block);
        }

        public static void* New(ulong size)
        {
            return Marshal.AllocHGlobal((IntPtr)(long)size).ToPointer();
        }

        public static void Delete(void* block, ulong size)
        {
            Marshal.FreeHGlobal((IntPtr)block);
        }

        #endregion

        #region Renderer

        public static I2DRenderer* CreateRenderer()
        {
            return (I2DRenderer*)Alloc(new Renderer2D());
        }

        public static void DestroyRenderer(I2DRenderer* renderer)
        {
            Renderer2D r = Get<Renderer2D>(renderer);
            if (r != null && r.Image != null) r.Image.Dispose();
            Free(renderer);
        }

        /// <summary>Copies the image into a bitmap; 1 or 3 channels of 8-bit, 16-bit or real pixels are shown as gray or colour.</summary>
        public static void SetImage(I2DRenderer* renderer, int width, int height, int depth, int type, int pitch, void* data)
        {
            Renderer2D r = Get<Renderer2D>(renderer);
            if (r.Image != null) r.Image.Dispose();
            r.Image = (width > 0 && height > 0 && data != null) ? ToBitmap(width, height, depth, type, pitch, (byte*)data) : null;
        }

        internal static Bitmap ToBitmap(int width, int height, int depth, int type, int pitch, byte* data)
        {
            int size = type == 2 || type == 3 ? 2 : type == 4 || type == 5 ? 4 : 1;
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < height; ++y)
            {
                byte* src = data + (long)y * pitch;
                byte* dst = (byte*)bd.Scan0 + (long)y * bd.Stride;
                for (int x = 0; x < width; ++x)
                {
                    for (int c = 0; c < 3; ++c)
                    {
                        byte* p = src + (x * depth + (depth >= 3 ? c : 0)) * size;
                        int v = size == 1 ? *p : size == 2 ? *(ushort*)p >> 8 : type == 5 ? (int)Math.Max(0, Math.Min(255, *(float*)p)) : *(int*)p;
                        dst[x * 4 + 2 - c] = (byte)Math.Max(0, Math.Min(255, v));
                    }
                    dst[x * 4 + 3] = 255;
                }
            }
            bmp.UnlockBits(bd);
            return bmp;
        }

        /// <summary>Draws the image stretched into imageRect, then every overlay in z-order, scaled from image pixels.</summary>
        public static void Render(I2DRenderer* renderer, Graphics g, Rectangle clientRect, Color backColor, Rectangle imageRect, int imageWidth, int imageHeight)
        {
            Renderer2D r = Get<Renderer2D>(renderer);
            g.Clear(backColor);
            if (r == null || r.Image == null || imageWidth <= 0 || imageHeight <= 0)
                return;
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            g.DrawImage(r.Image, imageRect);
            GraphicsState state = g.Save();
            g.TranslateTransform(imageRect.X, imageRect.Y);
            g.ScaleTransform((float)imageRect.Width / imageWidth, (float)imageRect.Height / imageHeight);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            List<Primitive2D> ordered = new List<Primitive2D>(r.Primitives);
            ordered.Sort((a, b) => a.ZOrder.CompareTo(b.ZOrder));
            float scale = (float)imageWidth / Math.Max(1, imageRect.Width);
            foreach (Primitive2D p in ordered)
                using (Pen pen = new Pen(p.Color, p.LineWidth * scale))
                using (Brush brush = new SolidBrush(p.Color))
                using (Font font = new Font(FontFamily.GenericSansSerif, 10f * scale))
                    foreach (Item2D item in p.Items)
                        DrawItem(g, p.Type, item, pen, brush, font, scale);
            g.Restore(state);
        }

        private static void DrawItem(Graphics g, PrimitiveType2D type, Item2D it, Pen pen, Brush brush, Font font, float scale)
        {
            float[] v = it.P;
            if (v.Length == 0 && it.Points == null && it.Bitmap == null) return;
            switch (type)
            {
                case PrimitiveType2D.Box:
                    g.DrawRectangle(pen, v[0], v[1], v[2], v[3]);
                    break;
                case PrimitiveType2D.Circle:
                    g.DrawEllipse(pen, v[0] - v[2], v[1] - v[2], 2 * v[2], 2 * v[2]);
                    break;
                case PrimitiveType2D.Ring:
                    g.DrawEllipse(pen, v[0] - v[2], v[1] - v[2], 2 * v[2], 2 * v[2]);
                    g.DrawEllipse(pen, v[0] - v[3], v[1] - v[3], 2 * v[3], 2 * v[3]);
                    break;
                case PrimitiveType2D.Arc:
                    g.DrawArc(pen, v[0] - v[2], v[1] - v[2], 2 * v[2], 2 * v[2], v[3], v[4]);
                    break;
                case PrimitiveType2D.Ellipse:
                case PrimitiveType2D.Rectangle:
                case PrimitiveType2D.ShapeRegion:
                case PrimitiveType2D.LabeledRectangle:
                    {
                        // x, y, width, height, angle: the ellipse from its centre, the rectangles from
                        // their rotated top-left corner; a shape region's mask type is the sixth value
                        bool fromCorner = type != PrimitiveType2D.Ellipse;
                        GraphicsState s = g.Save();
                        g.TranslateTransform(v[0], v[1]);
                        g.RotateTransform(v[4]);
                        RectangleF rc = fromCorner ? new RectangleF(0, 0, v[2], v[3]) : new RectangleF(-v[2] / 2, -v[3] / 2, v[2], v[3]);
                        if (type == PrimitiveType2D.Ellipse || (type == PrimitiveType2D.ShapeRegion && (v[5] == 2 || v[5] == 5)))
                            g.DrawEllipse(pen, rc);
                        else
                            g.DrawRectangle(pen, rc.X, rc.Y, rc.Width, rc.Height);
                        if (it.Text != null)
                            g.DrawString(it.Text, font, brush, rc.X, rc.Bottom);
                        g.Restore(s);
                    }
                    break;
                case PrimitiveType2D.CoordinateSystem:
                    {
                        // origin, angle (degrees), scale
                        double a = v[2] * Math.PI / 180, len = 20 * scale * (v[3] == 0 ? 1 : v[3]);
                        g.DrawLine(pen, v[0], v[1], v[0] + (float)(len * Math.Cos(a)), v[1] + (float)(len * Math.Sin(a)));
                        g.DrawLine(pen, v[0], v[1], v[0] - (float)(len * Math.Sin(a)), v[1] + (float)(len * Math.Cos(a)));
                    }
                    break;
                case PrimitiveType2D.Segment:
                    g.DrawLine(pen, v[0], v[1], v[2], v[3]);
                    break;
                case PrimitiveType2D.Point:
                    {
                        float d = 4 * scale;
                        g.DrawLine(pen, v[0] - d, v[1], v[0] + d, v[1]);
                        g.DrawLine(pen, v[0], v[1] - d, v[0], v[1] + d);
                    }
                    break;
                case PrimitiveType2D.Line:
                    {
                        // a*x + b*y + c = 0, clipped to a large square
                        float a = v[0], b = v[1], c = v[2], far = 100000;
                        if (Math.Abs(b) > Math.Abs(a))
                            g.DrawLine(pen, -far, (-c + a * far) / b, far, (-c - a * far) / b);
                        else if (a != 0)
                            g.DrawLine(pen, (-c + b * far) / a, -far, (-c - b * far) / a, far);
                    }
                    break;
                case PrimitiveType2D.Path:
                    if (it.Points != null && it.Points.Length > 1)
                    {
                        if (it.Closed) g.DrawPolygon(pen, it.Points);
                        else g.DrawLines(pen, it.Points);
                    }
                    break;
                case PrimitiveType2D.Region:
                case PrimitiveType2D.Heatmap:
                    if (it.Bitmap != null)
                        g.DrawImage(it.Bitmap, 0, 0, it.Bitmap.Width, it.Bitmap.Height);
                    break;
                case PrimitiveType2D.StringLabel:
                    g.DrawString(it.Text ?? "", font, brush, v[0], v[1]);
                    break;
            }
        }

        #endregion

        #region Primitives

        public static Base2DPrimitive* AddPrimitive(I2DRenderer* renderer, PrimitiveType2D type, int zOrder)
        {
            Primitive2D p = new Primitive2D { Type = type, ZOrder = zOrder };
            Get<Renderer2D>(renderer).Primitives.Add(p);
            return (Base2DPrimitive*)Alloc(p);
        }

        public static void RemovePrimitive(I2DRenderer* renderer, Base2DPrimitive* primitive)
        {
            Renderer2D r = Get<Renderer2D>(renderer);
            if (r != null) r.Primitives.Remove(Get<Primitive2D>(primitive));
            Free(primitive);
        }

        public static PrimitiveType2D GetPrimitiveType(Base2DPrimitive* primitive)
        {
            return Get<Primitive2D>(primitive).Type;
        }

        public static void ResetPrimitive(Base2DPrimitive* primitive)
        {
            Get<Primitive2D>(primitive).Items.Clear();
        }

        public static void SetPrimitiveStyle(Base2DPrimitive* primitive, Color color, float lineWidth)
        {
            Primitive2D p = Get<Primitive2D>(primitive);
            p.Color = color;
            p.LineWidth = lineWidth;
        }

        public static void SetItemsCount(void* primitive, int count)
        {
            List<Item2D> items = Get<Primitive2D>(primitive).Items;
            if (items.Count > count) items.RemoveRange(count, items.Count - count);
            while (items.Count < count) items.Add(new Item2D());
        }

        public static void SetItem(void* primitive, int index, params float[] values)
        {
            Get<Primitive2D>(primitive).Items[index].P = values;
        }

        public static void SetItemText(void* primitive, int index, string text, params float[] values)
        {
            Item2D item = Get<Primitive2D>(primitive).Items[index];
            item.P = values;
            item.Text = text;
        }

        /// <summary>Path points are pairs of 4-byte floats (8 bytes a point).</summary>
        public static void SetItemPath(void* primitive, int index, void* data, int size, bool closed)
        {
            Item2D item = Get<Primitive2D>(primitive).Items[index];
            item.Points = new PointF[data == null ? 0 : size / 8];
            for (int i = 0; i < item.Points.Length; ++i)
                item.Points[i] = new PointF(((float*)data)[2 * i], ((float*)data)[2 * i + 1]);
            item.Closed = closed;
            item.P = new float[] { 0 };
        }

        /// <summary>Region data are runs of three 4-byte integers (x, y, length), painted half transparent in the primitive's colour.</summary>
        public static void SetItemRegion(void* primitive, int index, int frameWidth, int frameHeight, void* data, int size)
        {
            Primitive2D p = Get<Primitive2D>(primitive);
            Item2D item = p.Items[index];
            if (item.Bitmap != null) item.Bitmap.Dispose();
            item.Bitmap = null;
            if (frameWidth <= 0 || frameHeight <= 0) return;
            item.Bitmap = new Bitmap(frameWidth, frameHeight, PixelFormat.Format32bppArgb);
            Color c = Color.FromArgb(128, p.Color);
            int* runs = (int*)data;
            for (int i = 0; data != null && i + 2 < size / 4; i += 3)
                for (int x = Math.Max(0, runs[i]); x < Math.Min(frameWidth, runs[i] + runs[i + 2]); ++x)
                    if (runs[i + 1] >= 0 && runs[i + 1] < frameHeight)
                        item.Bitmap.SetPixel(x, runs[i + 1], c);
            item.P = new float[] { 0 };
        }

        /// <summary>The heatmap's first channel is coloured blue below the lower threshold, green to the middle one, yellow to the upper one and red above.</summary>
        public static void SetHeatmap(void* primitive, int width, int height, int depth, int type, int pitch, void* data, int lower, int middle, int upper)
        {
            SetItemsCount(primitive, 1);
            Item2D item = Get<Primitive2D>(primitive).Items[0];
            if (item.Bitmap != null) item.Bitmap.Dispose();
            item.Bitmap = null;
            if (width <= 0 || height <= 0 || data == null) return;
            item.Bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            for (int y = 0; y < height; ++y)
                for (int x = 0; x < width; ++x)
                {
                    int v = ((byte*)data)[(long)y * pitch + x * depth];
                    Color c = v < lower ? Color.Transparent : v < middle ? Color.FromArgb(96, Color.Lime) : v < upper ? Color.FromArgb(128, Color.Yellow) : Color.FromArgb(160, Color.Red);
                    item.Bitmap.SetPixel(x, y, c);
                }
            item.P = new float[] { 0 };
        }

        #endregion

        #region GDI blits

        public static int SetStretchBltMode(HDC__* dc, int mode)
        {
            return mode;
        }

        public static int SetDIBitsToDevice(HDC__* dc, int x, int y, uint width, uint height, int srcX, int srcY, uint startScan, uint lines, sbyte* bits, tagBITMAPINFO* info, uint usage)
        {
            return StretchDIBits(dc, x, y, (int)width, (int)height, srcX, srcY, (int)width, (int)height, bits, info, usage, 0);
        }

        /// <summary>Draws rows kept bottom-up (source Y counted from the bottom) through a Graphics on the device context.</summary>
        public static int StretchDIBits(HDC__* dc, int x, int y, int width, int height, int srcX, int srcY, int srcWidth, int srcHeight, sbyte* bits, tagBITMAPINFO* info, uint usage, uint rop)
        {
            using (Bitmap rows = new Bitmap(info->Width, Math.Abs(info->Height), info->Pitch, PixelFormat.Format32bppRgb, (IntPtr)bits))
            using (Bitmap bmp = (Bitmap)rows.Clone())
            using (Graphics g = Graphics.FromHdc((IntPtr)dc))
            {
                bmp.RotateFlip(RotateFlipType.RotateNoneFlipY);
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                g.PixelOffsetMode = PixelOffsetMode.Half;
                g.DrawImage(bmp, new Rectangle(x, y, width, height), new Rectangle(srcX, Math.Abs(info->Height) - srcY - srcHeight, srcWidth, srcHeight), GraphicsUnit.Pixel);
            }
            return height;
        }

        #endregion

        /// <summary>Nearest-neighbour scaling of gray or colour 8-bit data into the preview format.</summary>
        public static void ConvertImageToPreviewBuffer(int width, int height, int channels, int type, int pitch, void* data, int outputWidth, int outputHeight, VideoPreviewConversion.PreviewPixelFormat outputFormat, int outputPitch, void* output)
        {
            int outSize = outputFormat == VideoPreviewConversion.PreviewPixelFormat.X8R8G8B8 ? 4 : outputFormat == VideoPreviewConversion.PreviewPixelFormat.R8G8B8 ? 3 : 1;
            for (int y = 0; y < outputHeight; ++y)
                for (int x = 0; x < outputWidth; ++x)
                {
                    byte* src = (byte*)data + (long)(y * height / outputHeight) * pitch + (x * width / outputWidth) * channels;
                    byte* dst = (byte*)output + (long)y * outputPitch + x * outSize;
                    for (int c = 0; c < outSize; ++c)
                        dst[c] = c == 3 ? (byte)255 : outSize == 1 && channels >= 3 ? (byte)((src[0] + src[1] + src[2]) / 3) : src[channels >= 3 ? Math.Min(c, 2) : 0];
                }
        }
    }
}
