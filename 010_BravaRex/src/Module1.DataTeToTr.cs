using System;
using System.Collections.Generic;

using BravaRex;
using BravaRex.Amr;
using BravaRex.Serialization;

partial class Module1
{
	/// <summary>
	///  Exports a text segmentation into a binary buffer.
	/// </summary>
	internal static byte[] TextSegmentationToBinary(TextSegmentation value, bool deepCopy, string typeName)
	{
		Amr.Data data = arz(value, deepCopy, typeName);
		// The export mode follows deepCopy in the same way as the conversion to Amr data that
		// precedes it.
		using (BinaryWriter writer = new BinaryWriter(deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	///  Exports a sequence of text segmentations into a binary buffer.
	/// </summary>
	internal static byte[] TextSegmentationListToBinary(IList<TextSegmentation> value, bool deepCopy, string typeName)
	{
		Amr.Data data = asa(value, deepCopy, typeName);
		using (BinaryWriter writer = new BinaryWriter(deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	///  Converts an Amr data into a text segmentation method.
	/// </summary>
	internal static TextSegmentationMethod AmrToTextSegmentationMethod(Amr.Data data, bool deepCopy)
	{
		// Checking with object.ReferenceEquals tests the reference itself, so an == operator that
		// Amr.Data might overload plays no part in the null test.
		if (object.ReferenceEquals(data, null))
			throw new ArgumentNullException("data");

		// The same mode is given to both writer and reader, so a buffer written as a deep copy is
		// also read as one, and a mirrored one is read as mirrored.
		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			// The Amr data has no direct path to a text segmentation method, so it is first
			// written to binary by its own type and then read back from that buffer.
			data.Type.WriteDataToBinary(writer, data);
			// The reader takes the writer's live Buffer and must be disposed before the writer,
			// which is why the reader's using block sits inside the writer's.
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				return bop(reader);
			}
		}
	}

	/// <summary>
	///  Fills a list of text segmentation methods from an Amr data.
	/// </summary>
	internal static void AmrToTextSegmentationMethodList(Amr.Data data, bool deepCopy, IList<TextSegmentationMethod> value)
	{
		if (object.ReferenceEquals(data, null))
			throw new ArgumentNullException("data");
		// value is filled in place and never created here, so a null list is rejected before any
		// buffer is built.
		if (value == null)
			throw new ArgumentNullException("value");

		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			data.Type.WriteDataToBinary(writer, data);
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				// Entries are read into the caller's list; whether its existing items are cleared
				// first is up to ave.
				ave(reader, value);
			}
		}
	}

	/// <summary>
	///  Converts a text segmentation method into an Amr data.
	/// </summary>
	internal static unsafe Amr.Data TextSegmentationMethodToAmr(TextSegmentationMethod value, bool deepCopy, string typeName)
	{
		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			// The managed value goes straight to the native writer, and the named Amr type then
			// reads those bytes back, so the layout that Serializer writes has to match what that
			// type expects.
			Serializer.Write(writer.NativeWriter.ToPointer(), value);
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				// typeName picks the Amr type used to read the bytes; it must name a type known to
				// Amr.Type.Env.
				return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
			}
		}
	}

	/// <summary>
	///  Converts a sequence of text segmentation methods into an Amr data.
	/// </summary>
	internal static Amr.Data TextSegmentationMethodListToAmr(IList<TextSegmentationMethod> value, bool deepCopy, string typeName)
	{
		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			// The list is not checked for null here; any such check is left to avf.
			avf(writer, value);
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
			}
		}
	}

	/// <summary>
	///  Exports a text segmentation method into a binary buffer.
	/// </summary>
	internal static byte[] TextSegmentationMethodToBinary(TextSegmentationMethod value, bool deepCopy, string typeName)
	{
		// The value first becomes Amr data under typeName, and then the same type writes it again,
		// so one typeName governs both steps and the exported bytes use that type's layout.
		Amr.Data data = TextSegmentationMethodToAmr(value, deepCopy, typeName);
		using (BinaryWriter writer = new BinaryWriter(deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			// ExportData is called while the writer is still open, because disposal at the end of
			// the using block ends the buffer's life.
			return writer.ExportData();
		}
	}

	/// <summary>
	///  Exports a sequence of text segmentation methods into a binary buffer.
	/// </summary>
	internal static byte[] TextSegmentationMethodListToBinary(IList<TextSegmentationMethod> value, bool deepCopy, string typeName)
	{
		Amr.Data data = TextSegmentationMethodListToAmr(value, deepCopy, typeName);
		using (BinaryWriter writer = new BinaryWriter(deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	///  Converts an Amr data into a text thresholding method.
	/// </summary>
	internal static TextThresholdingMethod AmrToTextThresholdingMethod(Amr.Data data, bool deepCopy)
	{
		// The thresholding converters use the same null check and write-then-read route as the
		// segmentation ones, and differ only in the reader function they call.
		if (object.ReferenceEquals(data, null))
			throw new ArgumentNullException("data");

		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			data.Type.WriteDataToBinary(writer, data);
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				return boq(reader);
			}
		}
	}

	/// <summary>
	///  Fills a list of text thresholding methods from an Amr data.
	/// </summary>
	internal static void AmrToTextThresholdingMethodList(Amr.Data data, bool deepCopy, IList<TextThresholdingMethod> value)
	{
		if (object.ReferenceEquals(data, null))
			throw new ArgumentNullException("data");
		// The list is required even when data holds no entries, since it is the only output.
		if (value == null)
			throw new ArgumentNullException("value");

		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			data.Type.WriteDataToBinary(writer, data);
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				avc(reader, value);
			}
		}
	}

	/// <summary>
	///  Converts a text thresholding method into an Amr data.
	/// </summary>
	internal static unsafe Amr.Data TextThresholdingMethodToAmr(TextThresholdingMethod value, bool deepCopy, string typeName)
	{
		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			// The shape of this bytes-then-Amr step matches TextSegmentationMethodToAmr; a
			// different layout from Serializer breaks only this pair.
			Serializer.Write(writer.NativeWriter.ToPointer(), value);
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
			}
		}
	}

	/// <summary>
	///  Converts a sequence of text thresholding methods into an Amr data.
	/// </summary>
	internal static Amr.Data TextThresholdingMethodListToAmr(IList<TextThresholdingMethod> value, bool deepCopy, string typeName)
	{
		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			avd(writer, value);
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
			}
		}
	}

	/// <summary>
	///  Exports a text thresholding method into a binary buffer.
	/// </summary>
	internal static byte[] TextThresholdingMethodToBinary(TextThresholdingMethod value, bool deepCopy, string typeName)
	{
		// A deep copy at the Amr step and then at the export step makes the returned array
		// independent of value when deepCopy is true.
		Amr.Data data = TextThresholdingMethodToAmr(value, deepCopy, typeName);
		using (BinaryWriter writer = new BinaryWriter(deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	///  Exports a sequence of text thresholding methods into a binary buffer.
	/// </summary>
	internal static byte[] TextThresholdingMethodListToBinary(IList<TextThresholdingMethod> value, bool deepCopy, string typeName)
	{
		Amr.Data data = TextThresholdingMethodListToAmr(value, deepCopy, typeName);
		using (BinaryWriter writer = new BinaryWriter(deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	///  Converts an Amr data into threshold parameters.
	/// </summary>
	internal static ThresholdParams AmrToThresholdParams(Amr.Data data, bool deepCopy)
	{
		if (object.ReferenceEquals(data, null))
			throw new ArgumentNullException("data");

		// ThresholdParams travels the same way as the method types: Amr data to its own binary
		// form, and from there to bor.
		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			data.Type.WriteDataToBinary(writer, data);
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				return bor(reader);
			}
		}
	}

	/// <summary>
	///  Fills a list of threshold parameters from an Amr data.
	/// </summary>
	internal static void AmrToThresholdParamsList(Amr.Data data, bool deepCopy, IList<ThresholdParams> value)
	{
		if (object.ReferenceEquals(data, null))
			throw new ArgumentNullException("data");
		if (value == null)
			throw new ArgumentNullException("value");

		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			data.Type.WriteDataToBinary(writer, data);
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				ava(reader, value);
			}
		}
	}

	/// <summary>
	///  Converts threshold parameters into an Amr data.
	/// </summary>
	internal static unsafe Amr.Data ThresholdParamsToAmr(ThresholdParams value, bool deepCopy, string typeName)
	{
		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			// ThresholdParams is written with the Serializer.Write overload for its own type, so
			// the byte layout comes from that overload and not from the Amr type.
			Serializer.Write(writer.NativeWriter.ToPointer(), value);
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
			}
		}
	}

	/// <summary>
	///  Converts a sequence of threshold parameters into an Amr data.
	/// </summary>
	internal static Amr.Data ThresholdParamsListToAmr(IList<ThresholdParams> value, bool deepCopy, string typeName)
	{
		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			// Unlike the single-value form, the list is written by avb, which fixes how the count
			// and the entries are laid out.
			avb(writer, value);
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
			}
		}
	}

	/// <summary>
	///  Exports threshold parameters into a binary buffer.
	/// </summary>
	internal static byte[] ThresholdParamsToBinary(ThresholdParams value, bool deepCopy, string typeName)
	{
		Amr.Data data = ThresholdParamsToAmr(value, deepCopy, typeName);
		using (BinaryWriter writer = new BinaryWriter(deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	///  Exports a sequence of threshold parameters into a binary buffer.
	/// </summary>
	internal static byte[] ThresholdParamsListToBinary(IList<ThresholdParams> value, bool deepCopy, string typeName)
	{
		Amr.Data data = ThresholdParamsListToAmr(value, deepCopy, typeName);
		using (BinaryWriter writer = new BinaryWriter(deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	///  Converts an Amr data into 3D transform limits.
	/// </summary>
	internal static TransformLimits3D AmrToTransformLimits3D(Amr.Data data, bool deepCopy)
	{
		if (object.ReferenceEquals(data, null))
			throw new ArgumentNullException("data");

		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			// 3D transform limits use the same write-then-read route, with bos building the result
			// from the binary form.
			data.Type.WriteDataToBinary(writer, data);
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				return bos(reader);
			}
		}
	}

	/// <summary>
	///  Fills a list of 3D transform limits from an Amr data.
	/// </summary>
	internal static void AmrToTransformLimits3DList(Amr.Data data, bool deepCopy, IList<TransformLimits3D> value)
	{
		if (object.ReferenceEquals(data, null))
			throw new ArgumentNullException("data");
		if (value == null)
			throw new ArgumentNullException("value");

		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.Mirror;
		using (BinaryWriter writer = new BinaryWriter(mode))
		{
			// Entries are added to value by auy from the buffer just written, so the count comes
			// from data and not from the list.
			data.Type.WriteDataToBinary(writer, data);
			using (BinaryReader reader = new BinaryReader(writer.Buffer, mode))
			{
				auy(reader, value);
			}
		}
	}
}
