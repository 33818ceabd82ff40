// Stand-in for the native vision library: the serializer entry points 003 calls for each of its
// value types; each hands its value to the stand-in's serializer (Serialization.cs).
using BravaRex;

internal static unsafe class Anchor3DSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, Anchor3D value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, Anchor3D value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class AnnotatedPoint2DSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, AnnotatedPoint2D value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, AnnotatedPoint2D value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class AnyCameraModelSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, AnyCameraModel value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, AnyCameraModel value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class Arc2DSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, Arc2D value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, Arc2D value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class ArcFittingFieldSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, ArcFittingField value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, ArcFittingField value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class BarcodeDetectionParamsSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, BarcodeDetectionParams value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, BarcodeDetectionParams value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class BarcodeGradesSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, BarcodeGrades value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, BarcodeGrades value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class BarcodeGradingDiagnosticSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, BarcodeGradingDiagnostic value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, BarcodeGradingDiagnostic value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class BarcodeLengthSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, BarcodeLength value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, BarcodeLength value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class BarcodeParamsSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, BarcodeParams value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, BarcodeParams value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class BarcodeSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, Barcode value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, Barcode value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class BlobSplittingParamsSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, BlobSplittingParams value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, BlobSplittingParams value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class BooleanSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, bool value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, bool value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class Box3DSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, Box3D value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, Box3D value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class BoxSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, Box value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, Box value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class ByteBufferSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, ByteBuffer value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, ByteBuffer value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class CharacterFeaturesSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, CharacterFeatures value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, CharacterFeatures value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class CharacterSampleSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, CharacterSample value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, CharacterSample value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class Circle2DSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, Circle2D value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, Circle2D value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class Circle3DSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, Circle3D value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, Circle3D value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class CircleFittingFieldSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, CircleFittingField value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, CircleFittingField value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class ClassConfidenceSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, ClassConfidence value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, ClassConfidence value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class ClassifiedRectangleSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, ClassifiedRectangle value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, ClassifiedRectangle value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class ClassifyObjectModelIdSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, ClassifyObjectModelId value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, ClassifyObjectModelId value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class CodabarParametersSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, CodabarParameters value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, CodabarParameters value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class Code128ParametersSerialization
{
	internal static void SerializeToBinaryWriterMetacodeImpl(NativeInterop.BinaryWriter* writer, Code128Parameters value) { NativeBinary.Write((void*)writer, value); }
	internal static void SerializeToStreamMetacodeImpl(System.IO.Stream stream, Code128Parameters value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

unsafe partial class Module1
{
	internal static void ReadAnchor3D(System.IntPtr data, ref Anchor3D value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadAnchor3D(NativeInterop.BinaryReader* reader, ref Anchor3D value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void ReadAnchor3D(System.IO.Stream stream, ref Anchor3D value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadAnchor3D(byte[] data, ref Anchor3D value) { value = NativeBinary.Read(data, value); }
	internal static void ReadAnnotatedPoint2D(System.IntPtr data, ref AnnotatedPoint2D value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadAnnotatedPoint2D(NativeInterop.BinaryReader* reader, ref AnnotatedPoint2D value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void ReadAnnotatedPoint2D(System.IO.Stream stream, ref AnnotatedPoint2D value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadAnnotatedPoint2D(byte[] data, ref AnnotatedPoint2D value) { value = NativeBinary.Read(data, value); }
	internal static void ReadAnyCameraModel(System.IntPtr data, ref AnyCameraModel value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadAnyCameraModel(System.IO.Stream stream, ref AnyCameraModel value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadAnyCameraModel(byte[] data, ref AnyCameraModel value) { value = NativeBinary.Read(data, value); }
	internal static void ReadAnyCameraModelFromReader(NativeInterop.BinaryReader* reader, AnyCameraModel value) { NativeBinary.Read((void*)reader, value); }
	internal static void ReadArc2D(System.IntPtr data, ref Arc2D value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadArc2D(NativeInterop.BinaryReader* reader, ref Arc2D value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void ReadArc2D(System.IO.Stream stream, ref Arc2D value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadArc2D(byte[] data, ref Arc2D value) { value = NativeBinary.Read(data, value); }
	internal static void ReadArcFittingField(System.IntPtr data, ref ArcFittingField value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadArcFittingField(System.IO.Stream stream, ref ArcFittingField value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadArcFittingField(byte[] data, ref ArcFittingField value) { value = NativeBinary.Read(data, value); }
	internal static void ReadArcFittingFieldFromReader(NativeInterop.BinaryReader* reader, ref ArcFittingField value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void ReadBarcode(System.IntPtr data, ref Barcode value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadBarcodeFromReader(NativeInterop.BinaryReader* reader, ref Barcode value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void WriteSurface(NativeInterop.BinaryWriter* writer, Surface value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteSurface(System.IO.Stream stream, Surface value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteSurfaceCoordinatesFormat(NativeInterop.BinaryWriter* writer, SurfaceCoordinatesFormat value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteSurfaceCoordinatesFormat(System.IO.Stream stream, SurfaceCoordinatesFormat value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteSurfaceEdge1D(NativeInterop.BinaryWriter* writer, SurfaceEdge1D value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteSurfaceEdge1D(System.IO.Stream stream, SurfaceEdge1D value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteSurfaceExtremum(NativeInterop.BinaryWriter* writer, SurfaceExtremum value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteSurfaceExtremum(System.IO.Stream stream, SurfaceExtremum value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteSurfaceFormat(NativeInterop.BinaryWriter* writer, SurfaceFormat value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteSurfaceFormat(System.IO.Stream stream, SurfaceFormat value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteSurfaceLocalExtremaVerification(NativeInterop.BinaryWriter* writer, SurfaceLocalExtremaVerification value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteSurfaceLocalExtremaVerification(System.IO.Stream stream, SurfaceLocalExtremaVerification value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteSurfaceRidge1D(NativeInterop.BinaryWriter* writer, SurfaceRidge1D value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteSurfaceRidge1D(System.IO.Stream stream, SurfaceRidge1D value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteSurfaceStripe1D(NativeInterop.BinaryWriter* writer, SurfaceStripe1D value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteSurfaceStripe1D(System.IO.Stream stream, SurfaceStripe1D value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteSvmModel(NativeInterop.BinaryWriter* writer, SvmModel value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteSvmModel(System.IO.Stream stream, SvmModel value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteTelecentricCameraBasicParams(NativeInterop.BinaryWriter* writer, TelecentricCameraBasicParams value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteTelecentricCameraBasicParams(System.IO.Stream stream, TelecentricCameraBasicParams value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteTelecentricCameraModel(NativeInterop.BinaryWriter* writer, TelecentricCameraModel value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteTelecentricCameraModel(System.IO.Stream stream, TelecentricCameraModel value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteTensor(NativeInterop.BinaryWriter* writer, Tensor value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteTensor(System.IO.Stream stream, Tensor value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteTensorFormat(NativeInterop.BinaryWriter* writer, TensorFormat value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteTensorFormat(System.IO.Stream stream, TensorFormat value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteTexemModel(NativeInterop.BinaryWriter* writer, TexemModel value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteTexemModel(System.IO.Stream stream, TexemModel value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteTextSegmentation(NativeInterop.BinaryWriter* writer, TextSegmentation value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteTextSegmentation(System.IO.Stream stream, TextSegmentation value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteTextSegmentationMethod(NativeInterop.BinaryWriter* writer, TextSegmentationMethod value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteTextSegmentationMethod(System.IO.Stream stream, TextSegmentationMethod value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteTextThresholdingMethod(NativeInterop.BinaryWriter* writer, TextThresholdingMethod value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteTextThresholdingMethod(System.IO.Stream stream, TextThresholdingMethod value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteThresholdParams(NativeInterop.BinaryWriter* writer, ThresholdParams value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteThresholdParams(System.IO.Stream stream, ThresholdParams value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteTransformLimits3D(NativeInterop.BinaryWriter* writer, TransformLimits3D value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteTransformLimits3D(System.IO.Stream stream, TransformLimits3D value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteTranslationLimits3D(NativeInterop.BinaryWriter* writer, TranslationLimits3D value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteTranslationLimits3D(System.IO.Stream stream, TranslationLimits3D value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteValueLimits(NativeInterop.BinaryWriter* writer, ValueLimits value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteValueLimits(System.IO.Stream stream, ValueLimits value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteValueLimitsF64(NativeInterop.BinaryWriter* writer, ValueLimits_f64 value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteValueLimitsF64(System.IO.Stream stream, ValueLimits_f64 value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteVector2D(NativeInterop.BinaryWriter* writer, Vector2D value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteVector2D(System.IO.Stream stream, Vector2D value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteVector3D(NativeInterop.BinaryWriter* writer, Vector3D value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteVector3D(System.IO.Stream stream, Vector3D value, bool deepCopy) { NativeBinary.Write(stream, value); }
	internal static void WriteWeaverModelId(NativeInterop.BinaryWriter* writer, WeaverModelId value) { NativeBinary.Write((void*)writer, value); }
	internal static void WriteWeaverModelId(System.IO.Stream stream, WeaverModelId value, bool deepCopy) { NativeBinary.Write(stream, value); }
}

internal static unsafe class NativeSerializer
{
	internal static void ReadBarcode(System.IntPtr data, ref Barcode value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadBarcode(System.IO.Stream stream, ref Barcode value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadBarcode(byte[] data, ref Barcode value) { value = NativeBinary.Read(data, value); }
	internal static void ReadBarcodeDetectionParams(System.IntPtr data, out BarcodeDetectionParams value, bool deepCopy) { value = NativeBinary.Read(data, default(BarcodeDetectionParams)); }
	internal static void ReadBarcodeDetectionParams(NativeInterop.BinaryReader* reader, out BarcodeDetectionParams value) { value = NativeBinary.Read((void*)reader, default(BarcodeDetectionParams)); }
	internal static void ReadBarcodeDetectionParams(System.IO.Stream stream, out BarcodeDetectionParams value) { value = NativeBinary.Read(stream, default(BarcodeDetectionParams)); }
	internal static void ReadBarcodeDetectionParams(byte[] data, out BarcodeDetectionParams value) { value = NativeBinary.Read(data, default(BarcodeDetectionParams)); }
	internal static void ReadBarcodeGrades(System.IntPtr data, ref BarcodeGrades value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadBarcodeGrades(System.IO.Stream stream, ref BarcodeGrades value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadBarcodeGrades(byte[] data, ref BarcodeGrades value) { value = NativeBinary.Read(data, value); }
	internal static void ReadBarcodeGradesFromReader(NativeInterop.BinaryReader* reader, BarcodeGrades value) { NativeBinary.Read((void*)reader, value); }
	internal static void ReadBarcodeGradingDiagnostic(System.IntPtr data, out BarcodeGradingDiagnostic value, bool deepCopy) { value = NativeBinary.Read(data, default(BarcodeGradingDiagnostic)); }
	internal static void ReadBarcodeGradingDiagnostic(NativeInterop.BinaryReader* reader, out BarcodeGradingDiagnostic value) { value = NativeBinary.Read((void*)reader, default(BarcodeGradingDiagnostic)); }
	internal static void ReadBarcodeGradingDiagnostic(System.IO.Stream stream, out BarcodeGradingDiagnostic value) { value = NativeBinary.Read(stream, default(BarcodeGradingDiagnostic)); }
	internal static void ReadBarcodeGradingDiagnostic(byte[] data, out BarcodeGradingDiagnostic value) { value = NativeBinary.Read(data, default(BarcodeGradingDiagnostic)); }
	internal static void ReadBarcodeLength(System.IntPtr data, out BarcodeLength value, bool deepCopy) { value = NativeBinary.Read(data, default(BarcodeLength)); }
	internal static void ReadBarcodeLength(NativeInterop.BinaryReader* reader, out BarcodeLength value) { value = NativeBinary.Read((void*)reader, default(BarcodeLength)); }
	internal static void ReadBarcodeLength(System.IO.Stream stream, out BarcodeLength value) { value = NativeBinary.Read(stream, default(BarcodeLength)); }
	internal static void ReadBarcodeLength(byte[] data, out BarcodeLength value) { value = NativeBinary.Read(data, default(BarcodeLength)); }
	internal static void ReadBarcodeParams(System.IntPtr data, out BarcodeParams value, bool deepCopy) { value = NativeBinary.Read(data, default(BarcodeParams)); }
	internal static void ReadBarcodeParams(NativeInterop.BinaryReader* reader, out BarcodeParams value) { value = NativeBinary.Read((void*)reader, default(BarcodeParams)); }
	internal static void ReadBarcodeParams(System.IO.Stream stream, out BarcodeParams value) { value = NativeBinary.Read(stream, default(BarcodeParams)); }
	internal static void ReadBarcodeParams(byte[] data, out BarcodeParams value) { value = NativeBinary.Read(data, default(BarcodeParams)); }
	internal static void ReadBlobSplittingParams(System.IntPtr data, out BlobSplittingParams value, bool deepCopy) { value = NativeBinary.Read(data, default(BlobSplittingParams)); }
	internal static void ReadBlobSplittingParams(NativeInterop.BinaryReader* reader, out BlobSplittingParams value) { value = NativeBinary.Read((void*)reader, default(BlobSplittingParams)); }
	internal static void ReadBlobSplittingParams(System.IO.Stream stream, out BlobSplittingParams value) { value = NativeBinary.Read(stream, default(BlobSplittingParams)); }
	internal static void ReadBlobSplittingParams(byte[] data, out BlobSplittingParams value) { value = NativeBinary.Read(data, default(BlobSplittingParams)); }
	internal static void ReadBool(System.IntPtr data, out bool value, bool deepCopy) { value = NativeBinary.Read(data, default(bool)); }
	internal static void ReadBool(NativeInterop.BinaryReader* reader, out bool value) { value = NativeBinary.Read((void*)reader, default(bool)); }
	internal static void ReadBool(System.IO.Stream stream, out bool value) { value = NativeBinary.Read(stream, default(bool)); }
	internal static void ReadBool(byte[] data, out bool value) { value = NativeBinary.Read(data, default(bool)); }
	internal static void ReadBox(System.IntPtr data, out Box value, bool deepCopy) { value = NativeBinary.Read(data, default(Box)); }
	internal static void ReadBox(NativeInterop.BinaryReader* reader, out Box value) { value = NativeBinary.Read((void*)reader, default(Box)); }
	internal static void ReadBox(System.IO.Stream stream, out Box value) { value = NativeBinary.Read(stream, default(Box)); }
	internal static void ReadBox(byte[] data, out Box value) { value = NativeBinary.Read(data, default(Box)); }
	internal static void ReadBox3D(System.IntPtr data, ref Box3D value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadBox3D(System.IO.Stream stream, ref Box3D value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadBox3D(byte[] data, ref Box3D value) { value = NativeBinary.Read(data, value); }
	internal static void ReadBox3DFromReader(NativeInterop.BinaryReader* reader, ref Box3D value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void ReadByteBuffer(System.IntPtr data, ref ByteBuffer value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadByteBuffer(System.IO.Stream stream, ref ByteBuffer value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadByteBuffer(byte[] data, ref ByteBuffer value) { value = NativeBinary.Read(data, value); }
	internal static void ReadByteBufferFromReader(NativeInterop.BinaryReader* reader, ByteBuffer value) { NativeBinary.Read((void*)reader, value); }
	internal static void ReadCOMModel(System.IntPtr data, ref COMModel value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadCOMModel(System.IO.Stream stream, ref COMModel value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadCOMModel(byte[] data, ref COMModel value) { value = NativeBinary.Read(data, value); }
	internal static void ReadCOMModelFromReader(NativeInterop.BinaryReader* reader, COMModel value) { NativeBinary.Read((void*)reader, value); }
	internal static void ReadCOMModelFull(System.IntPtr data, ref COMModelFull value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadCOMModelFull(System.IO.Stream stream, ref COMModelFull value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadCOMModelFull(byte[] data, ref COMModelFull value) { value = NativeBinary.Read(data, value); }
	internal static void ReadCOMModelFullFromReader(NativeInterop.BinaryReader* reader, COMModelFull value) { NativeBinary.Read((void*)reader, value); }
	internal static void ReadCharacterFeatures(System.IntPtr data, ref CharacterFeatures value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadCharacterFeatures(System.IO.Stream stream, ref CharacterFeatures value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadCharacterFeatures(byte[] data, ref CharacterFeatures value) { value = NativeBinary.Read(data, value); }
	internal static void ReadCharacterFeaturesFromReader(NativeInterop.BinaryReader* reader, ref CharacterFeatures value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void ReadCharacterSample(System.IntPtr data, ref CharacterSample value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadCharacterSample(System.IO.Stream stream, ref CharacterSample value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadCharacterSample(byte[] data, ref CharacterSample value) { value = NativeBinary.Read(data, value); }
	internal static void ReadCharacterSampleFromReader(NativeInterop.BinaryReader* reader, CharacterSample value) { NativeBinary.Read((void*)reader, value); }
	internal static void ReadCircle2D(System.IntPtr data, out Circle2D value, bool deepCopy) { value = NativeBinary.Read(data, default(Circle2D)); }
	internal static void ReadCircle2D(NativeInterop.BinaryReader* reader, out Circle2D value) { value = NativeBinary.Read((void*)reader, default(Circle2D)); }
	internal static void ReadCircle2D(System.IO.Stream stream, out Circle2D value) { value = NativeBinary.Read(stream, default(Circle2D)); }
	internal static void ReadCircle2D(byte[] data, out Circle2D value) { value = NativeBinary.Read(data, default(Circle2D)); }
	internal static void ReadCircle3D(System.IntPtr data, ref Circle3D value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadCircle3D(System.IO.Stream stream, ref Circle3D value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadCircle3D(byte[] data, ref Circle3D value) { value = NativeBinary.Read(data, value); }
	internal static void ReadCircle3DFromReader(NativeInterop.BinaryReader* reader, ref Circle3D value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void ReadCircleFittingField(System.IntPtr data, out CircleFittingField value, bool deepCopy) { value = NativeBinary.Read(data, default(CircleFittingField)); }
	internal static void ReadCircleFittingField(NativeInterop.BinaryReader* reader, out CircleFittingField value) { value = NativeBinary.Read((void*)reader, default(CircleFittingField)); }
	internal static void ReadCircleFittingField(System.IO.Stream stream, out CircleFittingField value) { value = NativeBinary.Read(stream, default(CircleFittingField)); }
	internal static void ReadCircleFittingField(byte[] data, out CircleFittingField value) { value = NativeBinary.Read(data, default(CircleFittingField)); }
	internal static void ReadClassConfidence(System.IntPtr data, out ClassConfidence value, bool deepCopy) { value = NativeBinary.Read(data, default(ClassConfidence)); }
	internal static void ReadClassConfidence(NativeInterop.BinaryReader* reader, out ClassConfidence value) { value = NativeBinary.Read((void*)reader, default(ClassConfidence)); }
	internal static void ReadClassConfidence(System.IO.Stream stream, out ClassConfidence value) { value = NativeBinary.Read(stream, default(ClassConfidence)); }
	internal static void ReadClassConfidence(byte[] data, out ClassConfidence value) { value = NativeBinary.Read(data, default(ClassConfidence)); }
	internal static void ReadClassifiedRectangle(System.IntPtr data, ref ClassifiedRectangle value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadClassifiedRectangle(System.IO.Stream stream, ref ClassifiedRectangle value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadClassifiedRectangle(byte[] data, ref ClassifiedRectangle value) { value = NativeBinary.Read(data, value); }
	internal static void ReadClassifiedRectangleFromReader(NativeInterop.BinaryReader* reader, ref ClassifiedRectangle value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void ReadClassifyObjectModelId(System.IntPtr data, ref ClassifyObjectModelId value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadClassifyObjectModelId(System.IO.Stream stream, ref ClassifyObjectModelId value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadClassifyObjectModelId(byte[] data, ref ClassifyObjectModelId value) { value = NativeBinary.Read(data, value); }
	internal static void ReadClassifyObjectModelIdFromReader(NativeInterop.BinaryReader* reader, ref ClassifyObjectModelId value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void ReadCodabarParameters(System.IntPtr data, ref CodabarParameters value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadCodabarParameters(System.IO.Stream stream, ref CodabarParameters value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadCodabarParameters(byte[] data, ref CodabarParameters value) { value = NativeBinary.Read(data, value); }
	internal static void ReadCodabarParametersFromReader(NativeInterop.BinaryReader* reader, ref CodabarParameters value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void ReadCode128Parameters(System.IntPtr data, out Code128Parameters value, bool deepCopy) { value = NativeBinary.Read(data, default(Code128Parameters)); }
	internal static void ReadCode128Parameters(NativeInterop.BinaryReader* reader, out Code128Parameters value) { value = NativeBinary.Read((void*)reader, default(Code128Parameters)); }
	internal static void ReadCode128Parameters(System.IO.Stream stream, out Code128Parameters value) { value = NativeBinary.Read(stream, default(Code128Parameters)); }
	internal static void ReadCode128Parameters(byte[] data, out Code128Parameters value) { value = NativeBinary.Read(data, default(Code128Parameters)); }
	internal static void ReadCodeDetectionParameters(System.IntPtr data, ref CodeDetectionParameters value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadCodeDetectionParameters(System.IO.Stream stream, ref CodeDetectionParameters value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadCodeDetectionParameters(byte[] data, ref CodeDetectionParameters value) { value = NativeBinary.Read(data, value); }
	internal static void ReadCodeDetectionParametersFromReader(NativeInterop.BinaryReader* reader, ref CodeDetectionParameters value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void ReadColorThresholdParams(System.IntPtr data, ref ColorThresholdParams value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadColorThresholdParams(System.IO.Stream stream, ref ColorThresholdParams value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadColorThresholdParams(byte[] data, ref ColorThresholdParams value) { value = NativeBinary.Read(data, value); }
	internal static void ReadColorThresholdParamsFromReader(NativeInterop.BinaryReader* reader, ref ColorThresholdParams value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void ReadConfusionTable(System.IntPtr data, ref ConfusionTable value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadConfusionTable(System.IO.Stream stream, ref ConfusionTable value) { value = NativeBinary.Read(stream, value); }
	internal static void ReadConfusionTable(byte[] data, ref ConfusionTable value) { value = NativeBinary.Read(data, value); }
	internal static void ReadConfusionTableFromReader(NativeInterop.BinaryReader* reader, ConfusionTable value) { NativeBinary.Read((void*)reader, value); }
	internal static void ReadCoordinateSystem2D(System.IntPtr data, out CoordinateSystem2D value, bool deepCopy) { value = NativeBinary.Read(data, default(CoordinateSystem2D)); }
	internal static void ReadCoordinateSystem2D(NativeInterop.BinaryReader* reader, out CoordinateSystem2D value) { value = NativeBinary.Read((void*)reader, default(CoordinateSystem2D)); }
	internal static void ReadCoordinateSystem2D(System.IO.Stream stream, out CoordinateSystem2D value) { value = NativeBinary.Read(stream, default(CoordinateSystem2D)); }
	internal static void ReadCoordinateSystem2D(byte[] data, out CoordinateSystem2D value) { value = NativeBinary.Read(data, default(CoordinateSystem2D)); }
	internal static void ReadCudaDevice(System.IntPtr data, ref CudaDevice value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void ReadCudaDeviceFromReader(NativeInterop.BinaryReader* reader, ref CudaDevice value) { value = NativeBinary.Read((void*)reader, value); }
}

internal static unsafe class TextSegmentationMethodSerialization
{
	internal static void DeserializeFromBinaryReaderMetacodeImpl(NativeInterop.BinaryReader* reader, TextSegmentationMethod value) { NativeBinary.Read((void*)reader, value); }
	internal static void DeserializeFromByteArrayMetacodeImpl(byte[] data, ref TextSegmentationMethod value) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromPointerMetacodeImpl(System.IntPtr data, ref TextSegmentationMethod value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromStreamMetacodeImpl(System.IO.Stream stream, ref TextSegmentationMethod value) { value = NativeBinary.Read(stream, value); }
}

internal static unsafe class TextSegmentationSerialization
{
	internal static void DeserializeFromByteArrayMetacodeImpl(byte[] data, ref TextSegmentation value) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromPointerMetacodeImpl(System.IntPtr data, ref TextSegmentation value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromStreamMetacodeImpl(System.IO.Stream stream, ref TextSegmentation value) { value = NativeBinary.Read(stream, value); }
}

internal static unsafe class TextThresholdingMethodSerialization
{
	internal static void DeserializeFromBinaryReaderMetacodeImpl(NativeInterop.BinaryReader* reader, TextThresholdingMethod value) { NativeBinary.Read((void*)reader, value); }
	internal static void DeserializeFromByteArrayMetacodeImpl(byte[] data, ref TextThresholdingMethod value) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromPointerMetacodeImpl(System.IntPtr data, ref TextThresholdingMethod value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromStreamMetacodeImpl(System.IO.Stream stream, ref TextThresholdingMethod value) { value = NativeBinary.Read(stream, value); }
}

internal static unsafe class ThresholdParamsSerialization
{
	internal static void DeserializeFromBinaryReaderMetacodeImpl(NativeInterop.BinaryReader* reader, ref ThresholdParams value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void DeserializeFromByteArrayMetacodeImpl(byte[] data, ref ThresholdParams value) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromPointerMetacodeImpl(System.IntPtr data, ref ThresholdParams value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromStreamMetacodeImpl(System.IO.Stream stream, ref ThresholdParams value) { value = NativeBinary.Read(stream, value); }
}

internal static unsafe class TransformLimits3DSerialization
{
	internal static void DeserializeFromBinaryReaderMetacodeImpl(NativeInterop.BinaryReader* reader, ref TransformLimits3D value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void DeserializeFromByteArrayMetacodeImpl(byte[] data, ref TransformLimits3D value) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromPointerMetacodeImpl(System.IntPtr data, ref TransformLimits3D value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromStreamMetacodeImpl(System.IO.Stream stream, ref TransformLimits3D value) { value = NativeBinary.Read(stream, value); }
}

internal static unsafe class TranslationLimits3DSerialization
{
	internal static void DeserializeFromBinaryReaderMetacodeImpl(NativeInterop.BinaryReader* reader, ref TranslationLimits3D value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void DeserializeFromByteArrayMetacodeImpl(byte[] data, ref TranslationLimits3D value) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromPointerMetacodeImpl(System.IntPtr data, ref TranslationLimits3D value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromStreamMetacodeImpl(System.IO.Stream stream, ref TranslationLimits3D value) { value = NativeBinary.Read(stream, value); }
}

internal static unsafe class ValueLimitsSerialization
{
	internal static void DeserializeFromBinaryReaderMetacodeImpl(NativeInterop.BinaryReader* reader, out ValueLimits value) { value = NativeBinary.Read((void*)reader, default(ValueLimits)); }
	internal static void DeserializeFromByteArrayMetacodeImpl(byte[] data, out ValueLimits value) { value = NativeBinary.Read(data, default(ValueLimits)); }
	internal static void DeserializeFromPointerMetacodeImpl(System.IntPtr data, out ValueLimits value, bool deepCopy) { value = NativeBinary.Read(data, default(ValueLimits)); }
	internal static void DeserializeFromStreamMetacodeImpl(System.IO.Stream stream, out ValueLimits value) { value = NativeBinary.Read(stream, default(ValueLimits)); }
}

internal static unsafe class ValueLimits_f64Serialization
{
	internal static void DeserializeFromBinaryReaderMetacodeImpl(NativeInterop.BinaryReader* reader, out ValueLimits_f64 value) { value = NativeBinary.Read((void*)reader, default(ValueLimits_f64)); }
	internal static void DeserializeFromByteArrayMetacodeImpl(byte[] data, out ValueLimits_f64 value) { value = NativeBinary.Read(data, default(ValueLimits_f64)); }
	internal static void DeserializeFromPointerMetacodeImpl(System.IntPtr data, out ValueLimits_f64 value, bool deepCopy) { value = NativeBinary.Read(data, default(ValueLimits_f64)); }
	internal static void DeserializeFromStreamMetacodeImpl(System.IO.Stream stream, out ValueLimits_f64 value) { value = NativeBinary.Read(stream, default(ValueLimits_f64)); }
}

internal static unsafe class Vector2DSerialization
{
	internal static void DeserializeFromBinaryReaderMetacodeImpl(NativeInterop.BinaryReader* reader, out Vector2D value) { value = NativeBinary.Read((void*)reader, default(Vector2D)); }
	internal static void DeserializeFromByteArrayMetacodeImpl(byte[] data, out Vector2D value) { value = NativeBinary.Read(data, default(Vector2D)); }
	internal static void DeserializeFromPointerMetacodeImpl(System.IntPtr data, out Vector2D value, bool deepCopy) { value = NativeBinary.Read(data, default(Vector2D)); }
	internal static void DeserializeFromStreamMetacodeImpl(System.IO.Stream stream, out Vector2D value) { value = NativeBinary.Read(stream, default(Vector2D)); }
}

internal static unsafe class Vector3DSerialization
{
	internal static void DeserializeFromBinaryReaderMetacodeImpl(NativeInterop.BinaryReader* reader, out Vector3D value) { value = NativeBinary.Read((void*)reader, default(Vector3D)); }
	internal static void DeserializeFromByteArrayMetacodeImpl(byte[] data, out Vector3D value) { value = NativeBinary.Read(data, default(Vector3D)); }
	internal static void DeserializeFromPointerMetacodeImpl(System.IntPtr data, out Vector3D value, bool deepCopy) { value = NativeBinary.Read(data, default(Vector3D)); }
	internal static void DeserializeFromStreamMetacodeImpl(System.IO.Stream stream, out Vector3D value) { value = NativeBinary.Read(stream, default(Vector3D)); }
}

internal static unsafe class WeaverModelIdSerialization
{
	internal static void DeserializeFromBinaryReaderMetacodeImpl(NativeInterop.BinaryReader* reader, ref WeaverModelId value) { value = NativeBinary.Read((void*)reader, value); }
	internal static void DeserializeFromByteArrayMetacodeImpl(byte[] data, ref WeaverModelId value) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromPointerMetacodeImpl(System.IntPtr data, ref WeaverModelId value, bool deepCopy) { value = NativeBinary.Read(data, value); }
	internal static void DeserializeFromStreamMetacodeImpl(System.IO.Stream stream, ref WeaverModelId value) { value = NativeBinary.Read(stream, value); }
}
