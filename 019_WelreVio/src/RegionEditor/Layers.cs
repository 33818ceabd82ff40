using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using TallaRo.Data.Dialogs.Generic;
using Region = BravaRex.Region;

namespace TallaRo.Data.Dialogs.Generic
{
    /// <summary>
    /// Turns regions into coloured pixels of a bitmap and back.
    /// </summary>
    public static class RegionRenderer
    {
        /// <summary>
        /// Sets the region's pixels to the colour. Drawn through Graphics, not written through
        /// LockBits: under libgdiplus a bitmap that was drawn on shows no pixels written that way.
        /// </summary>
        public static void Draw(Bitmap bitmap, Region region, Color color)
        {
            using (var g = Graphics.FromImage(bitmap))
            using (var brush = new SolidBrush(color))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                foreach (var run in region.ToArray())
                {
                    g.FillRectangle(brush, run.X, run.Y, run.Length, 1);
                }
            }
        }

        /// <summary>
        /// The pixels whose alpha is not zero, as a region framed by the bitmap.
        /// </summary>
        public static Region ToRegion(Bitmap bitmap)
        {
            var pixels = Read(bitmap);
            var runs = new List<BravaRex.PointRun>();
            for (int y = 0; y < bitmap.Height; y++)
            {
                int start = -1;
                for (int x = 0; x <= bitmap.Width; x++)
                {
                    bool set = x < bitmap.Width && (pixels[y * bitmap.Width + x] >> 24) != 0;
                    if (set && start < 0)
                    {
                        start = x;
                    }
                    else if (!set && start >= 0)
                    {
                        runs.Add(new BravaRex.PointRun(start, y, x - start));
                        start = -1;
                    }
                }
            }
            return new Region(bitmap.Width, bitmap.Height, runs);
        }

        private static int[] Read(Bitmap bitmap)
        {
            var data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            var pixels = new int[bitmap.Width * bitmap.Height];
            for (int y = 0; y < bitmap.Height; y++)
            {
                Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * bitmap.Width, bitmap.Width);
            }
            bitmap.UnlockBits(data);
            return pixels;
        }
    }
}

namespace TallaRo.Data.Dialogs
{
    /// <summary>
    /// A layer of the view: a region of the image's size painted in one colour over the image.
    /// </summary>
    public class RegionShape : IDisposable
    {
        private Color color = Color.FromArgb(150, Color.Red);

        public RegionShape(int width, int height)
        {
            Bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
        }

        public string LayerName { get; set; }

        public bool Visible { get; set; } = true;

        public Bitmap Bitmap { get; private set; }

        public Color Color
        {
            get { return color; }
            set
            {
                using (var region = ExportRegion())
                {
                    color = value;
                    Import(region);
                }
            }
        }

        /// <summary>
        /// Resizing keeps the pixels that still fit.
        /// </summary>
        public Size Size
        {
            get { return Bitmap.Size; }
            set
            {
                if (value == Bitmap.Size || value.Width <= 0 || value.Height <= 0)
                {
                    return;
                }
                var old = Bitmap;
                Bitmap = new Bitmap(value.Width, value.Height, PixelFormat.Format32bppArgb);
                using (var g = Graphics.FromImage(Bitmap))
                {
                    g.DrawImageUnscaled(old, 0, 0);
                }
                old.Dispose();
                UpdateMipMap();
            }
        }

        public virtual void Clear()
        {
            using (var g = Graphics.FromImage(Bitmap))
            {
                g.Clear(Color.Transparent);
            }
        }

        public void Import(Region region)
        {
            Clear();
            DrawRegion(Bitmap, region, color);
            UpdateMipMap();
        }

        public Region ExportRegion()
        {
            return RegionRenderer.ToRegion(Bitmap);
        }

        /// <summary>
        /// Draws with the layer's brush (or, with erase, clears) on the layer, in image pixels.
        /// </summary>
        public void DrawShape(Action<Graphics, Brush> draw, bool erase)
        {
            using (var g = Graphics.FromImage(Bitmap))
            using (var brush = new SolidBrush(erase ? Color.Transparent : color))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                draw(g, brush);
            }
            UpdateMipMap();
        }

        protected void DrawRegion(Bitmap bitmap, Region region, Color regionColor)
        {
            RegionRenderer.Draw(bitmap, region, regionColor);
        }

        /// <summary>
        /// Called after the bitmap changed; the view draws the bitmap itself, scaled.
        /// </summary>
        protected void UpdateMipMap()
        {
        }

        public virtual void Paint(Graphics g)
        {
            if (Visible)
            {
                g.DrawImage(Bitmap, 0, 0, Bitmap.Width, Bitmap.Height);
            }
        }

        public virtual void Dispose()
        {
            Bitmap?.Dispose();
        }
    }

    /// <summary>
    /// Several regions, each in its own colour, shown as one layer.
    /// </summary>
    public class RegionShapeArray : RegionShape
    {
        private readonly List<KeyValuePair<Region, Color>> regions = new List<KeyValuePair<Region, Color>>();
        private float transparency = 0.5f;

        public RegionShapeArray(int width, int height) : base(width, height)
        {
        }

        public void Import(IEnumerable<Region> regionsToShow, Color[] colors)
        {
            Clear();
            int i = 0;
            foreach (var region in regionsToShow)
            {
                AddLayer(region, colors[i++ % colors.Length]);
            }
        }

        public void AddLayer(Region region, Color regionColor)
        {
            regions.Add(new KeyValuePair<Region, Color>(new Region(region), regionColor));
            DrawRegion(Bitmap, region, Color.FromArgb((int)(255 * (1 - transparency)), regionColor));
        }

        public void SetLayerTransparency(float value)
        {
            transparency = value;
            base.Clear();
            foreach (var pair in regions)
            {
                DrawRegion(Bitmap, pair.Key, Color.FromArgb((int)(255 * (1 - transparency)), pair.Value));
            }
        }

        public override void Clear()
        {
            base.Clear();
            foreach (var pair in regions)
            {
                pair.Key.Dispose();
            }
            regions.Clear();
        }
    }
}
