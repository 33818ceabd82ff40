/*
 * Gives callers one overloaded name, Convert.ToBytes, for turning many kinds of values, or an
 * IList of them, into a byte array. Each overload forwards to a BufProtoConverter method made for
 * that type, passing the value and the deepCopy flag through untouched and adding a fixed label
 * string. The byte array that method returns is handed straight back. The compiler picks the
 * overload from the argument's static type, so the converter that runs is fixed at compile time
 * and does not depend on the object's runtime type. These overloads read and write no fields, so
 * the order of calls does not matter.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

#region Classes

namespace BravaRex.Amr
{
  public partial class Convert
  {
    #region Methods

    #region ToBytes

    /// <summary>
    /// The label is the type's name, and the IList overloads add "Array" to it. The string
    /// overloads are the exception: they use "String" and "StringArray" rather than the keyword
    /// spelling. The MarshalAs attribute only matters when the method is called through interop
    /// marshalling, where the flag crosses as a single byte. In an ordinary managed call the bool
    /// is passed as is. An argument of type SurfaceCoordinatesFormat binds here, while a list of
    /// them matches none of these overloads.
    /// </summary>
    public static byte[] ToBytes(SurfaceCoordinatesFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SurfaceCoordinatesFormatToBytes(value, deepCopy, "SurfaceCoordinatesFormat");
    /// <summary>
    /// Arrays bind to the IList overloads, and so does List&lt;T&gt;; for example, a Surface[]
    /// argument comes here. A sequence typed only as IEnumerable&lt;Surface&gt;, such as an
    /// unmaterialised LINQ query, converts to no overload and fails to compile. It has to be turned
    /// into an array or list first.
    /// </summary>
    public static byte[] ToBytes(IList<Surface> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SurfaceArrayToBytes(value, deepCopy, "SurfaceArray");
    /// <summary>
    /// A single Surface binds here rather than to the list form, and its label carries no Array
    /// suffix. Nullable annotations are off in this file, so passing a null variable raises no
    /// compiler warning. What then happens to null depends on the converter.
    /// </summary>
    public static byte[] ToBytes(Surface value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SurfaceToBytes(value, deepCopy, "Surface");
    public static byte[] ToBytes(IList<StripeScanParams3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.StripeScanParams3DArrayToBytes(value, deepCopy, "StripeScanParams3DArray");
    /// <summary>
    /// deepCopy has no default value and this layer never inspects it, so every caller must state
    /// it explicitly. The same flag value reaches the converter unchanged in both the single and
    /// the list overloads.
    /// </summary>
    public static byte[] ToBytes(StripeScanParams3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.StripeScanParams3DToBytes(value, deepCopy, "StripeScanParams3D");
    public static byte[] ToBytes(IList<StripeScanParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.StripeScanParamsArrayToBytes(value, deepCopy, "StripeScanParamsArray");
    public static byte[] ToBytes(StripeScanParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.StripeScanParamsToBytes(value, deepCopy, "StripeScanParams");
    public static byte[] ToBytes(IList<Stripe1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Stripe1DArrayToBytes(value, deepCopy, "Stripe1DArray");
    public static byte[] ToBytes(Stripe1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Stripe1DToBytes(value, deepCopy, "Stripe1D");
    public static byte[] ToBytes(IList<StringLabel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.StringLabelArrayToBytes(value, deepCopy, "StringLabelArray");
    public static byte[] ToBytes(StringLabel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.StringLabelToBytes(value, deepCopy, "StringLabel");
    /// <summary>
    /// A string[] such as the result of string.Split binds here because arrays implement
    /// IList&lt;string&gt;. The string overload below does not take it, since string does not
    /// implement IList&lt;string&gt;.
    /// </summary>
    public static byte[] ToBytes(IList<string> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.StringArrayToBytes(value, deepCopy, "StringArray");
    /// <summary>
    /// A bare null literal as the first argument does not compile. It converts equally well to
    /// string, to every IList&lt;T&gt; and to any other reference-type parameter, so no overload is
    /// best. A cast such as (string)null selects this overload.
    /// </summary>
    public static byte[] ToBytes(string value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.StringToBytes(value, deepCopy, "String");
    public static byte[] ToBytes(IList<SplittingParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SplittingParamsArrayToBytes(value, deepCopy, "SplittingParamsArray");
    public static byte[] ToBytes(SplittingParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SplittingParamsToBytes(value, deepCopy, "SplittingParams");
    public static byte[] ToBytes(IList<Sphere3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Sphere3DArrayToBytes(value, deepCopy, "Sphere3DArray");
    public static byte[] ToBytes(Sphere3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Sphere3DToBytes(value, deepCopy, "Sphere3D");
    public static byte[] ToBytes(IList<SpatialMap> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SpatialMapArrayToBytes(value, deepCopy, "SpatialMapArray");
    public static byte[] ToBytes(SpatialMap value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SpatialMapToBytes(value, deepCopy, "SpatialMap");
    public static byte[] ToBytes(IList<SparseImage> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SparseImageArrayToBytes(value, deepCopy, "SparseImageArray");
    public static byte[] ToBytes(SparseImage value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SparseImageToBytes(value, deepCopy, "SparseImage");
    public static byte[] ToBytes(IList<Size> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SizeArrayToBytes(value, deepCopy, "SizeArray");
    public static byte[] ToBytes(Size value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SizeToBytes(value, deepCopy, "Size");
    /// <summary>
    /// Paired overloads keep their labels in step: the list label is the single label plus "Array".
    /// For example, ShapeRegionDeprecated pairs with ShapeRegionDeprecatedArray, and both differ
    /// from the ShapeRegion pair that follows.
    /// </summary>
    public static byte[] ToBytes(IList<ShapeRegionDeprecated> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ShapeRegionDeprecatedArrayToBytes(value, deepCopy, "ShapeRegionDeprecatedArray");
    public static byte[] ToBytes(ShapeRegionDeprecated value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ShapeRegionDeprecatedToBytes(value, deepCopy, "ShapeRegionDeprecated");
    /// <summary>
    /// ShapeRegion and ShapeRegionDeprecated are distinct parameter types with distinct converter
    /// methods. A value of one never reaches the other's converter unless the types are related by
    /// conversion.
    /// </summary>
    public static byte[] ToBytes(IList<ShapeRegion> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ShapeRegionArrayToBytes(value, deepCopy, "ShapeRegionArray");
    public static byte[] ToBytes(ShapeRegion value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ShapeRegionToBytes(value, deepCopy, "ShapeRegion");
    public static byte[] ToBytes(IList<SegmentScanField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SegmentScanFieldArrayToBytes(value, deepCopy, "SegmentScanFieldArray");
    public static byte[] ToBytes(SegmentScanField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SegmentScanFieldToBytes(value, deepCopy, "SegmentScanField");
    public static byte[] ToBytes(IList<SegmentInstancesModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SegmentInstancesModelIdArrayToBytes(value, deepCopy, "SegmentInstancesModelIdArray");
    public static byte[] ToBytes(SegmentInstancesModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SegmentInstancesModelIdToBytes(value, deepCopy, "SegmentInstancesModelId");
    public static byte[] ToBytes(IList<SegmentFittingField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SegmentFittingFieldArrayToBytes(value, deepCopy, "SegmentFittingFieldArray");
    public static byte[] ToBytes(SegmentFittingField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SegmentFittingFieldToBytes(value, deepCopy, "SegmentFittingField");
    public static byte[] ToBytes(IList<Segment3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Segment3DArrayToBytes(value, deepCopy, "Segment3DArray");
    public static byte[] ToBytes(Segment3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Segment3DToBytes(value, deepCopy, "Segment3D");
    public static byte[] ToBytes(IList<Segment2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Segment2DArrayToBytes(value, deepCopy, "Segment2DArray");
    public static byte[] ToBytes(Segment2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Segment2DToBytes(value, deepCopy, "Segment2D");
    public static byte[] ToBytes(IList<SamplingParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SamplingParamsArrayToBytes(value, deepCopy, "SamplingParamsArray");
    public static byte[] ToBytes(SamplingParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.SamplingParamsToBytes(value, deepCopy, "SamplingParams");
    public static byte[] ToBytes(IList<RotationLimits3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RotationLimits3DArrayToBytes(value, deepCopy, "RotationLimits3DArray");
    public static byte[] ToBytes(RotationLimits3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RotationLimits3DToBytes(value, deepCopy, "RotationLimits3D");
    public static byte[] ToBytes(IList<Ring2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Ring2DArrayToBytes(value, deepCopy, "Ring2DArray");
    public static byte[] ToBytes(Ring2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Ring2DToBytes(value, deepCopy, "Ring2D");
    public static byte[] ToBytes(IList<RidgeScanParams3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RidgeScanParams3DArrayToBytes(value, deepCopy, "RidgeScanParams3DArray");
    public static byte[] ToBytes(RidgeScanParams3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RidgeScanParams3DToBytes(value, deepCopy, "RidgeScanParams3D");
    public static byte[] ToBytes(IList<RidgeScanParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RidgeScanParamsArrayToBytes(value, deepCopy, "RidgeScanParamsArray");
    public static byte[] ToBytes(RidgeScanParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RidgeScanParamsToBytes(value, deepCopy, "RidgeScanParams");
    public static byte[] ToBytes(IList<Ridge1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Ridge1DArrayToBytes(value, deepCopy, "Ridge1DArray");
    public static byte[] ToBytes(Ridge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Ridge1DToBytes(value, deepCopy, "Ridge1D");
    public static byte[] ToBytes(IList<RegionProcessingParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RegionProcessingParamsArrayToBytes(value, deepCopy, "RegionProcessingParamsArray");
    public static byte[] ToBytes(RegionProcessingParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RegionProcessingParamsToBytes(value, deepCopy, "RegionProcessingParams");
    public static byte[] ToBytes(IList<Region> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RegionArrayToBytes(value, deepCopy, "RegionArray");
    /// <summary>
    /// Region and RegionProcessingParams go through separate converters, so changing one overload's
    /// target method leaves the other untouched.
    /// </summary>
    public static byte[] ToBytes(Region value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RegionToBytes(value, deepCopy, "Region");
    public static byte[] ToBytes(IList<RectificationTransform> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RectificationTransformArrayToBytes(value, deepCopy, "RectificationTransformArray");
    public static byte[] ToBytes(RectificationTransform value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RectificationTransformToBytes(value, deepCopy, "RectificationTransform");
    public static byte[] ToBytes(IList<RectificationMap> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RectificationMapArrayToBytes(value, deepCopy, "RectificationMapArray");
    public static byte[] ToBytes(RectificationMap value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RectificationMapToBytes(value, deepCopy, "RectificationMap");
    public static byte[] ToBytes(IList<Rectangle2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Rectangle2DArrayToBytes(value, deepCopy, "Rectangle2DArray");
    public static byte[] ToBytes(Rectangle2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Rectangle2DToBytes(value, deepCopy, "Rectangle2D");
    public static byte[] ToBytes(IList<ReadCharactersModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ReadCharactersModelIdArrayToBytes(value, deepCopy, "ReadCharactersModelIdArray");
    public static byte[] ToBytes(ReadCharactersModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ReadCharactersModelIdToBytes(value, deepCopy, "ReadCharactersModelId");
    public static byte[] ToBytes(IList<RangeThresholdParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RangeThresholdParamsArrayToBytes(value, deepCopy, "RangeThresholdParamsArray");
    public static byte[] ToBytes(RangeThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RangeThresholdParamsToBytes(value, deepCopy, "RangeThresholdParams");
    /// <summary>
    /// Inside namespace BravaRex.Amr, name lookup searches that namespace and then BravaRex before
    /// the using System directive. A Range declared there therefore wins over System.Range. Adding
    /// or removing such a declaration changes which type callers must pass to this overload and to
    /// the one below.
    /// </summary>
    public static byte[] ToBytes(IList<Range> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RangeArrayToBytes(value, deepCopy, "RangeArray");
    /// <summary>
    /// The label stays "Range" whichever type the name resolves to, because it is a literal and not
    /// derived from the parameter type.
    /// </summary>
    public static byte[] ToBytes(Range value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.RangeToBytes(value, deepCopy, "Range");
    public static byte[] ToBytes(IList<QuadraticFunction> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.QuadraticFunctionArrayToBytes(value, deepCopy, "QuadraticFunctionArray");
    public static byte[] ToBytes(QuadraticFunction value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.QuadraticFunctionToBytes(value, deepCopy, "QuadraticFunction");
    public static byte[] ToBytes(IList<QRCode> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.QRCodeArrayToBytes(value, deepCopy, "QRCodeArray");
    public static byte[] ToBytes(QRCode value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.QRCodeToBytes(value, deepCopy, "QRCode");
    public static byte[] ToBytes(IList<ProfileStripe> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ProfileStripeArrayToBytes(value, deepCopy, "ProfileStripeArray");
    public static byte[] ToBytes(ProfileStripe value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ProfileStripeToBytes(value, deepCopy, "ProfileStripe");
    public static byte[] ToBytes(IList<ProfileSection> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ProfileSectionArrayToBytes(value, deepCopy, "ProfileSectionArray");
    public static byte[] ToBytes(ProfileSection value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ProfileSectionToBytes(value, deepCopy, "ProfileSection");
    public static byte[] ToBytes(IList<ProfileRidge> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ProfileRidgeArrayToBytes(value, deepCopy, "ProfileRidgeArray");
    public static byte[] ToBytes(ProfileRidge value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ProfileRidgeToBytes(value, deepCopy, "ProfileRidge");
    public static byte[] ToBytes(IList<ProfileEdge> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ProfileEdgeArrayToBytes(value, deepCopy, "ProfileEdgeArray");
    public static byte[] ToBytes(ProfileEdge value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ProfileEdgeToBytes(value, deepCopy, "ProfileEdge");
    public static byte[] ToBytes(IList<Profile> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ProfileArrayToBytes(value, deepCopy, "ProfileArray");
    public static byte[] ToBytes(Profile value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.ProfileToBytes(value, deepCopy, "Profile");
    public static byte[] ToBytes(IList<PreSplitProcessingParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PreSplitProcessingParamsArrayToBytes(value, deepCopy, "PreSplitProcessingParamsArray");
    public static byte[] ToBytes(PreSplitProcessingParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PreSplitProcessingParamsToBytes(value, deepCopy, "PreSplitProcessingParams");
    public static byte[] ToBytes(IList<Position3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Position3DArrayToBytes(value, deepCopy, "Position3DArray");
    /// <summary>
    /// Position3D and Point3D are separate overload pairs with separate converters; a value of one
    /// is not accepted where the other is expected unless a conversion between them exists.
    /// </summary>
    public static byte[] ToBytes(Position3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Position3DToBytes(value, deepCopy, "Position3D");
    public static byte[] ToBytes(IList<PointCloudCoordinateTransform> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PointCloudCoordinateTransformArrayToBytes(value, deepCopy, "PointCloudCoordinateTransformArray");
    public static byte[] ToBytes(PointCloudCoordinateTransform value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PointCloudCoordinateTransformToBytes(value, deepCopy, "PointCloudCoordinateTransform");
    public static byte[] ToBytes(IList<Point3DGrid> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Point3DGridArrayToBytes(value, deepCopy, "Point3DGridArray");
    /// <summary>
    /// Each overload resolves against its exact parameter type. A Point3DGrid argument takes this
    /// exact match over any overload whose parameter needs a conversion.
    /// </summary>
    public static byte[] ToBytes(Point3DGrid value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Point3DGridToBytes(value, deepCopy, "Point3DGrid");
    public static byte[] ToBytes(IList<Point3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Point3DArrayToBytes(value, deepCopy, "Point3DArray");
    public static byte[] ToBytes(Point3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Point3DToBytes(value, deepCopy, "Point3D");
    public static byte[] ToBytes(IList<Point2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Point2DArrayToBytes(value, deepCopy, "Point2DArray");
    public static byte[] ToBytes(Point2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Point2DToBytes(value, deepCopy, "Point2D");
    public static byte[] ToBytes(IList<Plane3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Plane3DArrayToBytes(value, deepCopy, "Plane3DArray");
    public static byte[] ToBytes(Plane3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.Plane3DToBytes(value, deepCopy, "Plane3D");
    public static byte[] ToBytes(IList<Pixel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PixelArrayToBytes(value, deepCopy, "PixelArray");
    /// <summary>
    /// Pixel follows the same rule as the other pairs: the single form uses the bare type name as
    /// its label, and the IList form above appends "Array".
    /// </summary>
    public static byte[] ToBytes(Pixel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PixelToBytes(value, deepCopy, "Pixel");
    public static byte[] ToBytes(IList<PinholeCameraModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PinholeCameraModelArrayToBytes(value, deepCopy, "PinholeCameraModelArray");
    public static byte[] ToBytes(PinholeCameraModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PinholeCameraModelToBytes(value, deepCopy, "PinholeCameraModel");
    public static byte[] ToBytes(IList<PinholeCameraBasicParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PinholeCameraBasicParamsArrayToBytes(value, deepCopy, "PinholeCameraBasicParamsArray");
    public static byte[] ToBytes(PinholeCameraBasicParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PinholeCameraBasicParamsToBytes(value, deepCopy, "PinholeCameraBasicParams");
    public static byte[] ToBytes(IList<PDF417DetectionParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PDF417DetectionParamsArrayToBytes(value, deepCopy, "PDF417DetectionParamsArray");
    public static byte[] ToBytes(PDF417DetectionParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PDF417DetectionParamsToBytes(value, deepCopy, "PDF417DetectionParams");
    public static byte[] ToBytes(IList<PDF417CodeParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PDF417CodeParamsArrayToBytes(value, deepCopy, "PDF417CodeParamsArray");
    public static byte[] ToBytes(PDF417CodeParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PDF417CodeParamsToBytes(value, deepCopy, "PDF417CodeParams");
    public static byte[] ToBytes(IList<PDF417Code> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PDF417CodeArrayToBytes(value, deepCopy, "PDF417CodeArray");
    /// <summary>
    /// The PDF417 types form three separate pairs, for detection parameters, code parameters and
    /// codes. Each passes its own label, so the three do not share a converter.
    /// </summary>
    public static byte[] ToBytes(PDF417Code value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PDF417CodeToBytes(value, deepCopy, "PDF417Code");
    public static byte[] ToBytes(IList<PCAModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PCAModelArrayToBytes(value, deepCopy, "PCAModelArray");
    public static byte[] ToBytes(PCAModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PCAModelToBytes(value, deepCopy, "PCAModel");
    public static byte[] ToBytes(IList<PathFittingField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PathFittingFieldArrayToBytes(value, deepCopy, "PathFittingFieldArray");
    public static byte[] ToBytes(PathFittingField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PathFittingFieldToBytes(value, deepCopy, "PathFittingField");
    /// <summary>
    /// System.IO is not imported, so Path cannot bind to System.IO.Path. It refers to a type found
    /// through the enclosing namespaces.
    /// </summary>
    public static byte[] ToBytes(IList<Path> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PathArrayToBytes(value, deepCopy, "PathArray");
    /// <summary>
    /// To support another type, add the single and list overloads together, each calling its
    /// matching BufProtoConverter method with the type name as the label and that name plus Array
    /// for the list.
    /// </summary>
    public static byte[] ToBytes(Path value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.PathToBytes(value, deepCopy, "Path");
    /// <summary>
    /// A lone OutputSurfaceFormat value does not convert to IList&lt;OutputSurfaceFormat&gt;, so
    /// this overload accepts only a list or array of them. The label follows the Array-suffix rule.
    /// </summary>
    public static byte[] ToBytes(IList<OutputSurfaceFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => BufProtoConverter.OutputSurfaceFormatArrayToBytes(value, deepCopy, "OutputSurfaceFormatArray");

    #endregion

    #endregion
  }
}

#endregion
