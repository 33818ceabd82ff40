internal partial class Module1
{
	/// <summary>
	/// Serializes one Position3D to bytes in two passes: afm first builds an Amr.Data from the
	/// value, then the Amr type registered under typeName writes that data into a fresh writer, and
	/// the writer's exported bytes are returned. The MarshalAs U1 attribute makes the deepCopy flag
	/// cross interop as a single byte.
	/// </summary>
	internal static byte[] Position3DToBytes(BravaRex.Position3D value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		Amr.Data data = afm(value, deepCopy, typeName);
		// deepCopy true selects BinaryMode.Deep and false selects Shallow. Every method below
		// repeats this rule, so a writer and the reader opened over its buffer always share one
		// mode.
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			// The type is looked up by typeName rather than taken from data.Type, so typeName must
			// name a type able to write the Data that afm produced.
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			// ExportData runs inside the using block, so the bytes are taken before the writer is
			// disposed.
			return writer.ExportData();
		}
	}

	/// <summary>
	/// List counterpart of Position3DToBytes: afn turns the whole list into one Amr.Data, which the
	/// named type then writes out as a single byte array.
	/// </summary>
	internal static byte[] Position3DListToBytes(System.Collections.Generic.IList<BravaRex.Position3D> value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		Amr.Data data = afn(value, deepCopy, typeName);
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	/// Turns an Amr.Data into a PreSplitProcessingParams by a binary round trip. The data's own
	/// Type writes it into a buffer, then a reader over that buffer is handed to bmo, whose result
	/// is returned. No typeName is needed because data.Type already says how to write it.
	/// </summary>
	internal static BravaRex.PreSplitProcessingParams DataToPreSplitProcessingParams(Amr.Data data, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
	{
		// Null data is rejected before any writer is created, because data.Type is read below.
		if (data == null)
		{
			throw new System.ArgumentNullException("data");
		}
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			// The write has to complete before the reader is built over writer.Buffer, so the
			// reader sees the bytes just written.
			data.Type.WriteDataToBinary(writer, data);
			// The reader uses the writer's mode so the bytes are read with the layout they were
			// written in. It is nested inside the writer's using, so the writer is not disposed
			// while the reader still uses its Buffer.
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				return bmo(reader);
			}
		}
	}

	/// <summary>
	/// Fills a list the caller supplies instead of returning one: after the same write-then-read
	/// round trip as DataToPreSplitProcessingParams, azi reads from the reader into value.
	/// </summary>
	internal static void DataToPreSplitProcessingParamsList(Amr.Data data, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.PreSplitProcessingParams> value)
	{
		if (data == null)
		{
			throw new System.ArgumentNullException("data");
		}
		// value is the output target, so a null list is rejected up front, before any buffer is
		// created.
		if (value == null)
		{
			throw new System.ArgumentNullException("value");
		}
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			data.Type.WriteDataToBinary(writer, data);
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				azi(reader, value);
			}
		}
	}

	/// <summary>
	/// Goes the opposite way from DataToPreSplitProcessingParams: Serializer.Write puts the managed
	/// value straight into the writer through its native handle, then the type named by typeName
	/// reads those bytes back as an Amr.Data. The method is unsafe because it passes a raw pointer.
	/// </summary>
	internal unsafe static Amr.Data PreSplitProcessingParamsToData(BravaRex.PreSplitProcessingParams value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			// The pointer from NativeWriter is only used while the writer is alive, inside this
			// using block.
			System.IntPtr nativeWriter = writer.NativeWriter;
			BravaRex.Serialization.Serializer.Write(nativeWriter.ToPointer(), value);
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				// typeName decides which Amr type reads the bytes Serializer.Write produced, so it
				// has to match the layout of PreSplitProcessingParams.
				return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
			}
		}
	}

	/// <summary>
	/// List form of PreSplitProcessingParamsToData: azj writes the list into the writer object
	/// itself, not through a native pointer, and the named type then reads everything as one
	/// Amr.Data.
	/// </summary>
	internal static Amr.Data PreSplitProcessingParamsListToData(System.Collections.Generic.IList<BravaRex.PreSplitProcessingParams> value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			azj(writer, value);
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
			}
		}
	}

	/// <summary>
	/// Makes two separate buffers. PreSplitProcessingParamsToData does value to bytes to Data, and
	/// this method then writes that Data again into a new writer to export it. For example, with
	/// deepCopy true both passes run in Deep mode.
	/// </summary>
	internal static byte[] PreSplitProcessingParamsToBytes(BravaRex.PreSplitProcessingParams value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		Amr.Data data = PreSplitProcessingParamsToData(value, deepCopy, typeName);
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	/// Same two-pass export as PreSplitProcessingParamsToBytes, but the first pass goes through
	/// PreSplitProcessingParamsListToData, so the whole list ends up as one byte array.
	/// </summary>
	internal static byte[] PreSplitProcessingParamsListToBytes(System.Collections.Generic.IList<BravaRex.PreSplitProcessingParams> value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		Amr.Data data = PreSplitProcessingParamsListToData(value, deepCopy, typeName);
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	/// Profile version of the Data-to-object round trip: data.Type writes the data, and bmp builds
	/// the Profile from a reader in the same mode.
	/// </summary>
	internal static BravaRex.Profile DataToProfile(Amr.Data data, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
	{
		if (data == null)
		{
			throw new System.ArgumentNullException("data");
		}
		// Mode for both the writer and the reader. Using different modes on the two sides would
		// make the reader interpret the bytes with a different layout.
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			data.Type.WriteDataToBinary(writer, data);
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				return bmp(reader);
			}
		}
	}

	/// <summary>
	/// Fills the caller's Profile list through azg after both arguments pass the null checks. The
	/// list is never returned, so the caller keeps ownership of it.
	/// </summary>
	internal static void DataToProfileList(Amr.Data data, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.Profile> value)
	{
		if (data == null)
		{
			throw new System.ArgumentNullException("data");
		}
		if (value == null)
		{
			throw new System.ArgumentNullException("value");
		}
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			data.Type.WriteDataToBinary(writer, data);
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				azg(reader, value);
			}
		}
	}

	/// <summary>
	/// Writes a Profile through Serializer.Write on the native writer pointer, then reads the bytes
	/// back as an Amr.Data of the type named by typeName.
	/// </summary>
	internal unsafe static Amr.Data ProfileToData(BravaRex.Profile value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			System.IntPtr nativeWriter = writer.NativeWriter;
			BravaRex.Serialization.Serializer.Write(nativeWriter.ToPointer(), value);
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				// The reader starts at the beginning of the buffer that Serializer.Write just
				// filled, and the named type consumes those bytes.
				return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
			}
		}
	}

	/// <summary>
	/// azh writes the Profile list into the writer, then the named type reads the buffer as one
	/// Amr.Data that holds the whole list.
	/// </summary>
	internal static Amr.Data ProfileListToData(System.Collections.Generic.IList<BravaRex.Profile> value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			azh(writer, value);
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
			}
		}
	}

	/// <summary>
	/// Profile to Data through ProfileToData, then Data to exported bytes with a second writer.
	/// typeName is used in both passes, so the same type reads the first buffer and writes the
	/// second.
	/// </summary>
	internal static byte[] ProfileToBytes(BravaRex.Profile value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		Amr.Data data = ProfileToData(value, deepCopy, typeName);
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	/// The list export goes through ProfileListToData first, then one write and export of the
	/// resulting Data.
	/// </summary>
	internal static byte[] ProfileListToBytes(System.Collections.Generic.IList<BravaRex.Profile> value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		Amr.Data data = ProfileListToData(value, deepCopy, typeName);
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	/// ProfileEdge version of the round trip: data.Type writes the data, and bmq builds the
	/// ProfileEdge from a reader in the same mode.
	/// </summary>
	internal static BravaRex.ProfileEdge DataToProfileEdge(Amr.Data data, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
	{
		if (data == null)
		{
			throw new System.ArgumentNullException("data");
		}
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			data.Type.WriteDataToBinary(writer, data);
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				return bmq(reader);
			}
		}
	}

	/// <summary>
	/// Reads a ProfileEdge list into the caller's value through aze. Null data or a null list
	/// throws before any buffer work starts.
	/// </summary>
	internal static void DataToProfileEdgeList(Amr.Data data, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.ProfileEdge> value)
	{
		if (data == null)
		{
			throw new System.ArgumentNullException("data");
		}
		if (value == null)
		{
			throw new System.ArgumentNullException("value");
		}
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			data.Type.WriteDataToBinary(writer, data);
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				aze(reader, value);
			}
		}
	}

	/// <summary>
	/// ProfileEdge goes into the native writer through Serializer.Write, and the type named by
	/// typeName reads it back as an Amr.Data.
	/// </summary>
	internal unsafe static Amr.Data ProfileEdgeToData(BravaRex.ProfileEdge value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			System.IntPtr nativeWriter = writer.NativeWriter;
			BravaRex.Serialization.Serializer.Write(nativeWriter.ToPointer(), value);
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
			}
		}
	}

	/// <summary>
	/// azf writes the ProfileEdge list into the writer, then the named type reads the whole buffer
	/// back as one Amr.Data.
	/// </summary>
	internal static Amr.Data ProfileEdgeListToData(System.Collections.Generic.IList<BravaRex.ProfileEdge> value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			azf(writer, value);
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
			}
		}
	}

	/// <summary>
	/// Two passes, ProfileEdgeToData and then a fresh writer, so the returned bytes are those the
	/// named type writes from the intermediate Data.
	/// </summary>
	internal static byte[] ProfileEdgeToBytes(BravaRex.ProfileEdge value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		Amr.Data data = ProfileEdgeToData(value, deepCopy, typeName);
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	/// List export: ProfileEdgeListToData builds the Data, and the named type writes it out as one
	/// byte array.
	/// </summary>
	internal static byte[] ProfileEdgeListToBytes(System.Collections.Generic.IList<BravaRex.ProfileEdge> value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, string typeName)
	{
		Amr.Data data = ProfileEdgeListToData(value, deepCopy, typeName);
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	/// <summary>
	/// ProfileRidge version of the round trip: data.Type writes the data, and bmr turns a reader in
	/// the same mode into the result.
	/// </summary>
	internal static BravaRex.ProfileRidge DataToProfileRidge(Amr.Data data, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
	{
		if (data == null)
		{
			throw new System.ArgumentNullException("data");
		}
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			data.Type.WriteDataToBinary(writer, data);
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				return bmr(reader);
			}
		}
	}

	/// <summary>
	/// Fills the caller's ProfileRidge list through azc after the null checks on data and value.
	/// </summary>
	internal static void DataToProfileRidgeList(Amr.Data data, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.ProfileRidge> value)
	{
		if (data == null)
		{
			throw new System.ArgumentNullException("data");
		}
		if (value == null)
		{
			throw new System.ArgumentNullException("value");
		}
		BravaRex.Amr.BinaryMode mode = deepCopy ? BravaRex.Amr.BinaryMode.Deep : BravaRex.Amr.BinaryMode.Shallow;
		using (BravaRex.Amr.BinaryWriter writer = new BravaRex.Amr.BinaryWriter(mode))
		{
			// The data's own Type writes the buffer that azc then reads, so no typeName is needed
			// here.
			data.Type.WriteDataToBinary(writer, data);
			using (BravaRex.Amr.BinaryReader reader = new BravaRex.Amr.BinaryReader(writer.Buffer, mode))
			{
				azc(reader, value);
			}
		}
	}
}
