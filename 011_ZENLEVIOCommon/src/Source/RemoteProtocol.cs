using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ZENLEVIO.Common.Source
{
    /// <summary>
    /// Constants shared by the remote control server and its clients.
    /// </summary>
    public static class RemoteControlConsts
    {
        /// <summary>
        /// Opens every discovery datagram, so other traffic on the port is ignored.
        /// </summary>
        public const int BroadcastMagicNumber = 0x52564541;
    }

    /// <summary>
    /// A message received from the network.
    /// </summary>
    public class DataEventArgs : EventArgs
    {
        public byte[] Data { get; private set; }

        public DataEventArgs(byte[] data)
        {
            Data = data;
        }
    }

    /// <summary>
    /// A file or folder in a listing sent to a remote client.
    /// </summary>
    public class MyFileInfo
    {
        public string Name;
        public bool IsDirectory;
        public long Size;
        public DateTime LastWriteTime;
    }

    /// <summary>
    /// The contents of a folder sent to a remote client.
    /// </summary>
    public class DirectoryFileList
    {
        public string Path = "";
        public List<MyFileInfo> Items = new List<MyFileInfo>();
    }

    /// <summary>
    /// Writes a message of the remote control protocol: the values one after another, little-endian; int 4 bytes, long and
    /// DateTime (ticks) 8, bool and byte 1; a string or Version as a 4-byte UTF-8 length and the bytes; a byte array as its
    /// length and the bytes; a list of strings as a count and the strings; a file info and a directory list field by field.
    /// </summary>
    public static class Serializer
    {
        public static byte[] Serialize(List<object> values)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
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
                case long l: writer.Write(l); break;
                case bool b: writer.Write(b); break;
                case byte b: writer.Write(b); break;
                case DateTime d: writer.Write(d.Ticks); break;
                case byte[] bytes: writer.Write(bytes.Length); writer.Write(bytes); break;
                case IEnumerable<string> strings:
                    var list = strings.ToList();
                    writer.Write(list.Count);
                    list.ForEach(s => Write(writer, s));
                    break;
                case MyFileInfo info:
                    Write(writer, info.Name); writer.Write(info.IsDirectory); writer.Write(info.Size); writer.Write(info.LastWriteTime.Ticks);
                    break;
                case DirectoryFileList dir:
                    Write(writer, dir.Path);
                    writer.Write(dir.Items.Count);
                    dir.Items.ForEach(item => Write(writer, item));
                    break;
                default:
                    var text = Encoding.UTF8.GetBytes(value?.ToString() ?? "");
                    writer.Write(text.Length);
                    writer.Write(text);
                    break;
            }
        }
    }

    /// <summary>
    /// Reads a message written by <see cref="Serializer"/>.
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

        public int ReadInt32() => BitConverter.ToInt32(Take(4), 0);

        public long ReadInt64() => BitConverter.ToInt64(Take(8), 0);

        public bool ReadBoolean() => Take(1)[0] != 0;

        public byte ReadByte() => Take(1)[0];

        public string ReadString() => Encoding.UTF8.GetString(Take(ReadInt32()));

        public Version ReadVersion() => new Version(ReadString());

        public ArraySegment<byte> ReadRawData()
        {
            int count = ReadInt32();
            Take(count);
            return new ArraySegment<byte>(data, position - count, count);
        }

        public List<string> ReadStringArray() => Enumerable.Range(0, ReadInt32()).Select(i => ReadString()).ToList();

        public MyFileInfo ReadFileInfo() => new MyFileInfo
        {
            Name = ReadString(), IsDirectory = ReadBoolean(), Size = ReadInt64(), LastWriteTime = new DateTime(ReadInt64())
        };

        public DirectoryFileList ReadDirectoryFileList()
        {
            var list = new DirectoryFileList { Path = ReadString() };
            int count = ReadInt32();
            for (int i = 0; i < count; i++)
                list.Items.Add(ReadFileInfo());
            return list;
        }

        private byte[] Take(int count)
        {
            if (count < 0 || position + count > data.Length)
                throw new InvalidDataException("The message ends before its data.");
            var result = new byte[count];
            Array.Copy(data, position, result, 0, count);
            position += count;
            return result;
        }
    }

    /// <summary>
    /// The file operations a remote client asks of this computer.
    /// </summary>
    public static class LocalComputerDataProvider
    {
        /// <summary>
        /// A client's folder name as a path under the base directory; an empty or leading-slash name is the base itself.
        /// </summary>
        public static string DirNameToValidPath(string dirName, string baseDirectory)
        {
            return Path.GetFullPath(Path.Combine(baseDirectory, (dirName ?? "").TrimStart('/', '\\')));
        }

        public static DirectoryFileList ListItems(string directory, string[] extensions)
        {
            var list = new DirectoryFileList { Path = directory };
            if (!Directory.Exists(directory))
                return list;
            foreach (var dir in new DirectoryInfo(directory).GetDirectories())
                list.Items.Add(new MyFileInfo { Name = dir.Name, IsDirectory = true, LastWriteTime = dir.LastWriteTime });
            foreach (var file in new DirectoryInfo(directory).GetFiles())
                if (extensions == null || extensions.Length == 0 || extensions.Any(e => file.Name.EndsWith(e, StringComparison.OrdinalIgnoreCase)))
                    list.Items.Add(new MyFileInfo { Name = file.Name, Size = file.Length, LastWriteTime = file.LastWriteTime });
            return list;
        }

        /// <summary>
        /// Returns an empty string on success, else the error.
        /// </summary>
        public static string RemoveFiles(string directory, List<string> files)
        {
            try
            {
                foreach (string file in files)
                {
                    string path = Path.Combine(directory, file);
                    if (Directory.Exists(path))
                        Directory.Delete(path, true);
                    else
                        File.Delete(path);
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Returns an empty string on success, else the error.
        /// </summary>
        public static string UploadSingleFile(string directory, MyFileInfo info, ArraySegment<byte> data)
        {
            try
            {
                Directory.CreateDirectory(directory);
                string path = Path.Combine(directory, info.Name);
                using (var stream = new FileStream(path, FileMode.Create))
                    stream.Write(data.Array, data.Offset, data.Count);
                File.SetLastWriteTime(path, info.LastWriteTime);
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
