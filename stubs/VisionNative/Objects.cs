// Stand-in for the native vision library: a native object that is no plain value keeps a handle
// to a managed object of the stand-in in its first word; copy, equality and release work on that.
using System;
using System.Runtime.InteropServices;

namespace ah
{
	/// <summary>
	/// Tag of placement new.
	/// </summary>
	internal struct __clr_placement_new_t
	{
	}
}

namespace e
{
	/// <summary>
	/// The C++ runtime's per-module record.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 64)]
	internal struct LanguageSupport
	{
		private IntPtr data;
	}
}

unsafe partial class Module1
{
	internal static T GetObject<T>(void* slot)
	{
		IntPtr handle = *(IntPtr*)slot;
		return handle == IntPtr.Zero ? default(T) : (T)GCHandle.FromIntPtr(handle).Target;
	}

	internal static void SetObject(void* slot, object value)
	{
		FreeObject(slot);
		if (value != null)
			*(IntPtr*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(value));
	}

	internal static void FreeObject(void* slot)
	{
		IntPtr handle = *(IntPtr*)slot;
		if (handle != IntPtr.Zero)
			GCHandle.FromIntPtr(handle).Free();
		*(IntPtr*)slot = IntPtr.Zero;
	}

	/// <summary>
	/// Copies the object of one slot into another; objects that can be cloned are cloned.
	/// </summary>
	internal static void CopyObject(void* source, void* target)
	{
		if (source == target)
			return;
		object value = GetObject<object>(source);
		ICloneable cloneable = value as ICloneable;
		SetObject(target, cloneable != null ? cloneable.Clone() : value);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TestObjectEqual(void* a, void* b)
	{
		return object.Equals(GetObject<object>(a), GetObject<object>(b));
	}
}

/// <summary>
/// Native vectors: the first element and one past the last, elements of a fixed size.
/// </summary>
unsafe partial class Module1
{
	internal static int VectorCount(void* vector, int size)
	{
		byte** v = (byte**)vector;
		return v[0] == null ? 0 : (int)((v[1] - v[0]) / size);
	}

	internal static void* VectorAt(void* vector, int index, int size)
	{
		if (index < 0 || index >= VectorCount(vector, size))
			throw new ArgumentOutOfRangeException("index");
		return ((byte**)vector)[0] + (long)index * size;
	}

	/// <summary>
	/// Opens a zeroed element at index and returns it.
	/// </summary>
	internal static void* VectorInsert(void* vector, int index, int size)
	{
		int count = VectorCount(vector, size);
		if (index < 0 || index > count)
			throw new ArgumentOutOfRangeException("index");
		byte** v = (byte**)vector;
		byte* data = (byte*)@new((ulong)((count + 1) * size));
		if (v[0] != null)
		{
			Buffer.MemoryCopy(v[0], data, (long)index * size, (long)index * size);
			Buffer.MemoryCopy(v[0] + (long)index * size, data + (long)(index + 1) * size, (long)(count - index) * size, (long)(count - index) * size);
			FreeNative(v[0]);
		}
		v[0] = data;
		v[1] = data + (long)(count + 1) * size;
		return data + (long)index * size;
	}

	internal static void VectorRemoveAt(void* vector, int index, int size)
	{
		byte* item = (byte*)VectorAt(vector, index, size);
		byte** v = (byte**)vector;
		long tail = v[1] - item - size;
		Buffer.MemoryCopy(item + size, item, tail, tail);
		v[1] -= size;
	}

	internal static void VectorClear(void* vector)
	{
		byte** v = (byte**)vector;
		FreeNative(v[0]);
		v[0] = v[1] = null;
	}

	/// <summary>
	/// Sets the vector to count zeroed elements.
	/// </summary>
	internal static void VectorResize(void* vector, int count, int size)
	{
		VectorClear(vector);
		byte** v = (byte**)vector;
		v[0] = (byte*)@new((ulong)(count * size));
		v[1] = v[0] + (long)count * size;
	}
}

/// <summary>
/// Managed values in native memory: a plain struct is copied in as its bytes, any other value is
/// kept as a copy in the object slot.
/// </summary>
unsafe partial class Module1
{
	private static readonly System.Collections.Generic.Dictionary<Type, int> blittableSizes = new System.Collections.Generic.Dictionary<Type, int>();

	/// <summary>
	/// The byte size of a plain struct that fits a native block, else 0.
	/// </summary>
	private static int BlittableSize(Type type)
	{
		lock (blittableSizes)
		{
			int size;
			if (!blittableSizes.TryGetValue(type, out size))
			{
				try
				{
					GCHandle.Alloc(Activator.CreateInstance(type), GCHandleType.Pinned).Free();
					size = type.IsValueType ? Marshal.SizeOf(type) : 0;
				}
				catch (ArgumentException)
				{
					size = 0;
				}
				blittableSizes[type] = size <= 64 ? size : 0;
			}
			return blittableSizes[type];
		}
	}

	internal static T LoadValue<T>(void* native)
	{
		int size = BlittableSize(typeof(T));
		if (size == 0)
			return GetObject<T>(native);
		object boxed = default(T);
		GCHandle pin = GCHandle.Alloc(boxed, GCHandleType.Pinned);
		try
		{
			Buffer.MemoryCopy(native, pin.AddrOfPinnedObject().ToPointer(), size, size);
		}
		finally
		{
			pin.Free();
		}
		return (T)boxed;
	}

	internal static void StoreValue<T>(void* native, T value)
	{
		int size = typeof(T).IsValueType ? BlittableSize(typeof(T)) : 0;
		if (size == 0)
		{
			SetObject(native, CloneFields(value));
			return;
		}
		GCHandle pin = GCHandle.Alloc(value, GCHandleType.Pinned);
		try
		{
			Buffer.MemoryCopy(pin.AddrOfPinnedObject().ToPointer(), native, size, size);
		}
		finally
		{
			pin.Free();
		}
	}

	/// <summary>
	/// Fills an object with the fields of the copy kept in the native block.
	/// </summary>
	internal static void LoadFields(object target, void* native)
	{
		object source = GetObject<object>(native);
		if (source != null)
			CopyFields(source, target);
	}

	private static object CloneFields(object value)
	{
		if (value == null || value.GetType().IsValueType)
			return value;
		object copy = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(value.GetType());
		CopyFields(value, copy);
		return copy;
	}

	private static void CopyFields(object source, object target)
	{
		for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
		{
			foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				f.SetValue(target, f.GetValue(source));
		}
	}
}
