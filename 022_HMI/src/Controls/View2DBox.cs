using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using VideoBoxBase;

namespace HMI.Controls
{
	/// <summary>
	/// How a <see cref="View2DBox"/> first shows its image: fitted to the control, or pixel for pixel.
	/// </summary>
	public enum ZoomingVideoBoxSizeMode
	{
		FullSize,
		OriginalSize,
	}

	/// <summary>
	/// Shows an image and up to 16 layers of geometric data drawn over it.
	/// </summary>
	[HMIToolbox("Image Views")]
	[ToolboxBitmap(typeof(System.Windows.Forms.PictureBox))]
	public class View2DBox : ZoomingVideoBoxBase
	{
		private static readonly Color[] dataColors = { Color.Lime, Color.Red, Color.Yellow, Color.Cyan, Color.Magenta, Color.Orange, Color.DeepSkyBlue, Color.White, Color.LightGreen, Color.Pink, Color.Gold, Color.Aquamarine, Color.Violet, Color.Coral, Color.LightBlue, Color.Khaki };
		private readonly View2DBoxPrimitive[] data = new View2DBoxPrimitive[16];
		private Image image;
		private ZoomingVideoBoxSizeMode initialSizeMode = ZoomingVideoBoxSizeMode.FullSize;

		public View2DBox()
		{
			for (int i = 0; i < data.Length; ++i)
				data[i] = new View2DBoxPrimitive(this, i + 1) { Color = dataColors[i] };
			SizeMode = ZoomingVideoBoxMode.FitToWindow;
		}

		[Category("Behavior")]
		[HMIBrowsable(true)]
		[DefaultValue(ZoomingVideoBoxSizeMode.FullSize)]
		public ZoomingVideoBoxSizeMode InitialSizeMode
		{
			get { return initialSizeMode; }
			set
			{
				initialSizeMode = value;
				SizeMode = value == ZoomingVideoBoxSizeMode.FullSize ? ZoomingVideoBoxMode.FitToWindow : ZoomingVideoBoxMode.OriginalSize;
			}
		}

		/// <summary>
		/// The image shown; its pixels are copied to the display.
		/// </summary>
		[Category("Data")]
		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In)]
		[DefaultValue(null)]
		public new Image Image
		{
			get { return image; }
			set
			{
				image = value;
				Bitmap bitmap = value as Bitmap ?? (value == null ? null : new Bitmap(value));
				if (bitmap == null)
				{
					SetImage(0, 0, 3, ImagePixelType.UInt8, 0, IntPtr.Zero);
					return;
				}
				int width = bitmap.Width, height = bitmap.Height;
				byte[] rgb = new byte[width * height * 3];
				BitmapData bd = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				unsafe
				{
					for (int y = 0; y < height; ++y)
						for (int x = 0; x < width; ++x)
						{
							byte* p = (byte*)bd.Scan0 + y * bd.Stride + x * 4;
							for (int c = 0; c < 3; ++c)
								rgb[(y * width + x) * 3 + c] = p[2 - c];
						}
					bitmap.UnlockBits(bd);
					fixed (byte* ptr = rgb)
						SetImage(width, height, 3, ImagePixelType.UInt8, width * 3, ptr);
				}
				if (bitmap != value)
					bitmap.Dispose();
			}
		}

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data1 { get { return data[0]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data2 { get { return data[1]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data3 { get { return data[2]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data4 { get { return data[3]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data5 { get { return data[4]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data6 { get { return data[5]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data7 { get { return data[6]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data8 { get { return data[7]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data9 { get { return data[8]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data10 { get { return data[9]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data11 { get { return data[10]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data12 { get { return data[11]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data13 { get { return data[12]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data14 { get { return data[13]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data15 { get { return data[14]; } }

		[HMIBrowsable(true), HMIPortProperty(HMIPortDirection.In), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View2DBoxPrimitive Data16 { get { return data[15]; } }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				foreach (View2DBoxPrimitive primitive in data)
					primitive.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// One layer of a <see cref="View2DBox"/>.
	/// </summary>
	public class View2DBoxPrimitive : VideoBoxPrimitive
	{
		public View2DBoxPrimitive(VideoBoxBase.VideoBoxBase parent, int zOrder)
			: base(parent, zOrder)
		{
		}
	}

	/// <summary>
	/// A layer coloured by the pass or fail status of the items it shows: the statuses are given
	/// per position of the source list, and each drawn item keeps the list position it came from.
	/// </summary>
	public class View2DBoxPassFailPrimitive : View2DBoxPrimitive
	{
		private int[] indices;

		public View2DBoxPassFailPrimitive(VideoBoxBase.VideoBoxBase parent, int zOrder)
			: base(parent, zOrder)
		{
		}

		public Color PassColor { get; set; } = Color.Lime;
		public Color FailColor { get; set; } = Color.Red;

		/// <summary>
		/// Pass status of each item of the source list; null means all passed.
		/// </summary>
		public bool[] Statuses { get; set; }

		public int[] InitArrayItemIndicesBuffer(int count)
		{
			indices = new int[count];
			return indices;
		}

		/// <summary>
		/// Drawn items are the list's items in order.
		/// </summary>
		public void ResetArrayItemIndices()
		{
			indices = null;
		}

		/// <summary>
		/// The fail colour when any drawn item failed, else the pass colour.
		/// </summary>
		public void UpdateStatusColor()
		{
			bool failed = false;
			if (Statuses != null)
				for (int i = 0; i < (indices != null ? indices.Length : Statuses.Length); ++i)
				{
					int index = indices != null ? indices[i] : i;
					failed |= index < Statuses.Length && !Statuses[index];
				}
			Color = failed ? FailColor : PassColor;
		}
	}
}
