// Stand-in for the native vision library: images and regions held in native memory with the
// layout 003's managed side reads (an image starts with its width), their copy, equality and
// release, and the conversion to and from System.Drawing bitmaps.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BravaRex;

namespace selriren
{
	/// <summary>
	/// A native image: rows of Pitch bytes, each pixel Depth channels of Type.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 56)]
	[NativeCppClass]
	public unsafe struct Image
	{
		public int Width;
		public int Height;
		public int Pitch;
		public int Depth;
		public BravaRex.PlainType Type;
		public int OwnsData;
		public byte* Data;
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
	public struct Box
	{
		public int X;
		public int Y;
		public int Width;
		public int Height;
	}

	/// <summary>
	/// A native region: a sorted array of point runs inside a frame.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	public unsafe struct RegionData
	{
		public BravaRex.PointRun* Runs;
		public int Count;
		public int Capacity;
		public int FrameWidth;
		public int FrameHeight;
	}
}

unsafe partial class Module1
{
	/// <summary>
	/// Zeroed native memory; at least 64 bytes, the room an opaque native value has here.
	/// </summary>
	internal static void* @new(ulong size)
	{
		size = Math.Max(size, 64UL);
		byte* p = (byte*)Marshal.AllocHGlobal((IntPtr)(long)size).ToPointer();
		for (ulong i = 0; i < size; i++)
			p[i] = 0;
		return p;
	}

	internal static void FreeNative(void* ptr)
	{
		if (ptr != null)
			Marshal.FreeHGlobal((IntPtr)ptr);
	}

	internal static int PlainTypeSize(PlainType type)
	{
		switch (type)
		{
		case PlainType.Int8:
		case PlainType.UInt8:
			return 1;
		case PlainType.Int16:
		case PlainType.UInt16:
			return 2;
		}
		return 4;
	}

	internal static selriren.Image* NewImage()
	{
		return (selriren.Image*)@new(56UL);
	}

	/// <summary>
	/// Gives the image a new format; the pixels are copied from data (rows of pitch bytes) or
	/// zeroed when data is null.
	/// </summary>
	internal static void ResetImage(selriren.Image* self, int width, int height, int pitch, PlainType type, int depth, byte* data)
	{
		DestructImage(self);
		int rowBytes = width * depth * PlainTypeSize(type);
		self->Width = width;
		self->Height = height;
		self->Pitch = rowBytes;
		self->Depth = depth;
		self->Type = type;
		self->OwnsData = 1;
		self->Data = (byte*)@new((ulong)((long)rowBytes * height));
		if (data != null)
		{
			for (int y = 0; y < height; y++)
				Buffer.MemoryCopy(data + (long)y * pitch, self->Data + (long)y * rowBytes, rowBytes, rowBytes);
		}
	}

	internal static void DestructImage(selriren.Image* self)
	{
		if (self->OwnsData != 0)
			@delete(self->Data);
		*self = default(selriren.Image);
	}

	internal static void CopyImage(selriren.Image* self, selriren.Image* other)
	{
		if (self != other)
			ResetImage(self, other->Width, other->Height, other->Pitch, other->Type, other->Depth, other->Data);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TestImageEqual(selriren.Image* a, selriren.Image* b)
	{
		if (a->Width != b->Width || a->Height != b->Height || a->Depth != b->Depth || a->Type != b->Type)
			return false;
		int rowBytes = a->Width * a->Depth * PlainTypeSize(a->Type);
		for (int y = 0; y < a->Height; y++)
		{
			for (int i = 0; i < rowBytes; i++)
			{
				if (a->Data[(long)y * a->Pitch + i] != b->Data[(long)y * b->Pitch + i])
					return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The channel value at (x, y) as a float.
	/// </summary>
	internal static float GetImageValue(selriren.Image* self, int x, int y, int channel)
	{
		byte* p = self->Data + (long)y * self->Pitch + (long)(x * self->Depth + channel) * PlainTypeSize(self->Type);
		switch (self->Type)
		{
		case PlainType.Int8: return *(sbyte*)p;
		case PlainType.UInt8: return *p;
		case PlainType.Int16: return *(short*)p;
		case PlainType.UInt16: return *(ushort*)p;
		case PlainType.Int32: return *(int*)p;
		}
		return *(float*)p;
	}

	internal static void SetImageValue(selriren.Image* self, int x, int y, int channel, float value)
	{
		byte* p = self->Data + (long)y * self->Pitch + (long)(x * self->Depth + channel) * PlainTypeSize(self->Type);
		switch (self->Type)
		{
		case PlainType.Int8: *(sbyte*)p = (sbyte)Math.Max(-128f, Math.Min(127f, Math.Round(value))); break;
		case PlainType.UInt8: *p = (byte)Math.Max(0f, Math.Min(255f, Math.Round(value))); break;
		case PlainType.Int16: *(short*)p = (short)Math.Max(-32768f, Math.Min(32767f, Math.Round(value))); break;
		case PlainType.UInt16: *(ushort*)p = (ushort)Math.Max(0f, Math.Min(65535f, Math.Round(value))); break;
		case PlainType.Int32: *(int*)p = (int)Math.Round(value); break;
		default: *(float*)p = value; break;
		}
	}

	/// <summary>
	/// Bitmaps keep blue first; images keep red first.
	/// </summary>
	internal static void SwapRedBlue(selriren.Image* self)
	{
		if (self->Depth < 3)
			return;
		for (int y = 0; y < self->Height; y++)
			for (int x = 0; x < self->Width; x++)
			{
				float r = GetImageValue(self, x, y, 0);
				SetImageValue(self, x, y, 0, GetImageValue(self, x, y, 2));
				SetImageValue(self, x, y, 2, r);
			}
	}

	/// <summary>
	/// Expands indexed pixels through the palette into rows of width * depth bytes, red first.
	/// </summary>
	internal static byte[] ConvertToUnindexed(BitmapData bitmapData, System.Drawing.Imaging.ColorPalette palette, int bitsPerPixel, int depth)
	{
		int width = bitmapData.Width;
		byte[] result = new byte[width * depth * bitmapData.Height];
		for (int y = 0; y < bitmapData.Height; y++)
		{
			byte* row = (byte*)bitmapData.Scan0 + (long)y * bitmapData.Stride;
			for (int x = 0; x < width; x++)
			{
				int bit = x * bitsPerPixel;
				int index = (row[bit / 8] >> (8 - bitsPerPixel - bit % 8)) & ((1 << bitsPerPixel) - 1);
				Color c = index < palette.Entries.Length ? palette.Entries[index] : Color.Black;
				int o = (y * width + x) * depth;
				result[o] = c.R;
				if (depth == 3)
				{
					result[o + 1] = c.G;
					result[o + 2] = c.B;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// A bitmap of the image: gray images through a gray palette, colour ones as RGB or ARGB.
	/// </summary>
	internal static Bitmap CreateBitmap(selriren.Image* self)
	{
		int depth = self->Depth;
		System.Drawing.Imaging.PixelFormat format = depth == 4 ? System.Drawing.Imaging.PixelFormat.Format32bppArgb : depth == 3 ? System.Drawing.Imaging.PixelFormat.Format24bppRgb : System.Drawing.Imaging.PixelFormat.Format8bppIndexed;
		Bitmap bitmap = new Bitmap(self->Width, self->Height, format);
		if (format == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
		{
			System.Drawing.Imaging.ColorPalette palette = bitmap.Palette;
			for (int i = 0; i < 256; i++)
				palette.Entries[i] = Color.FromArgb(i, i, i);
			bitmap.Palette = palette;
		}
		BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, self->Width, self->Height), ImageLockMode.WriteOnly, format);
		int channels = Math.Min(depth, 4);
		int outDepth = format == System.Drawing.Imaging.PixelFormat.Format8bppIndexed ? 1 : channels;
		for (int y = 0; y < self->Height; y++)
		{
			byte* row = (byte*)data.Scan0 + (long)y * data.Stride;
			for (int x = 0; x < self->Width; x++)
			{
				for (int c = 0; c < outDepth; c++)
				{
					int source = outDepth >= 3 && c < 3 ? 2 - c : c;
					row[x * outDepth + c] = (byte)Math.Max(0f, Math.Min(255f, GetImageValue(self, x, y, Math.Min(source, depth - 1))));
				}
			}
		}
		bitmap.UnlockBits(data);
		return bitmap;
	}

	internal static void ConstructRegion(selriren.Region* self, int frameWidth, int frameHeight)
	{
		var r = (selriren.RegionData*)self;
		*r = default(selriren.RegionData);
		r->FrameWidth = frameWidth;
		r->FrameHeight = frameHeight;
	}

	internal static void DestructRegion(selriren.Region* self)
	{
		var r = (selriren.RegionData*)self;
		@delete(r->Runs);
		r->Runs = null;
		r->Count = r->Capacity = 0;
	}

	/// <summary>
	/// Replaces the runs of the region; they must come sorted by row, then column.
	/// </summary>
	internal static void SetRegionRuns(selriren.Region* self, PointRun[] runs, int count)
	{
		var r = (selriren.RegionData*)self;
		DestructRegion(self);
		r->Runs = (PointRun*)@new((ulong)(Math.Max(count, 1) * sizeof(PointRun)));
		r->Capacity = Math.Max(count, 1);
		r->Count = count;
		for (int i = 0; i < count; i++)
			r->Runs[i] = runs[i];
	}

	internal static PointRun[] GetRegionRuns(selriren.Region* self)
	{
		var r = (selriren.RegionData*)self;
		var result = new PointRun[r->Count];
		for (int i = 0; i < r->Count; i++)
			result[i] = r->Runs[i];
		return result;
	}

	/// <summary>
	/// Region copy assignment.
	/// </summary>
	internal static void adc(selriren.Region* self, selriren.Region* other)
	{
		if (self == other)
			return;
		var o = (selriren.RegionData*)other;
		SetRegionRuns(self, GetRegionRuns(other), o->Count);
		((selriren.RegionData*)self)->FrameWidth = o->FrameWidth;
		((selriren.RegionData*)self)->FrameHeight = o->FrameHeight;
	}

	/// <summary>
	/// Region equality: the same frame and the same runs.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool adf(selriren.Region* a, selriren.Region* b)
	{
		var l = (selriren.RegionData*)a;
		var r = (selriren.RegionData*)b;
		if (l->FrameWidth != r->FrameWidth || l->FrameHeight != r->FrameHeight || l->Count != r->Count)
			return false;
		for (int i = 0; i < l->Count; i++)
		{
			if (!l->Runs[i].Equals(r->Runs[i]))
				return false;
		}
		return true;
	}
}
