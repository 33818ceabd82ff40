using System;
using System.IO;
using System.Runtime.InteropServices;
using Amr;

namespace BravaRex.Amr
{

/// <summary>
/// Collects the binary form of values: the Amr types write through IBinaryWriter, 003's
/// serializer through the native writer, both into one buffer.
/// </summary>
public class BinaryWriter : IBinaryWriter, IDisposable
{
	private readonly MemoryStream stream = new MemoryStream();
	private readonly System.IO.BinaryWriter writer;
	private GCHandle handle;
	private IntPtr native;

	public BinaryWriter(BinaryMode mode)
	{
		Mode = mode;
		writer = new System.IO.BinaryWriter(stream);
		handle = GCHandle.Alloc(writer);
		native = Marshal.AllocHGlobal(24);
		Marshal.WriteIntPtr(native, GCHandle.ToIntPtr(handle));
	}

	public BinaryMode Mode { get; }

	/// <summary>
	/// The native writer 003's serializer writes into.
	/// </summary>
	public IntPtr NativeWriter
	{
		get
		{
			if (native == IntPtr.Zero)
				throw new ObjectDisposedException(GetType().Name);
			return native;
		}
	}

	/// <summary>
	/// What has been written so far.
	/// </summary>
	public byte[] Buffer
	{
		get
		{
			writer.Flush();
			return stream.ToArray();
		}
	}

	public void WriteBytes(byte[] bytes)
	{
		writer.Write(bytes);
	}

	public void WriteI32(int value)
	{
		writer.Write(value);
	}

	public byte[] ExportData()
	{
		return Buffer;
	}

	public void Dispose()
	{
		if (native != IntPtr.Zero)
		{
			Marshal.FreeHGlobal(native);
			handle.Free();
			native = IntPtr.Zero;
		}
	}
}

/// <summary>
/// Reads binary values: the Amr types through IBinaryReader, 003's serializer through the native
/// reader, both from one position.
/// </summary>
public partial class BinaryReader
{
	private readonly Stream stream;
	private readonly System.IO.BinaryReader reader;
	private GCHandle handle;

	/// <summary>
	/// A reader over size bytes of native memory.
	/// </summary>
	public unsafe BinaryReader(IntPtr data, BinaryMode mode, int size) : this(new UnmanagedMemoryStream((byte*)data, size), mode)
	{
	}

	public BinaryReader(byte[] data, BinaryMode mode) : this(new MemoryStream(data, false), mode)
	{
	}

	private unsafe BinaryReader(Stream stream, BinaryMode mode) : base((atl.BinaryReader*)Marshal.AllocHGlobal(24))
	{
		Mode = mode;
		this.stream = stream;
		reader = new System.IO.BinaryReader(stream);
		handle = GCHandle.Alloc(reader);
		*(IntPtr*)GetNativePtr() = GCHandle.ToIntPtr(handle);
	}

	public BinaryMode Mode { get; }

	/// <summary>
	/// What is left to read.
	/// </summary>
	public byte[] Buffer
	{
		get
		{
			long position = stream.Position;
			byte[] rest = reader.ReadBytes((int)(stream.Length - position));
			stream.Position = position;
			return rest;
		}
	}

	public byte[] ExportData()
	{
		return Buffer;
	}

	public byte[] ReadBytes(int count)
	{
		byte[] bytes = reader.ReadBytes(count);
		if (bytes.Length < count)
			throw new EndOfStreamException();
		return bytes;
	}

	public int ReadI32()
	{
		return reader.ReadInt32();
	}

	/// <summary>
	/// Reads a count and that many items into the collection.
	/// </summary>
	public void ToCollection<T>(System.Collections.Generic.IList<T> collection)
	{
		global::Module1.ReadList(this, collection);
	}

	internal override unsafe void ReleaseNative(atl.BinaryReader* native)
	{
		if (handle.IsAllocated)
			handle.Free();
		Marshal.FreeHGlobal((IntPtr)native);
	}
}
}

namespace BravaRex
{
/// <summary>
/// Owns the native reader a BinaryReader hands to 003's serializer.
/// </summary>
public abstract class NativeReaderHandle : IDisposable
{
	private unsafe atl.BinaryReader* ptr;

	internal unsafe NativeReaderHandle(atl.BinaryReader* own)
	{
		ptr = own;
	}

	internal unsafe atl.BinaryReader* GetNativePtr()
	{
		if (ptr == null)
			throw new ObjectDisposedException(GetType().Name);
		return ptr;
	}

	internal abstract unsafe void ReleaseNative(atl.BinaryReader* native);

	public unsafe void Dispose()
	{
		if (ptr != null)
		{
			ReleaseNative(ptr);
			ptr = null;
		}
		GC.SuppressFinalize(this);
	}
}
}
