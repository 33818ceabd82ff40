/*
 * Wraps a native image and fills it from a raw pointer, a managed byte array or a GDI+ bitmap. Its
 * properties read size and format straight from the native structure. The public Reset overloads
 * validate their input and then funnel into the private Reset, which hands one data source to
 * Module1.ResetImage. Bitmap input first passes through GetImageDetails, which maps the GDI+ pixel
 * format to a plain type, a channel depth and a row pitch.
 */
using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using selriren;

namespace BravaRex
{
	[DebuggerDisplay("Width={Width}, Height={Height}, Pitch={Pitch}, Depth={Depth}, PixelSize={PixelSize}")]
	public partial class Image : ImageBase
	{
		/// <summary>
		/// Returns the bytes per channel: 1 for 8-bit types, 2 for 16-bit types, 4 for Int32 and
		/// Real, and -1 for any other type.
		/// </summary>
		private int SizeOf(PlainType pType)
		{
			this.AssertDisposed();
			switch (pType)
			{
			case PlainType.Int8:
			case PlainType.UInt8:
				return 1;
			case PlainType.Int16:
			case PlainType.UInt16:
				return 2;
			case PlainType.Int32:
			case PlainType.Real:
				return 4;
			}
			return -1;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool GetImageDetails(BitmapData bitmapData, System.Drawing.Imaging.ColorPalette palette, out PlainType type, out int depth, out int pitch, out byte[] data, out IntPtr dataPtr)
		{
			// Only one of data and dataPtr gets set below: indexed formats produce a converted
			// managed array, while direct formats point at the locked scan lines.
			data = null;
			dataPtr = IntPtr.Zero;
			switch (bitmapData.PixelFormat)
			{
			case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
				type = PlainType.UInt8;
				depth = Module1.GetPaletteKind(palette);
				data = Module1.ConvertToUnindexed(bitmapData, palette, 1, depth);
				pitch = bitmapData.Width;
				return true;
			case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
				type = PlainType.UInt8;
				depth = Module1.GetPaletteKind(palette);
				data = Module1.ConvertToUnindexed(bitmapData, palette, 4, depth);
				// The pitch of the converted array is the width times the palette depth, e.g.
				// width 10 at depth 3 gives 30 bytes per row.
				pitch = bitmapData.Width * depth;
				return true;
			case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
				type = PlainType.UInt8;
				depth = Module1.GetPaletteKind(palette);
				data = Module1.ConvertToUnindexed(bitmapData, palette, 8, depth);
				pitch = bitmapData.Width * depth;
				return true;
			case System.Drawing.Imaging.PixelFormat.Format16bppGrayScale:
				type = PlainType.UInt16;
				depth = 1;
				dataPtr = bitmapData.Scan0;
				pitch = bitmapData.Stride;
				return true;
			case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
				type = PlainType.UInt8;
				depth = 3;
				dataPtr = bitmapData.Scan0;
				// Direct formats keep the bitmap's own memory and stride, which GDI+ pads to a
				// multiple of four bytes. For example, a 101-pixel 24-bit row has a stride of 304,
				// not 303.
				pitch = bitmapData.Stride;
				return true;
			case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
				type = PlainType.UInt8;
				depth = 4;
				dataPtr = bitmapData.Scan0;
				pitch = bitmapData.Stride;
				return true;
			case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
				type = PlainType.UInt8;
				depth = 4;
				dataPtr = bitmapData.Scan0;
				pitch = bitmapData.Stride;
				return true;
			case System.Drawing.Imaging.PixelFormat.Format48bppRgb:
				type = PlainType.UInt16;
				depth = 3;
				dataPtr = bitmapData.Scan0;
				pitch = bitmapData.Stride;
				return true;
			case System.Drawing.Imaging.PixelFormat.Format64bppArgb:
				type = PlainType.UInt16;
				depth = 4;
				dataPtr = bitmapData.Scan0;
				pitch = bitmapData.Stride;
				return true;
			}
			// Any other format reports failure with zeroed outputs, which the bitmap constructor
			// turns into a NotSupportedException.
			type = PlainType.UInt8;
			depth = 0;
			pitch = 0;
			return false;
		}

		public void Reset(int width, int height, int pitch, PlainType type, int depth, IntPtr dataPointer)
		{
			this.AssertDisposed();
			if (dataPointer == IntPtr.Zero)
			{
				throw new ArgumentException("Cannot use zero pointer as an image data.", "dataPointer");
			}
			this.Reset(width, height, pitch, type, depth, null, dataPointer);
		}

		public void Reset(int width, int height, int pitch, PlainType type, int depth, byte[] data)
		{
			this.AssertDisposed();
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			// The array must hold at least height rows of pitch bytes, e.g. height 2 with pitch 30
			// needs 60 bytes or more.
			if (data.Length < height * pitch)
			{
				throw new ArgumentException(string.Format("Byte array in 'data' is not big enough to contain image with pitch={0} and height={1}.", pitch, height), "data");
			}
			this.Reset(width, height, pitch, type, depth, data, IntPtr.Zero);
		}

		public unsafe int Width
		{
			get
			{
				this.AssertDisposed();
				// Width is read as the first int of the native image structure.
				int result = *(int*)base.GetNativePtr();
				GC.KeepAlive(this);
				return result;
			}
		}

		[SpecialName]
		public unsafe void op_Assign(Image other)
		{
			this.AssertDisposed();
			// Always copies the other image's native contents, whatever its ownership;
			// GetNativeRef on other throws if it is disposed.
			selriren.Image* nativeRef = other.GetNativeRef();
			Module1.CopyImage(base.GetNativeRef(), nativeRef);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Module1.NewImage supplies the native image, and the single-pointer handle chain makes
		/// this wrapper its owner.
		/// </summary>
		public unsafe Image() : base(Module1.NewImage())
		{
		}

		public Image(int width, int height, PlainType type, int depth) : this()
		{
			this.Reset(width, height, type, depth);
		}

		public Image(int width, int height, int pitch, PlainType type, int depth, byte[] data) : this()
		{
			this.Reset(width, height, pitch, type, depth, data);
		}

		public Image(Image other) : this()
		{
			this.op_Assign(other);
		}

		/// <summary>
		/// A copy of the bitmap's pixels, red first.
		/// </summary>
		public unsafe Image(System.Drawing.Bitmap bitmap) : this()
		{
			BitmapData bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
			try
			{
				// The palette is passed only when the format's name contains Indexed; every other
				// format gets null.
				if (!this.GetImageDetails(bitmapData, bitmap.PixelFormat.ToString().Contains("Indexed") ? bitmap.Palette : null, out PlainType type, out int depth, out int pitch, out byte[] data, out IntPtr dataPtr))
				{
					throw new NotSupportedException("Unsupported pixel format: " + bitmap.PixelFormat);
				}
				this.Reset(bitmap.Width, bitmap.Height, pitch, type, depth, data, dataPtr);
				// Direct formats keep the bitmap's blue-green-red byte order, so their channels
				// are swapped after loading; converted indexed data is left as it was returned.
				if (data == null)
				{
					Module1.SwapRedBlue(base.GetNativeRef());
				}
			}
			finally
			{
				// Runs in finally, so the bitmap is unlocked even when the format is unsupported
				// or ResetImage throws.
				bitmap.UnlockBits(bitmapData);
			}
		}

		private unsafe void Reset(int width, int height, int pitch, PlainType type, int depth, byte[] data, IntPtr dataPointer)
		{
			this.AssertDisposed();
			// Pinning keeps a managed array from moving during the native call. A null array gives
			// a null pointer, and dataPointer is then used instead.
			fixed (byte* bytes = data)
			{
				Module1.ResetImage(base.GetNativeRef(), width, height, pitch, type, depth, data != null ? bytes : (byte*)dataPointer);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Gives the image a new format with zeroed pixels.
		/// </summary>
		public void Reset(int width, int height, PlainType type, int depth)
		{
			this.AssertDisposed();
			// Zero width or height is accepted, but depth must be between 1 and 4.
			if (width < 0 || height < 0 || depth < 1 || depth > 4)
			{
				throw new ArgumentException("Invalid image format.");
			}
			this.Reset(width, height, 0, type, depth, null, IntPtr.Zero);
		}

		public unsafe int Height { get { this.AssertDisposed(); return base.GetNativePtr()->Height; } }

		public unsafe int Pitch { get { this.AssertDisposed(); return base.GetNativePtr()->Pitch; } }

		public unsafe int Depth { get { this.AssertDisposed(); return base.GetNativePtr()->Depth; } }

		public unsafe PlainType Type { get { this.AssertDisposed(); return base.GetNativePtr()->Type; } }

		/// <summary>
		/// Bytes per pixel, e.g. UInt16 at depth 3 gives 2 × 3 = 6; an unlisted type makes the
		/// result negative.
		/// </summary>
		public int PixelSize { get { return this.Depth * this.SizeOf(this.Type); } }

		public unsafe IntPtr Data { get { this.AssertDisposed(); return (IntPtr)base.GetNativePtr()->Data; } }

		public ImageFormat Format { get { return new ImageFormat(this.Width, this.Height, this.Type, this.Depth, 1); } }

		/// <summary>
		/// Whether the image holds any pixels.
		/// </summary>
		public unsafe bool Valid { [return: MarshalAs(UnmanagedType.U1)] get { this.AssertDisposed(); return base.GetNativePtr()->Data != null && this.Width > 0 && this.Height > 0; } }

		/// <summary>
		/// A new bitmap of the image: 8-bit gray, RGB or ARGB.
		/// </summary>
		public unsafe System.Drawing.Bitmap CreateBitmap()
		{
			this.AssertDisposed();
			System.Drawing.Bitmap result = Module1.CreateBitmap(base.GetNativeRef());
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Saves the image to a file; the extension chooses the format.
		/// </summary>
		public void Save(string fileName)
		{
			// Delegates to BravaRexKit.SELRIREN.SaveImage without a disposal check of its own.
			BravaRexKit.SELRIREN.SaveImage(this, fileName);
		}
	}
}
