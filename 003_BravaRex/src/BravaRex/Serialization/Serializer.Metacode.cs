/*
 * Provides one overloaded Write or Read entry point per data type. Each is a single-expression
 * forwarder into a per-type class whose name is the type name followed by Serialization. Writes
 * take either a raw native writer pointer, which is cast to NativeInterop.BinaryWriter*, or a
 * Stream, and the Stream form has a deepCopy flag that defaults to true when a two-argument
 * overload exists. Reads add byte-array and IntPtr sources, and the IntPtr form also defaults
 * deepCopy to true when the flag is omitted. Nothing here holds state: the compiler picks the
 * target purely from the static argument types, so supporting a new type means adding its set of
 * overloads here plus the matching Serialization class.
 */
using System;

namespace BravaRex.Serialization
{
	public partial class Serializer
	{
		/// <summary>
		/// The pointer overloads take an untyped void* and reinterpret it as
		/// NativeInterop.BinaryWriter* without any check. The pointer must therefore already
		/// address a live writer of exactly that type, or the serializer will write through
		/// garbage. EditorBrowsable(Never) only hides the member from IntelliSense; it stays public
		/// and callable.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, Code128Parameters value) => Code128ParametersSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// In this file, Code128Parameters reaches a Stream only through this three-argument form,
		/// so callers pick deepCopy themselves instead of getting the true default that the other
		/// types' two-argument stream overloads supply.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, Code128Parameters value, bool deepCopy) => Code128ParametersSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// Same shape as every pointer writer here: the cast pointer and the value pass unchanged
		/// to the type's SerializeToBinaryWriterMetacodeImpl, and any failure surfaces from there.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, CodabarParameters value) => CodabarParametersSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// The two-argument stream form has no EditorBrowsable attribute, so it is the overload
		/// IntelliSense offers. It hard-codes deepCopy to true, which makes Write(stream, x) behave
		/// exactly like Write(stream, x, true).
		/// </summary>
		public static void Write(System.IO.Stream stream, CodabarParameters value) => CodabarParametersSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		/// <summary>
		/// The explicit flag is forwarded untouched; what deepCopy false changes is decided inside
		/// CodabarParametersSerialization, not in this forwarder.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, CodabarParameters value, bool deepCopy) => CodabarParametersSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// Each type gets its own pointer overload, because a void* carries no type information and
		/// the second parameter alone selects which serializer runs.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, ClassifyObjectModelId value) => ClassifyObjectModelIdSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Defaults deepCopy to true, like the other two-argument stream writers, so a plain
		/// Write(stream, id) takes the deep-copy path.
		/// </summary>
		public static void Write(System.IO.Stream stream, ClassifyObjectModelId value) => ClassifyObjectModelIdSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, ClassifyObjectModelId value, bool deepCopy) => ClassifyObjectModelIdSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// The cast changes only the static pointer type; no data is copied or validated before
		/// ClassifiedRectangleSerialization uses it.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, ClassifiedRectangle value) => ClassifiedRectangleSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// The stream is passed straight through, so positioning, buffering and disposal of the
		/// stream remain the caller's job both before and after the call.
		/// </summary>
		public static void Write(System.IO.Stream stream, ClassifiedRectangle value) => ClassifiedRectangleSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, ClassifiedRectangle value, bool deepCopy) => ClassifiedRectangleSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// Overload selection is by the static type of value. A variable declared as a base or
		/// object type would not bind to this ClassConfidence overload.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, ClassConfidence value) => ClassConfidenceSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// A two-argument call binds here, and three arguments bind to the hidden overload that
		/// follows; both reach the same implementation and differ only in the deepCopy value.
		/// </summary>
		public static void Write(System.IO.Stream stream, ClassConfidence value) => ClassConfidenceSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, ClassConfidence value, bool deepCopy) => ClassConfidenceSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// Forwards to CircleFittingFieldSerialization's native-writer path with the value as
		/// given.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, CircleFittingField value) => CircleFittingFieldSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Calling Write(stream, field) is equivalent to Write(stream, field, true), because the
		/// literal true is supplied here.
		/// </summary>
		public static void Write(System.IO.Stream stream, CircleFittingField value) => CircleFittingFieldSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, CircleFittingField value, bool deepCopy) => CircleFittingFieldSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// Circle3D and Circle2D below have independent serializers, so the shared Write name never
		/// lets one type's format leak into the other's.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, Circle3D value) => Circle3DSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Defaulting deepCopy to true matches every other two-argument stream writer in this
		/// class.
		/// </summary>
		public static void Write(System.IO.Stream stream, Circle3D value) => Circle3DSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, Circle3D value, bool deepCopy) => Circle3DSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// Circle2D follows the same pointer-cast contract: the pointer must reference a
		/// NativeInterop.BinaryWriter.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, Circle2D value) => Circle2DSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// The only difference between this overload and the next is the fixed true for deepCopy.
		/// </summary>
		public static void Write(System.IO.Stream stream, Circle2D value) => Circle2DSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, Circle2D value, bool deepCopy) => Circle2DSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// The CharacterSample pointer form forwards to its serializer; the attribute keeps it out
		/// of IntelliSense listings.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, CharacterSample value) => CharacterSampleSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// A CharacterSample written with the default gets deepCopy true; pass false through the
		/// three-argument form when another mode is wanted.
		/// </summary>
		public static void Write(System.IO.Stream stream, CharacterSample value) => CharacterSampleSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, CharacterSample value, bool deepCopy) => CharacterSampleSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// The native-writer forwarder for CharacterFeatures; same cast, same lack of checks.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, CharacterFeatures value) => CharacterFeaturesSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Public default path for CharacterFeatures, fixed to deepCopy true.
		/// </summary>
		public static void Write(System.IO.Stream stream, CharacterFeatures value) => CharacterFeaturesSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, CharacterFeatures value, bool deepCopy) => CharacterFeaturesSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// ByteBuffer, like every other type here, goes through its own ByteBufferSerialization
		/// class rather than a generic byte path in this file.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, ByteBuffer value) => ByteBufferSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Fixes deepCopy to true for ByteBuffer; whether that copies the buffer contents is
		/// determined inside ByteBufferSerialization.
		/// </summary>
		public static void Write(System.IO.Stream stream, ByteBuffer value) => ByteBufferSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, ByteBuffer value, bool deepCopy) => ByteBufferSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// The Box3D pointer overload is resolved separately from Box below, because the parameter
		/// types differ even though the names are similar.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, Box3D value) => Box3DSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Two-argument Box3D stream writer with deepCopy true.
		/// </summary>
		public static void Write(System.IO.Stream stream, Box3D value) => Box3DSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, Box3D value, bool deepCopy) => Box3DSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// Box pointer writer; the value is handed on exactly as received.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, Box value) => BoxSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Box default stream writer, equivalent to the three-argument call with true.
		/// </summary>
		public static void Write(System.IO.Stream stream, Box value) => BoxSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, Box value, bool deepCopy) => BoxSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// For System.Boolean the value and the deepCopy flag are both bool, so the meaning of each
		/// argument depends only on its position, and the arity decides which overload is picked.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, System.Boolean value) => BooleanSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// For example, Write(s, true) binds here and writes the value true with deepCopy true,
		/// while Write(s, true, false) binds to the next overload and writes the value true with
		/// deepCopy false.
		/// </summary>
		public static void Write(System.IO.Stream stream, System.Boolean value) => BooleanSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		/// <summary>
		/// The third bool is the copy flag, not data; it never reaches the stream as a value
		/// through this forwarder.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, System.Boolean value, bool deepCopy) => BooleanSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// BlobSplittingParams pointer writer; the reinterpreted pointer must address a
		/// NativeInterop.BinaryWriter.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, BlobSplittingParams value) => BlobSplittingParamsSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Default stream path for BlobSplittingParams with deepCopy true.
		/// </summary>
		public static void Write(System.IO.Stream stream, BlobSplittingParams value) => BlobSplittingParamsSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, BlobSplittingParams value, bool deepCopy) => BlobSplittingParamsSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// BarcodeParams, BarcodeLength, BarcodeGradingDiagnostic, BarcodeGrades,
		/// BarcodeDetectionParams and Barcode are separate types, each routed to its own serializer
		/// by overload resolution.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, BarcodeParams value) => BarcodeParamsSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Two-argument stream writer; supplies deepCopy true.
		/// </summary>
		public static void Write(System.IO.Stream stream, BarcodeParams value) => BarcodeParamsSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, BarcodeParams value, bool deepCopy) => BarcodeParamsSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// BarcodeLength pointer writer forwarding to BarcodeLengthSerialization.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, BarcodeLength value) => BarcodeLengthSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Default deep-copy stream write for BarcodeLength.
		/// </summary>
		public static void Write(System.IO.Stream stream, BarcodeLength value) => BarcodeLengthSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, BarcodeLength value, bool deepCopy) => BarcodeLengthSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// BarcodeGradingDiagnostic pointer writer; no validation happens before the serializer
		/// runs.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, BarcodeGradingDiagnostic value) => BarcodeGradingDiagnosticSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Default stream write for BarcodeGradingDiagnostic with deepCopy true.
		/// </summary>
		public static void Write(System.IO.Stream stream, BarcodeGradingDiagnostic value) => BarcodeGradingDiagnosticSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, BarcodeGradingDiagnostic value, bool deepCopy) => BarcodeGradingDiagnosticSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// BarcodeGrades native-writer forwarder.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, BarcodeGrades value) => BarcodeGradesSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Stream write of BarcodeGrades, defaulting deepCopy to true.
		/// </summary>
		public static void Write(System.IO.Stream stream, BarcodeGrades value) => BarcodeGradesSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, BarcodeGrades value, bool deepCopy) => BarcodeGradesSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// BarcodeDetectionParams native-writer forwarder.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, BarcodeDetectionParams value) => BarcodeDetectionParamsSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Stream write of BarcodeDetectionParams with deepCopy true.
		/// </summary>
		public static void Write(System.IO.Stream stream, BarcodeDetectionParams value) => BarcodeDetectionParamsSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, BarcodeDetectionParams value, bool deepCopy) => BarcodeDetectionParamsSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// Barcode pointer writer, distinct from the Barcode*-prefixed types above by parameter
		/// type alone.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, Barcode value) => BarcodeSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Write(stream, barcode) equals Write(stream, barcode, true).
		/// </summary>
		public static void Write(System.IO.Stream stream, Barcode value) => BarcodeSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, Barcode value, bool deepCopy) => BarcodeSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// ArcFittingField native-writer forwarder.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, ArcFittingField value) => ArcFittingFieldSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// ArcFittingField default stream write with deepCopy true.
		/// </summary>
		public static void Write(System.IO.Stream stream, ArcFittingField value) => ArcFittingFieldSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, ArcFittingField value, bool deepCopy) => ArcFittingFieldSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// Arc2D pointer writer; as with all pointer forms, the caller owns the writer's lifetime
		/// across the call.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, Arc2D value) => Arc2DSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Arc2D default stream write with deepCopy true.
		/// </summary>
		public static void Write(System.IO.Stream stream, Arc2D value) => Arc2DSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, Arc2D value, bool deepCopy) => Arc2DSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// AnyCameraModel native-writer forwarder.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, AnyCameraModel value) => AnyCameraModelSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// AnyCameraModel default stream write; the flag is fixed at true.
		/// </summary>
		public static void Write(System.IO.Stream stream, AnyCameraModel value) => AnyCameraModelSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, AnyCameraModel value, bool deepCopy) => AnyCameraModelSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// AnnotatedPoint2D native-writer forwarder.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, AnnotatedPoint2D value) => AnnotatedPoint2DSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// AnnotatedPoint2D stream write with deepCopy true.
		/// </summary>
		public static void Write(System.IO.Stream stream, AnnotatedPoint2D value) => AnnotatedPoint2DSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, AnnotatedPoint2D value, bool deepCopy) => AnnotatedPoint2DSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// Anchor3D native-writer forwarder, the last writer before the readers begin.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Write(void* writer, Anchor3D value) => Anchor3DSerialization.SerializeToBinaryWriterMetacodeImpl((NativeInterop.BinaryWriter*)writer, value);

		/// <summary>
		/// Anchor3D default stream write with deepCopy true.
		/// </summary>
		public static void Write(System.IO.Stream stream, Anchor3D value) => Anchor3DSerialization.SerializeToStreamMetacodeImpl(stream, value, true);

		/// <summary>
		/// Explicit-flag variant for Anchor3D, hidden from IntelliSense like every three-argument
		/// writer here.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Write(System.IO.Stream stream, Anchor3D value, bool deepCopy) => Anchor3DSerialization.SerializeToStreamMetacodeImpl(stream, value, deepCopy);

		/// <summary>
		/// Readers mirror the writers, casting void* to NativeInterop.BinaryReader*. WeaverModelId
		/// is taken by ref, so the caller's variable must be definitely assigned before the call
		/// and the deserializer sees its current contents. The In and Out attributes affect only
		/// interop marshaling; from managed code the ref alone already passes the caller's
		/// variable.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Read(void* reader, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref WeaverModelId value) => WeaverModelIdSerialization.DeserializeFromBinaryReaderMetacodeImpl((NativeInterop.BinaryReader*)reader, ref value);

		/// <summary>
		/// Stream reader for WeaverModelId; no deepCopy flag exists on stream reads.
		/// </summary>
		public static void Read(System.IO.Stream stream, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref WeaverModelId value) => WeaverModelIdSerialization.DeserializeFromStreamMetacodeImpl(stream, ref value);

		/// <summary>
		/// The byte[] overload is visible in IntelliSense and passes the array as is, without
		/// offset or length, so the impl decides how much of it is consumed.
		/// </summary>
		public static void Read(byte[] data, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref WeaverModelId value) => WeaverModelIdSerialization.DeserializeFromByteArrayMetacodeImpl(data, ref value);

		/// <summary>
		/// With no flag, the IntPtr reader passes deepCopy true, matching the default of the stream
		/// writers.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref WeaverModelId value) => WeaverModelIdSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, true);

		/// <summary>
		/// Explicit deepCopy for pointer reads is forwarded unchanged; its effect lives in
		/// WeaverModelIdSerialization.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref WeaverModelId value, bool deepCopy) => WeaverModelIdSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, deepCopy);

		/// <summary>
		/// Vector3D uses out instead of ref: the caller need not initialize the variable, and the
		/// compiler forces the deserializer to assign it before returning, so any prior value is
		/// discarded.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Read(void* reader, out Vector3D value) => Vector3DSerialization.DeserializeFromBinaryReaderMetacodeImpl((NativeInterop.BinaryReader*)reader, out value);

		/// <summary>
		/// Stream reader for Vector3D; the result arrives through the out parameter.
		/// </summary>
		public static void Read(System.IO.Stream stream, out Vector3D value) => Vector3DSerialization.DeserializeFromStreamMetacodeImpl(stream, out value);

		/// <summary>
		/// Reads a Vector3D from a byte array; no offset is taken here.
		/// </summary>
		public static void Read(byte[] data, out Vector3D value) => Vector3DSerialization.DeserializeFromByteArrayMetacodeImpl(data, out value);

		/// <summary>
		/// The flagless IntPtr read of Vector3D defaults deepCopy to true.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, out Vector3D value) => Vector3DSerialization.DeserializeFromPointerMetacodeImpl(data, out value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, out Vector3D value, bool deepCopy) => Vector3DSerialization.DeserializeFromPointerMetacodeImpl(data, out value, deepCopy);

		/// <summary>
		/// Vector2D follows the out pattern of Vector3D, so an uninitialized local can be passed.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Read(void* reader, out Vector2D value) => Vector2DSerialization.DeserializeFromBinaryReaderMetacodeImpl((NativeInterop.BinaryReader*)reader, out value);

		/// <summary>
		/// Stream reader for Vector2D.
		/// </summary>
		public static void Read(System.IO.Stream stream, out Vector2D value) => Vector2DSerialization.DeserializeFromStreamMetacodeImpl(stream, out value);

		/// <summary>
		/// Byte-array reader for Vector2D.
		/// </summary>
		public static void Read(byte[] data, out Vector2D value) => Vector2DSerialization.DeserializeFromByteArrayMetacodeImpl(data, out value);

		/// <summary>
		/// IntPtr reader for Vector2D, defaulting deepCopy to true.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, out Vector2D value) => Vector2DSerialization.DeserializeFromPointerMetacodeImpl(data, out value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, out Vector2D value, bool deepCopy) => Vector2DSerialization.DeserializeFromPointerMetacodeImpl(data, out value, deepCopy);

		/// <summary>
		/// ValueLimits_f64 and ValueLimits are separate overload sets, each bound to its own
		/// serializer class.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Read(void* reader, out ValueLimits_f64 value) => ValueLimits_f64Serialization.DeserializeFromBinaryReaderMetacodeImpl((NativeInterop.BinaryReader*)reader, out value);

		/// <summary>
		/// Stream reader for ValueLimits_f64 via out.
		/// </summary>
		public static void Read(System.IO.Stream stream, out ValueLimits_f64 value) => ValueLimits_f64Serialization.DeserializeFromStreamMetacodeImpl(stream, out value);

		/// <summary>
		/// Byte-array reader for ValueLimits_f64.
		/// </summary>
		public static void Read(byte[] data, out ValueLimits_f64 value) => ValueLimits_f64Serialization.DeserializeFromByteArrayMetacodeImpl(data, out value);

		/// <summary>
		/// IntPtr reader for ValueLimits_f64, with deepCopy true.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, out ValueLimits_f64 value) => ValueLimits_f64Serialization.DeserializeFromPointerMetacodeImpl(data, out value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, out ValueLimits_f64 value, bool deepCopy) => ValueLimits_f64Serialization.DeserializeFromPointerMetacodeImpl(data, out value, deepCopy);

		/// <summary>
		/// ValueLimits native-reader forwarder using out.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Read(void* reader, out ValueLimits value) => ValueLimitsSerialization.DeserializeFromBinaryReaderMetacodeImpl((NativeInterop.BinaryReader*)reader, out value);

		/// <summary>
		/// Stream reader for ValueLimits.
		/// </summary>
		public static void Read(System.IO.Stream stream, out ValueLimits value) => ValueLimitsSerialization.DeserializeFromStreamMetacodeImpl(stream, out value);

		public static void Read(byte[] data, out ValueLimits value) => ValueLimitsSerialization.DeserializeFromByteArrayMetacodeImpl(data, out value);

		/// <summary>
		/// IntPtr reader for ValueLimits; omitting the flag means true.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, out ValueLimits value) => ValueLimitsSerialization.DeserializeFromPointerMetacodeImpl(data, out value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, out ValueLimits value, bool deepCopy) => ValueLimitsSerialization.DeserializeFromPointerMetacodeImpl(data, out value, deepCopy);

		/// <summary>
		/// TranslationLimits3D is read by ref, so the caller must pass an initialized variable, and
		/// the deserializer may use or overwrite its existing fields.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Read(void* reader, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref TranslationLimits3D value) => TranslationLimits3DSerialization.DeserializeFromBinaryReaderMetacodeImpl((NativeInterop.BinaryReader*)reader, ref value);

		/// <summary>
		/// Stream reader for TranslationLimits3D by ref.
		/// </summary>
		public static void Read(System.IO.Stream stream, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref TranslationLimits3D value) => TranslationLimits3DSerialization.DeserializeFromStreamMetacodeImpl(stream, ref value);

		/// <summary>
		/// Byte-array reader for TranslationLimits3D by ref.
		/// </summary>
		public static void Read(byte[] data, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref TranslationLimits3D value) => TranslationLimits3DSerialization.DeserializeFromByteArrayMetacodeImpl(data, ref value);

		/// <summary>
		/// IntPtr reader for TranslationLimits3D with deepCopy true.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref TranslationLimits3D value) => TranslationLimits3DSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref TranslationLimits3D value, bool deepCopy) => TranslationLimits3DSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, deepCopy);

		/// <summary>
		/// TransformLimits3D uses the same ref plus In and Out pattern as TranslationLimits3D.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Read(void* reader, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref TransformLimits3D value) => TransformLimits3DSerialization.DeserializeFromBinaryReaderMetacodeImpl((NativeInterop.BinaryReader*)reader, ref value);

		/// <summary>
		/// Stream reader for TransformLimits3D.
		/// </summary>
		public static void Read(System.IO.Stream stream, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref TransformLimits3D value) => TransformLimits3DSerialization.DeserializeFromStreamMetacodeImpl(stream, ref value);

		/// <summary>
		/// Byte-array reader for TransformLimits3D.
		/// </summary>
		public static void Read(byte[] data, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref TransformLimits3D value) => TransformLimits3DSerialization.DeserializeFromByteArrayMetacodeImpl(data, ref value);

		/// <summary>
		/// IntPtr reader for TransformLimits3D, defaulting deepCopy to true.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref TransformLimits3D value) => TransformLimits3DSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref TransformLimits3D value, bool deepCopy) => TransformLimits3DSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, deepCopy);

		/// <summary>
		/// ThresholdParams native reader by ref; the pointer must address a
		/// NativeInterop.BinaryReader.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Read(void* reader, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref ThresholdParams value) => ThresholdParamsSerialization.DeserializeFromBinaryReaderMetacodeImpl((NativeInterop.BinaryReader*)reader, ref value);

		/// <summary>
		/// Stream reader for ThresholdParams by ref.
		/// </summary>
		public static void Read(System.IO.Stream stream, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref ThresholdParams value) => ThresholdParamsSerialization.DeserializeFromStreamMetacodeImpl(stream, ref value);

		/// <summary>
		/// Byte-array reader for ThresholdParams by ref.
		/// </summary>
		public static void Read(byte[] data, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref ThresholdParams value) => ThresholdParamsSerialization.DeserializeFromByteArrayMetacodeImpl(data, ref value);

		/// <summary>
		/// IntPtr reader for ThresholdParams with deepCopy true.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref ThresholdParams value) => ThresholdParamsSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref ThresholdParams value, bool deepCopy) => ThresholdParamsSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, deepCopy);

		/// <summary>
		/// TextThresholdingMethod native-reader forwarder; the pointer is cast to
		/// NativeInterop.BinaryReader* before the call.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Read(void* reader, TextThresholdingMethod value) => TextThresholdingMethodSerialization.DeserializeFromBinaryReaderMetacodeImpl((NativeInterop.BinaryReader*)reader, value);

		public static void Read(System.IO.Stream stream, TextThresholdingMethod value) => TextThresholdingMethodSerialization.DeserializeFromStreamMetacodeImpl(stream, ref value);

		public static void Read(byte[] data, TextThresholdingMethod value) => TextThresholdingMethodSerialization.DeserializeFromByteArrayMetacodeImpl(data, ref value);

		/// <summary>
		/// IntPtr form for TextThresholdingMethod without a flag passes deepCopy true, like the
		/// other IntPtr readers.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, TextThresholdingMethod value) => TextThresholdingMethodSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, TextThresholdingMethod value, bool deepCopy) => TextThresholdingMethodSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, deepCopy);

		/// <summary>
		/// TextSegmentationMethod native-reader forwarder with the same cast.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		unsafe public static void Read(void* reader, TextSegmentationMethod value) => TextSegmentationMethodSerialization.DeserializeFromBinaryReaderMetacodeImpl((NativeInterop.BinaryReader*)reader, value);

		public static void Read(System.IO.Stream stream, TextSegmentationMethod value) => TextSegmentationMethodSerialization.DeserializeFromStreamMetacodeImpl(stream, ref value);

		public static void Read(byte[] data, TextSegmentationMethod value) => TextSegmentationMethodSerialization.DeserializeFromByteArrayMetacodeImpl(data, ref value);

		/// <summary>
		/// IntPtr form for TextSegmentationMethod, defaulting deepCopy to true.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, TextSegmentationMethod value) => TextSegmentationMethodSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, true);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, TextSegmentationMethod value, bool deepCopy) => TextSegmentationMethodSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, deepCopy);

		/// <summary>
		/// TextSegmentation is read from a Stream through TextSegmentationSerialization.
		/// </summary>
		public static void Read(System.IO.Stream stream, TextSegmentation value) => TextSegmentationSerialization.DeserializeFromStreamMetacodeImpl(stream, ref value);

		public static void Read(byte[] data, TextSegmentation value) => TextSegmentationSerialization.DeserializeFromByteArrayMetacodeImpl(data, ref value);

		/// <summary>
		/// IntPtr form for TextSegmentation without a flag passes deepCopy true.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, TextSegmentation value) => TextSegmentationSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, true);

		/// <summary>
		/// Explicit-flag IntPtr reader for TextSegmentation, forwarding deepCopy unchanged.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(IntPtr data, TextSegmentation value, bool deepCopy) => TextSegmentationSerialization.DeserializeFromPointerMetacodeImpl(data, ref value, deepCopy);
	}
}
