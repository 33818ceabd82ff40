using System;
using System.Collections.Generic;
using BravaRex;

namespace BravaRex.Amr
{
/// <summary>
/// The readers Convert calls on byte arrays, data and binary readers.
/// </summary>
internal static class ConvertExtensions
{
	internal static HistogramExtremum ToHistogramExtremum(this BinaryReader reader) { return Module1.Read<HistogramExtremum>(reader); }
	internal static HistogramExtremum ToHistogramExtremum(this byte[] data, bool deepCopy) { return Module1.FromBytes<HistogramExtremum>(data, deepCopy); }
	internal static HistogramExtremum ToHistogramExtremum(this global::Amr.Data data, bool deepCopy) { return Module1.FromData<HistogramExtremum>(data, deepCopy); }
	internal static void ToHistogramExtremumList(this byte[] data, bool deepCopy, IList<HistogramExtremum> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToHistogramExtremumList(this global::Amr.Data data, bool deepCopy, IList<HistogramExtremum> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ToHistogramList(this byte[] data, bool deepCopy, IList<Histogram> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static HoughCircle ToHoughCircle(this BinaryReader reader) { return Module1.Read<HoughCircle>(reader); }
	internal static HoughCircle ToHoughCircle(this byte[] data, bool deepCopy) { return Module1.FromBytes<HoughCircle>(data, deepCopy); }
	internal static HoughCircle ToHoughCircle(this global::Amr.Data data, bool deepCopy) { return Module1.FromData<HoughCircle>(data, deepCopy); }
	internal static void ToHoughCircleList(this byte[] data, bool deepCopy, IList<HoughCircle> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToHoughCircleList(this global::Amr.Data data, bool deepCopy, IList<HoughCircle> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static ImageFormat ToImageFormat(this BinaryReader reader) { return Module1.Read<ImageFormat>(reader); }
	internal static ImageFormat ToImageFormat(this byte[] data, bool deepCopy) { return Module1.FromBytes<ImageFormat>(data, deepCopy); }
	internal static ImageFormat ToImageFormat(this global::Amr.Data data, bool deepCopy) { return Module1.FromData<ImageFormat>(data, deepCopy); }
	internal static void ToImageFormatList(this byte[] data, bool deepCopy, IList<ImageFormat> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToImageFormatList(this global::Amr.Data data, bool deepCopy, IList<ImageFormat> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ToImageList(this byte[] data, bool deepCopy, IList<Image> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToImageList(this global::Amr.Data data, bool deepCopy, IList<Image> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static ImageLocalExtremaVerification ToImageLocalExtremaVerification(this BinaryReader reader) { return Module1.Read<ImageLocalExtremaVerification>(reader); }
	internal static ImageLocalExtremaVerification ToImageLocalExtremaVerification(this byte[] data, bool deepCopy) { return Module1.FromBytes<ImageLocalExtremaVerification>(data, deepCopy); }
	internal static ImageLocalExtremaVerification ToImageLocalExtremaVerification(this global::Amr.Data data, bool deepCopy) { return Module1.FromData<ImageLocalExtremaVerification>(data, deepCopy); }
	internal static void ToImageLocalExtremaVerificationList(this byte[] data, bool deepCopy, IList<ImageLocalExtremaVerification> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToImageLocalExtremaVerificationList(this global::Amr.Data data, bool deepCopy, IList<ImageLocalExtremaVerification> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static ImageLocationCoordinateTransform ToImageLocationCoordinateTransform(this BinaryReader reader) { return Module1.Read<ImageLocationCoordinateTransform>(reader); }
	internal static ImageLocationCoordinateTransform ToImageLocationCoordinateTransform(this byte[] data, bool deepCopy) { return Module1.FromBytes<ImageLocationCoordinateTransform>(data, deepCopy); }
	internal static ImageLocationCoordinateTransform ToImageLocationCoordinateTransform(this global::Amr.Data data, bool deepCopy) { return Module1.FromData<ImageLocationCoordinateTransform>(data, deepCopy); }
	internal static void ToImageLocationCoordinateTransformList(this byte[] data, bool deepCopy, IList<ImageLocationCoordinateTransform> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToImageLocationCoordinateTransformList(this global::Amr.Data data, bool deepCopy, IList<ImageLocationCoordinateTransform> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static ImageValueCoordinateTransform ToImageValueCoordinateTransform(this BinaryReader reader) { return Module1.Read<ImageValueCoordinateTransform>(reader); }
	internal static ImageValueCoordinateTransform ToImageValueCoordinateTransform(this byte[] data, bool deepCopy) { return Module1.FromBytes<ImageValueCoordinateTransform>(data, deepCopy); }
	internal static ImageValueCoordinateTransform ToImageValueCoordinateTransform(this global::Amr.Data data, bool deepCopy) { return Module1.FromData<ImageValueCoordinateTransform>(data, deepCopy); }
	internal static void ToImageValueCoordinateTransformList(this byte[] data, bool deepCopy, IList<ImageValueCoordinateTransform> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToImageValueCoordinateTransformList(this global::Amr.Data data, bool deepCopy, IList<ImageValueCoordinateTransform> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static IntensityThresholdParams ToIntensityThresholdParams(this BinaryReader reader) { return Module1.Read<IntensityThresholdParams>(reader); }
	internal static IntensityThresholdParams ToIntensityThresholdParams(this byte[] data, bool deepCopy) { return Module1.FromBytes<IntensityThresholdParams>(data, deepCopy); }
	internal static IntensityThresholdParams ToIntensityThresholdParams(this global::Amr.Data data, bool deepCopy) { return Module1.FromData<IntensityThresholdParams>(data, deepCopy); }
	internal static void ToIntensityThresholdParamsList(this byte[] data, bool deepCopy, IList<IntensityThresholdParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToIntensityThresholdParamsList(this global::Amr.Data data, bool deepCopy, IList<IntensityThresholdParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static Interval ToInterval(this BinaryReader reader) { return Module1.Read<Interval>(reader); }
	internal static Interval ToInterval(this byte[] data, bool deepCopy) { return Module1.FromBytes<Interval>(data, deepCopy); }
	internal static Interval ToInterval(this global::Amr.Data data, bool deepCopy) { return Module1.FromData<Interval>(data, deepCopy); }
	internal static void ToIntervalList(this byte[] data, bool deepCopy, IList<Interval> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToIntervalList(this global::Amr.Data data, bool deepCopy, IList<Interval> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static KNNModel ToKNNModel(this BinaryReader reader) { return Module1.Read<KNNModel>(reader); }
	internal static KNNModel ToKNNModel(this byte[] data, bool deepCopy) { return Module1.FromBytes<KNNModel>(data, deepCopy); }
	internal static KNNModel ToKNNModel(this global::Amr.Data data, bool deepCopy) { return Module1.FromData<KNNModel>(data, deepCopy); }
	internal static void ToKNNModelList(this byte[] data, bool deepCopy, IList<KNNModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToKNNModelList(this global::Amr.Data data, bool deepCopy, IList<KNNModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static LabeledPoint2D ToLabeledPoint2D(this BinaryReader reader) { return Module1.Read<LabeledPoint2D>(reader); }
	internal static LabeledPoint2D ToLabeledPoint2D(this byte[] data, bool deepCopy) { return Module1.FromBytes<LabeledPoint2D>(data, deepCopy); }
	internal static LabeledPoint2D ToLabeledPoint2D(this global::Amr.Data data, bool deepCopy) { return Module1.FromData<LabeledPoint2D>(data, deepCopy); }
	internal static void ToLabeledPoint2DList(this byte[] data, bool deepCopy, IList<LabeledPoint2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToLabeledPoint2DList(this global::Amr.Data data, bool deepCopy, IList<LabeledPoint2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static LensDistortion ToLensDistortion(this BinaryReader reader) { return Module1.Read<LensDistortion>(reader); }
	internal static LensDistortion ToLensDistortion(this byte[] data, bool deepCopy) { return Module1.FromBytes<LensDistortion>(data, deepCopy); }
	internal static LensDistortion ToLensDistortion(this global::Amr.Data data, bool deepCopy) { return Module1.FromData<LensDistortion>(data, deepCopy); }
	internal static void ToLensDistortionList(this byte[] data, bool deepCopy, IList<LensDistortion> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToLensDistortionList(this global::Amr.Data data, bool deepCopy, IList<LensDistortion> collection) { Module1.DataToList(data, deepCopy, collection); }
}

public partial class Convert
{
	private static BinaryReader ToBinaryReader(IntPtr data, bool deepCopy)
	{
		return new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
	}

	private static string ToString(IntPtr data, bool deepCopy, int size)
	{
		using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, size))
			return global::Amr.BinaryIO.ReadString(reader);
	}

	/// <summary>
	/// A region held as Amr data, its own record or one made from its bytes.
	/// </summary>
	public static Region ToRegion(global::Amr.Data data)
	{
		return data == null || data.IsNil ? null : Module1.FromData<Region>(data, true);
	}

	/// <summary>
	/// An 8-bit image of the region's frame: 255 in the region, 0 elsewhere.
	/// </summary>
	public static Image ToImage(Region region)
	{
		var image = new Image();
		BravaRexKit.SELRIREN.RegionToImage(region, image);
		return image;
	}

	/// <summary>
	/// The forms without deepCopy copy deeply.
	/// </summary>
	public static Rectangle2D ToRectangle2D(global::Amr.Data data)
	{
		return ToRectangle2D(data, true);
	}

	public static global::Amr.Data ToAmr(Image value)
	{
		return ToAmr(value, true);
	}

	public static global::Amr.Data ToAmr(IList<Path> value)
	{
		return ToAmr(value, true);
	}

	private static void AddManyCodeSettingsFromBinaryList(byte[] data, bool deepCopy, IList<ManyCodeSettings> collection) { Module1.BytesToList(data, deepCopy, collection); }
	private static void AddManyCodeSettingsFromBinaryList(global::Amr.Data data, bool deepCopy, IList<ManyCodeSettings> collection) { Module1.DataToList(data, deepCopy, collection); }
	private static void AddManyCodeSettingsFromNativeBinaryList(BinaryReader reader, IList<ManyCodeSettings> collection) { Module1.ReadList(reader, collection); }
	private static void AddMatrixFromBinaryList(byte[] data, bool deepCopy, IList<Matrix> collection) { Module1.BytesToList(data, deepCopy, collection); }
	private static void AddMatrixFromBinaryList(global::Amr.Data data, bool deepCopy, IList<Matrix> collection) { Module1.DataToList(data, deepCopy, collection); }
	private static void AddMatrixFromNativeBinaryList(BinaryReader reader, IList<Matrix> collection) { Module1.ReadList(reader, collection); }
	private static void AddMlpModelFromBinaryList(byte[] data, bool deepCopy, IList<MlpModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	private static void AddMlpModelFromBinaryList(global::Amr.Data data, bool deepCopy, IList<MlpModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	private static void AddMlpModelFromNativeBinaryList(BinaryReader reader, IList<MlpModel> collection) { Module1.ReadList(reader, collection); }
	private static void AddObject2DFromBinaryList(byte[] data, bool deepCopy, IList<Object2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	private static void AddObject2DFromBinaryList(global::Amr.Data data, bool deepCopy, IList<Object2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	private static void AddObject2DFromNativeBinaryList(BinaryReader reader, IList<Object2D> collection) { Module1.ReadList(reader, collection); }
	private static void AddOcrCandidateFromBinaryList(byte[] data, bool deepCopy, IList<OcrCandidate> collection) { Module1.BytesToList(data, deepCopy, collection); }
	private static void AddOcrCandidateFromBinaryList(global::Amr.Data data, bool deepCopy, IList<OcrCandidate> collection) { Module1.DataToList(data, deepCopy, collection); }
	private static void AddOcrCandidateFromNativeBinaryList(BinaryReader reader, IList<OcrCandidate> collection) { Module1.ReadList(reader, collection); }
	private static void AddOcrDeployHintFromBinaryList(byte[] data, bool deepCopy, IList<OcrDeployHint> collection) { Module1.BytesToList(data, deepCopy, collection); }
	private static void AddOcrDeployHintFromBinaryList(global::Amr.Data data, bool deepCopy, IList<OcrDeployHint> collection) { Module1.DataToList(data, deepCopy, collection); }
	private static void AddOcrDeployHintFromNativeBinaryList(BinaryReader reader, IList<OcrDeployHint> collection) { Module1.ReadList(reader, collection); }
	private static void AddOcrMlpModelFromBinaryList(byte[] data, bool deepCopy, IList<OcrMlpModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	private static void AddOcrMlpModelFromBinaryList(global::Amr.Data data, bool deepCopy, IList<OcrMlpModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	private static void AddOcrMlpModelFromNativeBinaryList(BinaryReader reader, IList<OcrMlpModel> collection) { Module1.ReadList(reader, collection); }
	private static void AddOcrModelFromBinaryList(byte[] data, bool deepCopy, IList<OcrModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	private static void AddOcrModelFromBinaryList(global::Amr.Data data, bool deepCopy, IList<OcrModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	private static void AddOcrModelFromNativeBinaryList(BinaryReader reader, IList<OcrModel> collection) { Module1.ReadList(reader, collection); }
	private static void AddOcrResultFromBinaryList(byte[] data, bool deepCopy, IList<OcrResult> collection) { Module1.BytesToList(data, deepCopy, collection); }
	private static void AddOcrResultFromBinaryList(global::Amr.Data data, bool deepCopy, IList<OcrResult> collection) { Module1.DataToList(data, deepCopy, collection); }
	private static void AddOcrResultFromNativeBinaryList(BinaryReader reader, IList<OcrResult> collection) { Module1.ReadList(reader, collection); }
	private static void AddOcrSvmModelFromBinaryList(byte[] data, bool deepCopy, IList<OcrSvmModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	private static void AddOcrSvmModelFromBinaryList(global::Amr.Data data, bool deepCopy, IList<OcrSvmModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	private static void AddOcrSvmModelFromNativeBinaryList(BinaryReader reader, IList<OcrSvmModel> collection) { Module1.ReadList(reader, collection); }
	private static void AddOutputSurfaceFormatFromBinaryList(byte[] data, bool deepCopy, IList<OutputSurfaceFormat> collection) { Module1.BytesToList(data, deepCopy, collection); }
	private static void AddOutputSurfaceFormatFromBinaryList(global::Amr.Data data, bool deepCopy, IList<OutputSurfaceFormat> collection) { Module1.DataToList(data, deepCopy, collection); }
	private static void AddOutputSurfaceFormatFromNativeBinaryList(BinaryReader reader, IList<OutputSurfaceFormat> collection) { Module1.ReadList(reader, collection); }
	private static void AddPathFromBinaryList(byte[] data, bool deepCopy, IList<Path> collection) { Module1.BytesToList(data, deepCopy, collection); }
	private static void AddPathFromBinaryList(global::Amr.Data data, bool deepCopy, IList<Path> collection) { Module1.DataToList(data, deepCopy, collection); }
	private static void AddPathFromNativeBinaryList(BinaryReader reader, IList<Path> collection) { Module1.ReadList(reader, collection); }
	private static ManyCodeSettings ManyCodeSettingsFromBinary(byte[] data, bool deepCopy) { return Module1.FromBytes<ManyCodeSettings>(data, deepCopy); }
	private static ManyCodeSettings ManyCodeSettingsFromBinary(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ManyCodeSettings>(data, deepCopy); }
	private static Matrix MatrixFromBinary(byte[] data, bool deepCopy) { return Module1.FromBytes<Matrix>(data, deepCopy); }
	private static Matrix MatrixFromBinary(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Matrix>(data, deepCopy); }
	private static MlpModel MlpModelFromBinary(byte[] data, bool deepCopy) { return Module1.FromBytes<MlpModel>(data, deepCopy); }
	private static MlpModel MlpModelFromBinary(global::Amr.Data data, bool deepCopy) { return Module1.FromData<MlpModel>(data, deepCopy); }
	private static Object2D Object2DFromBinary(byte[] data, bool deepCopy) { return Module1.FromBytes<Object2D>(data, deepCopy); }
	private static Object2D Object2DFromBinary(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Object2D>(data, deepCopy); }
	private static OcrCandidate OcrCandidateFromBinary(byte[] data, bool deepCopy) { return Module1.FromBytes<OcrCandidate>(data, deepCopy); }
	private static OcrCandidate OcrCandidateFromBinary(global::Amr.Data data, bool deepCopy) { return Module1.FromData<OcrCandidate>(data, deepCopy); }
	private static OcrDeployHint OcrDeployHintFromBinary(byte[] data, bool deepCopy) { return Module1.FromBytes<OcrDeployHint>(data, deepCopy); }
	private static OcrDeployHint OcrDeployHintFromBinary(global::Amr.Data data, bool deepCopy) { return Module1.FromData<OcrDeployHint>(data, deepCopy); }
	private static OcrMlpModel OcrMlpModelFromBinary(byte[] data, bool deepCopy) { return Module1.FromBytes<OcrMlpModel>(data, deepCopy); }
	private static OcrMlpModel OcrMlpModelFromBinary(global::Amr.Data data, bool deepCopy) { return Module1.FromData<OcrMlpModel>(data, deepCopy); }
	private static OcrModel OcrModelFromBinary(byte[] data, bool deepCopy) { return Module1.FromBytes<OcrModel>(data, deepCopy); }
	private static OcrModel OcrModelFromBinary(global::Amr.Data data, bool deepCopy) { return Module1.FromData<OcrModel>(data, deepCopy); }
	private static OcrResult OcrResultFromBinary(byte[] data, bool deepCopy) { return Module1.FromBytes<OcrResult>(data, deepCopy); }
	private static OcrResult OcrResultFromBinary(global::Amr.Data data, bool deepCopy) { return Module1.FromData<OcrResult>(data, deepCopy); }
	private static OcrSvmModel OcrSvmModelFromBinary(byte[] data, bool deepCopy) { return Module1.FromBytes<OcrSvmModel>(data, deepCopy); }
	private static OcrSvmModel OcrSvmModelFromBinary(global::Amr.Data data, bool deepCopy) { return Module1.FromData<OcrSvmModel>(data, deepCopy); }
	private static OutputSurfaceFormat OutputSurfaceFormatFromBinary(byte[] data, bool deepCopy) { return Module1.FromBytes<OutputSurfaceFormat>(data, deepCopy); }
	private static OutputSurfaceFormat OutputSurfaceFormatFromBinary(global::Amr.Data data, bool deepCopy) { return Module1.FromData<OutputSurfaceFormat>(data, deepCopy); }
	private static Path PathFromBinary(byte[] data, bool deepCopy) { return Module1.FromBytes<Path>(data, deepCopy); }
	private static Path PathFromBinary(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Path>(data, deepCopy); }
	private static ManyCodeSettings ReadManyCodeSettings(BinaryReader reader) { return Module1.Read<ManyCodeSettings>(reader); }
	private static Matrix ReadMatrix(BinaryReader reader) { return Module1.Read<Matrix>(reader); }
	private static MlpModel ReadMlpModel(BinaryReader reader) { return Module1.Read<MlpModel>(reader); }
	private static Object2D ReadObject2D(BinaryReader reader) { return Module1.Read<Object2D>(reader); }
	private static OcrCandidate ReadOcrCandidate(BinaryReader reader) { return Module1.Read<OcrCandidate>(reader); }
	private static OcrDeployHint ReadOcrDeployHint(BinaryReader reader) { return Module1.Read<OcrDeployHint>(reader); }
	private static OcrMlpModel ReadOcrMlpModel(BinaryReader reader) { return Module1.Read<OcrMlpModel>(reader); }
	private static OcrModel ReadOcrModel(BinaryReader reader) { return Module1.Read<OcrModel>(reader); }
	private static OcrResult ReadOcrResult(BinaryReader reader) { return Module1.Read<OcrResult>(reader); }
	private static OcrSvmModel ReadOcrSvmModel(BinaryReader reader) { return Module1.Read<OcrSvmModel>(reader); }
	private static OutputSurfaceFormat ReadOutputSurfaceFormat(BinaryReader reader) { return Module1.Read<OutputSurfaceFormat>(reader); }
	private static Path ReadPath(BinaryReader reader) { return Module1.Read<Path>(reader); }
	private static PathFittingField ReadPathFittingField(BinaryReader reader) { return Module1.Read<PathFittingField>(reader); }
}
}
