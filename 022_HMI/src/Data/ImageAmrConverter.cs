using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace HMI.Data
{
	public static partial class AmrConverters
	{
		static partial void AddDisplayConverters(List<IAmrConverter> list)
		{
			list.Add(new ImageAmrConverter());
			list.Add(new View2DPrimitiveConverter());
		}
	}

	/// <summary>
	/// Program images (struct "Image": Width, Height, Depth, Type, Pitch, Data) to bitmaps; 8-bit
	/// gray and colour pixels are shown.
	/// </summary>
	internal class ImageAmrConverter : IAmrConverter
	{
		public Type GetConverterType() { return typeof(Image); }
		public string GetTypeName() { return "Image"; }
		public bool ShouldDispose(object data) { return true; }

		public AmrConversionMode CheckConversionFrom(Amr.Type type)
		{
			Amr.Type root = type.GetRootType();
			if (root.Kind == Amr.TypeKind.Optional) type = root.asOptionalType().ItemType;
			else if (root.Kind == Amr.TypeKind.Conditional) type = root.asConditionalType().ItemType;
			return type.Name == "Image" ? AmrConversionMode.Full : AmrConversionMode.None;
		}

		public AmrConversionMode CheckConversionTo(Amr.Type type) { return CheckConversionFrom(type); }

		public unsafe bool ConvertFromAmr(Amr.Data sourceData, ref object destinationData)
		{
			if (sourceData != null && (sourceData.TypeKind == Amr.TypeKind.Optional || sourceData.TypeKind == Amr.TypeKind.Conditional))
				sourceData = sourceData.IsNil ? null : sourceData.TypeKind == Amr.TypeKind.Optional ? sourceData.asOptional().Value : sourceData.asConditional().Value;
			if (sourceData == null || sourceData.IsNil)
			{
				destinationData = null;
				return true;
			}
			Amr.Struct str = sourceData.asStruct();
			int width = str["Width"].asInt().Value, height = str["Height"].asInt().Value;
			int depth = str["Depth"].asInt().Value, pitch = str["Pitch"].asInt().Value;
			byte[] data = str["Data"].asBlob().Data;
			Bitmap bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
			BitmapData bd = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			for (int y = 0; y < height; ++y)
				for (int x = 0; x < width; ++x)
				{
					byte* dst = (byte*)bd.Scan0 + y * bd.Stride + x * 4;
					int src = y * pitch + x * depth;
					for (int c = 0; c < 3; ++c)
						dst[2 - c] = data[src + (depth >= 3 ? c : 0)];
					dst[3] = 255;
				}
			bitmap.UnlockBits(bd);
			destinationData = bitmap;
			return true;
		}

		/// <summary>
		/// A bitmap becomes a 3-channel 8-bit image.
		/// </summary>
		public unsafe void ConvertToAmr(object sourceData, ref Amr.Data destinationData)
		{
			if (sourceData == null)
			{
				destinationData = null;
				return;
			}
			Bitmap bitmap = new Bitmap((Image)sourceData);
			int width = bitmap.Width, height = bitmap.Height;
			byte[] data = new byte[width * height * 3];
			BitmapData bd = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			for (int y = 0; y < height; ++y)
				for (int x = 0; x < width; ++x)
					for (int c = 0; c < 3; ++c)
						data[(y * width + x) * 3 + c] = ((byte*)bd.Scan0 + y * bd.Stride + x * 4)[2 - c];
			bitmap.UnlockBits(bd);
			bitmap.Dispose();
			Amr.Struct str = destinationData.asStruct();
			str["Width"].asInt().Value = width;
			str["Height"].asInt().Value = height;
			str["Depth"].asInt().Value = 3;
			str["Pitch"].asInt().Value = width * 3;
			str["Type"].asEnum().SelectedIdent = "UInt8";
			str["Data"] = new Amr.Blob(data);
		}

		public Amr.Data ConvertToDefaultAmr(object data)
		{
			Amr.Data result = Amr.Type.Env.NewData("Image");
			ConvertToAmr(data, ref result);
			return result;
		}
	}
}
