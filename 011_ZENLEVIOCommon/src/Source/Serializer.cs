using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZENLEVIO.Common.Source
{
    /// <summary>
    /// Writes the messages of the remote control: the values one after another, little-endian.
    /// An int or uint takes 4 bytes, a byte or bool 1; a string is its UTF-8 length (-1 for null)
    /// and bytes; a byte array is its length and bytes; a version is written as its string; a
    /// string list as its count and strings; a file as its name, size and last write time; a
    /// directory listing as its folder names and then its files.
    /// </summary>
    public static class Serializer
    {
        public static byte[] Serialize(List<object> values)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream, Encoding.UTF8))
            {
                foreach (object value in values)
                    Write(writer, value);
                writer.Flush();
                return stream.ToArray();
            }
        }

        private static void Write(BinaryWriter writer, object value)
        {
            switch (value)
            {
                case int i: writer.Write(i); break;
                case uint u: writer.Write(u); break;
                case byte b: writer.Write(b); break;
                case bool boolean: writer.Write(boolean); break;
                case null: writer.Write(-1); break;
                case string s:
                    byte[] utf8 = Encoding.UTF8.GetBytes(s);
                    writer.Write(utf8.Length);
                    writer.Write(utf8);
                    break;
                case byte[] bytes:
                    writer.Write(bytes.Length);
                    writer.Write(bytes);
                    break;
                case Version version: Write(writer, version.ToString()); break;
                case IList<string> strings:
                    writer.Write(strings.Count);
                    foreach (string s in strings)
                        Write(writer, s);
                    break;
                case MyFileInfo file:
                    Write(writer, file.Name);
                    writer.Write(file.Size);
                    writer.Write(file.LastWriteTime.ToBinary());
                    break;
                case DirectoryFileList list:
                    Write(writer, list.Directories);
                    writer.Write(list.Files.Count);
                    foreach (MyFileInfo file in list.Files)
                        Write(writer, file);
                    break;
                default: throw new ArgumentException("Cannot serialize a value of type " + value.GetType());
            }
        }
    }

    /// <summary>
    /// Reads the values of a remote control message in the form <see cref="Serializer"/> writes them.
    /// </summary>
    public class Deserializer
    {
        private readonly byte[] data;
        private int position;

        public Deserializer(byte[] data, int offset)
        {
            this.data = data;
            position = offset;
        }

        public int ReadInt32()
        {
            if (position + 4 > data.Length)
                throw new EndOfStreamException();
            int value = BitConverter.ToInt32(data, position);
            position += 4;
            return value;
        }

        public string ReadString()
        {
            int length = ReadInt32();
            if (length < 0)
                return null;
            ArraySegment<byte> bytes = Take(length);
            return Encoding.UTF8.GetString(bytes.Array, bytes.Offset, bytes.Count);
        }

        /// <summary>
        /// A byte array, as a part of the message; it is not copied.
        /// </summary>
        public ArraySegment<byte> ReadRawData()
        {
            return Take(ReadInt32());
        }

        public List<string> ReadStringArray()
        {
            int count = ReadInt32();
            var result = new List<string>(Math.Max(count, 0));
            for (int i = 0; i < count; i++)
                result.Add(ReadString());
            return result;
        }

        public MyFileInfo ReadFileInfo()
        {
            string name = ReadString();
            long size = ReadInt64();
            return new MyFileInfo(name, size, DateTime.FromBinary(ReadInt64()));
        }

        private long ReadInt64()
        {
            ArraySegment<byte> bytes = Take(8);
            return BitConverter.ToInt64(bytes.Array, bytes.Offset);
        }

        private ArraySegment<byte> Take(int count)
        {
            if (count < 0 || position + count > data.Length)
                throw new EndOfStreamException();
            var segment = new ArraySegment<byte>(data, position, count);
            position += count;
            return segment;
        }
    }

    public class DataEventArgs : EventArgs
    {
        public byte[] Data { get; }

        public DataEventArgs(byte[] data)
        {
            Data = data;
        }
    }
}
