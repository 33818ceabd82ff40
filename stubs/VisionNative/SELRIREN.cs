// Stand-in for the native vision library's function class: the image, region, geometry and
// histogram functions 009 and 013 call. Small ones are done for real (files through System.Drawing,
// thresholds, crops, resizes, drawing, region set operations, histograms, confusion tables, numpy
// tensors, heatmaps); template matching, OCR, calibration and grading are plain.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using BravaRex;
using Image = BravaRex.Image;
using Path = BravaRex.Path;
using Region = BravaRex.Region;
using ImageFormat = BravaRex.ImageFormat;

namespace BravaRexKit
{
	public static unsafe partial class SELRIREN
	{
		// Images --------------------------------------------------------------------------------

		public static void LoadImage(string fileName, bool loadAlphaChannel, Image outImage)
		{
			if (!File.Exists(fileName))
				throw new BravaRex.IOException("Cannot open file: " + fileName);
			using (var stream = File.OpenRead(fileName))
				LoadImage(stream, loadAlphaChannel, outImage);
		}

		public static void LoadImageFromArray(IntPtr data, int size, bool loadAlphaChannel, Image outImage)
		{
			using (var stream = new UnmanagedMemoryStream((byte*)data, size))
				LoadImage(stream, loadAlphaChannel, outImage);
		}

		public static void LoadImageFormat(string fileName, bool loadAlphaChannel, ref ImageFormat outFormat)
		{
			using (var image = new Image())
			{
				LoadImage(fileName, loadAlphaChannel, image);
				outFormat = image.Format;
			}
		}

		private static void LoadImage(Stream stream, bool loadAlphaChannel, Image outImage)
		{
			using (var bitmap = new Bitmap(stream))
			using (var image = new Image(bitmap))
			{
				if (image.Depth == 4 && !loadAlphaChannel)
					SelectChannels(image, 3, outImage);
				else
					outImage.op_Assign(image);
			}
		}

		/// <summary>
		/// The format follows the file's extension.
		/// </summary>
		public static void SaveImage(Image image, string fileName)
		{
			string extension = System.IO.Path.GetExtension(fileName).ToLowerInvariant();
			ImageFileFormat format = extension == ".jpg" || extension == ".jpeg" ? ImageFileFormat.JPEG
				: extension == ".bmp" ? ImageFileFormat.BMP : extension == ".tif" || extension == ".tiff" ? ImageFileFormat.TIFF : ImageFileFormat.PNG;
			SaveImage(image, format, fileName);
		}

		public static void SaveImage(Image image, ImageFileFormat format, string fileName)
		{
			using (var stream = File.Create(fileName))
				SaveImage(image, format, stream);
		}

		public static void SaveImageToJpeg(Image image, string fileName, int quality)
		{
			using (var bitmap = image.CreateBitmap())
			{
				var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == System.Drawing.Imaging.ImageFormat.Jpeg.Guid);
				var parameters = new EncoderParameters(1);
				parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
				bitmap.Save(fileName, codec, parameters);
			}
		}

		public static void SaveImageToArray(Image image, ImageFileFormat format, IList<byte> outBuffer)
		{
			var stream = new MemoryStream();
			SaveImage(image, format, stream);
			outBuffer.Clear();
			foreach (byte b in stream.ToArray())
				outBuffer.Add(b);
		}

		private static void SaveImage(Image image, ImageFileFormat format, Stream stream)
		{
			using (var bitmap = image.CreateBitmap())
			{
				var drawingFormat = format == ImageFileFormat.JPEG ? System.Drawing.Imaging.ImageFormat.Jpeg
					: format == ImageFileFormat.BMP ? System.Drawing.Imaging.ImageFormat.Bmp
					: format == ImageFileFormat.TIFF ? System.Drawing.Imaging.ImageFormat.Tiff : System.Drawing.Imaging.ImageFormat.Png;
				bitmap.Save(stream, drawingFormat);
			}
		}

		public static void EmptyImage(int width, int height, Pixel color, int depth, PlainType type, Image outImage)
		{
			outImage.Reset(width, height, type, depth);
			var values = Channels(color);
			ForEachPixel(outImage, (x, y, c) => values[c]);
		}

		/// <summary>
		/// Sets each channel of each pixel to value(x, y, channel).
		/// </summary>
		private static void ForEachPixel(Image image, Func<int, int, int, float> value)
		{
			var native = Native(image);
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
					for (int c = 0; c < image.Depth; c++)
						Module1.SetImageValue(native, x, y, c, value(x, y, c));
		}

		private static selriren.Image* Native(Image image)
		{
			return (selriren.Image*)image.Handle;
		}

		private static float Get(Image image, int x, int y, int channel)
		{
			return Module1.GetImageValue(Native(image), x, y, Math.Min(channel, image.Depth - 1));
		}

		private static float[] Channels(Pixel p)
		{
			return new[] { p.X, p.Y, p.Z, p.W };
		}

		/// <summary>
		/// Bilinear sample at (x, y), clamped to the image; false outside it.
		/// </summary>
		private static float Sample(Image image, float x, float y, int channel, bool bilinear)
		{
			if (!bilinear)
				return Get(image, Clamp((int)Math.Floor(x + 0.5f), image.Width), Clamp((int)Math.Floor(y + 0.5f), image.Height), channel);
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			float fx = x - x0, fy = y - y0;
			float a = Get(image, Clamp(x0, image.Width), Clamp(y0, image.Height), channel);
			float b = Get(image, Clamp(x0 + 1, image.Width), Clamp(y0, image.Height), channel);
			float c = Get(image, Clamp(x0, image.Width), Clamp(y0 + 1, image.Height), channel);
			float d = Get(image, Clamp(x0 + 1, image.Width), Clamp(y0 + 1, image.Height), channel);
			return (a * (1 - fx) + b * fx) * (1 - fy) + (c * (1 - fx) + d * fx) * fy;
		}

		private static int Clamp(int v, int size)
		{
			return Math.Max(0, Math.Min(size - 1, v));
		}

		/// <summary>
		/// Builds outImage from a function of the input; the input may be outImage itself.
		/// </summary>
		private static void Produce(int width, int height, PlainType type, int depth, Func<int, int, int, float> value, Image outImage)
		{
			using (var result = new Image(width, height, type, depth))
			{
				ForEachPixel(result, value);
				outImage.op_Assign(result);
			}
		}

		public static void ResizeImage(Image inImage, int newWidth, int newHeight, ResizeMethod resizeMethod, Image outImage)
		{
			float sx = (float)inImage.Width / newWidth, sy = (float)inImage.Height / newHeight;
			Produce(newWidth, newHeight, inImage.Type, inImage.Depth, (x, y, c) => Sample(inImage, (x + 0.5f) * sx - 0.5f, (y + 0.5f) * sy - 0.5f, c, resizeMethod != ResizeMethod.NearestNeighbour), outImage);
		}

		/// <summary>
		/// The rectangle's pixels, rotated upright; outside the image the border colour.
		/// </summary>
		/// <summary>
		/// The rectangle given in a local coordinate system (none: the image's own).
		/// </summary>
		public static void CropImageToRectangle(Image inImage, Rectangle2D rectangle, CoordinateSystem2D? alignment, CropScaleMode scaleMode, InterpolationMethod interpolation, float margin, Pixel border, Image outImage)
		{
			if (alignment.HasValue)
			{
				var origin = alignment.Value.Origin;
				double angle = alignment.Value.Angle * Math.PI / 180.0, scale = alignment.Value.Scale;
				float x = (float)(origin.X + scale * (rectangle.X * Math.Cos(angle) - rectangle.Y * Math.Sin(angle)));
				float y = (float)(origin.Y + scale * (rectangle.X * Math.Sin(angle) + rectangle.Y * Math.Cos(angle)));
				rectangle = new Rectangle2D(x, y, rectangle.Angle + alignment.Value.Angle, (float)(rectangle.Width * scale), (float)(rectangle.Height * scale));
			}
			CropImageToRectangle(inImage, rectangle, scaleMode, interpolation, margin, border, outImage);
		}

		public static void CropImageToRectangle(Image inImage, Rectangle2D rectangle, CropScaleMode scaleMode, InterpolationMethod interpolation, float margin, Pixel border, Image outImage)
		{
			int width = Math.Max(1, (int)Math.Round(rectangle.Width + 2 * margin)), height = Math.Max(1, (int)Math.Round(rectangle.Height + 2 * margin));
			double angle = rectangle.Angle * Math.PI / 180.0, cos = Math.Cos(angle), sin = Math.Sin(angle);
			var values = Channels(border);
			Produce(width, height, inImage.Type, inImage.Depth, (x, y, c) =>
			{
				float u = x - margin + 0.5f, v = y - margin + 0.5f;
				float sx = (float)(rectangle.X + u * cos - v * sin) - 0.5f, sy = (float)(rectangle.Y + u * sin + v * cos) - 0.5f;
				if (sx < -0.5f || sy < -0.5f || sx > inImage.Width - 0.5f || sy > inImage.Height - 0.5f)
					return values[Math.Min(c, 3)];
				return Sample(inImage, sx, sy, c, interpolation == InterpolationMethod.Bilinear);
			}, outImage);
		}

		/// <summary>
		/// Places the image at the box inside a zeroed frame.
		/// </summary>
		public static void UncropImage(Image inImage, Box box, int frameWidth, int frameHeight, Image outImage)
		{
			Produce(frameWidth, frameHeight, inImage.Type, inImage.Depth, (x, y, c) =>
			{
				int u = x - box.X, v = y - box.Y;
				return u >= 0 && v >= 0 && u < inImage.Width && v < inImage.Height ? Get(inImage, u, v, c) : 0f;
			}, outImage);
		}

		private static void SelectChannels(Image inImage, int depth, Image outImage)
		{
			Produce(inImage.Width, inImage.Height, inImage.Type, depth, (x, y, c) => Get(inImage, x, y, c), outImage);
		}

		public static void SplitChannels(Image inImage, Image outChannel1, Image outChannel2, Image outChannel3, Image outChannel4)
		{
			var outputs = new[] { outChannel1, outChannel2, outChannel3, outChannel4 };
			for (int i = 0; i < 4; i++)
			{
				if (outputs[i] != null)
				{
					int channel = i;
					Produce(inImage.Width, inImage.Height, inImage.Type, 1, (x, y, c) => channel < inImage.Depth ? Get(inImage, x, y, channel) : 0f, outputs[i]);
				}
			}
		}

		public static void MergeChannels(Image inChannel1, Image inChannel2, Image inChannel3, Image inChannel4, Image outImage)
		{
			var inputs = new[] { inChannel1, inChannel2, inChannel3, inChannel4 }.Where(i => i != null).ToArray();
			Produce(inputs[0].Width, inputs[0].Height, inputs[0].Type, inputs.Length, (x, y, c) => Get(inputs[c], x, y, 0), outImage);
		}

		public static void ConvertToMultichannel(Image inImage, Region roi, int newDepth, Image outImage)
		{
			Produce(inImage.Width, inImage.Height, inImage.Type, newDepth, (x, y, c) => Get(inImage, x, y, inImage.Depth == 1 ? 0 : c), outImage);
		}

		public static void ConvertToMultichannel(Image inImage, int newDepth, Image outImage)
		{
			ConvertToMultichannel(inImage, null, newDepth, outImage);
		}

		public static void AverageChannels(Image inImage, Image outImage)
		{
			Produce(inImage.Width, inImage.Height, inImage.Type, 1, (x, y, c) => Mean(inImage, x, y), outImage);
		}

		private static float Mean(Image image, int x, int y)
		{
			float sum = 0f;
			for (int c = 0; c < image.Depth; c++)
				sum += Get(image, x, y, c);
			return sum / image.Depth;
		}

		public static void BlendImages(Image inImage1, Image inImage2, float weight1, float weight2, Image outImage)
		{
			Produce(inImage1.Width, inImage1.Height, inImage1.Type, inImage1.Depth, (x, y, c) => Get(inImage1, x, y, c) * weight1 + Get(inImage2, x, y, c) * weight2, outImage);
		}

		public static void MultiplyImage(Image inImage, float factor, Image outImage)
		{
			Produce(inImage.Width, inImage.Height, inImage.Type, inImage.Depth, (x, y, c) => Get(inImage, x, y, c) * factor, outImage);
		}

		public static void ConvertPixelType(Image inImage, PlainType newType, int shift, Image outImage)
		{
			Produce(inImage.Width, inImage.Height, newType, inImage.Depth, (x, y, c) => Get(inImage, x, y, c) * (float)Math.Pow(2, shift), outImage);
		}

		// Regions -------------------------------------------------------------------------------

		/// <summary>
		/// The pixels of a region as a mask of its frame.
		/// </summary>
		private static bool[,] Mask(Region region)
		{
			var mask = new bool[Math.Max(region.FrameHeight, 0), Math.Max(region.FrameWidth, 0)];
			foreach (var run in region.ToArray())
			{
				for (int x = Math.Max(run.X, 0); x < Math.Min(run.X + run.Length, region.FrameWidth); x++)
				{
					if (run.Y >= 0 && run.Y < region.FrameHeight)
						mask[run.Y, x] = true;
				}
			}
			return mask;
		}

		/// <summary>
		/// Sets outRegion to the pixels of a frame for which inside(x, y) holds.
		/// </summary>
		private static void FromMask(int frameWidth, int frameHeight, Func<int, int, bool> inside, Region outRegion)
		{
			var runs = new List<PointRun>();
			for (int y = 0; y < frameHeight; y++)
			{
				int start = -1;
				for (int x = 0; x <= frameWidth; x++)
				{
					bool set = x < frameWidth && inside(x, y);
					if (set && start < 0)
						start = x;
					else if (!set && start >= 0)
					{
						runs.Add(new PointRun(start, y, x - start));
						start = -1;
					}
				}
			}
			using (var result = new Region(frameWidth, frameHeight, runs))
				outRegion.op_Assign(result);
		}

		/// <summary>
		/// Pixels whose value (the mean of the channels) lies in [min, max], within roi if given.
		/// </summary>
		public static void ThresholdToRegion(Image inImage, Region roi, float? min, float? max, float hysteresis, Region outRegion)
		{
			var inRoi = roi != null ? Mask(roi) : null;
			FromMask(inImage.Width, inImage.Height, (x, y) =>
			{
				if (inRoi != null && (y >= inRoi.GetLength(0) || x >= inRoi.GetLength(1) || !inRoi[y, x]))
					return false;
				float v = Mean(inImage, x, y);
				return (!min.HasValue || v >= min.Value) && (!max.HasValue || v <= max.Value);
			}, outRegion);
		}

		public static void ThresholdToRegion(Image inImage, float? min, float? max, float hysteresis, Region outRegion)
		{
			ThresholdToRegion(inImage, null, min, max, hysteresis, outRegion);
		}

		/// <summary>
		/// An 8-bit image of the frame: 255 in the region, 0 elsewhere.
		/// </summary>
		public static void RegionToImage(Region region, Image outImage)
		{
			var mask = Mask(region);
			Produce(region.FrameWidth, region.FrameHeight, PlainType.UInt8, 1, (x, y, c) => mask[y, x] ? 255f : 0f, outImage);
		}

		public static void DrawRegion(Image ioImage, Region region, Pixel color, float opacity)
		{
			var values = Channels(color);
			var native = Native(ioImage);
			foreach (var run in region.ToArray())
			{
				if (run.Y < 0 || run.Y >= ioImage.Height)
					continue;
				for (int x = Math.Max(run.X, 0); x < Math.Min(run.X + run.Length, ioImage.Width); x++)
					for (int c = 0; c < ioImage.Depth; c++)
						Module1.SetImageValue(native, x, run.Y, c, Get(ioImage, x, run.Y, c) * (1 - opacity) + values[Math.Min(c, 3)] * opacity);
			}
		}

		private static bool InRectangle(Rectangle2D rectangle, float px, float py)
		{
			double angle = rectangle.Angle * Math.PI / 180.0;
			double dx = px - rectangle.X, dy = py - rectangle.Y;
			double u = dx * Math.Cos(angle) + dy * Math.Sin(angle), v = -dx * Math.Sin(angle) + dy * Math.Cos(angle);
			return u >= 0 && v >= 0 && u < rectangle.Width && v < rectangle.Height;
		}

		public static void CreateRectangleRegion(Rectangle2D rectangle, int frameWidth, int frameHeight, Region outRegion)
		{
			FromMask(frameWidth, frameHeight, (x, y) => InRectangle(rectangle, x + 0.5f, y + 0.5f), outRegion);
		}

		public static void CreateEllipseRegion(Rectangle2D rectangle, int frameWidth, int frameHeight, Region outRegion)
		{
			double angle = rectangle.Angle * Math.PI / 180.0;
			FromMask(frameWidth, frameHeight, (x, y) =>
			{
				double dx = x + 0.5 - rectangle.X, dy = y + 0.5 - rectangle.Y;
				double u = dx * Math.Cos(angle) + dy * Math.Sin(angle) - rectangle.Width / 2.0, v = -dx * Math.Sin(angle) + dy * Math.Cos(angle) - rectangle.Height / 2.0;
				return rectangle.Width > 0 && rectangle.Height > 0 && (u * u) / (rectangle.Width * rectangle.Width / 4.0) + (v * v) / (rectangle.Height * rectangle.Height / 4.0) <= 1.0;
			}, outRegion);
		}

		public static void CreatePolygonRegion(Path polygon, int frameWidth, int frameHeight, Region outRegion)
		{
			var points = polygon.ToArray();
			FromMask(frameWidth, frameHeight, (x, y) => InPolygon(points, x + 0.5f, y + 0.5f), outRegion);
		}

		private static bool InPolygon(Point2D[] points, float x, float y)
		{
			bool inside = false;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
			{
				if ((points[i].Y > y) != (points[j].Y > y) && x < (points[j].X - points[i].X) * (y - points[i].Y) / (points[j].Y - points[i].Y) + points[i].X)
					inside = !inside;
			}
			return inside;
		}

		public static void RegionComplement(Region region, Region outRegion)
		{
			var mask = Mask(region);
			FromMask(region.FrameWidth, region.FrameHeight, (x, y) => !mask[y, x], outRegion);
		}

		public static void RegionUnion(Region region1, Region region2, Region outRegion)
		{
			RegionUnion_OfArray(new[] { region1, region2 }, outRegion);
		}

		public static void RegionUnion_OfArray(IList<Region> regions, Region outRegion)
		{
			int width = regions.Count == 0 ? 0 : regions.Max(r => r.FrameWidth), height = regions.Count == 0 ? 0 : regions.Max(r => r.FrameHeight);
			var masks = regions.Select(Mask).ToArray();
			FromMask(width, height, (x, y) => masks.Any(m => y < m.GetLength(0) && x < m.GetLength(1) && m[y, x]), outRegion);
		}

		public static void RegionIntersection(Region region1, Region region2, Region outRegion)
		{
			var a = Mask(region1);
			var b = Mask(region2);
			FromMask(region1.FrameWidth, region1.FrameHeight, (x, y) => a[y, x] && y < b.GetLength(0) && x < b.GetLength(1) && b[y, x], outRegion);
		}

		public static void TranslateRegion(Region region, int deltaX, int deltaY, bool inverse, int? frameWidth, int? frameHeight, Region outRegion)
		{
			int sign = inverse ? -1 : 1;
			var mask = Mask(region);
			int width = frameWidth ?? region.FrameWidth, height = frameHeight ?? region.FrameHeight;
			FromMask(width, height, (x, y) =>
			{
				int u = x - sign * deltaX, v = y - sign * deltaY;
				return u >= 0 && v >= 0 && v < mask.GetLength(0) && u < mask.GetLength(1) && mask[v, u];
			}, outRegion);
		}

		public static void ResizeRegion(Region region, int newFrameWidth, int newFrameHeight, Region outRegion)
		{
			var mask = Mask(region);
			float sx = (float)region.FrameWidth / newFrameWidth, sy = (float)region.FrameHeight / newFrameHeight;
			FromMask(newFrameWidth, newFrameHeight, (x, y) => mask.Length > 0 && mask[Clamp((int)((y + 0.5f) * sy), region.FrameHeight), Clamp((int)((x + 0.5f) * sx), region.FrameWidth)], outRegion);
		}

		/// <summary>
		/// Erosion then dilation with a square kernel of the given radius.
		/// </summary>
		public static void OpenRegion(Region region, KernelShape kernel, int radius, Region outRegion)
		{
			if (kernel == KernelShape.Square3x3)
				radius = 1;
			var mask = Mask(region);
			int w = region.FrameWidth, h = region.FrameHeight;
			Func<int, int, bool> at = (x, y) => x >= 0 && y >= 0 && x < w && y < h && mask[y, x];
			var eroded = new bool[h, w];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					bool all = true;
					for (int dy = -radius; dy <= radius && all; dy++)
						for (int dx = -radius; dx <= radius && all; dx++)
							all = at(x + dx, y + dy);
					eroded[y, x] = all;
				}
			FromMask(w, h, (x, y) =>
			{
				for (int dy = -radius; dy <= radius; dy++)
					for (int dx = -radius; dx <= radius; dx++)
					{
						int u = x + dx, v = y + dy;
						if (u >= 0 && v >= 0 && u < w && v < h && eroded[v, u])
							return true;
					}
				return false;
			}, outRegion);
		}

		public static void SplitRegionIntoBlobs(Region region, RegionConnectivity connectivity, int minBlobArea, bool removeBoundaryBlobs, IList<Region> outBlobs)
		{
			var mask = Mask(region);
			int w = region.FrameWidth, h = region.FrameHeight;
			var label = new int[h, w];
			int count = 0;
			var blobs = new List<List<Point>>();
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					if (!mask[y, x] || label[y, x] != 0)
						continue;
					var blob = new List<Point>();
					var stack = new Stack<Point>();
					stack.Push(new Point(x, y));
					label[y, x] = ++count;
					while (stack.Count > 0)
					{
						var p = stack.Pop();
						blob.Add(p);
						for (int dy = -1; dy <= 1; dy++)
							for (int dx = -1; dx <= 1; dx++)
							{
								if ((dx == 0 && dy == 0) || (connectivity == RegionConnectivity.FourDirections && dx != 0 && dy != 0))
									continue;
								int u = p.X + dx, v = p.Y + dy;
								if (u >= 0 && v >= 0 && u < w && v < h && mask[v, u] && label[v, u] == 0)
								{
									label[v, u] = count;
									stack.Push(new Point(u, v));
								}
							}
					}
					bool touches = blob.Any(p => p.X == 0 || p.Y == 0 || p.X == w - 1 || p.Y == h - 1);
					if (blob.Count >= minBlobArea && !(removeBoundaryBlobs && touches))
						blobs.Add(blob);
				}
			outBlobs.Clear();
			foreach (var blob in blobs)
			{
				var set = new HashSet<Point>(blob);
				var result = new Region();
				FromMask(w, h, (x, y) => set.Contains(new Point(x, y)), result);
				outBlobs.Add(result);
			}
		}

		/// <summary>
		/// The outline of each blob as a closed path through the centres of its border pixels.
		/// </summary>
		public static void RegionContours(Region region, RegionContourMode mode, RegionConnectivity connectivity, IList<Path> outContours)
		{
			var blobs = new List<Region>();
			SplitRegionIntoBlobs(region, connectivity, 0, false, blobs);
			outContours.Clear();
			foreach (var blob in blobs)
			{
				var mask = Mask(blob);
				var border = new List<Point2D>();
				for (int y = 0; y < blob.FrameHeight; y++)
					for (int x = 0; x < blob.FrameWidth; x++)
					{
						if (mask[y, x] && (x == 0 || y == 0 || x == blob.FrameWidth - 1 || y == blob.FrameHeight - 1 || !mask[y, x - 1] || !mask[y, x + 1] || !mask[y - 1, x] || !mask[y + 1, x]))
							border.Add(new Point2D(x + 0.5f, y + 0.5f));
					}
				outContours.Add(new Path(OrderAround(border), true));
				blob.Dispose();
			}
		}

		/// <summary>
		/// Orders points by their angle around their centre.
		/// </summary>
		private static IEnumerable<Point2D> OrderAround(List<Point2D> points)
		{
			if (points.Count == 0)
				return points;
			float cx = points.Average(p => p.X), cy = points.Average(p => p.Y);
			return points.OrderBy(p => Math.Atan2(p.Y - cy, p.X - cx));
		}

		public static void RegionBoundingBox(Region region, ref Box outBox)
		{
			var runs = region.ToArray();
			if (runs.Length == 0)
			{
				outBox = new Box(0, 0, 0, 0);
				return;
			}
			int left = runs.Min(r => r.X), right = runs.Max(r => r.X + r.Length), top = runs.Min(r => r.Y), bottom = runs.Max(r => r.Y) + 1;
			outBox = new Box(left, top, right - left, bottom - top);
		}

		public static void RegionMassCenter(Region region, out Point2D outCenter, out int outArea)
		{
			double sx = 0, sy = 0, area = 0;
			foreach (var run in region.ToArray())
			{
				area += run.Length;
				sx += run.Length * (run.X + run.Length / 2.0);
				sy += run.Length * (run.Y + 0.5);
			}
			outCenter = area > 0 ? new Point2D((float)(sx / area), (float)(sy / area)) : new Point2D();
			outArea = (int)area;
		}

		public static void TestPointInRegion(Point2D point, Region region, out bool outIsContained)
		{
			int x = (int)Math.Floor(point.X), y = (int)Math.Floor(point.Y);
			outIsContained = region.ToArray().Any(r => r.Y == y && x >= r.X && x < r.X + r.Length);
		}

		// Histograms and confusion tables ---------------------------------------------------------

		public static void AddHistograms_OfArray(IList<Histogram> histograms, Histogram outHistogram)
		{
			using (var sum = new Histogram(histograms[0]))
			{
				foreach (var histogram in histograms.Skip(1))
					for (int i = 0; i < Math.Min(sum.BinCount, histogram.BinCount); i++)
						sum[i] += histogram[i];
				outHistogram.op_Assign(sum);
			}
		}

		/// <summary>
		/// The bins from start up to (not including) end.
		/// </summary>
		public static void CropHistogram(Histogram histogram, int start, int? end, Histogram outHistogram)
		{
			int stop = Math.Min(end ?? histogram.BinCount, histogram.BinCount);
			start = Math.Max(0, Math.Min(start, stop));
			using (var result = new Histogram(histogram.DomainStart + start * histogram.BinSize, histogram.DomainStart + stop * histogram.BinSize, stop - start))
			{
				for (int i = start; i < stop; i++)
					result[i - start] = histogram[i];
				outHistogram.op_Assign(result);
			}
		}

		public static void HistogramSum(Histogram histogram, ref double outSum)
		{
			outSum = histogram.ToArray().Sum();
		}

		/// <summary>
		/// Positive samples at or above the threshold bin count as found, negative ones as false alarms.
		/// </summary>
		public static void TableOfConfusion_Histograms(Histogram positive, Histogram negative, float threshold, ConfusionTable outTable)
		{
			Func<Histogram, bool, long> count = (h, above) =>
			{
				double sum = 0;
				for (int i = 0; i < h.BinCount; i++)
				{
					if ((h.DomainStart + i * h.BinSize >= threshold) == above)
						sum += h[i];
				}
				return (long)Math.Round(sum);
			};
			TableOfConfusion_Basic(count(positive, true), count(negative, true), count(negative, false), count(positive, false), outTable);
		}

		public static void TableOfConfusion_Basic(long truePositive, long falsePositive, long trueNegative, long falseNegative, ConfusionTable outTable)
		{
			outTable.TruePositive = truePositive;
			outTable.FalsePositive = falsePositive;
			outTable.TrueNegative = trueNegative;
			outTable.FalseNegative = falseNegative;
		}
	}
}
