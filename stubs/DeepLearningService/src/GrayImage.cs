// Stand-in for the training service (see Program.cs): the sample images as gray intensities.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Locomotive.CommunicationProtocol;

namespace DeepLearningService
{
    internal class GrayImage
    {
        public int Width, Height;
        public float[] Pixels;

        public static GrayImage Load(Sample sample)
        {
            if (sample.DataOneofCase == Sample.DataOneofOneofCase.FileOnWire)
                using (var stream = new MemoryStream(sample.FileOnWire.Data.ToByteArray()))
                using (var bitmap = new Bitmap(stream))
                    return From(bitmap);
            return Load(sample.Uri);
        }

        public static GrayImage Load(string uri)
        {
            using (var bitmap = new Bitmap(Program.LocalPath(uri)))
                return From(bitmap);
        }

        private static GrayImage From(Bitmap bitmap)
        {
            var image = new GrayImage { Width = bitmap.Width, Height = bitmap.Height, Pixels = new float[bitmap.Width * bitmap.Height] };
            var data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            var row = new byte[bitmap.Width * 4];
            for (int y = 0; y < bitmap.Height; y++)
            {
                Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                for (int x = 0; x < bitmap.Width; x++)
                    image.Pixels[y * bitmap.Width + x] = (row[4 * x] + row[4 * x + 1] + row[4 * x + 2]) / 3f;
            }
            bitmap.UnlockBits(data);
            return image;
        }

        /// <summary>The pixels a region of interest covers: all of them when it is not set.</summary>
        public bool[] Mask(Roi roi)
        {
            var mask = new bool[Pixels.Length];
            switch (roi?.RoiOneofCase ?? Roi.RoiOneofOneofCase.None)
            {
                case Roi.RoiOneofOneofCase.Rectangle2D when roi.Rectangle2D.Width > 0 && roi.Rectangle2D.Height > 0:
                    var r = roi.Rectangle2D;
                    double angle = r.Angle * Math.PI / 180, cos = Math.Cos(angle), sin = Math.Sin(angle);
                    for (int y = 0; y < Height; y++)
                        for (int x = 0; x < Width; x++)
                        {
                            double dx = x + 0.5 - (r.Origin?.X ?? 0), dy = y + 0.5 - (r.Origin?.Y ?? 0);
                            double u = dx * cos + dy * sin, v = -dx * sin + dy * cos;
                            mask[y * Width + x] = u >= 0 && u < r.Width && v >= 0 && v < r.Height;
                        }
                    break;
                case Roi.RoiOneofOneofCase.Region when roi.Region.PointRuns.Count > 0:
                    foreach (var run in roi.Region.PointRuns.Where(p => p.Y >= 0 && p.Y < Height))
                        for (int x = Math.Max(0, run.X); x < Math.Min(Width, run.X + run.Length); x++)
                            mask[run.Y * Width + x] = true;
                    break;
                case Roi.RoiOneofOneofCase.Uri:
                    var image = Load(roi.Uri);
                    for (int i = 0; i < mask.Length && i < image.Pixels.Length; i++)
                        mask[i] = image.Pixels[i] > 0;
                    break;
                default:
                    for (int i = 0; i < mask.Length; i++)
                        mask[i] = true;
                    break;
            }
            return mask;
        }

        public double MeanAround(double x, double y, int radius)
        {
            var values = new List<float>();
            for (int yy = (int)y - radius; yy <= (int)y + radius; yy++)
                for (int xx = (int)x - radius; xx <= (int)x + radius; xx++)
                    if (xx >= 0 && yy >= 0 && xx < Width && yy < Height)
                        values.Add(Pixels[yy * Width + xx]);
            return values.Count > 0 ? values.Average() : 0;
        }

        /// <summary>
        /// The best-scored windows of the given size whose centre lies in the region, scored on
        /// their mean intensity, not overlapping each other, best first.
        /// </summary>
        public IEnumerable<(double X, double Y, double Score)> Best(bool[] roi, int w, int h, int count, Func<double, double> score)
        {
            w = Math.Min(w, Width);
            h = Math.Min(h, Height);
            var sum = new double[(Width + 1) * (Height + 1)];
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                    sum[(y + 1) * (Width + 1) + x + 1] = Pixels[y * Width + x] + sum[y * (Width + 1) + x + 1] + sum[(y + 1) * (Width + 1) + x] - sum[y * (Width + 1) + x];
            int step = Math.Max(1, Math.Min(w, h) / 2);
            var candidates = new List<(double X, double Y, double Score)>();
            for (int y = 0; y + h <= Height; y += step)
                for (int x = 0; x + w <= Width; x += step)
                {
                    if (!roi[(y + h / 2) * Width + x + w / 2])
                        continue;
                    double total = sum[(y + h) * (Width + 1) + x + w] - sum[y * (Width + 1) + x + w] - sum[(y + h) * (Width + 1) + x] + sum[y * (Width + 1) + x];
                    candidates.Add((x, y, score(total / (w * h))));
                }
            var chosen = new List<(double X, double Y, double Score)>();
            foreach (var c in candidates.OrderByDescending(c => c.Score))
            {
                if (chosen.Count == count)
                    break;
                if (chosen.All(o => Math.Abs(o.X - c.X) >= w || Math.Abs(o.Y - c.Y) >= h))
                    chosen.Add(c);
            }
            return chosen;
        }
    }
}
