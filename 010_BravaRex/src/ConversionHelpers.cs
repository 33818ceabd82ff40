using System;
using System.Collections.Generic;
using BravaRex;

/// <summary>
/// Conversion helpers under the name AmrMarshal; see Module1.Conversion.cs.
/// </summary>
internal static class AmrMarshal
{
	internal static Anchor3D Anchor3DFromAmr(byte[] data, bool deepCopy) { return Module1.FromBytes<Anchor3D>(data, deepCopy); }
	internal static Anchor3D Anchor3DFromAmr(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Anchor3D>(data, deepCopy); }
	internal static Anchor3D ReadAnchor3D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Anchor3D>(reader); }
	internal static Image ImageFromAmr(byte[] data, bool deepCopy) { return Module1.FromBytes<Image>(data, deepCopy); }
	internal static Image ImageFromAmr(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Image>(data, deepCopy); }
	internal static Image ReadImage(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Image>(reader); }
	internal static Region ReadRegion(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Region>(reader); }
	internal static Region RegionFromAmr(byte[] data, bool deepCopy) { return Module1.FromBytes<Region>(data, deepCopy); }
	internal static Region RegionFromAmr(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Region>(data, deepCopy); }
	internal static global::Amr.Data SegmentFittingFieldListToAmr(IList<SegmentFittingField> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SegmentFittingFieldToAmr(SegmentFittingField value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SegmentInstancesModelIdListToAmr(IList<SegmentInstancesModelId> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SegmentInstancesModelIdToAmr(SegmentInstancesModelId value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SegmentScanFieldListToAmr(IList<SegmentScanField> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SegmentScanFieldToAmr(SegmentScanField value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ShapeRegionDeprecatedListToAmr(IList<ShapeRegionDeprecated> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ShapeRegionDeprecatedToAmr(ShapeRegionDeprecated value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ShapeRegionListToAmr(IList<ShapeRegion> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ShapeRegionToAmr(ShapeRegion value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SizeListToAmr(IList<Size> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SizeToAmr(Size value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SparseImageListToAmr(IList<SparseImage> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SparseImageToAmr(SparseImage value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SpatialMapListToAmr(IList<SpatialMap> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SpatialMapToAmr(SpatialMap value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data Sphere3DListToAmr(IList<Sphere3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data Sphere3DToAmr(Sphere3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SplittingParamsListToAmr(IList<SplittingParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SplittingParamsToAmr(SplittingParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data StringLabelListToAmr(IList<StringLabel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data StringLabelToAmr(StringLabel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data StringListToAmr(IList<string> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data StringToAmr(string value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data Stripe1DListToAmr(IList<Stripe1D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data Stripe1DToAmr(Stripe1D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data StripeScanParams3DListToAmr(IList<StripeScanParams3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data StripeScanParams3DToAmr(StripeScanParams3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data StripeScanParamsListToAmr(IList<StripeScanParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data StripeScanParamsToAmr(StripeScanParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceCoordinatesFormatListToAmr(IList<SurfaceCoordinatesFormat> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceCoordinatesFormatToAmr(SurfaceCoordinatesFormat value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceEdge1DListToAmr(IList<SurfaceEdge1D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceEdge1DToAmr(SurfaceEdge1D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceExtremumListToAmr(IList<SurfaceExtremum> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceExtremumToAmr(SurfaceExtremum value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceFormatListToAmr(IList<SurfaceFormat> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceFormatToAmr(SurfaceFormat value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceListToAmr(IList<Surface> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceLocalExtremaVerificationListToAmr(IList<SurfaceLocalExtremaVerification> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceLocalExtremaVerificationToAmr(SurfaceLocalExtremaVerification value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceRidge1DListToAmr(IList<SurfaceRidge1D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceRidge1DToAmr(SurfaceRidge1D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceStripe1DListToAmr(IList<SurfaceStripe1D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceStripe1DToAmr(SurfaceStripe1D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SurfaceToAmr(Surface value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SvmModelListToAmr(IList<SvmModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data SvmModelToAmr(SvmModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TelecentricCameraBasicParamsListToAmr(IList<TelecentricCameraBasicParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TelecentricCameraBasicParamsToAmr(TelecentricCameraBasicParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TelecentricCameraModelListToAmr(IList<TelecentricCameraModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TelecentricCameraModelToAmr(TelecentricCameraModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TensorFormatListToAmr(IList<TensorFormat> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TensorFormatToAmr(TensorFormat value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TensorListToAmr(IList<Tensor> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TensorToAmr(Tensor value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TexemModelListToAmr(IList<TexemModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TexemModelToAmr(TexemModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TextSegmentationListToAmr(IList<TextSegmentation> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TextSegmentationMethodListToAmr(IList<TextSegmentationMethod> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TextSegmentationMethodToAmr(TextSegmentationMethod value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TextSegmentationToAmr(TextSegmentation value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TextThresholdingMethodListToAmr(IList<TextThresholdingMethod> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TextThresholdingMethodToAmr(TextThresholdingMethod value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ThresholdParamsListToAmr(IList<ThresholdParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ThresholdParamsToAmr(ThresholdParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TransformLimits3DListToAmr(IList<TransformLimits3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TransformLimits3DToAmr(TransformLimits3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TranslationLimits3DListToAmr(IList<TranslationLimits3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data TranslationLimits3DToAmr(TranslationLimits3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ValueLimitsF64ListToAmr(IList<ValueLimits_f64> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ValueLimitsF64ToAmr(ValueLimits_f64 value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ValueLimitsListToAmr(IList<ValueLimits> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ValueLimitsToAmr(ValueLimits value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data Vector2DListToAmr(IList<Vector2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data Vector2DToAmr(Vector2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data Vector3DListToAmr(IList<Vector3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data Vector3DToAmr(Vector3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data WeaverModelIdListToAmr(IList<WeaverModelId> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data WeaverModelIdToAmr(WeaverModelId value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static void Anchor3DListFromAmr(byte[] data, bool deepCopy, IList<Anchor3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void Anchor3DListFromAmr(global::Amr.Data data, bool deepCopy, IList<Anchor3D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ReadAnchor3DList(BravaRex.Amr.BinaryReader reader, IList<Anchor3D> collection) { Module1.ReadList(reader, collection); }
}

/// <summary>
/// Conversion helpers under the name NativeConversion; see Module1.Conversion.cs.
/// </summary>
internal static class NativeConversion
{
	internal static Line2D ConvertToLine2D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Line2D>(reader); }
	internal static Line2D ConvertToLine2D(byte[] data, bool deepCopy) { return Module1.FromBytes<Line2D>(data, deepCopy); }
	internal static Line2D ConvertToLine2D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Line2D>(data, deepCopy); }
	internal static Line3D ConvertToLine3D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Line3D>(reader); }
	internal static Line3D ConvertToLine3D(byte[] data, bool deepCopy) { return Module1.FromBytes<Line3D>(data, deepCopy); }
	internal static Line3D ConvertToLine3D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Line3D>(data, deepCopy); }
	internal static LineScanCameraBasicParams ConvertToLineScanCameraBasicParams(BravaRex.Amr.BinaryReader reader) { return Module1.Read<LineScanCameraBasicParams>(reader); }
	internal static LineScanCameraBasicParams ConvertToLineScanCameraBasicParams(byte[] data, bool deepCopy) { return Module1.FromBytes<LineScanCameraBasicParams>(data, deepCopy); }
	internal static LineScanCameraBasicParams ConvertToLineScanCameraBasicParams(global::Amr.Data data, bool deepCopy) { return Module1.FromData<LineScanCameraBasicParams>(data, deepCopy); }
	internal static LineScanCameraModel ConvertToLineScanCameraModel(BravaRex.Amr.BinaryReader reader) { return Module1.Read<LineScanCameraModel>(reader); }
	internal static LineScanCameraModel ConvertToLineScanCameraModel(byte[] data, bool deepCopy) { return Module1.FromBytes<LineScanCameraModel>(data, deepCopy); }
	internal static LineScanCameraModel ConvertToLineScanCameraModel(global::Amr.Data data, bool deepCopy) { return Module1.FromData<LineScanCameraModel>(data, deepCopy); }
	internal static LinearFunction ConvertToLinearFunction(BravaRex.Amr.BinaryReader reader) { return Module1.Read<LinearFunction>(reader); }
	internal static LinearFunction ConvertToLinearFunction(byte[] data, bool deepCopy) { return Module1.FromBytes<LinearFunction>(data, deepCopy); }
	internal static LinearFunction ConvertToLinearFunction(global::Amr.Data data, bool deepCopy) { return Module1.FromData<LinearFunction>(data, deepCopy); }
	internal static LocalBlindness ConvertToLocalBlindness(BravaRex.Amr.BinaryReader reader) { return Module1.Read<LocalBlindness>(reader); }
	internal static LocalBlindness ConvertToLocalBlindness(byte[] data, bool deepCopy) { return Module1.FromBytes<LocalBlindness>(data, deepCopy); }
	internal static LocalBlindness ConvertToLocalBlindness(global::Amr.Data data, bool deepCopy) { return Module1.FromData<LocalBlindness>(data, deepCopy); }
	internal static LocateObjectsModelId ConvertToLocateObjectsModelId(BravaRex.Amr.BinaryReader reader) { return Module1.Read<LocateObjectsModelId>(reader); }
	internal static LocateObjectsModelId ConvertToLocateObjectsModelId(byte[] data, bool deepCopy) { return Module1.FromBytes<LocateObjectsModelId>(data, deepCopy); }
	internal static LocateObjectsModelId ConvertToLocateObjectsModelId(global::Amr.Data data, bool deepCopy) { return Module1.FromData<LocateObjectsModelId>(data, deepCopy); }
	internal static LocatePointsModelId ConvertToLocatePointsModelId(BravaRex.Amr.BinaryReader reader) { return Module1.Read<LocatePointsModelId>(reader); }
	internal static LocatePointsModelId ConvertToLocatePointsModelId(byte[] data, bool deepCopy) { return Module1.FromBytes<LocatePointsModelId>(data, deepCopy); }
	internal static LocatePointsModelId ConvertToLocatePointsModelId(global::Amr.Data data, bool deepCopy) { return Module1.FromData<LocatePointsModelId>(data, deepCopy); }
	internal static LocateTextDeployHint ConvertToLocateTextDeployHint(BravaRex.Amr.BinaryReader reader) { return Module1.Read<LocateTextDeployHint>(reader); }
	internal static LocateTextDeployHint ConvertToLocateTextDeployHint(byte[] data, bool deepCopy) { return Module1.FromBytes<LocateTextDeployHint>(data, deepCopy); }
	internal static LocateTextDeployHint ConvertToLocateTextDeployHint(global::Amr.Data data, bool deepCopy) { return Module1.FromData<LocateTextDeployHint>(data, deepCopy); }
	internal static LocateTextModelId ConvertToLocateTextModelId(BravaRex.Amr.BinaryReader reader) { return Module1.Read<LocateTextModelId>(reader); }
	internal static LocateTextModelId ConvertToLocateTextModelId(byte[] data, bool deepCopy) { return Module1.FromBytes<LocateTextModelId>(data, deepCopy); }
	internal static LocateTextModelId ConvertToLocateTextModelId(global::Amr.Data data, bool deepCopy) { return Module1.FromData<LocateTextModelId>(data, deepCopy); }
	internal static LocateTextResult ConvertToLocateTextResult(BravaRex.Amr.BinaryReader reader) { return Module1.Read<LocateTextResult>(reader); }
	internal static LocateTextResult ConvertToLocateTextResult(byte[] data, bool deepCopy) { return Module1.FromBytes<LocateTextResult>(data, deepCopy); }
	internal static LocateTextResult ConvertToLocateTextResult(global::Amr.Data data, bool deepCopy) { return Module1.FromData<LocateTextResult>(data, deepCopy); }
	internal static Location ConvertToLocation(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Location>(reader); }
	internal static Location ConvertToLocation(byte[] data, bool deepCopy) { return Module1.FromBytes<Location>(data, deepCopy); }
	internal static Location ConvertToLocation(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Location>(data, deepCopy); }
	internal static void ConvertToLine2DList(BravaRex.Amr.BinaryReader reader, IList<Line2D> collection) { Module1.ReadList(reader, collection); }
	internal static void ConvertToLine2DList(byte[] data, bool deepCopy, IList<Line2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ConvertToLine2DList(global::Amr.Data data, bool deepCopy, IList<Line2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ConvertToLine3DList(BravaRex.Amr.BinaryReader reader, IList<Line3D> collection) { Module1.ReadList(reader, collection); }
	internal static void ConvertToLine3DList(byte[] data, bool deepCopy, IList<Line3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ConvertToLine3DList(global::Amr.Data data, bool deepCopy, IList<Line3D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ConvertToLineScanCameraBasicParamsList(BravaRex.Amr.BinaryReader reader, IList<LineScanCameraBasicParams> collection) { Module1.ReadList(reader, collection); }
	internal static void ConvertToLineScanCameraBasicParamsList(byte[] data, bool deepCopy, IList<LineScanCameraBasicParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ConvertToLineScanCameraBasicParamsList(global::Amr.Data data, bool deepCopy, IList<LineScanCameraBasicParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ConvertToLineScanCameraModelList(BravaRex.Amr.BinaryReader reader, IList<LineScanCameraModel> collection) { Module1.ReadList(reader, collection); }
	internal static void ConvertToLineScanCameraModelList(byte[] data, bool deepCopy, IList<LineScanCameraModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ConvertToLineScanCameraModelList(global::Amr.Data data, bool deepCopy, IList<LineScanCameraModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ConvertToLinearFunctionList(BravaRex.Amr.BinaryReader reader, IList<LinearFunction> collection) { Module1.ReadList(reader, collection); }
	internal static void ConvertToLinearFunctionList(byte[] data, bool deepCopy, IList<LinearFunction> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ConvertToLinearFunctionList(global::Amr.Data data, bool deepCopy, IList<LinearFunction> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ConvertToLocalBlindnessList(BravaRex.Amr.BinaryReader reader, IList<LocalBlindness> collection) { Module1.ReadList(reader, collection); }
	internal static void ConvertToLocalBlindnessList(byte[] data, bool deepCopy, IList<LocalBlindness> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ConvertToLocalBlindnessList(global::Amr.Data data, bool deepCopy, IList<LocalBlindness> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ConvertToLocateObjectsModelIdList(BravaRex.Amr.BinaryReader reader, IList<LocateObjectsModelId> collection) { Module1.ReadList(reader, collection); }
	internal static void ConvertToLocateObjectsModelIdList(byte[] data, bool deepCopy, IList<LocateObjectsModelId> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ConvertToLocateObjectsModelIdList(global::Amr.Data data, bool deepCopy, IList<LocateObjectsModelId> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ConvertToLocatePointsModelIdList(BravaRex.Amr.BinaryReader reader, IList<LocatePointsModelId> collection) { Module1.ReadList(reader, collection); }
	internal static void ConvertToLocatePointsModelIdList(byte[] data, bool deepCopy, IList<LocatePointsModelId> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ConvertToLocatePointsModelIdList(global::Amr.Data data, bool deepCopy, IList<LocatePointsModelId> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ConvertToLocateTextDeployHintList(BravaRex.Amr.BinaryReader reader, IList<LocateTextDeployHint> collection) { Module1.ReadList(reader, collection); }
	internal static void ConvertToLocateTextDeployHintList(byte[] data, bool deepCopy, IList<LocateTextDeployHint> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ConvertToLocateTextDeployHintList(global::Amr.Data data, bool deepCopy, IList<LocateTextDeployHint> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ConvertToLocateTextModelIdList(BravaRex.Amr.BinaryReader reader, IList<LocateTextModelId> collection) { Module1.ReadList(reader, collection); }
	internal static void ConvertToLocateTextModelIdList(byte[] data, bool deepCopy, IList<LocateTextModelId> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ConvertToLocateTextModelIdList(global::Amr.Data data, bool deepCopy, IList<LocateTextModelId> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ConvertToLocateTextResultList(BravaRex.Amr.BinaryReader reader, IList<LocateTextResult> collection) { Module1.ReadList(reader, collection); }
	internal static void ConvertToLocateTextResultList(byte[] data, bool deepCopy, IList<LocateTextResult> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ConvertToLocateTextResultList(global::Amr.Data data, bool deepCopy, IList<LocateTextResult> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ConvertToLocationList(BravaRex.Amr.BinaryReader reader, IList<Location> collection) { Module1.ReadList(reader, collection); }
	internal static void ConvertToLocationList(byte[] data, bool deepCopy, IList<Location> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ConvertToLocationList(global::Amr.Data data, bool deepCopy, IList<Location> collection) { Module1.DataToList(data, deepCopy, collection); }
}

namespace BravaRex.Amr
{
/// <summary>
/// Conversion helpers under the name BufProtoConverter; see Module1.Conversion.cs.
/// </summary>
internal static class BufProtoConverter
{
	internal static byte[] OutputSurfaceFormatArrayToBytes(IList<OutputSurfaceFormat> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] PCAModelArrayToBytes(IList<PCAModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] PCAModelToBytes(PCAModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] PDF417CodeArrayToBytes(IList<PDF417Code> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] PDF417CodeParamsArrayToBytes(IList<PDF417CodeParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] PDF417CodeParamsToBytes(PDF417CodeParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] PDF417CodeToBytes(PDF417Code value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] PDF417DetectionParamsArrayToBytes(IList<PDF417DetectionParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] PDF417DetectionParamsToBytes(PDF417DetectionParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] PathArrayToBytes(IList<Path> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] PathFittingFieldArrayToBytes(IList<PathFittingField> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] PathFittingFieldToBytes(PathFittingField value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] PathToBytes(Path value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] PinholeCameraBasicParamsArrayToBytes(IList<PinholeCameraBasicParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] PinholeCameraBasicParamsToBytes(PinholeCameraBasicParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] PinholeCameraModelArrayToBytes(IList<PinholeCameraModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] PinholeCameraModelToBytes(PinholeCameraModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] PixelArrayToBytes(IList<Pixel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] PixelToBytes(Pixel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] Plane3DArrayToBytes(IList<Plane3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] Plane3DToBytes(Plane3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] Point2DArrayToBytes(IList<Point2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] Point2DToBytes(Point2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] Point3DArrayToBytes(IList<Point3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] Point3DGridArrayToBytes(IList<Point3DGrid> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] Point3DGridToBytes(Point3DGrid value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] Point3DToBytes(Point3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] PointCloudCoordinateTransformArrayToBytes(IList<PointCloudCoordinateTransform> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] PointCloudCoordinateTransformToBytes(PointCloudCoordinateTransform value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] Position3DArrayToBytes(IList<Position3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] Position3DToBytes(Position3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] PreSplitProcessingParamsArrayToBytes(IList<PreSplitProcessingParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] PreSplitProcessingParamsToBytes(PreSplitProcessingParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ProfileArrayToBytes(IList<Profile> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ProfileEdgeArrayToBytes(IList<ProfileEdge> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ProfileEdgeToBytes(ProfileEdge value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ProfileRidgeArrayToBytes(IList<ProfileRidge> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ProfileRidgeToBytes(ProfileRidge value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ProfileSectionArrayToBytes(IList<ProfileSection> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ProfileSectionToBytes(ProfileSection value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ProfileStripeArrayToBytes(IList<ProfileStripe> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ProfileStripeToBytes(ProfileStripe value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ProfileToBytes(Profile value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] QRCodeArrayToBytes(IList<QRCode> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] QRCodeToBytes(QRCode value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] QuadraticFunctionArrayToBytes(IList<QuadraticFunction> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] QuadraticFunctionToBytes(QuadraticFunction value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] RangeArrayToBytes(IList<Range> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] RangeThresholdParamsArrayToBytes(IList<RangeThresholdParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] RangeThresholdParamsToBytes(RangeThresholdParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] RangeToBytes(Range value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ReadCharactersModelIdArrayToBytes(IList<ReadCharactersModelId> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ReadCharactersModelIdToBytes(ReadCharactersModelId value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] Rectangle2DArrayToBytes(IList<Rectangle2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] Rectangle2DToBytes(Rectangle2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] RectificationMapArrayToBytes(IList<RectificationMap> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] RectificationMapToBytes(RectificationMap value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] RectificationTransformArrayToBytes(IList<RectificationTransform> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] RectificationTransformToBytes(RectificationTransform value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] RegionArrayToBytes(IList<Region> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] RegionProcessingParamsArrayToBytes(IList<RegionProcessingParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] RegionProcessingParamsToBytes(RegionProcessingParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] RegionToBytes(Region value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] Ridge1DArrayToBytes(IList<Ridge1D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] Ridge1DToBytes(Ridge1D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] RidgeScanParams3DArrayToBytes(IList<RidgeScanParams3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] RidgeScanParams3DToBytes(RidgeScanParams3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] RidgeScanParamsArrayToBytes(IList<RidgeScanParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] RidgeScanParamsToBytes(RidgeScanParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] Ring2DArrayToBytes(IList<Ring2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] Ring2DToBytes(Ring2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] RotationLimits3DArrayToBytes(IList<RotationLimits3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] RotationLimits3DToBytes(RotationLimits3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] SamplingParamsArrayToBytes(IList<SamplingParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] SamplingParamsToBytes(SamplingParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] Segment2DArrayToBytes(IList<Segment2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] Segment2DToBytes(Segment2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] Segment3DArrayToBytes(IList<Segment3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] Segment3DToBytes(Segment3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] SegmentFittingFieldArrayToBytes(IList<SegmentFittingField> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] SegmentFittingFieldToBytes(SegmentFittingField value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] SegmentInstancesModelIdArrayToBytes(IList<SegmentInstancesModelId> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] SegmentInstancesModelIdToBytes(SegmentInstancesModelId value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] SegmentScanFieldArrayToBytes(IList<SegmentScanField> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] SegmentScanFieldToBytes(SegmentScanField value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ShapeRegionArrayToBytes(IList<ShapeRegion> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ShapeRegionDeprecatedArrayToBytes(IList<ShapeRegionDeprecated> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ShapeRegionDeprecatedToBytes(ShapeRegionDeprecated value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ShapeRegionToBytes(ShapeRegion value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] SizeArrayToBytes(IList<Size> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] SizeToBytes(Size value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] SparseImageArrayToBytes(IList<SparseImage> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] SparseImageToBytes(SparseImage value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] SpatialMapArrayToBytes(IList<SpatialMap> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] SpatialMapToBytes(SpatialMap value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] Sphere3DArrayToBytes(IList<Sphere3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] Sphere3DToBytes(Sphere3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] SplittingParamsArrayToBytes(IList<SplittingParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] SplittingParamsToBytes(SplittingParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] StringArrayToBytes(IList<string> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] StringLabelArrayToBytes(IList<StringLabel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] StringLabelToBytes(StringLabel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] StringToBytes(string value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] Stripe1DArrayToBytes(IList<Stripe1D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] Stripe1DToBytes(Stripe1D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] StripeScanParams3DArrayToBytes(IList<StripeScanParams3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] StripeScanParams3DToBytes(StripeScanParams3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] StripeScanParamsArrayToBytes(IList<StripeScanParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] StripeScanParamsToBytes(StripeScanParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] SurfaceArrayToBytes(IList<Surface> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] SurfaceCoordinatesFormatToBytes(SurfaceCoordinatesFormat value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] SurfaceToBytes(Surface value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
}

/// <summary>
/// Conversion helpers under the name ConvertImpl; see Module1.Conversion.cs.
/// </summary>
internal static class ConvertImpl
{
	internal static Rectangle2D DataToRectangle2D(byte[] data, bool deepCopy) { return Module1.FromBytes<Rectangle2D>(data, deepCopy); }
	internal static Rectangle2D DataToRectangle2D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Rectangle2D>(data, deepCopy); }
	internal static Rectangle2D ReadRectangle2D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Rectangle2D>(reader); }
	internal static RectificationMap DataToRectificationMap(byte[] data, bool deepCopy) { return Module1.FromBytes<RectificationMap>(data, deepCopy); }
	internal static RectificationMap DataToRectificationMap(global::Amr.Data data, bool deepCopy) { return Module1.FromData<RectificationMap>(data, deepCopy); }
	internal static RectificationMap ReadRectificationMap(BravaRex.Amr.BinaryReader reader) { return Module1.Read<RectificationMap>(reader); }
	internal static RectificationTransform DataToRectificationTransform(byte[] data, bool deepCopy) { return Module1.FromBytes<RectificationTransform>(data, deepCopy); }
	internal static RectificationTransform DataToRectificationTransform(global::Amr.Data data, bool deepCopy) { return Module1.FromData<RectificationTransform>(data, deepCopy); }
	internal static RectificationTransform ReadRectificationTransform(BravaRex.Amr.BinaryReader reader) { return Module1.Read<RectificationTransform>(reader); }
	internal static RegionProcessingParams DataToRegionProcessingParams(byte[] data, bool deepCopy) { return Module1.FromBytes<RegionProcessingParams>(data, deepCopy); }
	internal static RegionProcessingParams DataToRegionProcessingParams(global::Amr.Data data, bool deepCopy) { return Module1.FromData<RegionProcessingParams>(data, deepCopy); }
	internal static RegionProcessingParams ReadRegionProcessingParams(BravaRex.Amr.BinaryReader reader) { return Module1.Read<RegionProcessingParams>(reader); }
	internal static Ridge1D DataToRidge1D(byte[] data, bool deepCopy) { return Module1.FromBytes<Ridge1D>(data, deepCopy); }
	internal static Ridge1D DataToRidge1D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Ridge1D>(data, deepCopy); }
	internal static Ridge1D ReadRidge1D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Ridge1D>(reader); }
	internal static RidgeScanParams DataToRidgeScanParams(byte[] data, bool deepCopy) { return Module1.FromBytes<RidgeScanParams>(data, deepCopy); }
	internal static RidgeScanParams DataToRidgeScanParams(global::Amr.Data data, bool deepCopy) { return Module1.FromData<RidgeScanParams>(data, deepCopy); }
	internal static RidgeScanParams ReadRidgeScanParams(BravaRex.Amr.BinaryReader reader) { return Module1.Read<RidgeScanParams>(reader); }
	internal static RidgeScanParams3D DataToRidgeScanParams3D(byte[] data, bool deepCopy) { return Module1.FromBytes<RidgeScanParams3D>(data, deepCopy); }
	internal static RidgeScanParams3D DataToRidgeScanParams3D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<RidgeScanParams3D>(data, deepCopy); }
	internal static RidgeScanParams3D ReadRidgeScanParams3D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<RidgeScanParams3D>(reader); }
	internal static Ring2D DataToRing2D(byte[] data, bool deepCopy) { return Module1.FromBytes<Ring2D>(data, deepCopy); }
	internal static Ring2D DataToRing2D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Ring2D>(data, deepCopy); }
	internal static Ring2D ReadRing2D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Ring2D>(reader); }
	internal static RotationLimits3D DataToRotationLimits3D(byte[] data, bool deepCopy) { return Module1.FromBytes<RotationLimits3D>(data, deepCopy); }
	internal static RotationLimits3D DataToRotationLimits3D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<RotationLimits3D>(data, deepCopy); }
	internal static RotationLimits3D ReadRotationLimits3D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<RotationLimits3D>(reader); }
	internal static SamplingParams DataToSamplingParams(byte[] data, bool deepCopy) { return Module1.FromBytes<SamplingParams>(data, deepCopy); }
	internal static SamplingParams DataToSamplingParams(global::Amr.Data data, bool deepCopy) { return Module1.FromData<SamplingParams>(data, deepCopy); }
	internal static SamplingParams ReadSamplingParams(BravaRex.Amr.BinaryReader reader) { return Module1.Read<SamplingParams>(reader); }
	internal static Segment2D DataToSegment2D(byte[] data, bool deepCopy) { return Module1.FromBytes<Segment2D>(data, deepCopy); }
	internal static Segment2D DataToSegment2D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Segment2D>(data, deepCopy); }
	internal static Segment2D ReadSegment2D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Segment2D>(reader); }
	internal static void DataToReadCharactersModelIdList(byte[] data, bool deepCopy, IList<ReadCharactersModelId> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void DataToReadCharactersModelIdList(global::Amr.Data data, bool deepCopy, IList<ReadCharactersModelId> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void DataToRectangle2DList(byte[] data, bool deepCopy, IList<Rectangle2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void DataToRectangle2DList(global::Amr.Data data, bool deepCopy, IList<Rectangle2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void DataToRectificationMapList(byte[] data, bool deepCopy, IList<RectificationMap> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void DataToRectificationMapList(global::Amr.Data data, bool deepCopy, IList<RectificationMap> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void DataToRectificationTransformList(byte[] data, bool deepCopy, IList<RectificationTransform> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void DataToRectificationTransformList(global::Amr.Data data, bool deepCopy, IList<RectificationTransform> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void DataToRegionList(byte[] data, bool deepCopy, IList<Region> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void DataToRegionList(global::Amr.Data data, bool deepCopy, IList<Region> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void DataToRegionProcessingParamsList(byte[] data, bool deepCopy, IList<RegionProcessingParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void DataToRegionProcessingParamsList(global::Amr.Data data, bool deepCopy, IList<RegionProcessingParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void DataToRidge1DList(byte[] data, bool deepCopy, IList<Ridge1D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void DataToRidge1DList(global::Amr.Data data, bool deepCopy, IList<Ridge1D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void DataToRidgeScanParams3DList(byte[] data, bool deepCopy, IList<RidgeScanParams3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void DataToRidgeScanParams3DList(global::Amr.Data data, bool deepCopy, IList<RidgeScanParams3D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void DataToRidgeScanParamsList(byte[] data, bool deepCopy, IList<RidgeScanParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void DataToRidgeScanParamsList(global::Amr.Data data, bool deepCopy, IList<RidgeScanParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void DataToRing2DList(byte[] data, bool deepCopy, IList<Ring2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void DataToRing2DList(global::Amr.Data data, bool deepCopy, IList<Ring2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void DataToRotationLimits3DList(byte[] data, bool deepCopy, IList<RotationLimits3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void DataToRotationLimits3DList(global::Amr.Data data, bool deepCopy, IList<RotationLimits3D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void DataToSamplingParamsList(byte[] data, bool deepCopy, IList<SamplingParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void DataToSamplingParamsList(global::Amr.Data data, bool deepCopy, IList<SamplingParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void DataToSegment2DList(byte[] data, bool deepCopy, IList<Segment2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void DataToSegment2DList(global::Amr.Data data, bool deepCopy, IList<Segment2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ReadReadCharactersModelIdList(BravaRex.Amr.BinaryReader reader, IList<ReadCharactersModelId> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadRectangle2DList(BravaRex.Amr.BinaryReader reader, IList<Rectangle2D> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadRectificationMapList(BravaRex.Amr.BinaryReader reader, IList<RectificationMap> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadRectificationTransformList(BravaRex.Amr.BinaryReader reader, IList<RectificationTransform> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadRegionList(BravaRex.Amr.BinaryReader reader, IList<Region> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadRegionProcessingParamsList(BravaRex.Amr.BinaryReader reader, IList<RegionProcessingParams> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadRidge1DList(BravaRex.Amr.BinaryReader reader, IList<Ridge1D> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadRidgeScanParams3DList(BravaRex.Amr.BinaryReader reader, IList<RidgeScanParams3D> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadRidgeScanParamsList(BravaRex.Amr.BinaryReader reader, IList<RidgeScanParams> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadRing2DList(BravaRex.Amr.BinaryReader reader, IList<Ring2D> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadRotationLimits3DList(BravaRex.Amr.BinaryReader reader, IList<RotationLimits3D> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadSamplingParamsList(BravaRex.Amr.BinaryReader reader, IList<SamplingParams> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadSegment2DList(BravaRex.Amr.BinaryReader reader, IList<Segment2D> collection) { Module1.ReadList(reader, collection); }
}

/// <summary>
/// Conversion helpers under the name ConverterExt; see Module1.Conversion.cs.
/// </summary>
internal static class ConverterExt
{
	internal static global::Amr.Data ToData(byte[] data) { return Module1.BytesToData(data, false, null); }
}

/// <summary>
/// Conversion helpers under the name Serialization; see Module1.Conversion.cs.
/// </summary>
internal static class Serialization
{
	internal static PCAModel FromNativePCAModel(BravaRex.Amr.BinaryReader reader) { return Module1.Read<PCAModel>(reader); }
	internal static PCAModel FromNativePCAModel(byte[] data, bool deepCopy) { return Module1.FromBytes<PCAModel>(data, deepCopy); }
	internal static PCAModel FromNativePCAModel(global::Amr.Data data, bool deepCopy) { return Module1.FromData<PCAModel>(data, deepCopy); }
	internal static PDF417Code FromNativePDF417Code(BravaRex.Amr.BinaryReader reader) { return Module1.Read<PDF417Code>(reader); }
	internal static PDF417Code FromNativePDF417Code(byte[] data, bool deepCopy) { return Module1.FromBytes<PDF417Code>(data, deepCopy); }
	internal static PDF417Code FromNativePDF417Code(global::Amr.Data data, bool deepCopy) { return Module1.FromData<PDF417Code>(data, deepCopy); }
	internal static PDF417CodeParams FromNativePDF417CodeParams(BravaRex.Amr.BinaryReader reader) { return Module1.Read<PDF417CodeParams>(reader); }
	internal static PDF417CodeParams FromNativePDF417CodeParams(byte[] data, bool deepCopy) { return Module1.FromBytes<PDF417CodeParams>(data, deepCopy); }
	internal static PDF417CodeParams FromNativePDF417CodeParams(global::Amr.Data data, bool deepCopy) { return Module1.FromData<PDF417CodeParams>(data, deepCopy); }
	internal static PDF417DetectionParams FromNativePDF417DetectionParams(BravaRex.Amr.BinaryReader reader) { return Module1.Read<PDF417DetectionParams>(reader); }
	internal static PDF417DetectionParams FromNativePDF417DetectionParams(byte[] data, bool deepCopy) { return Module1.FromBytes<PDF417DetectionParams>(data, deepCopy); }
	internal static PDF417DetectionParams FromNativePDF417DetectionParams(global::Amr.Data data, bool deepCopy) { return Module1.FromData<PDF417DetectionParams>(data, deepCopy); }
	internal static PathFittingField FromNativePathFittingField(byte[] data, bool deepCopy) { return Module1.FromBytes<PathFittingField>(data, deepCopy); }
	internal static PathFittingField FromNativePathFittingField(global::Amr.Data data, bool deepCopy) { return Module1.FromData<PathFittingField>(data, deepCopy); }
	internal static PinholeCameraBasicParams FromNativePinholeCameraBasicParams(BravaRex.Amr.BinaryReader reader) { return Module1.Read<PinholeCameraBasicParams>(reader); }
	internal static PinholeCameraBasicParams FromNativePinholeCameraBasicParams(byte[] data, bool deepCopy) { return Module1.FromBytes<PinholeCameraBasicParams>(data, deepCopy); }
	internal static PinholeCameraBasicParams FromNativePinholeCameraBasicParams(global::Amr.Data data, bool deepCopy) { return Module1.FromData<PinholeCameraBasicParams>(data, deepCopy); }
	internal static PinholeCameraModel FromNativePinholeCameraModel(BravaRex.Amr.BinaryReader reader) { return Module1.Read<PinholeCameraModel>(reader); }
	internal static PinholeCameraModel FromNativePinholeCameraModel(byte[] data, bool deepCopy) { return Module1.FromBytes<PinholeCameraModel>(data, deepCopy); }
	internal static PinholeCameraModel FromNativePinholeCameraModel(global::Amr.Data data, bool deepCopy) { return Module1.FromData<PinholeCameraModel>(data, deepCopy); }
	internal static Pixel FromNativePixel(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Pixel>(reader); }
	internal static Pixel FromNativePixel(byte[] data, bool deepCopy) { return Module1.FromBytes<Pixel>(data, deepCopy); }
	internal static Pixel FromNativePixel(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Pixel>(data, deepCopy); }
	internal static Plane3D FromNativePlane3D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Plane3D>(reader); }
	internal static Plane3D FromNativePlane3D(byte[] data, bool deepCopy) { return Module1.FromBytes<Plane3D>(data, deepCopy); }
	internal static Plane3D FromNativePlane3D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Plane3D>(data, deepCopy); }
	internal static Point2D FromNativePoint2D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Point2D>(reader); }
	internal static Point2D FromNativePoint2D(byte[] data, bool deepCopy) { return Module1.FromBytes<Point2D>(data, deepCopy); }
	internal static Point2D FromNativePoint2D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Point2D>(data, deepCopy); }
	internal static Point3D FromNativePoint3D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Point3D>(reader); }
	internal static Point3D FromNativePoint3D(byte[] data, bool deepCopy) { return Module1.FromBytes<Point3D>(data, deepCopy); }
	internal static Point3D FromNativePoint3D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Point3D>(data, deepCopy); }
	internal static Point3DGrid FromNativePoint3DGrid(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Point3DGrid>(reader); }
	internal static Point3DGrid FromNativePoint3DGrid(byte[] data, bool deepCopy) { return Module1.FromBytes<Point3DGrid>(data, deepCopy); }
	internal static Point3DGrid FromNativePoint3DGrid(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Point3DGrid>(data, deepCopy); }
	internal static PointCloudCoordinateTransform FromNativePointCloudCoordinateTransform(BravaRex.Amr.BinaryReader reader) { return Module1.Read<PointCloudCoordinateTransform>(reader); }
	internal static PointCloudCoordinateTransform FromNativePointCloudCoordinateTransform(byte[] data, bool deepCopy) { return Module1.FromBytes<PointCloudCoordinateTransform>(data, deepCopy); }
	internal static void FromNativePCAModelList(BravaRex.Amr.BinaryReader reader, IList<BravaRex.PCAModel> collection) { Module1.ReadList(reader, collection); }
	internal static void FromNativePCAModelList(byte[] data, bool deepCopy, IList<BravaRex.PCAModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void FromNativePCAModelList(global::Amr.Data data, bool deepCopy, IList<BravaRex.PCAModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void FromNativePDF417CodeList(BravaRex.Amr.BinaryReader reader, IList<BravaRex.PDF417Code> collection) { Module1.ReadList(reader, collection); }
	internal static void FromNativePDF417CodeList(byte[] data, bool deepCopy, IList<BravaRex.PDF417Code> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void FromNativePDF417CodeList(global::Amr.Data data, bool deepCopy, IList<BravaRex.PDF417Code> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void FromNativePDF417CodeParamsList(BravaRex.Amr.BinaryReader reader, IList<BravaRex.PDF417CodeParams> collection) { Module1.ReadList(reader, collection); }
	internal static void FromNativePDF417CodeParamsList(byte[] data, bool deepCopy, IList<BravaRex.PDF417CodeParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void FromNativePDF417CodeParamsList(global::Amr.Data data, bool deepCopy, IList<BravaRex.PDF417CodeParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void FromNativePDF417DetectionParamsList(BravaRex.Amr.BinaryReader reader, IList<BravaRex.PDF417DetectionParams> collection) { Module1.ReadList(reader, collection); }
	internal static void FromNativePDF417DetectionParamsList(byte[] data, bool deepCopy, IList<BravaRex.PDF417DetectionParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void FromNativePDF417DetectionParamsList(global::Amr.Data data, bool deepCopy, IList<BravaRex.PDF417DetectionParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void FromNativePathFittingFieldList(BravaRex.Amr.BinaryReader reader, IList<BravaRex.PathFittingField> collection) { Module1.ReadList(reader, collection); }
	internal static void FromNativePathFittingFieldList(byte[] data, bool deepCopy, IList<BravaRex.PathFittingField> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void FromNativePathFittingFieldList(global::Amr.Data data, bool deepCopy, IList<BravaRex.PathFittingField> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void FromNativePinholeCameraBasicParamsList(BravaRex.Amr.BinaryReader reader, IList<BravaRex.PinholeCameraBasicParams> collection) { Module1.ReadList(reader, collection); }
	internal static void FromNativePinholeCameraBasicParamsList(byte[] data, bool deepCopy, IList<BravaRex.PinholeCameraBasicParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void FromNativePinholeCameraBasicParamsList(global::Amr.Data data, bool deepCopy, IList<BravaRex.PinholeCameraBasicParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void FromNativePinholeCameraModelList(BravaRex.Amr.BinaryReader reader, IList<BravaRex.PinholeCameraModel> collection) { Module1.ReadList(reader, collection); }
	internal static void FromNativePinholeCameraModelList(byte[] data, bool deepCopy, IList<BravaRex.PinholeCameraModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void FromNativePinholeCameraModelList(global::Amr.Data data, bool deepCopy, IList<BravaRex.PinholeCameraModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void FromNativePixelList(BravaRex.Amr.BinaryReader reader, IList<BravaRex.Pixel> collection) { Module1.ReadList(reader, collection); }
	internal static void FromNativePixelList(byte[] data, bool deepCopy, IList<BravaRex.Pixel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void FromNativePixelList(global::Amr.Data data, bool deepCopy, IList<BravaRex.Pixel> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void FromNativePlane3DList(BravaRex.Amr.BinaryReader reader, IList<BravaRex.Plane3D> collection) { Module1.ReadList(reader, collection); }
	internal static void FromNativePlane3DList(byte[] data, bool deepCopy, IList<BravaRex.Plane3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void FromNativePlane3DList(global::Amr.Data data, bool deepCopy, IList<BravaRex.Plane3D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void FromNativePoint2DList(BravaRex.Amr.BinaryReader reader, IList<BravaRex.Point2D> collection) { Module1.ReadList(reader, collection); }
	internal static void FromNativePoint2DList(byte[] data, bool deepCopy, IList<BravaRex.Point2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void FromNativePoint2DList(global::Amr.Data data, bool deepCopy, IList<BravaRex.Point2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void FromNativePoint3DGridList(BravaRex.Amr.BinaryReader reader, IList<BravaRex.Point3DGrid> collection) { Module1.ReadList(reader, collection); }
	internal static void FromNativePoint3DGridList(byte[] data, bool deepCopy, IList<BravaRex.Point3DGrid> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void FromNativePoint3DGridList(global::Amr.Data data, bool deepCopy, IList<BravaRex.Point3DGrid> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void FromNativePoint3DList(BravaRex.Amr.BinaryReader reader, IList<BravaRex.Point3D> collection) { Module1.ReadList(reader, collection); }
	internal static void FromNativePoint3DList(byte[] data, bool deepCopy, IList<BravaRex.Point3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void FromNativePoint3DList(global::Amr.Data data, bool deepCopy, IList<BravaRex.Point3D> collection) { Module1.DataToList(data, deepCopy, collection); }
}

/// <summary>
/// Conversion helpers under the name DataExt; see Module1.Conversion.cs.
/// </summary>
internal static class DataExt
{
	internal static BravaRex.Segment3D ToSegment3D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.Segment3D>(data, deepCopy); }
	internal static BravaRex.SegmentFittingField ToSegmentFittingField(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.SegmentFittingField>(data, deepCopy); }
	internal static BravaRex.SegmentInstancesModelId ToSegmentInstancesModelId(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.SegmentInstancesModelId>(data, deepCopy); }
	internal static BravaRex.SegmentScanField ToSegmentScanField(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.SegmentScanField>(data, deepCopy); }
	internal static BravaRex.ShapeRegion ToShapeRegion(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.ShapeRegion>(data, deepCopy); }
	internal static BravaRex.ShapeRegionDeprecated ToShapeRegionDeprecated(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.ShapeRegionDeprecated>(data, deepCopy); }
	internal static BravaRex.SparseImage ToSparseImage(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.SparseImage>(data, deepCopy); }
	internal static BravaRex.SpatialMap ToSpatialMap(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.SpatialMap>(data, deepCopy); }
	internal static BravaRex.Sphere3D ToSphere3D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.Sphere3D>(data, deepCopy); }
	internal static BravaRex.SplittingParams ToSplittingParams(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.SplittingParams>(data, deepCopy); }
	internal static System.Drawing.Size ToSize(global::Amr.Data data, bool deepCopy) { return Module1.FromData<System.Drawing.Size>(data, deepCopy); }
	internal static string ToString(global::Amr.Data data, bool deepCopy) { return Module1.FromData<string>(data, deepCopy); }
	internal static void Fill(IList<BravaRex.Segment3D> collection, global::Amr.Data data, bool deepCopy) { Module1.DataToList(data, deepCopy, collection); }
	internal static void Fill(IList<BravaRex.SegmentFittingField> collection, global::Amr.Data data, bool deepCopy) { Module1.DataToList(data, deepCopy, collection); }
	internal static void Fill(IList<BravaRex.SegmentInstancesModelId> collection, global::Amr.Data data, bool deepCopy) { Module1.DataToList(data, deepCopy, collection); }
	internal static void Fill(IList<BravaRex.SegmentScanField> collection, global::Amr.Data data, bool deepCopy) { Module1.DataToList(data, deepCopy, collection); }
	internal static void Fill(IList<BravaRex.ShapeRegion> collection, global::Amr.Data data, bool deepCopy) { Module1.DataToList(data, deepCopy, collection); }
	internal static void Fill(IList<BravaRex.ShapeRegionDeprecated> collection, global::Amr.Data data, bool deepCopy) { Module1.DataToList(data, deepCopy, collection); }
	internal static void Fill(IList<BravaRex.SparseImage> collection, global::Amr.Data data, bool deepCopy) { Module1.DataToList(data, deepCopy, collection); }
	internal static void Fill(IList<BravaRex.SpatialMap> collection, global::Amr.Data data, bool deepCopy) { Module1.DataToList(data, deepCopy, collection); }
	internal static void Fill(IList<BravaRex.Sphere3D> collection, global::Amr.Data data, bool deepCopy) { Module1.DataToList(data, deepCopy, collection); }
	internal static void Fill(IList<BravaRex.SplittingParams> collection, global::Amr.Data data, bool deepCopy) { Module1.DataToList(data, deepCopy, collection); }
	internal static void Fill(IList<System.Drawing.Size> collection, global::Amr.Data data, bool deepCopy) { Module1.DataToList(data, deepCopy, collection); }
	internal static void Fill(IList<string> collection, global::Amr.Data data, bool deepCopy) { Module1.DataToList(data, deepCopy, collection); }
}

/// <summary>
/// Conversion helpers under the name BinaryReaderExt; see Module1.Conversion.cs.
/// </summary>
internal static class BinaryReaderExt
{
	internal static BravaRex.Segment3D ReadSegment3D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.Segment3D>(reader); }
	internal static BravaRex.SegmentFittingField ReadSegmentFittingField(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.SegmentFittingField>(reader); }
	internal static BravaRex.SegmentInstancesModelId ReadSegmentInstancesModelId(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.SegmentInstancesModelId>(reader); }
	internal static BravaRex.SegmentScanField ReadSegmentScanField(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.SegmentScanField>(reader); }
	internal static BravaRex.ShapeRegion ReadShapeRegion(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.ShapeRegion>(reader); }
	internal static BravaRex.ShapeRegionDeprecated ReadShapeRegionDeprecated(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.ShapeRegionDeprecated>(reader); }
	internal static BravaRex.SparseImage ReadSparseImage(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.SparseImage>(reader); }
	internal static BravaRex.SpatialMap ReadSpatialMap(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.SpatialMap>(reader); }
	internal static BravaRex.Sphere3D ReadSphere3D(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.Sphere3D>(reader); }
	internal static BravaRex.SplittingParams ReadSplittingParams(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.SplittingParams>(reader); }
	internal static BravaRex.StringLabel ReadStringLabel(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.StringLabel>(reader); }
	internal static System.Drawing.Size ReadSize(BravaRex.Amr.BinaryReader reader) { return Module1.Read<System.Drawing.Size>(reader); }
	internal static void Fill(IList<BravaRex.Segment3D> collection, BravaRex.Amr.BinaryReader reader) { Module1.ReadList(reader, collection); }
	internal static void Fill(IList<BravaRex.SegmentFittingField> collection, BravaRex.Amr.BinaryReader reader) { Module1.ReadList(reader, collection); }
	internal static void Fill(IList<BravaRex.SegmentInstancesModelId> collection, BravaRex.Amr.BinaryReader reader) { Module1.ReadList(reader, collection); }
	internal static void Fill(IList<BravaRex.SegmentScanField> collection, BravaRex.Amr.BinaryReader reader) { Module1.ReadList(reader, collection); }
	internal static void Fill(IList<BravaRex.ShapeRegion> collection, BravaRex.Amr.BinaryReader reader) { Module1.ReadList(reader, collection); }
	internal static void Fill(IList<BravaRex.ShapeRegionDeprecated> collection, BravaRex.Amr.BinaryReader reader) { Module1.ReadList(reader, collection); }
	internal static void Fill(IList<BravaRex.SparseImage> collection, BravaRex.Amr.BinaryReader reader) { Module1.ReadList(reader, collection); }
	internal static void Fill(IList<BravaRex.SpatialMap> collection, BravaRex.Amr.BinaryReader reader) { Module1.ReadList(reader, collection); }
	internal static void Fill(IList<BravaRex.Sphere3D> collection, BravaRex.Amr.BinaryReader reader) { Module1.ReadList(reader, collection); }
	internal static void Fill(IList<BravaRex.SplittingParams> collection, BravaRex.Amr.BinaryReader reader) { Module1.ReadList(reader, collection); }
	internal static void Fill(IList<System.Drawing.Size> collection, BravaRex.Amr.BinaryReader reader) { Module1.ReadList(reader, collection); }
	internal static void Fill(IList<string> collection, BravaRex.Amr.BinaryReader reader) { Module1.ReadList(reader, collection); }
}
}
