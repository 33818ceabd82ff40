// Stand-in for the maker's typed data library AmrLibrary.dll (see README): the binary stream.
// Layout (little-endian): Bool 1 byte; Integer/Enum index/Union index/counts int32; Long int64;
// Real float32; Double float64; String and Blob an int32 byte count then the bytes (UTF-8);
// Optional/Conditional one byte (0 nil, 1 value) then the value; Struct its fields in order;
// List its count then its items; a type, the data WriteTypeToData makes of it.
using System;
using System.IO;
using System.Text;

namespace Amr
{
    /// <summary>What a type reads data from.</summary>
    public interface IBinaryReader
    {
        byte[] ReadBytes(int count);
    }

    /// <summary>What a type writes data to.</summary>
    public interface IBinaryWriter
    {
        void WriteBytes(byte[] bytes);
    }

    /// <summary>Reads from memory that the caller holds (a native buffer or a pinned array).</summary>
    public unsafe class Reader : IBinaryReader, IDisposable
    {
        readonly byte* ptr;
        readonly int length;
        int position;

        public Reader(byte* ptr, int length)
        {
            this.ptr = ptr;
            this.length = length;
        }

        public int Position => position;

        public byte[] ReadBytes(int count)
        {
            if (count < 0 || count > length - position)
                throw new EndOfStreamException("Amr.Reader: read past the end of the data.");
            var result = new byte[count];
            for (int i = 0; i < count; i++)
                result[i] = ptr[position + i];
            position += count;
            return result;
        }

        public int ReadI32() => BinaryIO.ReadI32(this);
        public string ReadString() => BinaryIO.ReadString(this);
        public void Dispose() { }
    }

    /// <summary>Reads from a managed array.</summary>
    internal class ArrayReader : IBinaryReader
    {
        readonly byte[] data;
        int position;

        internal ArrayReader(byte[] data)
        {
            this.data = data;
        }

        public byte[] ReadBytes(int count)
        {
            if (count < 0 || count > data.Length - position)
                throw new EndOfStreamException("Amr: read past the end of the data.");
            var result = new byte[count];
            System.Array.Copy(data, position, result, 0, count);
            position += count;
            return result;
        }
    }

    /// <summary>Collects written bytes; ExportData hands them out.</summary>
    public class Writer : IBinaryWriter, IDisposable
    {
        readonly MemoryStream stream = new MemoryStream();

        public void WriteBytes(byte[] bytes) => stream.Write(bytes, 0, bytes.Length);
        public void WriteI32(int value) => BinaryIO.WriteI32(this, value);
        public void WriteString(string value) => BinaryIO.WriteString(this, value);
        public byte[] ExportData() => stream.ToArray();
        public void Dispose() { }
    }

    /// <summary>The primitive values of the layout above, over any reader or writer.</summary>
    public static class BinaryIO
    {
        public static bool ReadBool(IBinaryReader r) => r.ReadBytes(1)[0] != 0;
        public static int ReadI32(IBinaryReader r) => BitConverter.ToInt32(r.ReadBytes(4), 0);
        public static long ReadI64(IBinaryReader r) => BitConverter.ToInt64(r.ReadBytes(8), 0);
        public static float ReadF32(IBinaryReader r) => BitConverter.ToSingle(r.ReadBytes(4), 0);
        public static double ReadF64(IBinaryReader r) => BitConverter.ToDouble(r.ReadBytes(8), 0);
        public static byte[] ReadBlob(IBinaryReader r) => r.ReadBytes(ReadI32(r));
        public static string ReadString(IBinaryReader r) => Encoding.UTF8.GetString(ReadBlob(r));

        public static void WriteBool(IBinaryWriter w, bool v) => w.WriteBytes(new[] { (byte)(v ? 1 : 0) });
        public static void WriteI32(IBinaryWriter w, int v) => w.WriteBytes(BitConverter.GetBytes(v));
        public static void WriteI64(IBinaryWriter w, long v) => w.WriteBytes(BitConverter.GetBytes(v));
        public static void WriteF32(IBinaryWriter w, float v) => w.WriteBytes(BitConverter.GetBytes(v));
        public static void WriteF64(IBinaryWriter w, double v) => w.WriteBytes(BitConverter.GetBytes(v));

        public static void WriteBlob(IBinaryWriter w, byte[] v)
        {
            WriteI32(w, v.Length);
            w.WriteBytes(v);
        }

        public static void WriteString(IBinaryWriter w, string v) => WriteBlob(w, Encoding.UTF8.GetBytes(v ?? ""));
    }
}
