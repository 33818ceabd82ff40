// The native form of each value type: it is built from the native value and written into it.
using System;
using System.ComponentModel;

namespace BravaRex
{
    public partial struct AnnotatedPoint2D
    {
        internal unsafe AnnotatedPoint2D(selriren.AnnotatedPoint2D* native)
        {
            this = Module1.LoadValue<AnnotatedPoint2D>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.AnnotatedPoint2D* Marshal(selriren.AnnotatedPoint2D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static AnnotatedPoint2D Default { get { return new AnnotatedPoint2D(); } }
    }

    public partial struct Arc2D
    {
        internal unsafe Arc2D(selriren.Arc2D* native)
        {
            this = Module1.LoadValue<Arc2D>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Arc2D* Marshal(selriren.Arc2D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class ArcFittingField
    {
        public ArcFittingField()
        {
        }

        internal unsafe ArcFittingField(selriren.ArcFittingField* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.ArcFittingField* Marshal(selriren.ArcFittingField* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class Barcode
    {
        public Barcode()
        {
        }

        internal unsafe Barcode(selriren.Barcode* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Barcode* Marshal(selriren.Barcode* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct BarcodeDetectionParams
    {
        internal unsafe BarcodeDetectionParams(selriren.BarcodeDetectionParams* native)
        {
            this = Module1.LoadValue<BarcodeDetectionParams>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.BarcodeDetectionParams* Marshal(selriren.BarcodeDetectionParams* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static BarcodeDetectionParams Default { get { return new BarcodeDetectionParams(); } }
    }

    public partial struct BarcodeGradingDiagnostic
    {
        internal unsafe BarcodeGradingDiagnostic(selriren.BarcodeGradingDiagnostic* native)
        {
            this = Module1.LoadValue<BarcodeGradingDiagnostic>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.BarcodeGradingDiagnostic* Marshal(selriren.BarcodeGradingDiagnostic* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static BarcodeGradingDiagnostic Default { get { return new BarcodeGradingDiagnostic(); } }
    }

    public partial struct BarcodeLength
    {
        internal unsafe BarcodeLength(selriren.BarcodeLength* native)
        {
            this = Module1.LoadValue<BarcodeLength>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.BarcodeLength* Marshal(selriren.BarcodeLength* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static BarcodeLength Default { get { return new BarcodeLength(); } }
    }

    public partial struct BarcodeParams
    {
        internal unsafe BarcodeParams(selriren.BarcodeParams* native)
        {
            this = Module1.LoadValue<BarcodeParams>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.BarcodeParams* Marshal(selriren.BarcodeParams* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static BarcodeParams Default { get { return new BarcodeParams(); } }
    }

    public partial struct BlobSplittingParams
    {
        internal unsafe BlobSplittingParams(selriren.BlobSplittingParams* native)
        {
            this = Module1.LoadValue<BlobSplittingParams>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.BlobSplittingParams* Marshal(selriren.BlobSplittingParams* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static BlobSplittingParams Default { get { return new BlobSplittingParams(); } }
    }

    public partial struct Box
    {
        internal unsafe Box(selriren.Box* native)
        {
            this = Module1.LoadValue<Box>(native);
        }

        public static Box Default { get { return new Box(); } }
    }

    public partial class Box3D
    {
        public Box3D()
        {
        }

        internal unsafe Box3D(selriren.Box3D* native)
        {
            Module1.LoadFields(this, native);
        }
    }

    public partial class CharacterFeatures
    {
        internal unsafe CharacterFeatures(selriren.CharacterFeatures* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.CharacterFeatures* Marshal(selriren.CharacterFeatures* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct Circle2D
    {
        internal unsafe Circle2D(selriren.Circle2D* native)
        {
            this = Module1.LoadValue<Circle2D>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Circle2D* Marshal(selriren.Circle2D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class Circle3D
    {
        public Circle3D()
        {
        }

        internal unsafe Circle3D(selriren.Circle3D* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Circle3D* Marshal(selriren.Circle3D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct CircleFittingField
    {
        internal unsafe CircleFittingField(selriren.CircleFittingField* native)
        {
            this = Module1.LoadValue<CircleFittingField>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.CircleFittingField* Marshal(selriren.CircleFittingField* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static CircleFittingField Default { get { return new CircleFittingField(); } }
    }

    public partial struct ClassConfidence
    {
        internal unsafe ClassConfidence(selriren.ClassConfidence* native)
        {
            this = Module1.LoadValue<ClassConfidence>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.ClassConfidence* Marshal(selriren.ClassConfidence* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static ClassConfidence Default { get { return new ClassConfidence(); } }
    }

    public partial class ClassifiedRectangle
    {
        public ClassifiedRectangle()
        {
        }

        internal unsafe ClassifiedRectangle(selriren.ClassifiedRectangle* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.ClassifiedRectangle* Marshal(selriren.ClassifiedRectangle* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class ClassifyObjectModelId
    {
        public ClassifyObjectModelId()
        {
        }

        internal unsafe ClassifyObjectModelId(selriren.ClassifyObjectModelId* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.ClassifyObjectModelId* Marshal(selriren.ClassifyObjectModelId* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class CodabarParameters
    {
        public CodabarParameters()
        {
        }

        internal unsafe CodabarParameters(selriren.CodabarParameters* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.CodabarParameters* Marshal(selriren.CodabarParameters* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct Code128Parameters
    {
        internal unsafe Code128Parameters(selriren.Code128Parameters* native)
        {
            this = Module1.LoadValue<Code128Parameters>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Code128Parameters* Marshal(selriren.Code128Parameters* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static Code128Parameters Default { get { return new Code128Parameters(); } }
    }

    public partial class CodeDetectionParameters
    {
        public CodeDetectionParameters()
        {
        }

        internal unsafe CodeDetectionParameters(selriren.CodeDetectionParameters* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.CodeDetectionParameters* Marshal(selriren.CodeDetectionParameters* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class ColorThresholdParams
    {
        public ColorThresholdParams()
        {
        }

        internal unsafe ColorThresholdParams(selriren.ColorThresholdParams* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.ColorThresholdParams* Marshal(selriren.ColorThresholdParams* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct CoordinateSystem2D
    {
        public CoordinateSystem2D(Point2D origin) : this(origin, 0f, 1f)
        {
        }

        public CoordinateSystem2D(Point2D origin, float angle, float scale)
        {
            m_origin = origin;
            m_angle = angle;
            m_scale = scale;
        }

        internal unsafe CoordinateSystem2D(selriren.CoordinateSystem2D* native)
        {
            this = Module1.LoadValue<CoordinateSystem2D>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.CoordinateSystem2D* Marshal(selriren.CoordinateSystem2D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static CoordinateSystem2D Default { get { return new CoordinateSystem2D(); } }
    }

    public partial class CudaDevice
    {
        public CudaDevice()
        {
        }

        internal unsafe CudaDevice(selriren.CudaDevice* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.CudaDevice* Marshal(selriren.CudaDevice* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class DataMatrix
    {
        public DataMatrix()
        {
        }

        internal unsafe DataMatrix(selriren.DataMatrix* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.DataMatrix* Marshal(selriren.DataMatrix* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class DataMatrixDetectionParams
    {
        public DataMatrixDetectionParams()
        {
        }

        internal unsafe DataMatrixDetectionParams(selriren.DataMatrixDetectionParams* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.DataMatrixDetectionParams* Marshal(selriren.DataMatrixDetectionParams* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct DatamatrixParameters
    {
        internal unsafe DatamatrixParameters(selriren.DatamatrixParameters* native)
        {
            this = Module1.LoadValue<DatamatrixParameters>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.DatamatrixParameters* Marshal(selriren.DatamatrixParameters* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static DatamatrixParameters Default { get { return new DatamatrixParameters(); } }
    }

    public partial class DetectAnomalies1ModelId
    {
        public DetectAnomalies1ModelId()
        {
        }

        internal unsafe DetectAnomalies1ModelId(selriren.DetectAnomalies1ModelId* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.DetectAnomalies1ModelId* Marshal(selriren.DetectAnomalies1ModelId* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class DetectAnomalies2ModelId
    {
        public DetectAnomalies2ModelId()
        {
        }

        internal unsafe DetectAnomalies2ModelId(selriren.DetectAnomalies2ModelId* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.DetectAnomalies2ModelId* Marshal(selriren.DetectAnomalies2ModelId* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class DetectFeaturesModelId
    {
        public DetectFeaturesModelId()
        {
        }

        internal unsafe DetectFeaturesModelId(selriren.DetectFeaturesModelId* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.DetectFeaturesModelId* Marshal(selriren.DetectFeaturesModelId* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class DrawingStyle
    {
        public DrawingStyle() : this(DrawingMode.HighQuality, 1f, 1f, false, null, 1f)
        {
        }

        internal unsafe DrawingStyle(selriren.DrawingStyle* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.DrawingStyle* Marshal(selriren.DrawingStyle* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class DynamicThresholdParams
    {
        public DynamicThresholdParams()
        {
        }

        internal unsafe DynamicThresholdParams(selriren.DynamicThresholdParams* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.DynamicThresholdParams* Marshal(selriren.DynamicThresholdParams* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct Edge1D
    {
        internal unsafe Edge1D(selriren.Edge1D* native)
        {
            this = Module1.LoadValue<Edge1D>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Edge1D* Marshal(selriren.Edge1D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static Edge1D Default { get { return new Edge1D(); } }
    }

    public partial struct Extremum2D
    {
        internal unsafe Extremum2D(selriren.Extremum2D* native)
        {
            this = Module1.LoadValue<Extremum2D>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Extremum2D* Marshal(selriren.Extremum2D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static Extremum2D Default { get { return new Extremum2D(); } }
    }

    public partial class FeatureClass
    {
        internal unsafe FeatureClass(selriren.FeatureClass* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.FeatureClass* Marshal(selriren.FeatureClass* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct GS1DatabarParameters
    {
        internal unsafe GS1DatabarParameters(selriren.GS1DatabarParameters* native)
        {
            this = Module1.LoadValue<GS1DatabarParameters>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.GS1DatabarParameters* Marshal(selriren.GS1DatabarParameters* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static GS1DatabarParameters Default { get { return new GS1DatabarParameters(); } }
    }

    public partial struct Gap1D
    {
        internal unsafe Gap1D(selriren.Gap1D* native)
        {
            this = Module1.LoadValue<Gap1D>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Gap1D* Marshal(selriren.Gap1D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static Gap1D Default { get { return new Gap1D(); } }
    }

    public partial struct HeatmapThresholds
    {
        public static HeatmapThresholds Default { get { return new HeatmapThresholds(); } }
    }

    public partial struct HistogramExtremum
    {
        internal unsafe HistogramExtremum(selriren.HistogramExtremum* native)
        {
            this = Module1.LoadValue<HistogramExtremum>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.HistogramExtremum* Marshal(selriren.HistogramExtremum* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static HistogramExtremum Default { get { return new HistogramExtremum(); } }
    }

    public partial class HoughCircle
    {
        internal unsafe HoughCircle(selriren.HoughCircle* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.HoughCircle* Marshal(selriren.HoughCircle* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct ImageFormat
    {
        internal unsafe ImageFormat(selriren.ImageFormat* native)
        {
            this = Module1.LoadValue<ImageFormat>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.ImageFormat* Marshal(selriren.ImageFormat* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static ImageFormat Default { get { return new ImageFormat(); } }
    }

    public partial struct ImageLocalExtremaVerification
    {
        internal unsafe ImageLocalExtremaVerification(selriren.ImageLocalExtremaVerification* native)
        {
            this = Module1.LoadValue<ImageLocalExtremaVerification>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.ImageLocalExtremaVerification* Marshal(selriren.ImageLocalExtremaVerification* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static ImageLocalExtremaVerification Default { get { return new ImageLocalExtremaVerification(); } }
    }

    public partial struct ImageLocationCoordinateTransform
    {
        internal unsafe ImageLocationCoordinateTransform(selriren.ImageLocationCoordinateTransform* native)
        {
            this = Module1.LoadValue<ImageLocationCoordinateTransform>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.ImageLocationCoordinateTransform* Marshal(selriren.ImageLocationCoordinateTransform* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static ImageLocationCoordinateTransform Default { get { return new ImageLocationCoordinateTransform(); } }
    }

    public partial struct IntensityThresholdParams
    {
        internal unsafe IntensityThresholdParams(selriren.IntensityThresholdParams* native)
        {
            this = Module1.LoadValue<IntensityThresholdParams>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.IntensityThresholdParams* Marshal(selriren.IntensityThresholdParams* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static IntensityThresholdParams Default { get { return new IntensityThresholdParams(); } }
    }

    public partial struct Interval
    {
        internal unsafe Interval(selriren.Interval* native)
        {
            this = Module1.LoadValue<Interval>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Interval* Marshal(selriren.Interval* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct LabeledPoint2D
    {
        internal unsafe LabeledPoint2D(selriren.LabeledPoint2D* native)
        {
            this = Module1.LoadValue<LabeledPoint2D>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.LabeledPoint2D* Marshal(selriren.LabeledPoint2D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static LabeledPoint2D Default { get { return new LabeledPoint2D(); } }
    }

    public partial struct Line2D
    {
        internal unsafe Line2D(selriren.Line2D* native)
        {
            this = Module1.LoadValue<Line2D>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Line2D* Marshal(selriren.Line2D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct LinearFunction
    {
        public static LinearFunction Default { get { return new LinearFunction(); } }
    }

    public partial struct LocalBlindness
    {
        public static LocalBlindness Default { get { return new LocalBlindness(); } }
    }

    public partial struct LocateTextDeployHint
    {
        public static LocateTextDeployHint Default { get { return new LocateTextDeployHint(); } }
    }

    public partial struct LocateTextResult
    {
        public static LocateTextResult Default { get { return new LocateTextResult(); } }
    }

    public partial struct Location
    {
        public static Location Default { get { return new Location(); } }
    }

    public partial struct ManyCodeSettings
    {
        public static ManyCodeSettings Default { get { return new ManyCodeSettings(); } }
    }

    public partial struct OcrCandidate
    {
        public static OcrCandidate Default { get { return new OcrCandidate(); } }
    }

    public partial struct OcrDeployHint
    {
        public static OcrDeployHint Default { get { return new OcrDeployHint(); } }
    }

    public partial struct ProfileEdge
    {
        public static ProfileEdge Default { get { return new ProfileEdge(); } }
    }

    public partial struct ProfileRidge
    {
        public static ProfileRidge Default { get { return new ProfileRidge(); } }
    }

    public partial struct ProfileSection
    {
        public static ProfileSection Default { get { return new ProfileSection(); } }
    }

    public partial struct ProfileStripe
    {
        public static ProfileStripe Default { get { return new ProfileStripe(); } }
    }

    public partial struct QuadraticFunction
    {
        public static QuadraticFunction Default { get { return new QuadraticFunction(); } }
    }

    public partial struct Range
    {
        public static Range Default { get { return new Range(); } }
    }

    public partial struct Rectangle2D
    {
        public Rectangle2D(Point2D origin, float angle, float width, float height)
        {
            m_origin = origin;
            m_angle = angle;
            m_width = width;
            m_height = height;
        }

        public Rectangle2D(float x, float y, float angle, float width, float height) : this(new Point2D(x, y), angle, width, height)
        {
        }

        internal unsafe Rectangle2D(NativeApi.Rectangle2D* native) : this((selriren.Rectangle2D*)native)
        {
        }

        internal unsafe Rectangle2D(selriren.Rectangle2D* native)
        {
            this = Module1.LoadValue<Rectangle2D>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Rectangle2D* Marshal(selriren.Rectangle2D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static Rectangle2D Default { get { return new Rectangle2D(); } }
    }

    public partial struct RegionProcessingParams
    {
        public static RegionProcessingParams Default { get { return new RegionProcessingParams(); } }
    }

    public partial struct Ridge1D
    {
        public static Ridge1D Default { get { return new Ridge1D(); } }
    }

    public partial class RotationLimits3D
    {
        internal unsafe RotationLimits3D(selriren.RotationLimits3D* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.RotationLimits3D* Marshal(selriren.RotationLimits3D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct SamplingParams
    {
        public static SamplingParams Default { get { return new SamplingParams(); } }
    }

    public partial struct SegmentFittingField
    {
        public static SegmentFittingField Default { get { return new SegmentFittingField(); } }
    }

    public partial struct SegmentScanField
    {
        public static SegmentScanField Default { get { return new SegmentScanField(); } }
    }

    public partial struct Size
    {
        internal unsafe Size(selriren.Size* native)
        {
            this = Module1.LoadValue<Size>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Size* Marshal(selriren.Size* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }

        public static Size Default { get { return new Size(); } }
    }

    public partial struct SparsePixel
    {
        internal unsafe SparsePixel(selriren.SparsePixel* native)
        {
            this = Module1.LoadValue<SparsePixel>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.SparsePixel* Marshal(selriren.SparsePixel* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct SparseRow
    {
        internal unsafe SparseRow(selriren.SparseRow* native)
        {
            this = Module1.LoadValue<SparseRow>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.SparseRow* Marshal(selriren.SparseRow* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct SplittingParams
    {
        public static SplittingParams Default { get { return new SplittingParams(); } }
    }

    public partial struct SurfaceEdge1D
    {
        public static SurfaceEdge1D Default { get { return new SurfaceEdge1D(); } }
    }

    public partial struct SurfaceExtremum
    {
        public static SurfaceExtremum Default { get { return new SurfaceExtremum(); } }
    }

    public partial struct SurfaceLocalExtremaVerification
    {
        public static SurfaceLocalExtremaVerification Default { get { return new SurfaceLocalExtremaVerification(); } }
    }

    public partial struct SurfaceRidge1D
    {
        public static SurfaceRidge1D Default { get { return new SurfaceRidge1D(); } }
    }

    public partial class SurfaceStripe1D
    {
        public SurfaceStripe1D()
        {
        }

        internal unsafe SurfaceStripe1D(selriren.SurfaceStripe1D* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.SurfaceStripe1D* Marshal(selriren.SurfaceStripe1D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class TelecentricCameraBasicParams
    {
        public TelecentricCameraBasicParams()
        {
        }

        internal unsafe TelecentricCameraBasicParams(selriren.TelecentricCameraBasicParams* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.TelecentricCameraBasicParams* Marshal(selriren.TelecentricCameraBasicParams* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class ThresholdParams
    {
        public ThresholdParams()
        {
        }

        internal unsafe ThresholdParams(selriren.ThresholdParams* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.ThresholdParams* Marshal(selriren.ThresholdParams* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class TransformLimits3D
    {
        public TransformLimits3D()
        {
        }

        internal unsafe TransformLimits3D(selriren.TransformLimits3D* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.TransformLimits3D* Marshal(selriren.TransformLimits3D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class TranslationLimits3D
    {
        public TranslationLimits3D()
        {
        }

        internal unsafe TranslationLimits3D(selriren.TranslationLimits3D* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.TranslationLimits3D* Marshal(selriren.TranslationLimits3D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct ValueLimits
    {
        internal unsafe ValueLimits(selriren.ValueLimits* native)
        {
            this = Module1.LoadValue<ValueLimits>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.ValueLimits* Marshal(selriren.ValueLimits* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct ValueLimits_f64
    {
        internal unsafe ValueLimits_f64(selriren.ValueLimits_f64* native)
        {
            this = Module1.LoadValue<ValueLimits_f64>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.ValueLimits_f64* Marshal(selriren.ValueLimits_f64* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial struct Vector3D
    {
        internal unsafe Vector3D(selriren.Vector3D* native)
        {
            this = Module1.LoadValue<Vector3D>(native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Vector3D* Marshal(selriren.Vector3D* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class WeaverModelId
    {
        internal unsafe WeaverModelId(selriren.WeaverModelId* native)
        {
            Module1.LoadFields(this, native);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.WeaverModelId* Marshal(selriren.WeaverModelId* native)
        {
            Module1.StoreValue(native, this);
            return native;
        }
    }

    public partial class ImageValueCoordinateTransform
    {
        internal unsafe ImageValueCoordinateTransform(selriren.ImageValueCoordinateTransform* native, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) : base(native)
        {
            SetPtr(native, isDataOwner);
        }
    }
    public partial class SurfaceCoordinatesFormat
    {
        public SurfaceCoordinatesFormat()
        {
        }
    }
    public partial class SurfaceFormat
    {
        public SurfaceFormat()
        {
        }
    }
}
