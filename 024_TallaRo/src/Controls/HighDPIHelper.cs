/*
 * Scales pixel sizes, coordinates and images by the ratio of the display's horizontal DPI to the
 * 96-DPI baseline. That ratio is measured once and shared by every method. All Rescale overloads
 * reduce to the int and float forms, which multiply by an explicit factor or, when none is given,
 * by that ratio. The image methods compute a target size this way, can first pick the
 * closest-resolution bitmap from a set, and redraw the image at that size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static System.Math;

namespace TallaRo.Controls
{
	public static class HighDPIHelper
	{
		private static readonly float relativeDpi;

		/// <summary>
		/// Reads DpiX from a graphics context over a throwaway 1x1 bitmap; at 144 DPI the ratio is
		/// 144 / 96 = 1.5.
		/// </summary>
		static HighDPIHelper()
		{
			using (var b = new Bitmap(1,1))
				using (var g = Graphics.FromImage(b))
					relativeDpi = g.DpiX / 96f;
		}

		public static float RelativeDPI => relativeDpi;

		/// <summary>
		/// Stretches the whole source over the whole new bitmap with bicubic interpolation; the
		/// returned bitmap is new and belongs to the caller.
		/// </summary>
		static Bitmap ScaleImage_Internal(Image image, Size destinationSize)
		{
			var scaledImage = new Bitmap(destinationSize.Width, destinationSize.Height);
			using (var graphics = Graphics.FromImage(scaledImage))
			{
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				graphics.DrawImage(image, new Rectangle(Point.Empty, scaledImage.Size), new Rectangle(Point.Empty, image.Size), GraphicsUnit.Pixel);
			}
			return scaledImage;
		}
		public static Bitmap ScaleImage(Image image, Size size) => ScaleImage_Internal(image, Rescale(size));

		public static Bitmap ScaleImage(this Image image, float? factor = null) => ScaleImage_Internal(image, Rescale(image.Size, factor));

		/// <summary>
		/// Ranks images by width relative to baseImage and returns the first whose ratio reaches
		/// the DPI ratio, else the widest: base 16 px with alternatives of 24 and 32 px gives 1,
		/// 1.5, 2, so ratio 1.25 picks 24 px and 2.5 picks 32 px.
		/// </summary>
		public static Bitmap SelectImage(Bitmap baseImage, params Bitmap[] alternativeImages)
		{
			var images = new List<Bitmap>();
			images.Add(baseImage);
			images.AddRange(alternativeImages);
			var imagesWithDPI = images.Select(i => new KeyValuePair<float, Bitmap>((float)i.Width / baseImage.Width, i)).OrderBy(j => j.Key);
			return imagesWithDPI.First(i => i.Key >= relativeDpi || i.Key == imagesWithDPI.Last().Key).Value;
		}

		/// <summary>
		/// The chosen image is always redrawn at the base size times the DPI ratio, e.g. the 24 px
		/// pick becomes 20 px at 1.25.
		/// </summary>
		public static Bitmap SelectAndScaleImage(Bitmap baseImage, params Bitmap[] alternativeImages) => ScaleImage_Internal(SelectImage(baseImage, alternativeImages), Rescale(baseImage.Size));

		/// <summary>
		/// Scales the distance from origin and truncates toward zero: size 110, origin 100, factor
		/// 1.5 gives 100 - 1.5 * (-10) = 115; size 10 at 1.25 gives 12.5, returned as 12.
		/// </summary>
		public static int Rescale(int size,  float? factor = null, int origin = 0) => (int)(origin - (factor ?? relativeDpi) * (origin - size));
		public static float Rescale(float size, float? factor = null) => (factor ?? relativeDpi) * size;

		public static Size Rescale(Size val, float? factor = null) => new Size(Rescale(val.Width, factor), Rescale(val.Height ,factor));

		public static Point Rescale(Point val, float? factor = null) => new Point(Rescale(val.X, factor), Rescale(val.Y, factor));

		public static PointF Rescale(PointF val, float? factor = null) => new PointF(Rescale(val.X, factor), Rescale(val.Y, factor));

		public static Rectangle Rescale(Rectangle val, float? factor = null) => new Rectangle(Rescale(val.X, factor), Rescale(val.Y, factor), Rescale(val.Width, factor), Rescale(val.Height, factor));

		public static Padding Rescale(Padding val, float? factor = null) => new Padding(Rescale(val.Left, factor), Rescale(val.Top, factor), Rescale(val.Right, factor), Rescale(val.Bottom, factor));

		public static float[] Rescale(float[] val, float? factor = null) {
			var rescaledVal = new float[val.Length];
			for (var i = 0; i < val.Length; i++)
				rescaledVal[i] = Rescale(val[i], factor);
			return rescaledVal;
		}

	}

}
