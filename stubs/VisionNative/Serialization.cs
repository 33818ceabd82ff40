// Stand-in for the native vision library: its binary serializer. A native writer or reader holds a
// System.IO writer or reader; values are written field by field in declaration order, images,
// regions and histograms as their pixels, runs and bins, so that what is written reads back equal.
// The layout is the Amr library's binary layout: 32-bit counts and enums, strings and blobs as a
// count and bytes, optionals behind a one-byte flag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using BravaRex;

namespace NativeInterop
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct BinaryWriter
	{
		public IntPtr Handle;
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct BinaryReader
	{
		public IntPtr Handle;
	}
}

internal static unsafe class NativeBinary
{
	internal static System.IO.BinaryWriter Writer(void* writer)
	{
		return (System.IO.BinaryWriter)GCHandle.FromIntPtr(((NativeInterop.BinaryWriter*)writer)->Handle).Target;
	}

	internal static System.IO.BinaryReader Reader(void* reader)
	{
		return (System.IO.BinaryReader)GCHandle.FromIntPtr(((NativeInterop.BinaryReader*)reader)->Handle).Target;
	}

	/// <summary>
	/// Runs write with a native writer over the stream.
	/// </summary>
	internal static void OverStream(Stream stream, Action<IntPtr> write)
	{
		var writer = new System.IO.BinaryWriter(stream);
		var handle = GCHandle.Alloc(writer);
		NativeInterop.BinaryWriter native = new NativeInterop.BinaryWriter { Handle = GCHandle.ToIntPtr(handle) };
		try
		{
			write((IntPtr)(&native));
			writer.Flush();
		}
		finally
		{
			handle.Free();
		}
	}

	/// <summary>
	/// Runs read with a native reader over the stream.
	/// </summary>
	internal static void FromStream(Stream stream, Action<IntPtr> read)
	{
		var reader = new System.IO.BinaryReader(stream);
		var handle = GCHandle.Alloc(reader);
		NativeInterop.BinaryReader native = new NativeInterop.BinaryReader { Handle = GCHandle.ToIntPtr(handle) };
		try
		{
			read((IntPtr)(&native));
		}
		finally
		{
			handle.Free();
		}
	}

	/// <summary>
	/// Serialized data in native memory starts with its length.
	/// </summary>
	internal static Stream FromNative(IntPtr data)
	{
		long length = *(long*)data;
		return new UnmanagedMemoryStream((byte*)data + 8, length);
	}

	internal static void Write<T>(Stream stream, T value)
	{
		OverStream(stream, w => Write(Writer((void*)w), value, typeof(T)));
	}

	internal static void Write<T>(void* writer, T value)
	{
		Write(Writer(writer), value, typeof(T));
	}

	internal static T Read<T>(Stream stream, T value)
	{
		FromStream(stream, r => value = (T)Read(Reader((void*)r), typeof(T), value));
		return value;
	}

	internal static T Read<T>(void* reader, T value)
	{
		return (T)Read(Reader(reader), typeof(T), value);
	}

	internal static T Read<T>(byte[] data, T value)
	{
		return Read(new MemoryStream(data), value);
	}

	internal static T Read<T>(IntPtr data, T value)
	{
		return Read(FromNative(data), value);
	}

	private static IEnumerable<FieldInfo> Fields(Type type)
	{
		var chain = new List<Type>();
		for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			chain.Insert(0, t);
		return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
			.Where(f => !f.FieldType.IsPointer && f.FieldType != typeof(IntPtr) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
			.OrderBy(f => f.MetadataToken));
	}

	/// <summary>
	/// The native object a handle class wraps.
	/// </summary>
	private static void* NativeOf(object value)
	{
		var handle = value.GetType().GetProperty("Handle");
		if (handle != null && handle.PropertyType == typeof(IntPtr))
			return ((IntPtr)handle.GetValue(value, null)).ToPointer();
		return Pointer.Unbox(NativeField(value.GetType()).GetValue(value));
	}

	private static bool IsHandle(Type type)
	{
		return !type.IsValueType && typeof(IDisposable).IsAssignableFrom(type) && type.Namespace == "BravaRex" && NativeField(type) != null;
	}

	private static FieldInfo NativeField(Type type)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			var f = t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.FieldType.IsPointer);
			if (f != null)
				return f;
		}
		return null;
	}

	internal static void Write(System.IO.BinaryWriter w, object value, Type type)
	{
		Type optional = OptionalItem(type);
		if (optional != null)
		{
			bool hasValue = value != null && (type.IsValueType || (bool)type.GetProperty("HasValue").GetValue(value, null));
			w.Write(hasValue);
			if (hasValue)
				Write(w, type.IsValueType ? value : type.GetProperty("Value").GetValue(value, null), optional);
			return;
		}
		if (value == null && !type.IsValueType && type != typeof(string) && !typeof(IList).IsAssignableFrom(type))
			value = FormatterServices.GetUninitializedObject(type);
		if (type == typeof(string)) WriteBlob(w, Encoding.UTF8.GetBytes((string)value ?? ""));
		else if (type.IsEnum) w.Write(Convert.ToInt32(value));
		else if (type == typeof(bool)) w.Write((bool)value);
		else if (type == typeof(byte)) w.Write((byte)value);
		else if (type == typeof(sbyte)) w.Write((sbyte)value);
		else if (type == typeof(short)) w.Write((short)value);
		else if (type == typeof(ushort)) w.Write((ushort)value);
		else if (type == typeof(int)) w.Write((int)value);
		else if (type == typeof(uint)) w.Write((uint)value);
		else if (type == typeof(long)) w.Write((long)value);
		else if (type == typeof(ulong)) w.Write((ulong)value);
		else if (type == typeof(float)) w.Write((float)value);
		else if (type == typeof(double)) w.Write((double)value);
		else if (type == typeof(char)) w.Write((char)value);
		else if (typeof(IList).IsAssignableFrom(type))
		{
			var list = (IList)value;
			Type element = ElementType(type);
			w.Write(list == null ? 0 : list.Count);
			if (list != null)
			{
				foreach (var item in list)
					Write(w, item, element);
			}
		}
		else if (value is ShapeRegion)
		{
			var shape = (ShapeRegion)value;
			int tag = *(int*)NativeOf(shape);
			Write(w, shape.Rectangle, typeof(Rectangle2D));
			w.Write(tag);
			Write(w, shape.Region, typeof(Region));
		}
		else if (IsHandle(type))
			WriteNative(w, NativeOf(value), NativeField(type).FieldType.GetElementType());
		else
		{
			foreach (var f in Fields(type))
				Write(w, f.GetValue(value), f.FieldType);
		}
	}

	internal static object Read(System.IO.BinaryReader r, Type type, object target)
	{
		Type optional = OptionalItem(type);
		if (optional != null)
		{
			object item = r.ReadBoolean() ? Read(r, optional, null) : null;
			if (type.IsValueType)
				return item;
			object nullable = target ?? Activator.CreateInstance(type);
			if (item != null)
				type.GetMethod("Reset", new[] { optional }).Invoke(nullable, new[] { item });
			else
				type.GetMethod("Reset", Type.EmptyTypes).Invoke(nullable, null);
			return nullable;
		}
		if (type == typeof(string)) return Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32()));
		if (type.IsEnum) return Enum.ToObject(type, r.ReadInt32());
		if (type == typeof(bool)) return r.ReadBoolean();
		if (type == typeof(byte)) return r.ReadByte();
		if (type == typeof(sbyte)) return r.ReadSByte();
		if (type == typeof(short)) return r.ReadInt16();
		if (type == typeof(ushort)) return r.ReadUInt16();
		if (type == typeof(int)) return r.ReadInt32();
		if (type == typeof(uint)) return r.ReadUInt32();
		if (type == typeof(long)) return r.ReadInt64();
		if (type == typeof(ulong)) return r.ReadUInt64();
		if (type == typeof(float)) return r.ReadSingle();
		if (type == typeof(double)) return r.ReadDouble();
		if (type == typeof(char)) return r.ReadChar();
		if (typeof(IList).IsAssignableFrom(type))
		{
			int count = r.ReadInt32();
			Type element = ElementType(type);
			var items = new object[count];
			for (int i = 0; i < count; i++)
				items[i] = Read(r, element, null);
			if (type.IsArray)
			{
				var array = Array.CreateInstance(element, count);
				items.CopyTo(array, 0);
				return array;
			}
			var list = (IList)(target ?? Activator.CreateInstance(type.IsInterface ? typeof(List<>).MakeGenericType(element) : type));
			list.Clear();
			foreach (var item in items)
				list.Add(item);
			return list;
		}
		if (type == typeof(ShapeRegion))
		{
			var shape = (ShapeRegion)(target ?? new ShapeRegion());
			var frame = (Rectangle2D)Read(r, typeof(Rectangle2D), null);
			var tag = (ShapeRegionType)r.ReadInt32();
			using (var region = (Region)Read(r, typeof(Region), null))
				shape.SetRegion(region);
			shape.Tag = tag;
			Module1.SetObject((byte*)NativeOf(shape) + 8, frame);
			return shape;
		}
		if (IsHandle(type))
		{
			object handle = target ?? Activator.CreateInstance(type);
			ReadNative(r, NativeOf(handle), NativeField(type).FieldType.GetElementType());
			return handle;
		}
		object result = target ?? (type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : FormatterServices.GetUninitializedObject(type));
		foreach (var f in Fields(type))
			f.SetValue(result, Read(r, f.FieldType, f.FieldType.IsValueType ? null : f.GetValue(result)));
		return result;
	}

	/// <summary>
	/// The item type of an optional (Nullable or INullable), else null.
	/// </summary>
	private static Type OptionalItem(Type type)
	{
		if (System.Nullable.GetUnderlyingType(type) != null)
			return System.Nullable.GetUnderlyingType(type);
		var nullable = type.GetInterfaces().Concat(new[] { type }).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(INullable<>));
		return nullable != null ? nullable.GetGenericArguments()[0] : null;
	}

	private static void WriteBlob(System.IO.BinaryWriter w, byte[] bytes)
	{
		w.Write(bytes.Length);
		w.Write(bytes);
	}

	private static Type ElementType(Type type)
	{
		if (type.IsArray)
			return type.GetElementType();
		var list = type.GetInterfaces().Concat(new[] { type }).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>));
		return list != null ? list.GetGenericArguments()[0] : typeof(object);
	}

	private static void WriteNative(System.IO.BinaryWriter w, void* native, Type nativeType)
	{
		if (nativeType == typeof(selriren.Image))
		{
			var image = (selriren.Image*)native;
			int rowBytes = image->Width * image->Depth * Module1.PlainTypeSize(image->Type);
			w.Write(image->Width);
			w.Write(image->Height);
			w.Write(rowBytes);
			w.Write((int)image->Type);
			w.Write(image->Depth);
			w.Write(rowBytes * image->Height);
			for (int y = 0; y < image->Height; y++)
			{
				for (int i = 0; i < rowBytes; i++)
					w.Write(image->Data[(long)y * image->Pitch + i]);
			}
		}
		else if (nativeType == typeof(selriren.Region))
		{
			var region = (selriren.RegionData*)native;
			w.Write(region->FrameWidth);
			w.Write(region->FrameHeight);
			w.Write(region->Count * 12);
			for (int i = 0; i < region->Count; i++)
			{
				w.Write(region->Runs[i].X);
				w.Write(region->Runs[i].Y);
				w.Write(region->Runs[i].Length);
			}
		}
		else if (nativeType == typeof(selriren.Path))
		{
			int count = Module1.VectorCount(native, 8);
			w.Write(count * 8);
			for (int i = 0; i < count; i++)
			{
				w.Write(((float*)Module1.VectorAt(native, i, 8))[0]);
				w.Write(((float*)Module1.VectorAt(native, i, 8))[1]);
			}
			w.Write(((byte*)native)[16] != 0);
		}
		else if (nativeType == typeof(selriren.Heatmap))
		{
			WriteNative(w, native, typeof(selriren.Image));
			for (int i = 0; i < 3; i++)
				w.Write(((int*)((byte*)native + 56))[i]);
		}
		else if (nativeType == typeof(selriren.ByteBuffer))
		{
			var buffer = (selriren.ByteBuffer*)native;
			w.Write(buffer->Size);
			for (int i = 0; i < buffer->Size; i++)
				w.Write(buffer->Data[i]);
		}
		else if (nativeType == typeof(selriren.ConfusionTable) || nativeType == typeof(selriren.TextSegmentationMethod) || nativeType == typeof(selriren.TextThresholdingMethod))
		{
			int size = nativeType == typeof(selriren.ConfusionTable) ? 32 : 4;
			for (int i = 0; i < size; i++)
				w.Write(((byte*)native)[i]);
		}
		else if (nativeType == typeof(selriren.Histogram))
		{
			var histogram = (selriren.Histogram*)native;
			w.Write(histogram->DomainStart);
			w.Write(histogram->BinSize);
			int count = NativeApi.HistogramBinCount(&histogram->Bins);
			w.Write(count);
			for (int i = 0; i < count; i++)
				w.Write(histogram->Bins.Begin[i]);
		}
		else
		{
			object value = Module1.GetObject<object>(native);
			var inner = new MemoryStream();
			var iw = new System.IO.BinaryWriter(inner);
			if (value != null)
			{
				WriteBlob(iw, Encoding.UTF8.GetBytes(value.GetType().AssemblyQualifiedName));
				Write(iw, value, value.GetType());
			}
			WriteBlob(w, inner.ToArray());
		}
	}

	private static void ReadNative(System.IO.BinaryReader r, void* native, Type nativeType)
	{
		if (nativeType == typeof(selriren.Image))
		{
			int width = r.ReadInt32(), height = r.ReadInt32(), pitch = r.ReadInt32();
			var type = (PlainType)r.ReadInt32();
			int depth = r.ReadInt32();
			byte[] data = r.ReadBytes(r.ReadInt32());
			fixed (byte* bytes = data)
				Module1.ResetImage((selriren.Image*)native, width, height, pitch, type, depth, bytes);
		}
		else if (nativeType == typeof(selriren.Region))
		{
			int frameWidth = r.ReadInt32(), frameHeight = r.ReadInt32(), count = r.ReadInt32() / 12;
			var runs = new PointRun[count];
			for (int i = 0; i < count; i++)
				runs[i] = new PointRun(r.ReadInt32(), r.ReadInt32(), r.ReadInt32());
			Module1.SetRegionRuns((selriren.Region*)native, runs, count);
			((selriren.RegionData*)native)->FrameWidth = frameWidth;
			((selriren.RegionData*)native)->FrameHeight = frameHeight;
		}
		else if (nativeType == typeof(selriren.Path))
		{
			int count = r.ReadInt32() / 8;
			Module1.VectorResize(native, count, 8);
			for (int i = 0; i < count; i++)
			{
				((float*)Module1.VectorAt(native, i, 8))[0] = r.ReadSingle();
				((float*)Module1.VectorAt(native, i, 8))[1] = r.ReadSingle();
			}
			((byte*)native)[16] = (byte)(r.ReadBoolean() ? 1 : 0);
		}
		else if (nativeType == typeof(selriren.Heatmap))
		{
			ReadNative(r, native, typeof(selriren.Image));
			for (int i = 0; i < 3; i++)
				((int*)((byte*)native + 56))[i] = r.ReadInt32();
		}
		else if (nativeType == typeof(selriren.ByteBuffer))
		{
			byte[] data = r.ReadBytes(r.ReadInt32());
			fixed (byte* bytes = data)
				Module1.avi((selriren.ByteBuffer*)native, bytes, data.Length);
		}
		else if (nativeType == typeof(selriren.ConfusionTable) || nativeType == typeof(selriren.TextSegmentationMethod) || nativeType == typeof(selriren.TextThresholdingMethod))
		{
			int size = nativeType == typeof(selriren.ConfusionTable) ? 32 : 4;
			for (int i = 0; i < size; i++)
				((byte*)native)[i] = r.ReadByte();
		}
		else if (nativeType == typeof(selriren.Histogram))
		{
			var histogram = (selriren.Histogram*)native;
			histogram->DomainStart = r.ReadSingle();
			histogram->BinSize = r.ReadSingle();
			int count = r.ReadInt32();
			NativeApi.SetHistogramBinCount(&histogram->Bins, count);
			for (int i = 0; i < count; i++)
				histogram->Bins.Begin[i] = r.ReadDouble();
		}
		else
		{
			var ir = new System.IO.BinaryReader(new MemoryStream(r.ReadBytes(r.ReadInt32())));
			string typeName = ir.BaseStream.Length == 0 ? "" : Encoding.UTF8.GetString(ir.ReadBytes(ir.ReadInt32()));
			Module1.SetObject(native, typeName.Length == 0 ? null : Read(ir, Type.GetType(typeName), null));
		}
	}
}
