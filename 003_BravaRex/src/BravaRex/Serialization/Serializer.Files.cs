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
    

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, COMModel value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, COMModelFull value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, CodeDetectionParameters value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ColorThresholdParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ConfusionTable value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, PreSplitProcessingParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Profile value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ProfileEdge value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, QuadraticFunction value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Range value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, RangeThresholdParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ReadCharactersModelId value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref DataMatrix value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref DataMatrixDetectionParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref DatamatrixParameters value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref DetectAnomalies1ModelId value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref DetectAnomalies2ModelId value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref DetectFeaturesModelId value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref DrawingStyle value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref DynamicThresholdParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Edge1D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref EdgeScanParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref EdgeScanParams3D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SurfaceCoordinatesFormat value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SurfaceFormat value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SurfaceStripe1D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref TelecentricCameraBasicParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, DataCode value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, DataMatrixCodeParams value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, EdgeGoldenTemplate value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, EdgeModel value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, EdgeModel2 value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, EdgeModel_Elastic value) { NativeBinary.Read(reader, value); }
    
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, TextSegmentation value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, TexemModel value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, TensorFormat value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Tensor value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, TelecentricCameraModel value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, SvmModel value) { NativeBinary.Read(reader, value); }
    
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SurfaceRidge1D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SurfaceLocalExtremaVerification value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SurfaceExtremum value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SurfaceEdge1D value) { value = NativeBinary.Read(reader, value); }
    
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, CoordinateSystem2D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, CudaDevice value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, DataCode value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, DataMatrix value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, DataMatrixCodeParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, DataMatrixDetectionParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, DatamatrixParameters value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, DetectAnomalies1ModelId value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, DetectAnomalies2ModelId value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, DetectFeaturesModelId value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, DrawingStyle value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, DynamicThresholdParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Edge1D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, EdgeGoldenTemplate value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, EdgeModel value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, EdgeModel2 value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, EdgeModel_Elastic value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, EdgeScanParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, EdgeScanParams3D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Ellipse2D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Extremum1D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Extremum2D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, FeatureClass value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, GS1DatabarParameters value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Gap1D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, GoPointPlot value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, GoProfile value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, GoldenTemplate2Model value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, GrayGoldenTemplate value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, GrayModel value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, GrayModel2 value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Hash value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Heatmap value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, HistogramExtremum value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, HoughCircle value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ImageFormat value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ImageLocalExtremaVerification value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ImageLocationCoordinateTransform value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ImageValueCoordinateTransform value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, IntensityThresholdParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Interval value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, KNNModel value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, LabeledPoint2D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, LensDistortion value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Line2D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Line3D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, LineScanCameraBasicParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, LineScanCameraModel value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, LinearFunction value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, LocalBlindness value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, LocateObjectsModelId value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, LocatePointsModelId value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, LocateTextDeployHint value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, LocateTextModelId value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, LocateTextResult value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Location value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ManyCodeSettings value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Matrix value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, MlpModel value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Object2D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, OcrCandidate value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, OcrDeployHint value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, OcrMlpModel value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, OcrModel value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, OcrResult value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, OcrSvmModel value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, OutputSurfaceFormat value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, PCAModel value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, PDF417Code value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, PDF417CodeParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, PDF417DetectionParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, PathFittingField value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, PinholeCameraBasicParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, PinholeCameraModel value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Pixel value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Plane3D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Point2D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Point3D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Point3DGrid value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, PointCloudCoordinateTransform value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Position3D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ProfileRidge value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ProfileSection value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ProfileStripe value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, QRCode value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Rectangle2D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, RectificationMap value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, RectificationTransform value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, RegionProcessingParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Ridge1D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, RidgeScanParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, RidgeScanParams3D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Ring2D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, RotationLimits3D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SamplingParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Segment2D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Segment3D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SegmentFittingField value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SegmentInstancesModelId value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SegmentScanField value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ShapeRegion value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ShapeRegionDeprecated value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SparseImage value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SpatialMap value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Sphere3D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SplittingParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, StringLabel value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Stripe1D value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, StripeScanParams value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Ellipse2D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Extremum1D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Extremum2D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref FeatureClass value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, FeatureClass value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref GS1DatabarParameters value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Gap1D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref GoPointPlot value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, GoPointPlot value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref GoProfile value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, GoProfile value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref GoldenTemplate2Model value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, GoldenTemplate2Model value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref GrayGoldenTemplate value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, GrayGoldenTemplate value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref GrayModel value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, GrayModel value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref GrayModel2 value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, GrayModel2 value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Hash value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Heatmap value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Heatmap value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref HistogramExtremum value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref HoughCircle value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, HoughCircle value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref ImageFormat value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref ImageLocalExtremaVerification value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref ImageLocationCoordinateTransform value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref ImageValueCoordinateTransform value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ImageValueCoordinateTransform value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref IntensityThresholdParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Interval value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref KNNModel value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, KNNModel value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref LabeledPoint2D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref LensDistortion value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, LensDistortion value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Line2D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Line3D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Line3D value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref LineScanCameraBasicParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, LineScanCameraBasicParams value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref LineScanCameraModel value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, LineScanCameraModel value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref LinearFunction value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref LocalBlindness value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref LocateObjectsModelId value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, LocateObjectsModelId value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref LocatePointsModelId value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, LocatePointsModelId value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref LocateTextDeployHint value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref LocateTextModelId value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, LocateTextModelId value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref LocateTextResult value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Location value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref ManyCodeSettings value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Matrix value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref MlpModel value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, MlpModel value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Object2D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Object2D value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref OcrCandidate value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref OcrDeployHint value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref OcrMlpModel value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, OcrMlpModel value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref OcrModel value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, OcrModel value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref OcrResult value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, OcrResult value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref OcrSvmModel value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, OcrSvmModel value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref OutputSurfaceFormat value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, OutputSurfaceFormat value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref PCAModel value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, PCAModel value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref PDF417Code value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref PDF417CodeParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref PDF417DetectionParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref PathFittingField value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, PathFittingField value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref PinholeCameraBasicParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, PinholeCameraBasicParams value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref PinholeCameraModel value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, PinholeCameraModel value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Pixel value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Plane3D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Point2D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Point3D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Point3DGrid value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Point3DGrid value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref PointCloudCoordinateTransform value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, PointCloudCoordinateTransform value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Position3D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Position3D value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref PreSplitProcessingParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, PreSplitProcessingParams value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Profile value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Profile value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref ProfileEdge value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref ProfileRidge value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref ProfileSection value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref ProfileStripe value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref QRCode value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, QRCode value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref QuadraticFunction value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Range value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref RangeThresholdParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref ReadCharactersModelId value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Rectangle2D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref RectificationMap value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, RectificationMap value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref RectificationTransform value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, RectificationTransform value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref RegionProcessingParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Ridge1D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref RidgeScanParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, RidgeScanParams value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref RidgeScanParams3D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, RidgeScanParams3D value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Ring2D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref RotationLimits3D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, RotationLimits3D value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SamplingParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Segment2D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Segment3D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Segment3D value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SegmentFittingField value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SegmentInstancesModelId value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, SegmentInstancesModelId value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SegmentScanField value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref ShapeRegion value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ShapeRegion value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref ShapeRegionDeprecated value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ShapeRegionDeprecated value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SparseImage value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, SparseImage value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SpatialMap value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, SpatialMap value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Sphere3D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref SplittingParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref StringLabel value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Stripe1D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Stripe1D value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref StripeScanParams value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, StripeScanParams value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref StripeScanParams3D value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, StripeScanParams3D value) { NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref Surface value) { value = NativeBinary.Read(reader, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, Surface value) { NativeBinary.Read(reader, value); }
    
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, BravaRex.Size value) { NativeBinary.Write(writer, value); }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Read(void* reader, ref BravaRex.Size value) { value = NativeBinary.Read(reader, value); }
    }
}
