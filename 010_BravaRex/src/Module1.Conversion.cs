using System;
using System.Collections.Generic;
using System.Reflection;
using BravaRex.Amr;
using BravaRex.Serialization;

/// <summary>
/// The patterns the conversion helpers follow: a value is written by 003's serializer into a
/// binary writer, and those bytes are the binary form of the Amr type of the same name, so bytes,
/// Amr data and values convert into each other. Lists are a count and their items.
/// </summary>
internal partial class Module1
{
	private static BinaryMode Mode(bool deepCopy)
	{
		return deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy;
	}

	/// <summary>
	/// The serializer's method of the given name over a native writer or reader and a T.
	/// </summary>
	private static MethodInfo SerializerMethod(string name, Type type, bool byRef)
	{
		foreach (var method in typeof(Serializer).GetMethods(BindingFlags.Public | BindingFlags.Static))
		{
			var parameters = method.GetParameters();
			if (method.Name == name && parameters.Length == 2 && parameters[0].ParameterType == typeof(void*)
				&& parameters[1].ParameterType == (byRef ? type.MakeByRefType() : type))
				return method;
		}
		return null;
	}

	/// <summary>
	/// Writes a value through the serializer's Write(void*, T).
	/// </summary>
	internal static unsafe void Write<T>(BravaRex.Amr.BinaryWriter writer, T value)
	{
		if (typeof(T) == typeof(string))
		{
			Amr.BinaryIO.WriteString(writer, (string)(object)value);
			return;
		}
		if (typeof(T) == typeof(System.Drawing.Size))
		{
			var size = (System.Drawing.Size)(object)value;
			Write(writer, new BravaRex.Size(size.Width, size.Height));
			return;
		}
		MethodInfo write = SerializerMethod("Write", typeof(T), false);
		if (write == null)
			throw new NotSupportedException(typeof(T).Name + " cannot be serialized.");
		write.Invoke(null, new object[] { writer.NativeWriter, value });
	}

	/// <summary>
	/// Reads a value through the serializer's Read(void*, T) or Read(void*, ref T).
	/// </summary>
	internal static unsafe T Read<T>(BravaRex.Amr.BinaryReader reader)
	{
		if (typeof(T) == typeof(string))
			return (T)(object)Amr.BinaryIO.ReadString(reader);
		if (typeof(T) == typeof(System.Drawing.Size))
		{
			var size = Read<BravaRex.Size>(reader);
			return (T)(object)new System.Drawing.Size(size.Width, size.Height);
		}
		MethodInfo read = SerializerMethod("Read", typeof(T), true) ?? SerializerMethod("Read", typeof(T), false);
		if (read == null)
			throw new NotSupportedException(typeof(T).Name + " cannot be deserialized.");
		object value = typeof(T).IsValueType || typeof(T).GetConstructor(Type.EmptyTypes) == null ? default(T) : Activator.CreateInstance(typeof(T));
		var args = new object[] { reader.NativeReader, value };
		read.Invoke(null, args);
		return (T)args[1];
	}

	internal static void WriteList<T>(BravaRex.Amr.BinaryWriter writer, IList<T> value)
	{
		writer.WriteI32(value.Count);
		foreach (var item in value)
			Write(writer, item);
	}

	internal static void ReadList<T>(BravaRex.Amr.BinaryReader reader, IList<T> collection)
	{
		int count = reader.ReadI32();
		collection.Clear();
		for (int i = 0; i < count; i++)
			collection.Add(Read<T>(reader));
	}

	internal static byte[] ToBytes<T>(T value, bool deepCopy, string typeName)
	{
		using (var writer = new BravaRex.Amr.BinaryWriter(Mode(deepCopy)))
		{
			Write(writer, value);
			return writer.ExportData();
		}
	}

	internal static byte[] ListToBytes<T>(IList<T> value, bool deepCopy, string typeName)
	{
		using (var writer = new BravaRex.Amr.BinaryWriter(Mode(deepCopy)))
		{
			WriteList(writer, value);
			return writer.ExportData();
		}
	}

	/// <summary>
	/// The bytes read as data of the named Amr type; bytes that a type the Amr library knows does
	/// not describe whole, or a type it does not know, are kept as a blob of the bytes.
	/// </summary>
	internal static Amr.Data BytesToData(byte[] bytes, bool deepCopy, string typeName)
	{
		if (typeName != null && Amr.Type.Env.HasType(typeName))
		{
			using (var reader = new BravaRex.Amr.BinaryReader(bytes, Mode(deepCopy)))
			{
				try
				{
					Amr.Data data = Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
					if (reader.Buffer.Length == 0)
						return data;
				}
				catch (System.IO.EndOfStreamException)
				{
				}
			}
		}
		return new Amr.Blob(bytes);
	}

	internal static byte[] DataToBytes(Amr.Data data, bool deepCopy)
	{
		if (data == null)
			throw new ArgumentNullException("data");
		if (data is Amr.Blob && data.TypeName == "Blob")
			return ((Amr.Blob)data).Data;
		using (var writer = new BravaRex.Amr.BinaryWriter(Mode(deepCopy)))
		{
			data.Type.WriteDataToBinary(writer, data);
			return writer.ExportData();
		}
	}

	internal static Amr.Data ToData<T>(T value, bool deepCopy, string typeName)
	{
		return BytesToData(ToBytes(value, deepCopy, typeName), deepCopy, typeName);
	}

	internal static Amr.Data ListToData<T>(IList<T> value, bool deepCopy, string typeName)
	{
		return BytesToData(ListToBytes(value, deepCopy, typeName), deepCopy, typeName);
	}

	internal static T FromBytes<T>(byte[] data, bool deepCopy)
	{
		using (var reader = new BravaRex.Amr.BinaryReader(data, Mode(deepCopy)))
			return Read<T>(reader);
	}

	internal static T FromData<T>(Amr.Data data, bool deepCopy)
	{
		return FromBytes<T>(DataToBytes(data, deepCopy), deepCopy);
	}

	internal static T FromNative<T>(IntPtr data, bool deepCopy)
	{
		using (var reader = new BravaRex.Amr.BinaryReader(data, Mode(deepCopy), int.MaxValue))
			return Read<T>(reader);
	}

	internal static void BytesToList<T>(byte[] data, bool deepCopy, IList<T> collection)
	{
		using (var reader = new BravaRex.Amr.BinaryReader(data, Mode(deepCopy)))
			ReadList(reader, collection);
	}

	internal static void DataToList<T>(Amr.Data data, bool deepCopy, IList<T> collection)
	{
		BytesToList(DataToBytes(data, deepCopy), deepCopy, collection);
	}

	internal static void NativeToList<T>(IntPtr data, bool deepCopy, IList<T> collection)
	{
		using (var reader = new BravaRex.Amr.BinaryReader(data, Mode(deepCopy), int.MaxValue))
			ReadList(reader, collection);
	}
}
