using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace BravaRex.Serialization
{
    public partial class Serializer
    {
        /// <summary>
        /// Save serializable object of specified type to file, behind the format version.
        /// </summary>
        public static unsafe void Save<T>(string filePath, T value, uint version)
        {
            if (filePath == null) throw new ArgumentNullException("filePath");
            if (string.IsNullOrWhiteSpace(filePath)) throw new ArgumentException("filePath cannot be an empty string.");
            using (var stream = File.Create(filePath))
            {
                NativeBinary.OverStream(stream, writer =>
                {
                    NativeBinary.Writer(writer.ToPointer()).Write(version);
                    WriteInternal((NativeInterop.BinaryWriter*)writer, typeof(T), value);
                });
            }
        }

        /// <summary>
        /// Reads a file written by Save into value.
        /// </summary>
        private static unsafe void ReadInternal<T>(string filePath, ref T value)
        {
            object result = value;
            using (var stream = File.OpenRead(filePath))
            {
                NativeBinary.FromStream(stream, reader =>
                {
                    NativeBinary.Reader(reader.ToPointer()).ReadUInt32();
                    var readMethod = typeof(Serializer).GetMethod("ReadValue", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(GetRootType(typeof(T)));
                    ReadInternal(readMethod, (NativeInterop.BinaryReader*)reader, typeof(T), ref result);
                });
            }
            value = (T)result;
        }

        /// <summary>
        /// The read method of ReadInternal for simple values.
        /// </summary>
        private static unsafe void ReadValue<T>(IntPtr reader, ref object value)
        {
            value = NativeBinary.Read(reader.ToPointer(), value is T ? (T)value : default(T));
        }

        /// <summary>
        /// Writes the layout ReadInternal reads: optionals behind a flag, collections behind their count.
        /// </summary>
        private static unsafe void WriteInternal(NativeInterop.BinaryWriter* writer, Type type, object value)
        {
            var w = NativeBinary.Writer(writer);
            switch (GetTypeKind(type))
            {
                case TypeKind.Optional:
                    {
                        bool hasValue = value != null && (bool)value.GetType().GetProperty("HasValue").GetValue(value, null);
                        w.Write(hasValue ? 1 : 0);
                        if (hasValue)
                            WriteInternal(writer, type.GetGenericArguments()[0], value.GetType().GetProperty("Value").GetValue(value, null));
                        break;
                    }
                case TypeKind.Array:
                    {
                        var list = (System.Collections.IList)value;
                        var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                        w.Write(list == null ? 0 : list.Count);
                        if (list != null)
                        {
                            foreach (var item in list)
                                WriteInternal(writer, elementType, item);
                        }
                        break;
                    }
                default:
                    NativeBinary.Write(w, value, type);
                    break;
            }
        }

        public static void Write(Stream stream, Image value) { Write(stream, value, true); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, Image value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) { NativeBinary.Write(stream, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Image value) { NativeBinary.Write(writer, value); }
        public static void Read(Stream stream, Image value) { NativeBinary.Read(stream, value); }
        public static void Read(byte[] data, Image value) { NativeBinary.Read(data, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Image value) { NativeBinary.Read(reader, value); }

        public static void Write(Stream stream, Region value) { Write(stream, value, true); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, Region value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) { NativeBinary.Write(stream, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Region value) { NativeBinary.Write(writer, value); }
        public static void Read(Stream stream, Region value) { NativeBinary.Read(stream, value); }
        public static void Read(byte[] data, Region value) { NativeBinary.Read(data, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Region value) { NativeBinary.Read(reader, value); }

        public static void Write(Stream stream, Path value) { Write(stream, value, true); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, Path value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) { NativeBinary.Write(stream, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Path value) { NativeBinary.Write(writer, value); }
        public static void Read(Stream stream, Path value) { NativeBinary.Read(stream, value); }
        public static void Read(byte[] data, Path value) { NativeBinary.Read(data, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Path value) { NativeBinary.Read(reader, value); }

        public static void Write(Stream stream, Histogram value) { Write(stream, value, true); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, Histogram value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) { NativeBinary.Write(stream, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Histogram value) { NativeBinary.Write(writer, value); }
        public static void Read(Stream stream, Histogram value) { NativeBinary.Read(stream, value); }
        public static void Read(byte[] data, Histogram value) { NativeBinary.Read(data, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Histogram value) { NativeBinary.Read(reader, value); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, StripeScanParams3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) { NativeBinary.Write(stream, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, StripeScanParams3D value) { NativeBinary.Write(writer, value); }
    }
}
