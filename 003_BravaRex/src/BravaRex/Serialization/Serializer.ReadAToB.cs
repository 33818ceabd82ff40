using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security;
using System.IO;

namespace BravaRex.Serialization {
    /// <summary>
    /// Static entry points that fill a caller-supplied value from a Stream, a byte array, a native
    /// buffer or a native reader; every overload hands its work to Module1, so the format rules
    /// live there, not here.
    /// </summary>
    public partial class Serializer {
        /// <summary>
        /// How ReadInternal lays out a value: simple, a collection or an optional.
        /// </summary>
        private enum TypeKind {
            Simple, Array, Optional
        }

        /// <summary>
        /// The native-buffer form takes the deepCopy flag from the caller; this type has no Stream
        /// or byte[] overload in this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Read(IntPtr data, [In, Out] ref BravaRex.Barcode value, bool deepCopy) => Module1.ReadBarcode(data, ref value, deepCopy);
        /// <summary>
        /// The pointer is cast to NativeInterop.BinaryReader* without any check, so it must point
        /// to such a reader, or the read runs on foreign memory.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe static void Read(void* reader, [In, Out] ref BravaRex.Barcode value) => Module1.ReadBarcodeFromReader((NativeInterop.BinaryReader*)reader, ref value);

        /// <summary>
        /// The value is passed by ref, so whatever it already holds goes into Module1, unlike the
        /// out overloads below, which reset the value first.
        /// </summary>
        public static void Read(Stream stream, [In, Out] ref BravaRex.ArcFittingField value) => Module1.ReadArcFittingField(stream, ref value);
        public static void Read(byte[] data, [In, Out] ref BravaRex.ArcFittingField value) => Module1.ReadArcFittingField(data, ref value);
        
        /// <summary>
        /// Without a deepCopy argument this overload always passes true.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Read(IntPtr data, [In, Out] ref BravaRex.ArcFittingField value) => Module1.ReadArcFittingField(data, ref value, true);
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Read(IntPtr data, [In, Out] ref BravaRex.ArcFittingField value, bool deepCopy) => Module1.ReadArcFittingField(data, ref value, deepCopy);
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe static void Read(void* reader, [In, Out] ref BravaRex.ArcFittingField value) => Module1.ReadArcFittingFieldFromReader((NativeInterop.BinaryReader*)reader, ref value);

        /// <summary>
        /// Resetting to default before the read means a field the reader does not write comes back
        /// zeroed rather than holding stale or unassigned data; out also requires the value to be
        /// set before returning.
        /// </summary>
        public static void Read(Stream stream, out BravaRex.Arc2D value) { value = default(BravaRex.Arc2D); Module1.ReadArc2D(stream, ref value); }
        public static void Read(byte[] data, out BravaRex.Arc2D value) { value = default(BravaRex.Arc2D); Module1.ReadArc2D(data, ref value); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Read(IntPtr data, out BravaRex.Arc2D value) { value = default(BravaRex.Arc2D); Module1.ReadArc2D(data, ref value, true); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Read(IntPtr data, out BravaRex.Arc2D value, bool deepCopy) { value = default(BravaRex.Arc2D); Module1.ReadArc2D(data, ref value, deepCopy); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe static void Read(void* reader, out BravaRex.Arc2D value) { value = default(BravaRex.Arc2D); Module1.ReadArc2D((NativeInterop.BinaryReader*)reader, ref value); }

        /// <summary>
        /// AnyCameraModel is taken by value, not by ref; the ref inside only changes this local
        /// copy, so the caller sees changes only through members of the object it passed.
        /// </summary>
        public static void Read(Stream stream, BravaRex.AnyCameraModel value) => Module1.ReadAnyCameraModel(stream, ref value);
        public static void Read(byte[] data, BravaRex.AnyCameraModel value) => Module1.ReadAnyCameraModel(data, ref value);

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Read(IntPtr data, BravaRex.AnyCameraModel value) => Module1.ReadAnyCameraModel(data, ref value, true);
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Read(IntPtr data, BravaRex.AnyCameraModel value, bool deepCopy) => Module1.ReadAnyCameraModel(data, ref value, deepCopy);
        /// <summary>
        /// This reader form passes the value itself, not a ref, unlike the Stream, byte[] and
        /// IntPtr forms above.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe static void Read(void* reader, BravaRex.AnyCameraModel value) => Module1.ReadAnyCameraModelFromReader((NativeInterop.BinaryReader*)reader, value);

        /// <summary>
        /// Reset to default first, as in the Arc2D overloads, so the caller never gets back data
        /// from an earlier use of the variable.
        /// </summary>
        public static void Read(Stream stream, out BravaRex.AnnotatedPoint2D value) { value = default(BravaRex.AnnotatedPoint2D); Module1.ReadAnnotatedPoint2D(stream, ref value); }
        public static void Read(byte[] data, out BravaRex.AnnotatedPoint2D value) { value = default(BravaRex.AnnotatedPoint2D); Module1.ReadAnnotatedPoint2D(data, ref value); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Read(IntPtr data, out BravaRex.AnnotatedPoint2D value) { value = default(BravaRex.AnnotatedPoint2D); Module1.ReadAnnotatedPoint2D(data, ref value, true); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Read(IntPtr data, out BravaRex.AnnotatedPoint2D value, bool deepCopy) { value = default(BravaRex.AnnotatedPoint2D); Module1.ReadAnnotatedPoint2D(data, ref value, deepCopy); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe static void Read(void* reader, out BravaRex.AnnotatedPoint2D value) { value = default(BravaRex.AnnotatedPoint2D); Module1.ReadAnnotatedPoint2D((NativeInterop.BinaryReader*)reader, ref value); }

        /// <summary>
        /// Reset to default before the read, as in the other out overloads.
        /// </summary>
        public static void Read(Stream stream, out BravaRex.Anchor3D value) { value = default(BravaRex.Anchor3D); Module1.ReadAnchor3D(stream, ref value); }
        public static void Read(byte[] data, out BravaRex.Anchor3D value) { value = default(BravaRex.Anchor3D); Module1.ReadAnchor3D(data, ref value); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Read(IntPtr data, out BravaRex.Anchor3D value) { value = default(BravaRex.Anchor3D); Module1.ReadAnchor3D(data, ref value, true); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Read(IntPtr data, out BravaRex.Anchor3D value, bool deepCopy) { value = default(BravaRex.Anchor3D); Module1.ReadAnchor3D(data, ref value, deepCopy); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe static void Read(void* reader, out BravaRex.Anchor3D value) { value = default(BravaRex.Anchor3D); Module1.ReadAnchor3D((NativeInterop.BinaryReader*)reader, ref value); }
    }
}
