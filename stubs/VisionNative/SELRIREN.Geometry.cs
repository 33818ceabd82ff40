// Stand-in for the native vision library's function class, continued: drawing, geometry of
// rectangles and paths, heatmaps, the deep-learning helpers and the template-matching models.
// Template matching, calibration and edge finding are plain here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using BravaRex;
using Image = BravaRex.Image;
using Path = BravaRex.Path;
using Region = BravaRex.Region;

namespace BravaRexKit
{
	public static unsafe partial class SELRIREN
	{
		// Drawing -------------------------------------------------------------------------------

		/// <summary>
		/// Draws through System.Drawing on a copy of the image and writes the touched pixels back.
		/// </summary>
		private static void Draw(Image ioImage, Pixel color, DrawingStyle style, Action<Graphics, Pen, Brush> draw)
		{
			using (var mask = new Bitmap(ioImage.Width, ioImage.Height))
			{
				using (var graphics = Graphics.FromImage(mask))
				using (var pen = new Pen(Color.White, Math.Max(1f, style.Thickness)))
				using (var brush = new SolidBrush(Color.White))
					draw(graphics, pen, brush);
				var values = Channels(color);
				var native = Native(ioImage);
				float opacity = style.Opacity;
				for (int y = 0; y < ioImage.Height; y++)
					for (int x = 0; x < ioImage.Width; x++)
					{
						if (mask.GetPixel(x, y).A == 0)
							continue;
						for (int c = 0; c < ioImage.Depth; c++)
							Module1.SetImageValue(native, x, y, c, Get(ioImage, x, y, c) * (1 - opacity) + values[Math.Min(c, 3)] * opacity);
					}
			}
		}

		private static PointF[] Points(IEnumerable<Point2D> points)
		{
			return points.Select(p => new PointF(p.X, p.Y)).ToArray();
		}

		public static void DrawPath(Image ioImage, Path path, Pixel color, DrawingStyle style)
		{
			var points = Points(path.ToArray());
			if (points.Length < 2)
				return;
			Draw(ioImage, color, style, (g, pen, brush) =>
			{
				if (path.Closed && style.Filled)
					g.FillPolygon(brush, points);
				else if (path.Closed)
					g.DrawPolygon(pen, points);
				else
					g.DrawLines(pen, points);
			});
		}

		public static void DrawRectangle(Image ioImage, Rectangle2D rectangle, CoordinateSystem2D? alignment, Pixel color, DrawingStyle style)
		{
			var corners = Points(Corners(rectangle));
			Draw(ioImage, color, style, (g, pen, brush) =>
			{
				if (style.Filled)
					g.FillPolygon(brush, corners);
				else
					g.DrawPolygon(pen, corners);
			});
		}

		// Rectangles and paths ------------------------------------------------------------------

		/// <summary>
		/// The corners clockwise from the origin: the rectangle spans Width along its angle and
		/// Height across it.
		/// </summary>
		private static Point2D[] Corners(Rectangle2D r)
		{
			double a = r.Angle * Math.PI / 180.0;
			float ux = (float)Math.Cos(a), uy = (float)Math.Sin(a);
			return new[]
			{
				new Point2D(r.X, r.Y),
				new Point2D(r.X + ux * r.Width, r.Y + uy * r.Width),
				new Point2D(r.X + ux * r.Width - uy * r.Height, r.Y + uy * r.Width + ux * r.Height),
				new Point2D(r.X - uy * r.Height, r.Y + ux * r.Height)
			};
		}

		private static Box BoundingBox(IList<Point2D> points)
		{
			if (points.Count == 0)
				return new Box(0, 0, 0, 0);
			int left = (int)Math.Floor(points.Min(p => p.X)), top = (int)Math.Floor(points.Min(p => p.Y));
			int right = (int)Math.Ceiling(points.Max(p => p.X)), bottom = (int)Math.Ceiling(points.Max(p => p.Y));
			return new Box(left, top, right - left, bottom - top);
		}

		public static void RectangleBoundingBox(Rectangle2D rectangle, out Box outBoundingBox)
		{
			outBoundingBox = BoundingBox(Corners(rectangle));
		}

		public static void PathBoundingBox(Path path, out Box outBoundingBox)
		{
			outBoundingBox = BoundingBox(path.ToArray());
		}

		public static void TestPointInRectangle(Point2D point, Rectangle2D rectangle, out bool outIsContained)
		{
			outIsContained = InRectangle(rectangle, point.X, point.Y);
		}

		/// <summary>
		/// The point of the rectangle that the anchor names: left/centre/right along its width,
		/// top/middle/bottom across its height.
		/// </summary>
		public static void RectangleCharacteristicPoint(Rectangle2D rectangle, Anchor2D anchor, ref Point2D outPoint)
		{
			int i = (int)anchor;
			outPoint = PointAt(rectangle, (i % 3) / 2f, (i / 3) / 2f);
		}

		private static Point2D PointAt(Rectangle2D r, float u, float v)
		{
			double a = r.Angle * Math.PI / 180.0;
			float ux = (float)Math.Cos(a), uy = (float)Math.Sin(a);
			return new Point2D(r.X + ux * u * r.Width - uy * v * r.Height, r.Y + uy * u * r.Width + ux * v * r.Height);
		}

		/// <summary>
		/// The nine characteristic points; each given list receives its point, outPoints all nine.
		/// </summary>
		public static void RectangleCharacteristicPoints(Rectangle2D rectangle, IList<Point2D> outTopLeft, IList<Point2D> outTopCenter, IList<Point2D> outTopRight,
			IList<Point2D> outMiddleLeft, IList<Point2D> outMiddleCenter, IList<Point2D> outMiddleRight, IList<Point2D> outBottomLeft, IList<Point2D> outBottomCenter,
			IList<Point2D> outBottomRight, IList<Point2D> outPoints)
		{
			var outputs = new[] { outTopLeft, outTopCenter, outTopRight, outMiddleLeft, outMiddleCenter, outMiddleRight, outBottomLeft, outBottomCenter, outBottomRight };
			outPoints.Clear();
			for (int i = 0; i < 9; i++)
			{
				var point = PointAt(rectangle, (i % 3) / 2f, (i / 3) / 2f);
				outPoints.Add(point);
				if (outputs[i] != null)
					outputs[i].Add(point);
			}
		}

		/// <summary>
		/// Scales the rectangle about a centre; inverse divides instead.
		/// </summary>
		public static void RescaleRectangle(Rectangle2D rectangle, Point2D center, float scale, bool inverse, ref Rectangle2D outRectangle)
		{
			float s = inverse ? 1f / scale : scale;
			outRectangle = new Rectangle2D(new Point2D(center.X + (rectangle.X - center.X) * s, center.Y + (rectangle.Y - center.Y) * s), rectangle.Angle, rectangle.Width * s, rectangle.Height * s);
		}

		/// <summary>
		/// The distance to the nearest edge of the rectangle, 0 inside when fillInside is set.
		/// </summary>
		public static void PointToRectangleDistance(Point2D point, Rectangle2D rectangle, float resolution, bool fillInside, out float outDistance, out Segment2D outConnectingSegment)
		{
			var corners = Corners(rectangle);
			Point2D best = corners[0];
			double bestDistance = double.MaxValue;
			for (int i = 0; i < 4; i++)
			{
				Point2D a = corners[i], b = corners[(i + 1) % 4];
				double dx = b.X - a.X, dy = b.Y - a.Y, length = dx * dx + dy * dy;
				double t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((point.X - a.X) * dx + (point.Y - a.Y) * dy) / length));
				var q = new Point2D((float)(a.X + t * dx), (float)(a.Y + t * dy));
				double d = Math.Sqrt((q.X - point.X) * (q.X - point.X) + (q.Y - point.Y) * (q.Y - point.Y));
				if (d < bestDistance)
				{
					bestDistance = d;
					best = q;
				}
			}
			outDistance = fillInside && InRectangle(rectangle, point.X, point.Y) ? 0f : (float)bestDistance * resolution;
			outConnectingSegment = new Segment2D(point, best);
		}

		public static void CreateCoordinateSystemFromRectangle(Rectangle2D rectangle, Anchor2D anchor, float angleOffset, float scaleX, float scaleY, ref CoordinateSystem2D outCoordinateSystem)
		{
			var origin = new Point2D();
			RectangleCharacteristicPoint(rectangle, anchor, ref origin);
			outCoordinateSystem = new CoordinateSystem2D(origin, rectangle.Angle + angleOffset, scaleX);
		}

		/// <summary>
		/// Maps the path from the coordinate system's local frame to the image, or back when inverse.
		/// </summary>
		public static void AlignPath(Path path, CoordinateSystem2D alignment, bool inverse, Path outPath)
		{
			double a = alignment.Angle * Math.PI / 180.0, cos = Math.Cos(a), sin = Math.Sin(a);
			float s = alignment.Scale == 0 ? 1f : alignment.Scale;
			using (var result = new Path(path.ToArray().Select(p =>
			{
				if (!inverse)
					return new Point2D((float)(alignment.Origin.X + s * (p.X * cos - p.Y * sin)), (float)(alignment.Origin.Y + s * (p.X * sin + p.Y * cos)));
				double dx = (p.X - alignment.Origin.X) / s, dy = (p.Y - alignment.Origin.Y) / s;
				return new Point2D((float)(dx * cos + dy * sin), (float)(-dx * sin + dy * cos));
			}), path.Closed))
				outPath.op_Assign(result);
		}

		/// <summary>
		/// Drops the points that lie within delta of the line through their neighbours
		/// (Ramer-Douglas-Peucker).
		/// </summary>
		public static void ReducePath(Path path, float delta, Path outPath)
		{
			var points = path.ToArray();
			var keep = new bool[points.Length];
			if (points.Length > 0)
			{
				keep[0] = keep[points.Length - 1] = true;
				Reduce(points, 0, points.Length - 1, delta, keep);
			}
			using (var result = new Path(points.Where((p, i) => keep[i]), path.Closed))
				outPath.op_Assign(result);
		}

		private static void Reduce(Point2D[] points, int first, int last, float delta, bool[] keep)
		{
			double dx = points[last].X - points[first].X, dy = points[last].Y - points[first].Y, length = Math.Sqrt(dx * dx + dy * dy);
			int index = -1;
			double max = delta;
			for (int i = first + 1; i < last; i++)
			{
				double ex = points[i].X - points[first].X, ey = points[i].Y - points[first].Y;
				double d = length == 0 ? Math.Sqrt(ex * ex + ey * ey) : Math.Abs(ex * dy - ey * dx) / length;
				if (d > max)
				{
					max = d;
					index = i;
				}
			}
			if (index < 0)
				return;
			keep[index] = true;
			Reduce(points, first, index, delta, keep);
			Reduce(points, index, last, delta, keep);
		}

		/// <summary>
		/// For each point, its nearest neighbours (up to neighbourCount, no farther than maxDistance
		/// when that is above 0) and their distances.
		/// </summary>
		public static void CreatePointGraph(IList<Point2D> points, int neighbourCount, float maxDistance, IList<List<int>> outEdges, IList<List<float>> outDistances)
		{
			outEdges.Clear();
			outDistances.Clear();
			for (int i = 0; i < points.Count; i++)
			{
				var nearest = Enumerable.Range(0, points.Count).Where(j => j != i)
					.Select(j => new { j, d = (float)Math.Sqrt((points[i].X - points[j].X) * (points[i].X - points[j].X) + (points[i].Y - points[j].Y) * (points[i].Y - points[j].Y)) })
					.Where(n => maxDistance <= 0 || n.d <= maxDistance).OrderBy(n => n.d).Take(neighbourCount).ToList();
				outEdges.Add(nearest.Select(n => n.j).ToList());
				outDistances.Add(nearest.Select(n => n.d).ToList());
			}
		}

		/// <summary>
		/// Matches each ground-truth region to the prediction of its class with the largest
		/// intersection over union at or above the threshold; each prediction is used once.
		/// </summary>
		public static void FindMatchingRegions_IoU(IList<Region> groundTruth, IList<int> groundTruthClasses, IList<Region> predictions, IList<int> predictionClasses, double threshold,
			IList<int?> outMatchingIndices, IList<NullableRef<Region>> outMatchingRegions, IList<double?> outUnionSizes)
		{
			var used = new HashSet<int>();
			outMatchingIndices.Clear();
			outMatchingRegions.Clear();
			outUnionSizes.Clear();
			for (int k = 0; k < groundTruth.Count; k++)
			{
				int? best = null;
				double bestIoU = threshold, bestUnion = 0;
				Region bestIntersection = null;
				for (int i = 0; i < predictions.Count; i++)
				{
					if (used.Contains(i) || groundTruthClasses[k] != predictionClasses[i])
						continue;
					var intersection = new Region();
					RegionIntersection(groundTruth[k], predictions[i], intersection);
					double union = groundTruth[k].Area + predictions[i].Area - intersection.Area;
					double iou = union == 0 ? 0 : intersection.Area / union;
					if (iou >= bestIoU)
					{
						best = i;
						bestIoU = iou;
						bestUnion = union;
						bestIntersection = intersection;
					}
				}
				if (best.HasValue)
					used.Add(best.Value);
				outMatchingIndices.Add(best);
				outMatchingRegions.Add(best.HasValue ? new NullableRef<Region>(bestIntersection) : new NullableRef<Region>());
				outUnionSizes.Add(best.HasValue ? bestUnion : (double?)null);
			}
		}

		public static void WorldPlanePointsToImage(IList<Point2D> worldPoints, object transform, IList<Point2D> outImagePoints)
		{
			outImagePoints.Clear();
			foreach (var point in worldPoints)
				outImagePoints.Add(point);
		}

		// Filters -------------------------------------------------------------------------------

		public static void SmoothImage_Gauss(Image inImage, Region roi, float stdDevX, float? stdDevY, float kernelRelativeSize, Image outImage)
		{
			int radius = Math.Max(1, (int)Math.Ceiling(stdDevX * kernelRelativeSize * 2));
			var kernel = Enumerable.Range(-radius, 2 * radius + 1).Select(i => (float)Math.Exp(-i * i / (2.0 * stdDevX * stdDevX))).ToArray();
			float sum = kernel.Sum();
			using (var horizontal = new Image())
			{
				Produce(inImage.Width, inImage.Height, PlainType.Real, inImage.Depth, (x, y, c) => Enumerable.Range(-radius, 2 * radius + 1).Sum(i => kernel[i + radius] * Get(inImage, Clamp(x + i, inImage.Width), y, c)) / sum, horizontal);
				Produce(inImage.Width, inImage.Height, inImage.Type, inImage.Depth, (x, y, c) => Enumerable.Range(-radius, 2 * radius + 1).Sum(i => kernel[i + radius] * Get(horizontal, x, Clamp(y + i, inImage.Height), c)) / sum, outImage);
			}
		}

		public static void SmoothImage_Gauss(Image inImage, float stdDev, float kernelRelativeSize, Image outImage)
		{
			SmoothImage_Gauss(inImage, null, stdDev, null, kernelRelativeSize, outImage);
		}

		/// <summary>
		/// Stretches [inMin, inMax] of the image (its own range when they are null) to [newMin, newMax].
		/// </summary>
		public static void NormalizeImage(Image inImage, Region roi, float newMin, float newMax, float saturateBrightestFraction, float saturateDarkestFraction, float? inMin, float? inMax, Image outImage, out float outScale, out float outOffset)
		{
			float min = float.MaxValue, max = float.MinValue;
			for (int y = 0; y < inImage.Height; y++)
				for (int x = 0; x < inImage.Width; x++)
					for (int c = 0; c < inImage.Depth; c++)
					{
						float v = Get(inImage, x, y, c);
						min = Math.Min(min, v);
						max = Math.Max(max, v);
					}
			min = inMin ?? min;
			max = inMax ?? max;
			float scale = max > min ? (newMax - newMin) / (max - min) : 1f, offset = newMin - min * scale;
			Produce(inImage.Width, inImage.Height, inImage.Type, inImage.Depth, (x, y, c) => Get(inImage, x, y, c) * scale + offset, outImage);
			outScale = scale;
			outOffset = offset;
		}

		/// <summary>
		/// Plain edge finding: the outlines of the pixels where the brightness changes across their
		/// neighbours by at least edgeThreshold; the image's border is no edge.
		/// </summary>
		public static void FindEdges_Simple_Internal(Image inImage, float smoothingStdDev, float edgeThreshold, int minLength, IList<Path> outPaths)
		{
			int w = inImage.Width, h = inImage.Height;
			using (var edge = new Region())
			{
				FromMask(w, h, (x, y) =>
				{
					float gx = Mean(inImage, Clamp(x + 1, w), y) - Mean(inImage, Clamp(x - 1, w), y), gy = Mean(inImage, x, Clamp(y + 1, h)) - Mean(inImage, x, Clamp(y - 1, h));
					return Math.Sqrt(gx * gx + gy * gy) / 2 >= edgeThreshold;
				}, edge);
				var contours = new List<Path>();
				RegionContours(edge, RegionContourMode.PixelCenters, RegionConnectivity.EightDirections, contours);
				outPaths.Clear();
				foreach (var path in contours)
				{
					if (path.Size >= minLength)
						outPaths.Add(path);
					else
						path.Dispose();
				}
			}
		}

		// Heatmaps ------------------------------------------------------------------------------

		/// <summary>
		/// The colour of the palette at t in [0, 1]: blue through green and yellow to red.
		/// </summary>
		private static float[] PaletteColor(float t)
		{
			t = Math.Max(0f, Math.Min(1f, t));
			float r = Math.Min(1f, Math.Max(0f, 2f * t - 0.5f) * 2f), g = 1f - Math.Abs(2f * t - 1f), b = Math.Max(0f, 1f - 2f * t);
			return new[] { r * 255f, g * 255f, b * 255f, 255f };
		}

		/// <summary>
		/// Colours the heatmap values in [min, max] inside the mask; outside the mask transparent.
		/// </summary>
		public static void ColorizeImage(ColorizeImageState state, Image heatmap, Region mask, ColorPalette palette, bool invert, float min, float? max, Image outImage)
		{
			var inside = Mask(mask);
			float top = max ?? 255f;
			Produce(heatmap.Width, heatmap.Height, PlainType.UInt8, 4, (x, y, c) =>
			{
				if (y >= inside.GetLength(0) || x >= inside.GetLength(1) || !inside[y, x])
					return 0f;
				float t = top > min ? (Mean(heatmap, x, y) - min) / (top - min) : 1f;
				return PaletteColor(invert ? 1f - t : t)[c];
			}, outImage);
		}

		/// <summary>
		/// The origin overlaid with the heatmap's colours where it is above its minimum.
		/// </summary>
		public static void VisualizeHeatmap(Image origin, Heatmap heatmap, ColorPalette palette, int transparency, bool invert, bool drawLegend, Image outImage)
		{
			var values = Heatmap.Values(heatmap);
			float alpha = 1f - transparency / 100f;
			Produce(origin.Width, origin.Height, PlainType.UInt8, 3, (x, y, c) =>
			{
				float v = Sample(values.Image, x * (float)values.Image.Width / origin.Width, y * (float)values.Image.Height / origin.Height, 0, true);
				float background = Get(origin, x, y, origin.Depth >= 3 ? c : 0);
				if (v < values.Minimum)
					return background;
				float t = values.Maximum > values.Minimum ? (v - values.Minimum) / (values.Maximum - values.Minimum) : 1f;
				return background * (1 - alpha) + PaletteColor(invert ? 1f - t : t)[c] * alpha;
			}, outImage);
		}

		/// <summary>
		/// The heatmap resized to the origin, thresholded, optionally normalised and smoothed, and
		/// blended over it.
		/// </summary>
		public static void DL_RenderHeatmap_Internal(Image heatmap, Image origin, Region roi, int minThreshold, int? maxThreshold, bool useNormalisation, bool useSmoothing, int drawRadius, int drawStep, float opacity, Image outImage)
		{
			using (var resized = new Image())
			using (var colored = new Image())
			using (var mask = new Region())
			{
				ResizeImage(heatmap, origin.Width, origin.Height, ResizeMethod.Bilinear, resized);
				if (useSmoothing)
					SmoothImage_Gauss(resized, roi, 1, null, 1, resized);
				if (useNormalisation)
					NormalizeImage(resized, roi, 0, 255, 0, 0, null, null, resized, out _, out _);
				ThresholdToRegion(resized, roi, minThreshold, maxThreshold, 0f, mask);
				ColorizeImage(null, resized, mask, ColorPalette.MultiGradient, false, minThreshold, maxThreshold, colored);
				Produce(origin.Width, origin.Height, PlainType.UInt8, 3, (x, y, c) =>
				{
					float a = Get(colored, x, y, 3) / 255f * opacity;
					return Get(origin, x, y, origin.Depth >= 3 ? c : 0) * (1 - a) + Get(colored, x, y, c) * a;
				}, outImage);
			}
		}

		/// <summary>
		/// Minimum, mean, maximum and area of the heatmap inside roi, and its histogram of values.
		/// </summary>
		public static void DL_ObtainHeatmapStats_Internal(Image heatmap, Region roi, out float outMin, out float outAverage, out float outMax, out int outArea, Histogram outHistogram)
		{
			var values = RoiValues(heatmap, roi);
			outArea = values.Count;
			outMin = values.Count > 0 ? values.Min() : 0f;
			outMax = values.Count > 0 ? values.Max() : 0f;
			outAverage = values.Count > 0 ? values.Average() : 0f;
			if (outHistogram != null)
			{
				using (var histogram = new Histogram(0f, 256f, 256))
				{
					foreach (var v in values)
						histogram[Clamp((int)v, 256)] += 1;
					outHistogram.op_Assign(histogram);
				}
			}
		}

		private static List<float> RoiValues(Image image, Region roi)
		{
			var inside = roi != null ? Mask(roi) : null;
			var values = new List<float>();
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
				{
					if (inside == null || (y < inside.GetLength(0) && x < inside.GetLength(1) && inside[y, x]))
						values.Add(Mean(image, x, y));
				}
			return values;
		}

		/// <summary>
		/// The score of a heatmap: its maximum inside roi.
		/// </summary>
		public static void DL_ScoreHeatmap2_Internal(Image heatmap, Region roi, out float outScore)
		{
			var values = RoiValues(heatmap, roi);
			outScore = values.Count > 0 ? values.Max() : 0f;
		}

		/// <summary>
		/// The score of a heatmap: the share of roi above threshold, widened by sigma.
		/// </summary>
		public static void DL_ScoreHeatmap3_Internal(Image heatmap, Region roi, float? threshold, float? sigma, out float outScore)
		{
			var values = RoiValues(heatmap, roi);
			float limit = (threshold ?? 127.5f) - (sigma ?? 0f);
			outScore = values.Count > 0 ? values.Count(v => v >= limit) / (float)values.Count : 0f;
		}

		/// <summary>
		/// Histograms of heatmap values inside (positive) and outside (negative) the marked regions,
		/// each region shrunk by the tolerance, and their confusion table at the threshold.
		/// </summary>
		public static void DL_Score_DF(IList<Image> heatmaps, float threshold, IList<Region> markedRegions, Region roi, int tolerance, ConfusionTable outTable, Histogram outPositive, Histogram outNegative, IList<Histogram> outPerClass)
		{
			using (var positive = new Histogram(0f, 256f, 256))
			using (var negative = new Histogram(0f, 256f, 256))
			{
				for (int k = 0; k < heatmaps.Count; k++)
				{
					var heatmap = heatmaps[k];
					using (var perClass = new Histogram(0f, 256f, 256))
					{
						var marked = k < markedRegions.Count ? Mask(markedRegions[k]) : new bool[0, 0];
						var inside = roi != null ? Mask(roi) : null;
						for (int y = 0; y < heatmap.Height; y++)
							for (int x = 0; x < heatmap.Width; x++)
							{
								if (inside != null && (y >= inside.GetLength(0) || x >= inside.GetLength(1) || !inside[y, x]))
									continue;
								int bin = Clamp((int)Mean(heatmap, x, y), 256);
								bool isMarked = y < marked.GetLength(0) && x < marked.GetLength(1) && marked[y, x];
								(isMarked ? positive : negative)[bin] += 1;
								perClass[bin] += isMarked ? 1 : 0;
							}
						outPerClass.Add(new Histogram(perClass));
					}
				}
				outPositive.op_Assign(positive);
				outNegative.op_Assign(negative);
				TableOfConfusion_Histograms(positive, negative, threshold, outTable);
			}
		}

		// Deep-learning preprocessing -----------------------------------------------------------

		/// <summary>
		/// Grey images are kept, colour ones become RGB; scaled by scale.
		/// </summary>
		public static void DL_PreprocessTrainingImage_Internal(Image inImage, bool keepAlpha, int interpolation, float scale, Image outImage)
		{
			using (var channels = new Image())
			{
				if (inImage.Depth == 4 && !keepAlpha)
					SelectChannels(inImage, 3, channels);
				else
					channels.op_Assign(inImage);
				ResizeImage(channels, Math.Max(1, (int)Math.Round(inImage.Width * scale)), Math.Max(1, (int)Math.Round(inImage.Height * scale)), ResizeMethod.Bilinear, outImage);
			}
		}

		/// <summary>
		/// The image with everything outside roi cleared to the pixel given.
		/// </summary>
		public static void DL_ClearImageOutsideRoi_Internal(Image inImage, Region roi, Pixel color, Image outImage)
		{
			var inside = Mask(roi);
			var values = Channels(color);
			Produce(inImage.Width, inImage.Height, inImage.Type, inImage.Depth, (x, y, c) => y < inside.GetLength(0) && x < inside.GetLength(1) && inside[y, x] ? Get(inImage, x, y, c) : values[Math.Min(c, 3)], outImage);
		}

		/// <summary>
		/// The image placed back into the rectangle of a frame of the original size.
		/// </summary>
		public static void DL_Preprocessing_UncropImageToRectangle(Image inImage, int width, int height, Rectangle2D rectangle, Image outImage)
		{
			Box box;
			RectangleBoundingBox(rectangle, out box);
			using (var resized = new Image())
			{
				ResizeImage(inImage, Math.Max(1, box.Width), Math.Max(1, box.Height), ResizeMethod.Bilinear, resized);
				UncropImage(resized, box, width, height, outImage);
			}
		}

		/// <summary>
		/// Applies a preprocessing script: one step a line, "resize W H", "gray" or "normalize"; the
		/// image is first cut to the roi's bounding box when a roi is given.
		/// </summary>
		public static void DL_PreprocessImage_Internal(Image inImage, NullableRef<Region> roi, string script, Image outImage, int interpolation)
		{
			using (var work = new Image(inImage))
			{
				if (roi != null && roi.HasValue)
				{
					Box box = new Box();
					RegionBoundingBox(roi.Value, ref box);
					CropImageToRectangle(inImage, new Rectangle2D(box.X, box.Y, 0f, box.Width, box.Height), CropScaleMode.InputScale, InterpolationMethod.Bilinear, 0f, new Pixel(), work);
				}
				DL_Preprocess_Internal(work, script, outImage);
			}
		}

		public static void DL_Preprocess_Internal(Image inImage, string parameters, Image outImage)
		{
			using (var work = new Image(inImage))
			{
				foreach (var line in (parameters ?? "").Split(new[] { '\n', ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					var words = line.Trim().Split(' ');
					if (words[0] == "resize" && words.Length >= 3)
						ResizeImage(work, int.Parse(words[1]), int.Parse(words[2]), ResizeMethod.Bilinear, work);
					else if (words[0] == "gray")
						AverageChannels(work, work);
					else if (words[0] == "normalize")
						NormalizeImage(work, null, 0, 255, 0, 0, null, null, work, out _, out _);
				}
				outImage.op_Assign(work);
			}
		}

		/// <summary>
		/// An image from a numpy array (the .npy format: magic, header dict, data), shaped
		/// (height, width) or (height, width, channels); raw 32-bit floats without the header.
		/// </summary>
		public static void DL_ParseImageFromNumpy_Internal(IntPtr data, int width, int height, Image outImage)
		{
			byte* bytes = (byte*)data;
			string descr = "<f4";
			int channels = 1;
			if (bytes[0] == 0x93 && bytes[1] == (byte)'N')
			{
				int headerLength = bytes[6] == 1 ? bytes[8] | (bytes[9] << 8) : bytes[8] | (bytes[9] << 8) | (bytes[10] << 16) | (bytes[11] << 24);
				int headerStart = bytes[6] == 1 ? 10 : 12;
				string header = Encoding.ASCII.GetString(bytes + headerStart, headerLength);
				descr = header.Split(new[] { "'descr':" }, StringSplitOptions.None)[1].Trim().Split('\'')[1];
				var shape = header.Split(new[] { "'shape':" }, StringSplitOptions.None)[1].Split('(', ')')[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s.Trim())).ToArray();
				height = shape[0];
				width = shape.Length > 1 ? shape[1] : 1;
				channels = shape.Length > 2 ? shape[2] : 1;
				bytes += headerStart + headerLength;
			}
			byte* values = bytes;
			Func<int, float> read;
			switch (descr.Substring(1))
			{
			case "u1": read = i => values[i]; break;
			case "i1": read = i => ((sbyte*)values)[i]; break;
			case "u2": read = i => ((ushort*)values)[i]; break;
			case "i2": read = i => ((short*)values)[i]; break;
			case "i4": read = i => ((int*)values)[i]; break;
			case "f8": read = i => (float)((double*)values)[i]; break;
			default: read = i => ((float*)values)[i]; break;
			}
			PlainType type = descr.EndsWith("u1") ? PlainType.UInt8 : PlainType.Real;
			Produce(width, height, type, channels, (x, y, c) => read((y * width + x) * channels + c), outImage);
		}

		/// <summary>
		/// The model size in megabytes: a feature vector for each cell of each feature map level.
		/// </summary>
		public static void DL_CalculateDA7ModelSize_Internal(int width, int height, int downsample, IList<int> featureMapLevels, int maxTranslation, int featureVectorLength, out float outSize)
		{
			double cells = 0;
			foreach (int level in featureMapLevels)
			{
				int factor = Math.Max(1, downsample) << level;
				cells += Math.Ceiling((double)width / factor) * Math.Ceiling((double)height / factor) * (2 * maxTranslation + 1);
			}
			outSize = (float)(cells * featureVectorLength * 4 / (1024.0 * 1024.0));
		}

		// Template matching models (plain) ------------------------------------------------------

		private static int threadCount = Environment.ProcessorCount;

		public static int GetParallelComputingThreadsCount()
		{
			return threadCount;
		}

		public static void SetParallelComputing(bool enabled, int threadsCount)
		{
			threadCount = enabled ? Math.Max(1, threadsCount) : 1;
		}

		public static void DischargeSELRIRENImageMemoryPools()
		{
		}

		/// <summary>
		/// A plain model keeps the template it was made from.
		/// </summary>
		private class TemplateModel : ICloneable
		{
			public Image Template;

			public object Clone()
			{
				return new TemplateModel { Template = new Image(Template) };
			}

			public override bool Equals(object obj)
			{
				var other = obj as TemplateModel;
				return other != null && Template.Equals(other.Template);
			}

			public override int GetHashCode()
			{
				return 1;
			}
		}

		/// <summary>
		/// Keeps the roi's part of the image as the model, and the pyramid of halved images.
		/// </summary>
		private static void CreateTemplate(IntPtr model, Image image, Region roi, int minPyramidLevel, int? maxPyramidLevel, IList<Image> pyramid, out Point2D center)
		{
			Box box = new Box();
			RegionBoundingBox(roi, ref box);
			var template = new Image();
			CropImageToRectangle(image, new Rectangle2D(box.X, box.Y, 0f, Math.Max(1, box.Width), Math.Max(1, box.Height)), CropScaleMode.InputScale, InterpolationMethod.NearestNeighbour, 0f, new Pixel(), template);
			Module1.SetObject(model.ToPointer(), new TemplateModel { Template = template });
			int area;
			RegionMassCenter(roi, out center, out area);
			if (pyramid != null)
			{
				pyramid.Clear();
				var level = new Image(image);
				for (int i = 0; i <= (maxPyramidLevel ?? minPyramidLevel); i++)
				{
					pyramid.Add(level);
					var next = new Image();
					ResizeImage(level, Math.Max(1, level.Width / 2), Math.Max(1, level.Height / 2), ResizeMethod.Bilinear, next);
					level = next;
				}
				level.Dispose();
			}
		}

		public static void CreateGrayModel(Image image, Region roi, Rectangle2D? referenceFrame, int minPyramidLevel, int? maxPyramidLevel, float minAngle, float maxAngle, float anglePrecision, float minScale, float maxScale, float scalePrecision, GrayModel outModel, out Point2D outCenter, IList<Image> outPyramid)
		{
			CreateTemplate(outModel.Handle, image, roi, minPyramidLevel, maxPyramidLevel, outPyramid, out outCenter);
		}

		public static void CreateGrayModel2(Image image, Region roi, Rectangle2D? referenceFrame, int minPyramidLevel, int? maxPyramidLevel, float minAngle, float maxAngle, float anglePrecision, float minScale, float maxScale, float scalePrecision, GrayModel2 outModel, out Point2D outCenter, IList<Image> outPyramid)
		{
			CreateTemplate(outModel.Handle, image, roi, minPyramidLevel, maxPyramidLevel, outPyramid, out outCenter);
		}

		public static void CreateEdgeModel1(Image image, Region roi, Rectangle2D? referenceFrame, int minPyramidLevel, int? maxPyramidLevel, float smoothingStdDev, float edgeThreshold, float edgeHysteresis, float minAngle, float maxAngle, float anglePrecision, float minScale, float maxScale, float scalePrecision, float edgeCompleteness, SafeNullableRef<EdgeModel> outModel, out Point2D? outCenter, SafeNullableRef<SafeList<Path>> outEdges, SafeNullableRef<SafeList<Image>> outPyramid)
		{
			var model = new EdgeModel();
			outCenter = CreateEdgeTemplate(model.Handle, image, roi, minPyramidLevel, maxPyramidLevel, edgeThreshold, outEdges, outPyramid);
			outModel.Reset(model);
		}

		public static void CreateEdgeModel2(Image image, Region roi, Rectangle2D? referenceFrame, int minPyramidLevel, int? maxPyramidLevel, float smoothingStdDev, float edgeThreshold, float edgeHysteresis, float minAngle, float maxAngle, float anglePrecision, float minScale, float maxScale, float scalePrecision, float edgeCompleteness, SafeNullableRef<EdgeModel2> outModel, out Point2D? outCenter, SafeNullableRef<SafeList<Path>> outEdges, SafeNullableRef<SafeList<Image>> outPyramid)
		{
			var model = new EdgeModel2();
			outCenter = CreateEdgeTemplate(model.Handle, image, roi, minPyramidLevel, maxPyramidLevel, edgeThreshold, outEdges, outPyramid);
			outModel.Reset(model);
		}

		public static void CreateEdgeModel_Elastic(Image image, Region roi, Rectangle2D? referenceFrame, AngleDifferenceTolerance gradientTolerance, float smoothingStdDev, float edgeThreshold, float edgeHysteresis, float minAngle, float maxAngle, float minScale, float maxScale, SafeNullableRef<EdgeModel_Elastic> outModel, out Point2D? outCenter, SafeNullableRef<SafeList<Path>> outEdges)
		{
			var model = new EdgeModel_Elastic();
			outCenter = CreateEdgeTemplate(model.Handle, image, roi, 0, 0, edgeThreshold, outEdges, null);
			outModel.Reset(model);
		}

		private static Point2D? CreateEdgeTemplate(IntPtr model, Image image, Region roi, int minPyramidLevel, int? maxPyramidLevel, float edgeThreshold, SafeNullableRef<SafeList<Path>> outEdges, SafeNullableRef<SafeList<Image>> outPyramid)
		{
			var pyramid = outPyramid != null ? new SafeList<Image>() : null;
			Point2D center;
			CreateTemplate(model, image, roi, minPyramidLevel, maxPyramidLevel, pyramid, out center);
			if (pyramid != null)
				outPyramid.Reset(pyramid);
			var edges = new SafeList<Path>();
			using (var template = new Image(Module1.GetObject<TemplateModel>(model.ToPointer()).Template))
				FindEdges_Simple_Internal(template, 1f, edgeThreshold, 0, edges);
			// The template is the roi's box cut out of the image: its edges go back to image coordinates.
			Box box = new Box();
			RegionBoundingBox(roi, ref box);
			foreach (var path in edges)
				AlignPath(path, new CoordinateSystem2D(new Point2D(box.X, box.Y)), false, path);
			outEdges.Reset(edges);
			return center;
		}

		private static long ModelSize(IntPtr model)
		{
			var template = Module1.GetObject<TemplateModel>(model.ToPointer());
			return template == null ? 0 : template.Template.Width * template.Template.Height * template.Template.Depth;
		}

		public static void GrayModelByteSize(GrayModel model, ref long outSize) { outSize = ModelSize(model.Handle); }

		public static void GrayModel2ByteSize(GrayModel2 model, ref long outSize) { outSize = ModelSize(model.Handle); }

		public static void EdgeModelByteSize(EdgeModel model, ref long outSize) { outSize = ModelSize(model.Handle); }

		public static void EdgeModel2ByteSize(EdgeModel2 model, ref long outSize) { outSize = ModelSize(model.Handle); }

		public static void EdgeModel_ElasticByteSize(EdgeModel_Elastic model, ref long outSize) { outSize = ModelSize(model.Handle); }
	}
}
