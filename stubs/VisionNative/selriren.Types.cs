// Stand-in for the native vision library: the native types that 003's managed side points at.
// Each is an opaque block: a value type keeps its managed layout in it, an object keeps a handle
// to the stand-in's own object in its first word.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Anchor3D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct AnnotatedPoint2D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct AnyCameraModel { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Arc2D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ArcFittingField { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ArcFittingMap { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Barcode { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct BarcodeDetectionParams { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct BarcodeGrades { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct BarcodeGradingDiagnostic { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct BarcodeLength { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct BarcodeParams { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct BlobSplittingParams { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Box3D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct COMModel { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct COMModelFull { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct CharacterFeatures { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct CharacterSample { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Circle2D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Circle3D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct CircleFittingField { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct CircleFittingMap { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ClassConfidence { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ClassifiedRectangle { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ClassifyObjectModelId { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct CodabarParameters { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Code128Parameters { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct CodeDetectionParameters { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ColorThresholdParams { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ColorizeImageState { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct CoordinateSystem2D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct CudaDevice { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct DataCode { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct DataMatrix { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct DataMatrixCodeParams { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct DataMatrixDetectionParams { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct DatamatrixParameters { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct DetectAnomalies1ModelId { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct DetectAnomalies2ModelId { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct DetectFeaturesModelId { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct DrawingStyle { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct DynamicThresholdParams { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Edge1D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct EdgeGoldenTemplate { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct EdgeModel { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct EdgeModel2 { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct EdgeModel_Elastic { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct EdgeScanParams { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct EdgeScanParams3D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Ellipse2D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Extremum1D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Extremum2D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct FeatureClass { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct FileEnumItem { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct FittingMap { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct GS1DatabarParameters { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Gap1D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct GoPointPlot { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct GoProfile { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct GoldenTemplate2Model { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct GrayGoldenTemplate { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct GrayModel { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct GrayModel2 { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Hash { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 72)] [NativeCppClass] public struct Heatmap { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct HistogramExtremum { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct HoughCircle { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ImageFormat { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ImageLocalExtremaVerification { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ImageLocationCoordinateTransform { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ImageValueCoordinateTransform { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct IntensityThresholdParams { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Interval { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct KNNModel { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct LabeledPoint2D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct LensDistortion { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct License { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct Line2D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct LineScanCameraModel { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct LocateObjectsModelId { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct LocatePointsModelId { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct LocateTextModelId { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct MlpModel { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct OcrMlpModel { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct OcrModel { private IntPtr data; }
	public struct OcrModelType { public enum Type { } }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct OcrSvmModel { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct PathFittingField { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct PinholeCameraModel { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct PixelLut { private IntPtr data; }
	public struct PlainType { public enum Type { } }
	public struct ShapeRegionType { public enum Type { } }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct SpatialMap { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct PCAModel { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct PDF417Code { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct PDF417CodeParams { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct PDF417DetectionParams { private IntPtr data; }
}
