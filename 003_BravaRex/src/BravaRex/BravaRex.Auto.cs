/*
 * Declares the option enumerations that callers pass to pick algorithm variants, file formats,
 * drawing styles, log levels and other modes, plus one generic interface, INullable<T>, for a
 * value that may be absent. Members take implicit integers by declaration position starting at 0,
 * except where a value is assigned explicitly. The zero member is therefore what an unassigned
 * field or default(T) holds. A few enums declare alias members that share an earlier member's
 * value, and one starts at 100. No enum carries [Flags], so each value is a single choice, not a
 * set of combinable bits.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
namespace BravaRex
{
    public enum DebayeringMethod
    {
        Bilinear,
        HQLinear,
        Gradients
    }

    /// <summary>
    /// Values run Error 0, Warning 1, Info 2, Debug 3, Trace 4, while LogsLevel further down runs
    /// Info 0, Warning 1, Error 2, Fatal 3, so the same name has a different integer in each enum
    /// (Error is 0 here and 2 there) and a value must never be cast from one enum to the other.
    /// </summary>
    public enum DeepLearningLogLevel
    {
        Error,
        Warning,
        Info,
        Debug,
        Trace
    }

    public enum DetectedLocationShape
    {
        Dot,
        Cross,
        RoundFrame,
        SquareFrame
    }

    public enum DeviceKind
    {
        CPU,
        CUDA
    }

    public enum DifferentiationMethod
    {
        Forward,
        Backward,
        Central
    }

    public enum Dimension
    {
        Width,
        Height
    }

    public enum DirectionInterpretation
    {
        Average,
        Sum,
        Product
    }

    public enum DistanceMeasure
    {
        MeanError,
        MeanSquaredError
    }

    public enum DownsampleFunction
    {
        Mean,
        Min,
        Max
    }

    public enum DownsampleRegionMode
    {
        Any,
        All
    }

    public enum DrawingMode
    {
        HighQuality,
        Fast
    }

    public enum EdgeFilter
    {
        Canny,
        Deriche,
        Lanser
    }

    public enum EdgeMaskFilter
    {
        Sobel,
        Prewitt,
        Scharr
    }

    public enum EdgeNoiseLevel
    {
        Low,
        High
    }

    public enum EdgePolarityMode
    {
        IgnoreGlobally,
        IgnoreLocally,
        MatchWeakly,
        MatchStrictly
    }

    /// <summary>
    /// Any is the last member here, with value 2, so an unset EdgeTransition field defaults to
    /// BrightToDark, not Any; Polarity and ExtremumType follow the same layout.
    /// </summary>
    public enum EdgeTransition
    {
        BrightToDark,
        DarkToBright,
        Any
    }

    public enum ElasticMatchingDetectionStrategy
    {
        SuperFast,
        Fast,
        Precise
    }

    public enum EquidistanceType
    {
        InputPathEquidistance,
        OutputPathEquidistance
    }

    public enum ExtremumType
    {
        Maximum,
        Minimum,
        Any
    }

    public enum FileSortingOrder
    {
        Name,
        NameNatural,
        Size,
        Date,
        Path
    }

    public enum FitType
    {
        FirstFit,
        BestFit
    }

    public enum FrequencyDomainOrigin
    {
        ImageCenter,
        Standard
    }

    /// <summary>
    /// Member names are not the stored numbers: _2x2 is 0, _3x3 is 1 and _11x11 is 5, so
    /// (int)GaussKernel._5x5 yields 2, and a kernel size must come from the name, not from a cast.
    /// </summary>
    public enum GaussKernel
    {
        _2x2,
        _3x3,
        _5x5,
        _7x7,
        _9x9,
        _11x11
    }

    public enum GradientAngleRange
    {
        _0_90,
        _0_180
    }

    public enum GradientMaskOperator
    {
        Sobel,
        Prewitt,
        Scharr,
        Central,
        Forward
    }

    public enum GradientOperator
    {
        Gauss,
        Deriche,
        Lanser
    }

    public enum GradientOrientation
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Six members, one for each ordering of the three axis letters, numbered 0 to 5 in declaration
    /// order, so XYZ is 0 and ZYX is 5.
    /// </summary>
    public enum Grid3DFileFormat
    {
        XYZ,
        XZY,
        YXZ,
        YZX,
        ZXY,
        ZYX
    }

    public enum HSxColorModel
    {
        HSV,
        HSL,
        HSI
    }

    /// <summary>
    /// DELETE_ is used as it stands and is member 0, so default(HTTPRequestMethod) and any unset
    /// field of this type hold DELETE_ rather than GET, which is 1.
    /// </summary>
    public enum HTTPRequestMethod
    {
        DELETE_,
        GET,
        PATCH,
        POST,
        PUT
    }

    public enum HandEyeCalibrationMethod
    {
        Tsai,
        Park,
        Horaud,
        Andreff,
        Dandiilidis
    }

    public enum HistogramInterpolationMethod
    {
        Linear,
        Quadratic3,
        Quadratic4
    }

    /// <summary>
    /// Generic contract for an optional value: HasValue reports presence, Value reads it, and the
    /// two Reset overloads let a caller reset with or without supplying a new T.
    /// </summary>
    public interface INullable<T>
    {
        bool HasValue
        {
            // U1 marshals the getter's bool as a single byte across a native interop boundary
            // instead of the default four-byte BOOL, so both sides agree on the return size.
            [return: MarshalAs(UnmanagedType.U1)]
            get;
        }

        /// <summary>
        /// The interface puts no rule on reading Value while HasValue is false; that behaviour is
        /// left to each implementation.
        /// </summary>
        T Value { get; }

        void Reset();

        void Reset(T newValue);
    }

    public enum ISBTConcatenation
    {
        Disabled,
        Enabled,
        Autodiscriminate
    }

    public enum ImageFileFormat
    {
        BMP,
        JPEG,
        PNG,
        PNM,
        TIFF
    }

    /// <summary>
    /// Names read like digits, but values follow declaration order: _00 is 0, _02 is 3, _11 is 4
    /// and _20 is 5. PolygonMomentType and RegionMomentType reuse _02, _11 and _20 with values 0, 1
    /// and 2, so the same name maps to different integers across these enums.
    /// </summary>
    public enum ImageMomentType
    {
        _00,
        _01,
        _10,
        _02,
        _11,
        _20
    }

    public enum InterpolationMethod
    {
        NearestNeighbour,
        Bilinear,
        /// <summary>
        /// Alias with the same value as Bilinear, 1, so comparisons treat the two as equal,
        /// ToString on that value may print either name, and a switch with both as case labels does
        /// not compile.
        /// </summary>
        Linear = Bilinear
    }

    public enum JoinDirection
    {
        Horizontal,
        Vertical
    }

    public enum KMeansClusteringMethod
    {
        KMeans,
        KMeansPlusPlus
    }

    public enum KernelShape
    {
        Box,
        Ellipse,
        Cross,
        Square3x3
    }

    /// <summary>
    /// _3x3 is 0, _5x5 is 1 and _7x7 is 2, so the integer is an index, not a kernel width.
    /// </summary>
    public enum LawsFilterSize
    {
        _3x3,
        _5x5,
        _7x7
    }

    public enum LawsFilterType
    {
        Level,
        Edge,
        Wave,
        Spot,
        Ripple,
        Oscillation,
        Undulation
    }

    public enum LensDistortionModelType
    {
        Divisional,
        Polynomial,
        PolynomialWithThinPrism
    }

    public enum LicenseStorage
    {
        File,
        Dongle
    }

    public enum LineMEstimator
    {
        Huber,
        Tukey,
        TheilSen,
        Siegel
    }

    public enum LinePeakDetectionMethod
    {
        FirstBrightPixel,
        LastBrightPixel,
        MaximalPixel,
        BrightRegionCenter,
        BrightMassCenter
    }

    public enum LinearBinaryPatternType
    {
        Plain,
        RotationInvariant,
        Uniform,
        UniformRotationInvariant
    }

    public enum LocateTextPretrainedModel
    {
        Basic,
        Scalable
    }

    public enum LogsLevel
    {
        Info,
        Warning,
        Error,
        Fatal
    }

    public enum LuminanceMode
    {
        Standard,
        YUV
    }

    public enum MEstimator
    {
        Huber,
        Tukey
    }

    public enum MIL1DcodeFormat
    {
        BC412,
        CODABAR,
        CODE39,
        CODE93,
        CODE128,
        EAN8,
        EAN13,
        EAN14,
        GS1_128,
        GS1_DATABAR,
        IATA25,
        INDUSTRIAL25,
        INTERLEAVED25,
        UPC_A,
        UPC_E
    }

    public enum MIL2DcodeFormat
    {
        DATAMATRIX,
        MICROPDF417,
        MICROQRCODE,
        PDF417,
        QRCODE,
        TRUNCATED_PDF417
    }

    public enum MagnitudeMeasure
    {
        Horizontal,
        Vertical,
        Average,
        Sum,
        Maximum,
        Hypot
    }

    /// <summary>
    /// None is member 1, not 0, so an unset MarkerType field holds Arrow; code that wants no marker
    /// by default must assign None explicitly.
    /// </summary>
    public enum MarkerType
    {
        Arrow,
        None,
        TwoArrows,
        Circle,
        Cross,
        Square
    }

    public enum MatchingCriterion
    {
        Intersection,
        Inclusion
    }

    public enum MatrixOperation
    {
        Original,
        Binary,
        Scaled,
        SmoothedBinary,
        SmoothedScaled,
        SharpenedBinary,
        SharpenedScaled
    }

    public enum MeanKernel
    {
        Box3x3,
        Box5x5
    }

    public enum MeasureObjectMethod
    {
        FittedSegmentDistance,
        AverageDistance,
        MedianDistance,
        MinimumDistance,
        MaximumDistance
    }

    public enum Metric
    {
        Taxi,
        Maximum,
        Euclidean
    }

    public enum Metric3D
    {
        Taxi,
        Maximum,
        Euclidean,
        Z
    }

    /// <summary>
    /// None comes last with value 4, so default(MetricUnit) is Millimetres rather than None.
    /// </summary>
    public enum MetricUnit
    {
        Millimetres,
        Centimetres,
        Decimetres,
        Metres,
        None
    }

    public enum MidlevelScale
    {
        Oaah,
        Sqrt2
    }

    public enum MirrorDirection
    {
        Horizontal,
        Vertical,
        Both
    }

    public enum MlpPreprocessing
    {
        None,
        Normalization
    }

    public enum MorphologyKernel
    {
        Box3x3,
        Box5x5,
        Cross3x3,
        Cross5x5,
        Disc5x5,
        Disc7x7,
        Disc9x9
    }

    public enum NonMaximaMethod
    {
        Nearest,
        Interpolated,
        InterpolatedPlus,
        Double,
        Quadruple
    }

    public enum OcrModelType
    {
        None,
        MLP,
        SVM
    }

    public enum OcrPretrainedModel
    {
        Fast,
        FastWide,
        Balanced,
        Scalable,
        Extended,
        OcrA
    }

    /// <summary>
    /// Numbering starts at 100, so these values do not overlap OcrPretrainedModel's 0 to 5, and a
    /// default(OcrPretrainedModelQuantized) of 0 matches no declared member here; Enum.IsDefined
    /// returns false for it.
    /// </summary>
    public enum OcrPretrainedModelQuantized
    {
        Fast = 100,
        /// <summary>
        /// Takes the next value after the explicit 100, so FastDynamic is 101.
        /// </summary>
        FastDynamic
    }

    public enum OverflowControl
    {
        KeepLast,
        RemoveLast,
        OverlapLast,
        TrimLast,
        OverlapAll,
        TrimAll
    }

    public enum PathDistanceMode
    {
        PointToPoint,
        PointToSegment
    }

    public enum PathFeature
    {
        BoundingBoxBottom,
        BoundingBoxLeft,
        BoundingBoxRight,
        BoundingBoxTop,
        DiameterLength,
        Length,
        MassCenterX,
        MassCenterY,
        PolygonArea,
        PolygonCircularity_BoundingCirclePreserving,
        PolygonCircularity_PerimeterPreserving,
        PolygonCircularity_RadiusPreserving,
        PolygonConvexity,
        PolygonElongation,
        PolygonMajorAxisLength,
        PolygonMinorAxisLength,
        PolygonRectangularity,
        Size
    }

    public enum PathFilter
    {
        All,
        ClosedOnly,
        OpenOnly
    }

    public enum PathJoiningAngleMeasure
    {
        InputPathOrientation,
        OutputPathOrientation
    }

    public enum PathJoiningMethod
    {
        AddBridge,
        UniteEnds
    }

    /// <summary>
    /// None is member 1, so an unset field of this type holds EllipticAxes.
    /// </summary>
    public enum PathOrientationAlignment
    {
        EllipticAxes,
        None
    }

    public enum PathSegmentationMode
    {
        SegmentsAndArcs,
        Segments
    }

    public enum PeriodPrecisionMethod
    {
        Basic,
        Quadratic4,
        Flex
    }

    public enum PlainType
    {
        Int8,
        UInt8,
        Int16,
        UInt16,
        Int32,
        Real,
        /// <summary>
        /// Uint8 shares value 1 with UInt8, and Float below shares 5 with Real. Enum.GetNames
        /// therefore lists eight names while only six distinct values exist, and ToString on 1 or 5
        /// may return either name.
        /// </summary>
        Uint8 = UInt8,
        Float = Real
    }

    public enum PlanarTransformationType
    {
        Projective,
        Affine,
        Similarity,
        Euclidean,
        Translation
    }

    public enum PlaneType
    {
        XY,
        XZ,
        YZ
    }

    public enum Point3DFileFormat
    {
        STL,
        PLY,
        PCD
    }

    public enum Point3DGridType
    {
        Equispaced,
        LineByLineX,
        LineByLineY
    }

    public enum PointShape
    {
        Circle,
        Cross,
        Square
    }

    public enum PolarInterpolationMethod
    {
        Linear,
        Nearest,
        Cubic,
        Area,
        Lanczos4
    }

    public enum PolarSpaceType
    {
        Polar,
        LogPolar
    }

    public enum Polarity
    {
        Bright,
        Dark,
        Any
    }

    public enum PolygonMomentType
    {
        _02,
        _11,
        _20
    }

    /// <summary>
    /// Eighteen members numbered 0 (Right2Left) to 17 (All) with no [Flags] attribute, so OR-ing
    /// members does not build a set: Left2Right | Top2Bottom is 1 | 4 = 5, which is Bottom2Top.
    /// Combined directions are expressed by the dedicated members such as Orthogonal or All.
    /// </summary>
    public enum ProcessingDirections
    {
        Right2Left,
        Left2Right,
        Horizontal,
        HorizontalFast,
        Top2Bottom,
        Bottom2Top,
        Vertical,
        VerticalFast,
        TopRight2BottomLeft,
        BottomLeft2TopRight,
        DiagonalLeft,
        TopLeft2BottomRight,
        BottomRight2TopLeft,
        DiagonalRight,
        Orthogonal,
        OrthogonalFast,
        Diagonal,
        All
    }

    /// <summary>
    /// Eighteen members numbered 0 to 17 by position. Inserting a member in the middle renumbers
    /// every later one, which changes any value already stored or exchanged as an integer; the same
    /// holds for every enum in this file without explicit values.
    /// </summary>
    public enum ProductType
    {
        SELRIRENProfessional,
        SELRIRENRuntime,
        FoundationBasicRuntime,
        FoundationProRuntime,
        GenICamRuntime,
        CalibrationRuntime,
        BarcodesRuntime,
        DatacodesRuntime,
        OCRRuntime,
        MetrologyBasicRuntime,
        MetrologyProRuntime,
        MatchingBasicRuntime,
        MatchingProRuntime,
        Vision3DLiteRuntime,
        Vision3DStandardRuntime,
        Vision3DProRuntime,
        SpecialRuntime,
        PhotometricRuntime
    }

    public enum ProfileInterpolationMethod
    {
        Linear,
        Quadratic3,
        Quadratic4
    }

    public enum ProjectionDirection
    {
        Horizontal,
        Vertical
    }

    public enum ProjectionMode
    {
        Average,
        Maximum,
        Minimum,
        Sum,
        Median
    }

    public enum RectangleOrientation
    {
        Horizontal,
        Vertical,
        Any
    }

    public enum RectangularRoiMask
    {
        Rectangle,
        Ellipse
    }

    public enum RegionConnectivity
    {
        EightDirections,
        FourDirections
    }

    public enum RegionContourMode
    {
        PixelCenters,
        PixelEdges,
        Exterior,
        ContourPixels,
        PeripheryAndHoles
    }

    public enum RegionFeature
    {
        Area,
        BoundingBoxBottom,
        BoundingBoxHeight,
        BoundingBoxLeft,
        BoundingBoxRight,
        BoundingBoxTop,
        BoundingBoxWidth,
        Circularity_BoundingCirclePreserving,
        Circularity_PerimeterPreserving,
        Circularity_RadiusPreserving,
        Convexity,
        DiameterLength,
        Elongation,
        MassCenterX,
        MassCenterY,
        MajorAxisLength,
        MinorAxisLength,
        NumberOfHoles_EightDirections,
        NumberOfHoles_FourDirections,
        PerimeterLength,
        Rectangularity,
        Thickness,
        Complexity,
        Dispersion
    }

    public enum RegionMomentType
    {
        _02,
        _11,
        _20
    }

    public enum RegionSegmentFittingMethod
    {
        LSE,
        ConvexAxis,
        Tukey,
        Siegel
    }

    public enum RegionSkeletonMethod
    {
        EightConnected,
        TwelveConnected
    }

    public enum ResampleSurfaceMode
    {
        XScale,
        YScale,
        LowerScale,
        GreaterScale
    }

    public enum ResizeMethod
    {
        NearestNeighbour,
        Bilinear,
        /// <summary>
        /// Area follows Bilinear and gets 2. Linear, declared after it, is set equal to Bilinear
        /// and so is 1, not 3; the explicit alias does not shift Area.
        /// </summary>
        Area,
        Linear = Bilinear
    }

    public enum ResizeProfileInterpolation
    {
        NearestNeighbour,
        Linear
    }

    public enum ResultInterpretation
    {
        BinaryAND,
        ScaledAND,
        BinaryOR,
        ScaledOR,
        TexemStyle
    }

    public enum RidgeOperator
    {
        Minimum,
        GeometricMean,
        ArithmeticMean,
        HarmonicMean
    }

    public enum RotationDirection
    {
        Clockwise,
        CounterClockwise
    }

    public enum RotationSizeMode
    {
        Fit,
        Preserve
    }

    public enum SegmentationAlgorithm
    {
        SimpleBlobs,
        ProjectionAnalysis,
        BlobsDistance
    }

    public enum Selection
    {
        Best,
        First,
        Last
    }

    public enum ShapeRegionType
    {
        Region,
        Rectangle,
        Circle,
        Polygon,
        Ring,
        Ellipse
    }

    public enum ShiftDirection
    {
        Left,
        Right
    }

    public enum ShiftType
    {
        Any,
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Simd_Off is 0, so an unset SimdLevel field selects Simd_Off.
    /// </summary>
    public enum SimdLevel
    {
        Simd_Off,
        Simd_128,
        Simd_256
    }

    /// <summary>
    /// Box is the only member, value 0, so every default or unset field of this type is Box, and
    /// any other integer cast to this enum fails Enum.IsDefined.
    /// </summary>
    public enum SmoothImageMedianKernel
    {
        Box
    }

    public enum SortingOrder
    {
        Ascending,
        Descending
    }

    public enum SplitDirection
    {
        Horizontal,
        Vertical
    }

    public enum StepChange
    {
        None,
        ByOne,
        ByPower
    }

    public enum StreamMode
    {
        Binary,
        Text
    }

    public enum SurfaceEdgeTransition
    {
        HighToLow,
        LowToHigh,
        AnyLowHigh,
        InvalidToValid,
        ValidToInvalid,
        AnyValidInvalid
    }

    public enum SurfaceMultipointHeight
    {
        Lowest,
        Mean,
        Highest
    }

    public enum SurfaceRidgePolarity
    {
        High,
        Low,
        Any
    }

    public enum SurfaceStripePolarity
    {
        High,
        Low,
        AnyLowHigh,
        Invalid,
        Valid,
        AnyValidInvalid
    }

    public enum TensorDataOrdering
    {
        NHWC,
        NCHW,
        NL
    }

    /// <summary>
    /// Float is the only member, value 0, so default(TensorDataType) is Float.
    /// </summary>
    public enum TensorDataType
    {
        Float
    }

    public enum TestImageId
    {
        Baboon,
        Lena,
        Peppers,
        Plane
    }

    public enum TheilSenVariant
    {
        TheilSen,
        Siegel
    }

    public enum ThresholdDynamicReferenceMethod
    {
        Mean,
        Median,
        Middle
    }

    public enum ThresholdSelectionMethod
    {
        ClusteringKittler,
        ClusteringKMeans,
        ClusteringOtsu,
        Entropy,
        HistogramIntermodes
    }

    public enum ThresholdingAlgorithm
    {
        Simple,
        Dynamic,
        Automatic
    }

    /// <summary>
    /// None is 0, so an unset compression field selects None.
    /// </summary>
    public enum TiffImageCompressionScheme
    {
        None,
        JPEG,
        Deflate,
        DeflateAdobe,
        LZW,
        Packbits
    }

    /// <summary>
    /// Values are indices 0 to 3, not edge lengths: _16x16 is 2 and _32x32 is 3.
    /// </summary>
    public enum TileSize
    {
        _4x4,
        _8x8,
        _16x16,
        _32x32
    }

    public enum TileTranslationMode
    {
        FourDirections,
        EightDirections
    }

    public enum TranslateAlignment
    {
        Absolute,
        Relative
    }

    public enum TrimPathMethod
    {
        PointToPoint,
        AlongBoundary
    }

    public enum TurnAngleDirection
    {
        Left,
        Right,
        All
    }

    public enum TurnAnglePrecision
    {
        PointPrecise,
        SubpointPrecise
    }

    public enum VideoEncoder
    {
        Cinepak,
        FFDShow,
        Xvid
    }

    public enum View3DColoring
    {
        SolidColoring,
        XScaleColoring,
        YScaleColoring,
        ZScaleColoring
    }

    public enum View3DWorldOrientation
    {
        RightHandZUp,
        RightHandYUp,
        LeftHandZUp,
        LeftHandYUp
    }

    public enum VolumeCalculationMethod
    {
        /// <summary>
        /// Default is member 0, so an unset VolumeCalculationMethod field holds Default.
        /// </summary>
        Default,
        Absolute,
        Above,
        Below
    }
}
