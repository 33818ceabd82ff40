using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using BravaRex;
namespace BravaRex
{
    /// <summary>
    /// Specifies how grouped image values are aggregated.
    /// </summary>
    public enum AccumulationMode
    {
        /// <summary>
        /// Arithmetic Mean (average)
        /// </summary>
        Average,
        /// <summary>
        /// Maximum value
        /// </summary>
        Maximum,
        /// <summary>
        /// Minimum value
        /// </summary>
        Minimum,
        /// <summary>
        /// Sum of all items
        /// </summary>
        Sum,
        /// <summary>
        /// The arithmetic median
        /// </summary>
        Median,
        /// <summary>
        /// (Max + Min) / 2 rounded
        /// </summary>
        Middle,
    }
    /// <summary>
    /// Specifies the function used to compute the network's outputs.
    /// </summary>
    public enum ActivationFunction
    {
        /// <summary>
        /// (err - output) * output * (1 - output)
        /// </summary>
        Sigmoidal,
        /// <summary>
        /// err
        /// </summary>
        Linear,
        /// <summary>
        /// (err - output) * (1 - output * output)
        /// </summary>
        Tanh,
        /// <summary>
        /// ErrorFunction.Log(err)
        /// </summary>
        Log,
        /// <summary>
        /// ErrorFunction.ArcTan(err)
        /// </summary>
        ArcTan,
        /// <summary>
        /// ErrorFunction.Gaussian(err, output)
        /// </summary>
        Gauss,
        /// <summary>
        /// ErrorFunction.Elliot(err, output)
        /// </summary>
        Elliot,
        /// <summary>
        /// err
        /// </summary>
        Step,
        /// <summary>
        /// (err - output) * output * (R01 - output), R01 is TriggerLimit (defaults to 1.0)
        /// </summary>
        FastSigmoidal,
        /// <summary>
        /// (err - output) * (TriggerLimit * TriggerLimit - output * output), where TriggerLimit is (defaults to 1.0)
        /// </summary>
        FastTanh,
    };
    /// <summary>
    /// Enumeration of available error measurement criterions.
    /// </summary>
    public enum AdjustmentMetric
    {
        /// <summary>
        /// Minimum error of square distance between points.
        /// </summary>
        PointDistance_LSE,
        /// <summary>
        /// Average of absolute distance between points.
        /// </summary>
        PointDistance_Median,
        /// <summary>
        /// Expects the ideal line to be parallel to the actual line and only considers differences in their position, ignoring their angle.
        /// </summary>
        SegmentDistance,
    };
    /// <summary>
    /// 1-dimensional point anchor values
    /// </summary>
    public enum Anchor1D
    {
        /// <summary>
        /// X={0}
        /// </summary>
        Lowest,
        /// <summary>
        /// X=(A+B)/2
        /// </summary>
        Middle,
        /// <summary>
        /// X={A}
        /// </summary>
        Highest,
    };
    /// <summary>
    /// 2-dimensional point anchor values
    /// </summary>
    public enum Anchor2D
    {
        /// <summary>
        /// X={0} Y={0}
        /// </summary>
        TopLeft,
        /// <summary>
        /// X=(A+B)/2 Y={0}
        /// </summary>
        TopCenter,
        /// <summary>
        /// X={A} Y={0}
        /// </summary>
        TopRight,
        /// <summary>
        /// X={0} Y=(C+D)/2
        /// </summary>
        MiddleLeft,
        /// <summary>
        /// X=(A+B)/2 Y=(C+D)/2
        /// </summary>
        MiddleCenter,
        /// <summary>
        /// X={A} Y=(C+D)/2
        /// </summary>
        MiddleRight,
        /// <summary>
        /// X={0} Y={D}
        /// </summary>
        BottomLeft,
        /// <summary>
        /// X=(A+B)/2 Y={D}
        /// </summary>
        BottomCenter,
        /// <summary>
        /// X={A} Y={D}
        /// </summary>
        BottomRight,
    };
    /// <summary>
    /// Contains all camera options supported by the C3 module.
    /// </summary>
    public enum AndroidCameraOption
    {
        /// <summary>
        /// These two members start at 1, so a zero value of this enum names no member.
        /// </summary>
        ACAMERA_CONTROL_AF_MODE_OFF=1,
        ACAMERA_CONTROL_AF_MODE_MACRO=2,
    };
    /// <summary>
    /// Members start at 1, so default(AndroidSystemDirectory) is 0 and matches no member; check for
    /// it when a value may be left unset.
    /// </summary>
    public enum AndroidSystemDirectory
    {
        /// <summary>
        /// specifies internal storage directory
        /// </summary>
        CACHE_DIRECTORY=1,
        /// <summary>
        /// specifies external SD card storage if present
        /// </summary>
        SDCARD1_DIRECTORY=2,
        /// <summary>
        /// specifies internal memory storage path
        /// </summary>
        INTERNAL_MEMORY_DIRECTORY=3,
    };
    /// <summary>
    /// Low, High or Standard (Recommended) difference allowance for Angle Detection in degrees.
    /// </summary>
    public enum AngleDifferenceTolerance
    {
        /// <summary>
        /// +- 5.0 degrees
        /// </summary>
        Low,
        /// <summary>
        /// +- 17.5 degrees, recommended for general purpose
        /// </summary>
        Standard,
        /// <summary>
        /// +- 30.0 degrees
        /// </summary>
        High,
    };
    /// <summary>
    /// Enumeration of angle measurment metrics.
    /// </summary>
    public enum AngleMetric
    {
        /// <summary>
        /// Decode Angle is the angle between two vectors, measured clockwise within the range: [0, 360)
        /// </summary>
        VectorClockwise,
        /// <summary>
        /// Decode Angle is the angle between two vectors, measured counterclockwise within the range: [0, 360)
        /// </summary>
        VectorCounterClockwise,
        /// <summary>
        /// Decode Angle is the angle between two vectors, measured clockwise within the range: [0, 180). A self overlap will return an angle of 180 instead of 0 because the user will innately assume there to be at least 2 different edges overlapping. 
        /// </summary>
        PolygonClockwise,
        /// <summary>
        /// Decode Angle is the angle between two vectors, measured counterclockwise within the range: [0, 180). A self overlap will return an angle of 180 instead of 0 because the user will innately assume there to be at least 2 different edges overlapping. 
        /// </summary>
        PolygonCounterClockwise,
    };
    /// <summary>
    /// Enumeration of angle measurment nominal ranges.
    /// </summary>
    public enum AngleRange
    {
        /// <summary>
        /// Angles are restricted to the [0, 90)° range
        /// </summary>
        _0_90,
        /// <summary>
        /// Angles are restricted to the [0, 180)° range
        /// </summary>
        _0_180,
        /// <summary>
        /// Angles are not restricted to any range.
        /// </summary>
        _0_360,
    };
    /// <summary>
    /// Enumeration of CameraModel model types.
    /// </summary>
    public enum AnyCameraModelType
    {
        /// <summary>
        /// Tsai’s camera model as described by Lenz
        /// </summary>
        PinholeCameraModel,
        /// <summary>
        /// Telecentric camera models as described by Steger, aka 11-DOF Telecentric Camera Model
        /// </summary>
        TelecentricCameraModel,
        /// <summary>
        /// Line scan camera models as described by Steger, namely: Line Camera Model with telecentric projection in the y and a point-wise Tsai model in the x direction.
        /// </summary>
        LineScanCameraModel,
    };
    /// <summary>
    /// Specifies the inversion filter that must be applied before decoding any Anycode.
    /// </summary>
    public enum AnyCodeInverse
    {
        /// <summary>
        /// Direct regular.
        /// </summary>
        Regular,
        /// <summary>
        /// Direct inverse (negative).
        /// </summary>
        Inverse,
        /// <summary>
        /// Regular or Inverse based on image border
        /// </summary>
        Both,
    };
    /// <summary>
    /// Specifies whether mirrored code images are to be considered for the Anycode.
    /// </summary>
    public enum AnyCodeMirrorImages
    {
        /// <summary>
        /// Decoder is looking for regular code images only.
        /// </summary>
        RegularOnly,
        /// <summary>
        /// Decoder is looking for mirrored code images only.
        /// </summary>
        MirroredOnly,
        /// <summary>
        /// Decoder is looking for both regular and mirrored code images.
        /// </summary>
        Both,
    };
    /// <summary>
    /// Enumeration of plane axes.
    /// </summary>
    public enum Axis
    {
        /// <summary>
        /// Along the horizontal axis.
        /// </summary>
        X,
        /// <summary>
        /// Along the vertical axis.
        /// </summary>
        Y,
    };
    /// <summary>
    /// Barcode format constants
    /// </summary>
    public enum BarcodeFormat
    {
        /// <summary>
        /// Barcode EAN 13 type
        /// </summary>
        EAN13,
        /// <summary>
        /// Barcode EAN 13 type with 2-digit addon code
        /// </summary>
        EAN13Addon2,
        /// <summary>
        /// Barcode EAN 13 type with 5-digit addon code
        /// </summary>
        EAN13Addon5,
        /// <summary>
        /// Barcode EAN 8 type
        /// </summary>
        EAN8,
        /// <summary>
        /// Barcode EAN 8 type with 2-digit addon code
        /// </summary>
        EAN8Addon2,
        /// <summary>
        /// Barcode EAN 8 type with 5-digit addon code
        /// </summary>
        EAN8Addon5,
        /// <summary>
        /// Barcode UPC A type
        /// </summary>
        UPCA,
        /// <summary>
        /// Barcode UPC A type with 2-digit addon code
        /// </summary>
        UPCAAddon2,
        /// <summary>
        /// Barcode UPC A type with 5-digit addon code
        /// </summary>
        UPCAAddon5,
        /// <summary>
        /// Barcode UPC E type
        /// </summary>
        UPCE,
        /// <summary>
        /// Barcode UPC E type with 2-digit addon code
        /// </summary>
        UPCEAddon2,
        /// <summary>
        /// Barcode UPC E type with 5-digit addon code
        /// </summary>
        UPCEAddon5,
        /// <summary>
        /// Barcode CODE 128 type
        /// </summary>
        CODE128,
        /// <summary>
        /// Barcode CODE 39 type
        /// </summary>
        CODE39,
        /// <summary>
        /// Barcode CODE 93 type
        /// </summary>
        CODE93,
        /// <summary>
        /// Barcode 2/5 interleaved type
        /// </summary>
        Interleaved2of5,
        /// <summary>
        /// Barcode Pharmacode type
        /// </summary>
        Pharmacode,
        /// <summary>
        /// Barcode Pharmacode inverted type
        /// </summary>
        PharmacodeInversed,
    };
    /// <summary>
    /// Evaluation error codes
    /// </summary>
    public enum BarcodeGradingError
    {
        /// <summary>
        /// Check Digit cannot be computed because the reflectance reference cannot be computed
        /// </summary>
        Error_1,
        /// <summary>
        /// Result of the tested character cannot
        /// </summary>
        Error_2,
        /// <summary>
        /// Check Digit is to be checked, but impossible
        /// </summary>
        Error_3,
        /// <summary>
        /// Underline character (#) present in barcode but no value assigned in 'CDCString'
        /// </summary>
        Error_4,
        /// <summary>
        /// Presence of 'Blank' character in barcode at reading locatme valN where no value is assigned in 'BlankReplaceString'
        /// </summary>
        Error_5,
        /// <summary>
        /// Check Digit mismatch
        /// </summary>
        Error_6,
        /// <summary>
        /// Presence of 'Blank' character in barcode !! Worst case Scenario since no string has been assigned to blank character, hence grading cannot be completed
        /// </summary>
        Error_7,
    };
    /// <summary>
    /// The method used to determine the empty area around the barcode symbology for limited level checks ignoring parts of the barcodes searching for the right/left border
    /// </summary>
    public enum BarcodeLimitedMarginCheck
    {
        /// <summary>
        /// No restriction, the margin checking area is exactly as defined on the left and right of the barcode, this is the recommended strategy generally
        /// </summary>
        Level_1,
        /// <summary>
        /// Limited to 1X width
        /// </summary>
        Level_2,
        /// <summary>
        /// Limited to 5 Bar/space widths
        /// </summary>
        Level_3,
        /// <summary>
        /// Limited to 3 Bar/space widths
        /// </summary>
        Level_4,
    };
    /// <summary>
    /// Security levels for a border pattern check ordered from least restrictive to most restrivtive
    /// 
    /// No matter which level is chosen, reference values for the 3rd bar from right, the 1st bar from left and the center of the symbol are calculated.
    /// </summary>
    public enum BarcodeSecurityLevel
    {
        /// <summary>
        /// Nothing is checked, but if the half narrow BW change factor is large, a CRITICAL error is returned. This is the default option.
        /// </summary>
        Level_0,
        /// <summary>
        /// Checks if the center of the symbol is as dark as it is expected by the innermost reference value
        /// </summary>
        Level_1,
        /// <summary>
        /// Checks if the 3rd bar from the right is the same size as it is expected by the reference value
        /// </summary>
        Level_2,
        /// <summary>
        /// Checks if the 1st bar from the left is within a tolerance to its expected by the reference value
        /// 
        /// modResult = |testval - R5Refval| / (IdealModule / 2)
        /// </summary>
        Level_3,
    };
    /// <summary>
    /// CODE_39 Start/Stop Character Format
    /// </summary>
    public enum BarcodeStartStopCharacters
    {
        /// <summary>
        /// decoder requires 'A', 'B',.. , 'Z', '-','.',..
        /// </summary>
        UpperCase,
        /// <summary>
        /// decoder requires 'a', 'b',.. , 'z', '-','.',..
        /// </summary>
        LowerCase,
    };
    /// <summary>
    /// Enumeration bayer filter pixel patterns defined in ISO 15739
    /// </summary>
    public enum BayerType
    {
        /// <summary>
        /// Filter order starting by G, follows the RGB sequence line by line
        /// </summary>
        GR,
        /// <summary>
        /// Filter order starting by R, follows the RGB sequence line by line
        /// </summary>
        RG,
        /// <summary>
        /// Filter order starting by G, follows the RGB sequence line by line
        /// </summary>
        GB,
        /// <summary>
        /// Filter order starting by B, follows the RGB sequence line by line
        /// </summary>
        BG,
    };
    /// <summary>
    /// Enumeration of the available bilateral pixel weighting methods.
    /// </summary>
    public enum BilateralSamplingMethod
    {
        /// <summary>
        /// Direct weightings of neighbor pixels
        /// </summary>
        Naive,
        /// <summary>
        /// Weighting using a Poisson Sampling Approach
        /// </summary>
        Poisson,
    };
    /// <summary>
    /// Enumeration of blob merging methods resulting in a grouping expression value that leads to the final labeling result.
    /// </summary>
    public enum BlobMergingMethod
    {
        /// <summary>
        /// Merging of blobs is based on the intensity of the neighbor pixels only. 
        /// </summary>
        Neighbor,
        /// <summary>
        /// based on the neighbor pixels and the intensity of the current blob. Use the "Merge_MeanDiff" parameter to control the tolerance.
        /// </summary>
        NeighborVerified,
        /// <summary>
        /// based on the linear difference between the mean of the previous blobs and the intensity of the pixel under consideration. Use the "Tolerance" parameter to set a tolerance. 
        /// </summary>
        MeanLinear,
        /// <summary>
        /// based on the mean of all previously merged pixel intensities. The algorithm processes pixels in the order of their given intensity. Use the "Merge_MeanDiff" parameter to control the tolerance. this feature is especially suited for merging blobs with similar intensities.
        /// </summary>
        MeanSorted,
    };
    /// <summary>
    /// Enumeration of the available reference values for individual blob threshold processing methods.
    /// </summary>
    public enum BlobThresholdReferenceMethod
    {
        /// <summary>
        /// based on the average of the pixels involved in the blob.
        /// </summary>
        Mean,
        /// <summary>
        /// based on the average of the pixels involved in the blob, weighting the center higher and the edges lower.
        /// </summary>
        Gauss,
        /// <summary>
        /// based on the median of the pixels involved in the blob.
        /// </summary>
        Median,
        /// <summary>
        /// based on the average of the local maximum and minimum value of the blob.
        /// </summary>
        Middle,
    };
    /// <summary>
    /// Enumeration of measures to calculate two dimensional blob differences.
    /// </summary>
    public enum BlobsDifferenceMeasure
    {
        /// <summary>
        /// The difference between the mean intensities of the blobs.
        /// </summary>
        Mean,
        /// <summary>
        /// The similarity of the neighborhoods of the pixels marked by the reference area and the two blobs to determine the difference.
        /// </summary>
        Neighbour,
        /// <summary>
        /// calculates the distances between the two closest points of the blobs. This measure returns the negative distance if the first blob is located inside the second blob. 
        /// </summary>
        Bounds,
    };
    /// <summary>
    /// Enumeration of possible border anchoring along a shape calculations.
    /// </summary>
    public enum BorderPosition
    {
        /// <summary>
        /// Within the geometry
        /// </summary>
        Internal,
        /// <summary>
        /// Outside the geometry
        /// </summary>
        External,
        /// <summary>
        /// In between internal and external calculated as the middle of those two
        /// </summary>
        Centered,
    };
    /// <summary>
    /// Enumerates various features provided by bounding rectangle computations.
    /// </summary>
    public enum BoundingRectangleFeature
    {
        /// <summary>
        /// Minimal Area Rectangle
        /// </summary>
        MinimalArea,
        /// <summary>
        /// Minimal Perimeter Rectangle (rectangle with the smallest circumference enclosing the pixel set)
        /// </summary>
        MinimalPerimeter,
    };
    /// <summary>
    /// Enumeration of camera model types.
    /// </summary>
    /// <remarks>
    /// Instances derived from the UnifiedCameraModel Class are UI editable, enabling users to interactively configure camera models within a graphical user interface.
    /// </remarks>
    public enum CameraModelType
    {
        /// <summary>
        /// Tsai's camera model as described by Lenz
        /// </summary>
        PinholeCameraModel,
        /// <summary>
        /// Telecentric camera models as described by Steger, aka 11-DOF Telecentric Camera Model
        /// </summary>
        TelecentricCameraModel,
        /// <summary>
        /// Line scan camera models as described by Steger, namely: Line Camera Model with telecentric projection in the y and a point-wise Tsai model in the x direction.
        /// </summary>
        LineScanCameraModel,
    };
    /// <summary>
    /// These measures are calculated from the heights, widths, and positions of the character features.
    /// </summary>
    public enum CharacterFeaturesType
    {
        /// <summary>
        /// The number of pixels includes holes and percentage according to bounding box size.
        /// </summary>
        Pixels,
        /// <summary>
        /// The number of pixels includes holes and percentage according to bounding box size.
        /// </summary>
        NormalizedPixels,
        /// <summary>
        /// Range 0.0 to 1.0, number of pixels on the convex hull of the character / pixels in character
        /// </summary>
        Convexity,
        /// <summary>
        /// The radius of circle equal in area to a character (pixelcount/pi).
        /// </summary>
        Circularity,
        /// <summary>
        /// Number of holes.
        /// </summary>
        NumberOfHoles,
        /// <summary>
        /// Indicates the aspect ratio of the character.
        /// </summary>
        AspectRatio,
        /// <summary>
        /// The number of pixels along the X axis.
        /// </summary>
        Width,
        /// <summary>
        /// The number of pixels along the Y axis.
        /// </summary>
        Height,
        /// <summary>
        /// The area of a pixel-based circle equal to circularity * 2, divided by character area, divided by two.
        /// This is normalized and perfect character equals to 1.0, a pixel has an area of 0.5.
        /// </summary>
        AreaRatio,
        /// <summary>
        /// The radius of a pixel-based circle equal to circularity, divided by character agonal length.This is normalized and perfect character equals to 1.
        /// </summary>
        DiameterRatio,
        /// <summary>
        /// ratio of orthogonal axes
        /// </summary>
        Elongation,
        /// <summary>
        /// Total atan2 degrees each pixel contributes to an angular bin, 18 at 20 degree per bin from 0 to 360. Normalized to 1.0 total.
        /// </summary>
        Orientation,
        /// <summary>
        /// N pixels in a line horizontal through the row, normalized by perfect width, includes innerholes, summed in case of skeleton.
        /// </summary>
        HorizontalProjection,
        /// <summary>
        /// N pixels in a line vertical through the column, normalized by perfect width, includes innerholes, summed in case of skeleton.
        /// </summary>
        VerticalProjection,
        /// <summary>
        /// Circular Hough Transform based on the implementation from libOpenCV intended for True color and monochrome image analysis. The CircularHoughTransform class allows detecting arbitrary circles in an image, optionally detecting and handling "inner" holes (Damaged characters).
        /// 
        /// From libCV,
        /// 
        /// Hough transforms for finding circles in grayscale images.\n
        /// Transform works as follows:\n
        /// 1) 3-channel (color) source.\n
        /// 2) Optional pre-processing for noise filtering (not highly recommended)\n
        /// a) Noise filter (blur).\n
        /// b) Edge filter (canny).\n
        /// 3) Apply Hough transform.\n
        /// a) Apply accumulation using estimated edge orientation.\n
        /// 4) Find candidate for center of circles and centering bias.\n
        /// a) Find the candidates for the centers as the local maxima in 3x3 local region.\n
        /// b) Exclude candidates closer than the minimum circle distance.\n
        /// c) For each center candidate, check the points placed on a circle with a given center for the presence of the edge points and filter the list of candidates by the number of edge points.\n
        /// 5) Find circle for candidates of center.\n
        /// a) Using found edges, determine circle radius bounds per center.
        /// 6) Re-center and collapse multi-centric circles as determined by input option.
        /// </summary>
        HoughCircles,
        /// <summary>
        /// Sits between HoughCircles and the moment features with no summary of its own; members
        /// after it take their values from this order.
        /// </summary>
        Zoning4x4,
        /// <summary>
        /// skeletonized moment factor
        /// </summary>
        Moment_11,
        /// <summary>
        /// skeletonized moment factor
        /// </summary>
        Moment_02,
        /// <summary>
        /// skeletonized moment factor
        /// </summary>
        Moment_20,
    };
    /// <summary>
    /// Sorting orders of the resulting symbols to allow sorting as desired. The default is Left to Right
    /// </summary>
    public enum CharacterSortingOrder
    {
        /// <summary>
        /// The result string will be unordered.
        /// </summary>
        None,
        /// <summary>
        /// The result string will be line orderer from left to right.
        /// </summary>
        LeftToRight,
        /// <summary>
        /// The result string will be line orderer from right to left.
        /// </summary>
        RightToLeft,
        /// <summary>
        /// The result string will be column orderer from top to bottom.
        /// </summary>
        TopToBottom,
    };
    /// <summary>
    /// Circle fitting methods supported by the circle detection algorithm.
    /// </summary>
    /// <remarks>
    /// Refer to the source codes for published papers and adjust accordingly.
    /// </remarks>
    public enum CircleFittingMethod
    {
        /// <summary>
        /// Kasa is the fastest method but it doesn’t work well when the data points are not uniformly distributed. In particular, Kasa classically fails when the points are sampled from a circular arc instead of the full circle.
        /// </summary>
        AlgebraicKasa,
        /// <summary>
        /// Pratt’s method is superior to Kasa in the accuracy of fitting circular arcs.
        /// </summary>
        AlgebraicPratt,
        /// <summary>
        /// Taubin’s method is the most accurate.
        /// </summary>
        AlgebraicTaubin,
        /// <summary>
        /// Landau algorithm has a built-in early termination mechanism.
        /// </summary>
        GeometricLandau,
    };
    /// <summary>
    /// Circularity measure algorithms.
    /// </summary>
    /// <remarks>A pixel has an circularity of 0.5; A perfectly round pixel, a circle, has an circularity of 1.0; 
    /// A rectangle of 1 pixel wide, 2 pixels tall has a circularity of 1.3336.
    /// </remarks>
    public enum CircularityMeasure
    {
        /// <summary>
        /// The area of l BoundingCircle equal to circularity * 2, divided by bounding circle area, divided by two. This is normalized and perfect circle equals to 1.0.
        ///</summary>
        BoundingCirclePreserving,
        /// <summary>
        /// The area of a circle whose circumference is equal to the blob’s perimeter.
        ///</summary>
        PerimeterPreserving,
        /// <summary>
        /// The radius of a pixel-based circle equal to circularity, divided by character agonal length. This is normalized and perfect character equals to 1.0.
        ///</summary>
        RadiusPreserving,
    };
    /// <summary>
    /// CODABAR START/STOP format modes
    /// </summary>
    public enum CodabarStripMode
    {
        /// <summary>
        /// Strip not needed, either not available or (will change to) default is CNFA ignoring start/stop chars
        /// </summary>
        None,
        /// <summary>
        /// Strip the following charaters : a,b,c,d,A,B,C,D,*,N,E,T,N from the data
        /// </summary>
        CLSI,
        /// <summary>
        /// Strip characters : A,a,*,n,e from Start and t,b,*,n,e from the End
        /// </summary>
        NOTIS,
    };
    /// <summary>
    /// Decodes a barcode strategy.
    /// </summary>
    public enum CodeDecodeStrategy
    {
        /// <summary>
        /// Use this mode to decode premium barcodes of good quality within the call of a function (1-3 ms). Meta data information is less accurate.
        /// </summary>
        Fast,
        /// <summary>
        /// Use for streaming (better partial information), notably for semi-damaged barcodes or premium barcodes needing to be decoded faster while retaining accurate meta information (such as grades, symbology)
        /// </summary>
        Moderate,
        /// <summary>
        /// Use this mode to decode barcodes decodible in 3-256 ms, perhaps severely damaged and/or that occupy 10% or less of the image frame and that only do the schnitte - fire and forget - know you work will be done.
        /// </summary>
        Exhaustive,
    };
    /// <summary>
    /// Determines the mode to use for locating the symbol within the image.
    /// </summary>
    public enum CodeDetectionMethod
    {
        /// <summary>
        /// Uses the basic code of the symbology, recommended for all cases where the code does not have a fixed quiet zone definition.
        /// </summary>
        Uniform,
        /// <summary>
        /// Uses the quiet zone to detect the symbol.
        /// </summary>
        QuietZone,
        /// <summary>
        /// Uses a fixed meta pattern to detect the symbol, available for Pharmacode only.
        /// </summary>
        FinderPattern,
    };
    /// <summary>
    /// Explicit values referring to symbologies, supplied by DMCC Windows 32, De'Iure DLL, 
    /// .NET 2 COM API, C DLL, and .NET DLL components. Provided here to allow for proper
    /// interpretation of ResultInt from the Decode function when used in streaming application.
    /// </summary>
    public enum CodeFormat
    {
        /// <summary>
        /// All negative values will be interpreted as an error code.
        /// </summary>
        NOT_APP,
        /// <summary>
        /// Code 39 or Code 3 of 9
        /// </summary>
        CODE_39,
        /// <summary>
        /// Codabar or CBR
        /// </summary>
        CODABAR,
        /// <summary>
        /// Code 128
        /// </summary>
        CODE_128,
        /// <summary>
        /// Standard 2-of-5 Code
        /// </summary>
        D2OF5,
        /// <summary>
        /// International Air Transport Association 2-of-5 Code
        /// </summary>
        IATA,
        /// <summary>
        /// Interleaved 2-of-5 Code
        /// </summary>
        I2OF5,
        /// <summary>
        /// Code 93
        /// </summary>
        CODE93,
        /// <summary>
        /// Universal Product Code A
        /// </summary>
        UPCA,
        /// <summary>
        /// Universal Product Code E0
        /// </summary>
        UPCE0,
        /// <summary>
        /// European Article Numbering EAN-8
        /// </summary>
        EAN8,
        /// <summary>
        /// European Article Numbering EAN-13
        /// </summary>
        EAN13,
        /// <summary>
        /// Code 11
        /// </summary>
        CODE11,
        /// <summary>
        /// Code 49
        /// </summary>
        CODE49,
        /// <summary>
        /// Plessey Code or Modified-Plessey-Code
        /// </summary>
        MSI,
        /// <summary>
        /// Code EAN-128 Application Stream
        /// </summary>
        EAN128,
        /// <summary>
        /// Universal Product Code E1
        /// </summary>
        UPCE1,
        /// <summary>
        /// Portable Data File 417
        /// </summary>
        PDF417,
        /// <summary>
        /// Code 16K
        /// </summary>
        CODE16K,
        /// <summary>
        /// Code 39 Full ASCII
        /// </summary>
        C39FULL,
        /// <summary>
        /// UPC-D: A compression algorithm for UPC/EAN symbols, See PDF417_PARAMETER
        /// </summary>
        UPCD,
        /// <summary>
        /// TCIF Linear 39 - a variant of Code 39
        /// </summary>
        TRIOPTIC,
        /// <summary>
        /// A EAN type code symbology standard for encoding all information pertinent
        /// to a book. Equivalent to FORM2 of the Bookland Data.
        /// </summary>
        BOOKLND,
        /// <summary>
        /// U.S. Coupon Code identification
        /// </summary>
        COUPON,
        /// <summary>
        /// NW7 Code Identification. A code identificaiton used by French pharmaceutical industry. 
        /// </summary>
        NW7,
        /// <summary>
        /// Reserved for four character code identifier prefix
        /// </summary>
        ISBT128,
        /// <summary>
        /// Uniform Product Update Unspecified length is supported.
        /// </summary>
        UPDF,
        /// <summary>
        /// Reserved for arbitrary authority allocation - see ISO15434
        /// </summary>
        DATAMATRIX,
        /// <summary>
        /// The Quick Response matrix code
        /// </summary>
        QR_CODE,
        /// <summary>
        /// Universal Product Update - Composite Component Version
        /// </summary>
        UPDF_CCA,
        /// <summary>
        /// Zip Code encoding - see MATRIX2of5 and ONE2of5 for additional
        /// </summary>
        POSTNET_US,
        /// <summary>
        /// Zip Plus 4 Code Encoding
        /// </summary>
        PLANET,
        /// <summary>
        /// Italian Pharmacode
        /// </summary>
        CODE32,
        /// <summary>
        /// Code reserved for NDC/HRI portion of ISBT 128 Concatenation rule. See ISO15434
        /// </summary>
        ISBT128_CON,
        /// <summary>
        /// JAN is the Japanese Article Numbering system. (Also known as EAN13, UPCA1, UPCE1)
        /// </summary>
        JAPAN,
        /// <summary>
        /// Australian Post Barcode - This also provides support for variations such as: Standard, Customer 2, Customer 3, Redirect, Routing, Default, and Addressing+Routing
        /// </summary>
        POST_AUSTRA,
        /// <summary>
        /// Kix Code by The Netherlands Mail Service - KIX = Klant IndeX
        /// </summary>
        POST_DUTCH,
        /// <summary>
        /// Two Dimensional Code Symbology
        /// </summary>
        MAXICODE,
        /// <summary>
        /// Canada-Postal Code (FourState)
        /// </summary>
        POST_CA,
        /// <summary>
        /// British Royal Mail FourState Postal Code
        /// </summary>
        POST_UK,
        /// <summary>
        /// Aimglobal Micro PDF417, See PDF417, and PDF417_PARAMETER
        /// </summary>
        MPDF,
        /// <summary>
        /// French Lottery Code
        /// </summary>
        FR_LOT,
        /// <summary>
        /// Standard QR code with different format as of 2007.
        /// </summary>
        MICRO_QR_CODE,
        /// <summary>
        /// Aztec Code
        /// </summary>
        AZTEC_CODE,
        /// <summary>
        /// Aztec Runes
        /// </summary>
        AZTEC_RUNE_CODE,
        /// <summary>
        /// Distance Only Output.
        /// </summary>
        DISTANCE,
        /// <summary>
        /// Reduced Space Symbology (RSS) 14 (a.k.a. Databar-14)
        /// </summary>
        RSS14,
        /// <summary>
        /// Reduced Space Symbology (RSS) Limited (a.k.a. Databar-Limited)
        /// </summary>
        RSS_LIM,
        /// <summary>
        /// Reduced Space Symbology (RSS) Expanded (a.k.a. Databar-Expanded)
        /// </summary>
        RSS_EXP,
        /// <summary>
        /// Carries no summary; its place in the list sets the numeric value of every member after
        /// it, so inserting or removing members here changes those values.
        /// </summary>
        PARAMETER,
        /// <summary>
        /// 4-State 67 Bar Code (Also used by the USPS Intelligent Mail Barcode)
        /// </summary>
        CODE_4STATE_US,
        /// <summary>
        /// 4-State 59 Bar Code (UPU s10 FICSA) Universal Postal Union)
        /// </summary>
        CODE_4STATE_US4,
        /// <summary>
        /// 13 Character International Standard Serial Number that identifies continuous publications. - Same as first 13 characters of Bookland
        /// </summary>
        ISSN,
        /// <summary>
        /// Scandit Proprietary ID - SCANLET
        /// </summary>
        SCANLET,
        /// <summary>
        /// Scandit Proprietary ID - CUECODE
        /// </summary>
        CUECODE,
        /// <summary>
        /// Matrix 2 of 5 Code Reserved as a potential derivation of 2-of-5 pattern - used in U.S. Postal System for Zip + 4 byte
        /// </summary>
        M2OF5,
        /// <summary>
        /// CCA version of UPCA. Same as UPCA but with 2 additional digit addon.
        /// </summary>
        UPCA_2,
        /// <summary>
        /// CCA version of UPCE0. Same as UPCE0 but with 2 additional digit addon.
        /// </summary>
        UPCE0_2,
        /// <summary>
        /// CCA version of EAN8. Same as EAN8 but with 2 additional digit addon.
        /// </summary>
        EAN8_2,
        /// <summary>
        /// CCA version of EAN13. Same as EAN13 but with 2 additional digit addon.
        /// </summary>
        EAN13_2,
        /// <summary>
        /// CCA version of UPCE1. Same as UPCE1 but with 2 additional digit addon.
        /// </summary>
        UPCE1_2,
        /// <summary>
        /// EAN 128 2 Dimensional Composite Version of symbology.
        /// </summary>
        CCA_EAN128,
        /// <summary>
        /// EAN 13 2 Dimensional Composite Version of symbology.
        /// </summary>
        CCA_EAN13,
        /// <summary>
        /// EAN 8 2 Dimensional Composite Version of symbology.
        /// </summary>
        CCA_EAN8,
        /// <summary>
        /// RSS Expanded 2 Dimensional Composite Version of symbology.
        /// </summary>
        CCA_RSSEXP,
        /// <summary>
        /// RSS Limited 2 Dimensional Composite Version of symbology.
        /// </summary>
        CCA_RSSLIM,
        /// <summary>
        /// RSS 14 2 Dimensional Composite Version of symbology.
        /// </summary>
        CCA_RSS14,
        /// <summary>
        /// UPC A 2 Dimensional Composite Version of symbology.
        /// </summary>
        CCA_UPCA,
        /// <summary>
        /// UPC E 2 Dimensional Composite Version of symbology.
        /// </summary>
        CCA_UPCE,
        /// <summary>
        /// EAN 128 2 Dimensional Version C Composite Version of symbology.
        /// </summary>
        CCC_EAN128,
        /// <summary>
        /// TLC 39
        /// </summary>
        TLC39,
        /// <summary>
        /// EAN 128 2 Dimensional Version B Composite Version of symbology.
        /// </summary>
        CCB_EAN128,
        /// <summary>
        /// EAN 13 2 Dimensional Version B Composite Version of symbology.
        /// </summary>
        CCB_EAN13,
        /// <summary>
        /// EAN 8 2 Dimensional Version B Composite Version of symbology.
        /// </summary>
        CCB_EAN8,
        /// <summary>
        /// RSS Expanded 2 Dimensional Version B Composite Version of symbology.
        /// </summary>
        CCB_RSSEXP,
        /// <summary>
        /// RSS Limited 2 Dimensional Version B Composite Version of symbology.
        /// </summary>
        CCB_RSSLIM,
        /// <summary>
        /// RSS 14 2 Dimensional Version B Composite Version of symbology.
        /// </summary>
        CCB_RSS14,
        /// <summary>
        /// UPC-A 2 Dimensional Version B Composite Version of symbology.
        /// </summary>
        CCB_UPCA,
        /// <summary>
        /// UPC-E 2 Dimensional Version B Composite Version of symbology.
        /// </summary>
        CCB_UPCE,
        /// <summary>
        /// Parser with no format, just identification for user
        /// </summary>
        SIGNATURE,
        /// <summary>
        /// Optical Mark Recognition (PULS - Symbol) Proprietary to Symbol Technologies.
        /// </summary>
        MOA,
        /// <summary>
        /// Originated by Symbol, promulgated by PDF417 (optional mandatory) affiliations
        /// </summary>
        PDF417_PARAMETER,
        /// <summary>
        /// Standard 2-of-5 Code with Check Digit
        /// </summary>
        C2OF5,
        /// <summary>
        /// Korean Postal Code
        /// </summary>
        KOREAN_3OF5,
        /// <summary>
        /// Originated by Symbol to encode the datamatrix symbology industrial parameters for next to the code encoding / decoding
        /// </summary>
        DATAMATRIX_PARAMETER,
        /// <summary>
        /// A Barcode Symbology from Teraoka, Kokuyo and Softbank Technology in Japan
        /// </summary>
        CODEZ,
        /// <summary>
        /// Universal Product Code A - Version 5
        /// </summary>
        UPCA_5,
        /// <summary>
        /// Universal Product Code E0 - Version 5
        /// </summary>
        UPCE0_5,
        /// <summary>
        /// Universal Product Code EAN 8 - Version 5
        /// </summary>
        EAN8_5,
        /// <summary>
        /// Universal Product Code EAN 13 - Version 5
        /// </summary>
        EAN13_5,
        /// <summary>
        /// Universal Product Code E1 - Version 5
        /// </summary>
        UPCE1_5,
        /// <summary>
        /// Multi-barcode defined by symbol technologies Once absolute
        /// </summary>
        MULTI_BARCODE_SSI_PACKET_TYPE,
        /// <summary>
        /// Serialization of image/graphic only! Not truly a symbology, it's more like a remote buyback coupon - partner for jumping/art works
        /// </summary>
        PACKETIZED,
        /// <summary>
        /// Multi-barcode defined by symbol technologies - Performance Packet Serialized C39/C128?
        /// </summary>
        PACKETED_SSI_PACKET_TYPE,
        /// <summary>
        /// Macro PDF417
        /// </summary>
        MACRO_UPDF,
        /// <summary>
        /// Scan…
        /// </summary>
        OCRB,
        /// <summary>
        /// Scan…
        /// </summary>
        OCR,
        /// <summary>
        /// Parsed Drivers Licence
        /// </summary>
        PARSED_DL,
        /// <summary>
        /// Parsed Unique IDentifier (UPC/EAN Companion Code)
        /// </summary>
        PARSED_UID,
        /// <summary>
        /// Parsed National Drug Code
        /// </summary>
        PARSED_NDC,
        /// <summary>
        /// Coupon, DataBar Expanded, See RSS-EXPANDED
        /// </summary>
        DATABAR_COUPON,
        /// <summary>
        /// Transfer Syntax, see ISO15394
        /// </summary>
        ISO15434,
        /// <summary>
        /// XML Character encoding for Barcode wands - Upside down character system/ Rosetta code? NACS?
        /// </summary>
        PARSED_XML,
        /// <summary>
        /// Two Dimensional Chinese Postal Code.
        /// </summary>
        HAN_XIN_CODE,
        /// <summary>
        /// Calibration Symbol used to calculate the system weightings. Remove code to reset. Encode at least 3 black/white transitions of combined width equal to 50% printed width around barcode.
        /// </summary>
        CALIBRATION,
        /// <summary>
        /// GS1 Datamatrix See AIM-DPM-2024
        /// </summary>
        GS1_DATAMATRIX,
        /// <summary>
        /// GS1 QR code See AIM-DPM-2024
        /// </summary>
        GS1_QR,
        /// <summary>
        /// mailmark See https://mailmarksupplierportal.royalmail.com/
        /// </summary>
        MAILMARK,
        /// <summary>
        /// Dotcode See AIM-DPM-2024
        /// </summary>
        DOTCODE,
        /// <summary>
        /// Pstage See AIM-DPM-2024
        /// </summary>
        PSTAGE,
        /// <summary>
        /// Multicode See AIM-DPM-2024
        /// </summary>
        MULTICODE,
        /// <summary>
        /// These members carry no summaries; because values are implicit, new symbologies should go
        /// after them, just before NO_SYMBOLOGY, or existing numbers shift.
        /// </summary>
        UK_PLESSEY,
        GRID_MATRIX,
        HP_LINK,
        TELEPEN,
        C365,
        UDI_CODE,
        POSTI4S,
        /// <summary>
        /// Anycode
        /// </summary>
        NO_SYMBOLOGY,
    };
    /// <summary>
    /// Inverse option determines if image is to be inverted in One Dimensional Code Region.
    /// Will explicitly appear as meta information on each ResultGroup for each barcode that is
    /// successfully reported
    /// </summary>
    public enum CodeInverse1D
    {
        /// <summary>
        /// No need to invert the image, the inherent black/white order of the symbology will doesn't mind the polarity
        /// </summary>
        Regular,
        /// <summary>
        /// Image is to be inverted, and code (symbology) inverse rules apply. Rare case
        /// </summary>
        InverseOnly,
        /// <summary>
        /// Image is to be inverted, but code (symbology) inverse rules also have to be tried to be ultra sure
        /// </summary>
        InverseAutoDetect,
    };
    /// <summary>
    /// Determines the polarity of the code - usually some inverse rules
    /// </summary>
    public enum CodePolarity
    {
        /// <summary>
        /// Regular polarity, no inverse rule required (default).
        /// </summary>
        Bright,
        /// <summary>
        /// Reversed polarity, dark background, bright bars.
        /// </summary>
        Dark,
        /// <summary>
        /// Any polarity. 
        /// </summary>
        Any,
        /// <summary>
        /// Direction cannot be reliably determined from code alone, dark bands are wider than light bands, or light bands are wider than dark bands.
        /// </summary>
        Mixed,
    };
    /// <summary>
    /// Enumeration of available color palettes for mapping numeric values.
    /// </summary>
    /// <remarks>
    /// Palette members are designed with sequential color gradients where perceptual distance correlates with intensity differences and linearly design.
    /// </remarks>
    public enum ColorPalette
    {
        /// <summary>
        /// This is a contrasting quad-chromatic color palette.
        /// </summary>
        BlackCyanBlueRed,
        /// <summary>
        /// This is a contrasting quad-chromatic color palette.
        /// </summary>
        BlackGreenYellowRed,
        /// <summary>
        /// This is a contrasting quad-chromatic color palette.
        /// </summary>
        BlackRedYellowWhite,
        /// <summary>
        /// This color palette is a thermal mapping between hot and cool colors.
        /// </summary>
        BlackYellowRed,
        /// <summary>
        /// This color palette is a contrasting tri-chromatic color wheel.
        /// </summary>
        BlueGreenRed,
        /// <summary>
        /// This color palette is a contrasting di-chromatic disambiguation.
        /// </summary>
        BlueGreenRedWhite,
        /// <summary>
        /// This color palette is a contrasting di-chromatic disambiguation.
        /// </summary>
        GreenYellowRed,
        /// <summary>
        /// This is an heat palette.
        /// </summary>
        Iron,
        /// <summary>
        /// This color palette is a duo-chromatic disambiguation.
        /// </summary>
        YellowRed,
        /// <summary>
        /// MATLAB viridis palette
        /// </summary>
        Viridis,
        /// <summary>
        /// Google's Turbo colormap palette (https://ai.googleblog.com/2019/08/turbo-improved-rainbow-colormap-for.html)
        /// </summary>
        Turbo,
        MultiGradient,
    };
    /// <summary>
    /// Enumeration of pattern matching measurements.
    /// </summary>
    public enum CompareMeasure
    {
        /// <summary>
        /// NormalizedCrossCorrelation with luminance ≥ 0.1, otherwise absolute accumulation, normalized
        /// </summary>
        Value,
        /// <summary>
        /// Both members lack summaries; Value stays 0 and these follow in order.
        /// </summary>
        NCC,
        DSSIM,
    };
    /// <summary>
    /// Enumeration of the available methods used to calculate the pixel corner responses.
    /// </summary>
    /// <remarks>
    /// The basic premise is that at a corner, the image values will undergo a
    /// marked change in both the X and Y directions.
    /// </remarks>
    public enum CornerResponseMethod
    {
        /// <summary>
        /// The matrix A = | Gx^2  GxGy |; +
        ///                | GxGy  Gy^2 | with eigenvectors L1, L2
        /// and the response compared to a threshold such that F~0 denotes no corner and large F denotes a corner.
        /// </summary>
        KanadeTomasi,
        /// <summary>
        /// Using a different response function F: Lamb doesn't measure pure corners but determines a free form curvature flux. Though F = Lamb exists there is no real effect per se.
        /// 
        /// rw = h ** ((gx ** 2) .* (Wfunc ** 2)); %# Do the smoothing as defined in Harris' paper
        /// cw = h ** ((gy ** 2) .* (Wfunc ** 2)); %# Do the smoothing as defined in Harris' paper
        /// tr = h ** (gx .* gy .* Wfunc ** 2);
        /// 
        /// cim = (rw .* cw - tr .^ 2) ./ (rw + cw + epsilon); %# Compute Noble's measure based on the two eigenvalues
        /// </summary>
        Harris,
    };
    /// <summary>
    /// Enumeration of different cross correlation measures.
    /// </summary>
    public enum CorrelationMeasure
    {
        /// <summary>
        /// Provides a correlation coefficient between -1.0 and +1.0.
        /// </summary>
        NormalizedCrossCorrelation,
        /// <summary>
        /// Perform a cross correlation using only a window of the reference pattern.
        /// </summary>
        CrossCorrelation,
    };
    /// <summary>
    /// Enumeration of spatial filter creation methods.
    /// </summary>
    public enum CreateSpatialMapUnit
    {
        /// <summary>
        /// Retains the bounds and pixel aspect ratio of the image, cells are measured in pixel space.
        /// </summary>
        Pixels,
        /// <summary>
        /// Retains the bounds and pixel aspect ratio of the world coordinate system, cells are measured in real space units.
        /// </summary>
        WorldUnits,
    };
    /// <summary>
    /// Nominates the scale factor source for defining a crop geometry.
    /// </summary>
    public enum CropScaleMode
    {
        /// <summary>
        /// Scale the cordinates as specified by the input image size.
        /// </summary>
        InputScale,
        /// <summary>
        /// Perform a center crop ignoring the input image size.
        /// </summary>
        AlignedScale,
        CropOnly,
        /// <summary>
        /// Keep the coordinates as they are.
        /// </summary>
        DoNotScale,
    };
    /// <summary>
    /// Designs a mechanical drawing or electronic frame to be rendered on the display.
    /// </summary>
    public enum CrosshairShape
    {
        /// <summary>
        /// Draws a plus in the center of the ReticleBounds control.  Scaling to larger SystemReticleShape enumerations (for visibility) has no effect.
        /// </summary>
        Point,
        /// <summary>
        /// Draws a circular frame of 1, 2 or 4 pixels width around the Reticle control area.
        /// </summary>
        RoundFrame,
        /// <summary>
        /// Draws a square frame of 1, 2 or 4 pixels width around the Reticle control area.
        /// </summary>
        SquareFrame,
    };
    /// <summary>
    /// Enumeration of surface curvatures.
    /// </summary>
    public enum CurvatureMeasure
    {
        /// <summary>
        /// Gauss curvature signals the presence of an extremum (neither saddle nor pit); It is the product of the two curvature values. Where the product of curvatures is negative then either one of the curvatures is negative and the other positive or both are zero (a locally flat area extending along the saddle-ridge axis).
        /// </summary>
        Gauss,
        /// <summary>
        /// Mean curvature signals the presence of a saddle or ridge; It is the average of the two curvature values.
        /// (solve cubic roots for A1 * x^3 + A2 * x^2 + A3 * x + A4 = 0.0 where center pixel is 0).
        /// </summary>
        Mean,
    };
    /// <summary>
    /// Enumeration of cylinder mapping reconstruction methods.
    /// </summary>
    public enum CylinderMappingMode
    {
        /// <summary>
        /// Reconstructs the best fitting geometry of a cylindric shaped surface using the optimal fitting method and best suited to reconstructing an entire cylinder from the outside.
        /// </summary>
        WithinRectangle,
        /// <summary>
        /// Reconstructs the center column only of a cylindric shaped surface. This process is best suited to reconstructing an entire cylinder from the inside.
        /// </summary>
        CenterColumnOnly,
    };
    /// <summary>
    /// Text Structure for Dot Peen Mode
    /// </summary>
    public enum DPMMode
    {
        /// <summary>
        /// Dot Peen Mode not in use, code is printed or embossed with a fixed gap size.
        /// </summary>
        Disable,
        /// <summary>
        /// Dot Peen Mode in effect, code is laid out in a freehand style.
        /// </summary>
        SmallCodes,
        /// <summary>
        /// Dot Peen Mode in effect, code is made by stations.
        /// </summary>
        Standard,
    };
    /// <summary>
    /// Data Matrix code type
    /// </summary>
    public enum DataMatrixCodeType
    {
        /// <summary>
        /// Variable size sq (10x10, 12x12, ... 144 x144) 
        /// </summary>
        ECC_200,
        /// <summary>
        /// Fixed size sq (15x15, 17x17, ... 29x29)
        /// </summary>
        ECC_000_140,
    };
    /// <summary>
    /// DataMatrix code detection method
    /// </summary>
    public enum DataMatrixDetectionMethod
    {
        /// <summary>
        /// Uses the quiet zone solely to detect a two dimensional code, highly reliable for high contrast codes spanning more that 20% area of the image.
        /// </summary>
        QuietZone,
        /// <summary>
        /// Uses the meta pattern of a two dimensional code, highly reliable to identify 2-D codes within a high noise environment with small codes.
        /// </summary>
        FinderPattern,
        /// <summary>
        /// Uses the edges of the two dimensional code, highly reliable to detect 2-D codes covering more that 20% area of the frame.
        /// </summary>
        FinderEdges,
    };
    /// <summary>
    /// DataMatrix advanced threshold options
    /// </summary>
    public enum DataMatrixDistortionLevel
    {
        /// <summary>
        /// no skew compensation with no advanced threshold check.
        /// </summary>
        None,
        /// <summary>
        /// rudimentary skew compensation with advanced threshold check for premium codes.
        /// </summary>
        Low,
        /// <summary>
        /// Perspective compensation for all datamatrix codes.
        /// </summary>
        Medium,
        /// <summary>
        /// The advanced threshold will be able to handle premium codes with strong uneven iluminated or bleeding barcodes.
        /// </summary>
        High,
    };
    /// <summary>
    /// Edge Tracker Feature
    /// </summary>
    /// <remarks>
    /// Compensate for edge enhancement that uses an edge tracker algorithm to promote edges to continue.
    /// </remarks>
    public enum DataMatrixEdgeTracker
    {
        /// <summary>
        /// Algorithm will extend weak transitions, causing unexpected near optima while better outliers. not recommended.
        /// </summary>
        VeryWeak,
        /// <summary>
        /// Algorithm will extend weak transitions, causing unexpected near optima while better outliers. not recommended.
        /// </summary>
        Weak,
        /// <summary>
        /// Computed datamatrix edges are rough, but 2^4 would be highly refined and slow.
        /// </summary>
        Medium,
        /// <summary>
        /// Refinement of the edge transitions..
        /// </summary>
        Strong,
        /// <summary>
        /// Best level of edge detection, expect 2^4 refinement and highly optimized use of compute power (and/or time).
        /// </summary>
        VeryStrong,
    };
    /// <summary>
    /// Datamatrix finder tradeoff value
    /// </summary>
    public enum DataMatrixFinderTradeoff
    {
        /// <summary>
        /// quiet zone extra sensitive, meta pattern not applied
        /// </summary>
        ExtraSensitive,
        /// <summary>
        /// quiet zone, meta pattern optional
        /// </summary>
        Sensitive,
        /// <summary>
        /// quiet zone and clean meta pattren
        /// </summary>
        Balanced,
        /// <summary>
        /// cleaner meta pattern
        /// </summary>
        Robust,
        /// <summary>
        /// very clean meta pattern
        /// </summary>
        ExtraRobust,
    };
    /// <summary>
    /// The spacing between the codewords. Higher granularity results in increased processing time
    /// </summary>
    public enum DataMatrixGapSize
    {
        /// <summary>
        /// Codewords have no spacing between them (default)
        /// </summary>
        Zero,
        /// <summary>
        /// Small spacing between codewords
        /// </summary>
        Small,
        /// <summary>
        /// Medium spacing between codewords
        /// </summary>
        Medium,
        /// <summary>
        /// Wide spacing between codewords
        /// </summary>
        Large
    };
    /// <summary>
    /// The member list matches DataMatrixPyramidStrategy below; the two are separate types, so a
    /// value of one must be cast to use it as the other.
    /// </summary>
    public enum DataMatrixOutlineStrategy
    {
        /// <summary>
        /// Default - Low CPU
        /// </summary>
        SuperFast,
        /// <summary>
        /// Only SuperFast has a summary; it is member 0 and so the default of this enum.
        /// </summary>
        Fast,
        Precise,
        Strict,
        Extended,
    };
    /// <summary>
    /// Perspectivity Level Feature
    /// </summary>
    public enum DataMatrixPerspectiveLevel
    {
        /// <summary>
        /// no perspective compensation
        /// </summary>
        None,
        /// <summary>
        /// moderate two-dimensional perspective compensation
        /// </summary>
        Low,
        /// <summary>
        /// perspective compensation for all datamatrix codes.
        /// </summary>
        High,
    };
    /// <summary>
    /// SuperFast is member 0, so default(DataMatrixPyramidStrategy) picks it.
    /// </summary>
    public enum DataMatrixPyramidStrategy
    {
        /// <summary>
        /// Default - Low CPU
        /// </summary>
        SuperFast,
        /// <summary>
        /// Only SuperFast has a summary; the order of these members fixes their numeric values.
        /// </summary>
        Fast,
        Precise,
        Strict,
        Extended,
    };
    /// <summary>
    /// Data Matrix code type/variant
    /// </summary>
    public enum DataMatrixType
    {
        /// <summary>
        /// Variable size sq ( 10x10, 12x12, ... 144 x144)
        /// </summary>
        ECC_200,
        /// <summary>
        /// Fixed size sq ( 9x9, 11x11, 13x13, ... , 49x49)
        /// </summary>
        ECC_000,
        /// <summary>
        /// Fixed size sq ( 9x9, 11x11, 13x13, ... , 49x49)
        /// </summary>
        ECC_050,
        /// <summary>
        /// Fixed size sq ( 9x9, 11x11, 13x13, ... , 49x49)
        /// </summary>
        ECC_080,
        /// <summary>
        /// Fixed size sq ( 9x9, 11x11, 13x13, ... , 49x49)
        /// </summary>
        ECC_100,
        /// <summary>
        /// Fixed size sq (15 x 15, 17 x 17, ... , 29 x 29)
        /// </summary>
        ECC_140,
    };
    /// <summary>
    /// Enumeration of data analysis functions.
    /// </summary>
    public enum DataModeFunction
    {
        /// <summary>
        /// Arithmetic Mean (average)
        /// </summary>
        Mean,
        /// <summary>
        /// The arithmetic median
        /// </summary>
        Median,
        /// <summary>
        /// Middle
        /// </summary>
        Middle,
    };
}
