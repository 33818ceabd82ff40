using System;
using System.Collections.Generic;
using BravaRex;

/// <summary>
/// The conversion helpers Convert calls, each one of the patterns of Module1.Conversion.cs.
/// </summary>
internal partial class Module1
{
	internal static AnnotatedPoint2D fg(byte[] data, bool deepCopy) { return Module1.FromBytes<AnnotatedPoint2D>(data, deepCopy); }
	internal static AnnotatedPoint2D fg(global::Amr.Data data, bool deepCopy) { return Module1.FromData<AnnotatedPoint2D>(data, deepCopy); }
	internal static AnyCameraModel fm(byte[] data, bool deepCopy) { return Module1.FromBytes<AnyCameraModel>(data, deepCopy); }
	internal static AnyCameraModel fm(global::Amr.Data data, bool deepCopy) { return Module1.FromData<AnyCameraModel>(data, deepCopy); }
	internal static Arc2D fs(byte[] data, bool deepCopy) { return Module1.FromBytes<Arc2D>(data, deepCopy); }
	internal static Arc2D fs(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Arc2D>(data, deepCopy); }
	internal static ArcFittingField ReadArcFittingFieldFromData_(BravaRex.Amr.BinaryReader reader) { return Module1.Read<ArcFittingField>(reader); }
	internal static ArcFittingField ToArcFittingField(byte[] data, bool deepCopy) { return Module1.FromBytes<ArcFittingField>(data, deepCopy); }
	internal static ArcFittingField ToArcFittingField(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ArcFittingField>(data, deepCopy); }
	internal static Barcode ReadBarcodeFromData_(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Barcode>(reader); }
	internal static Barcode ToBarcode(byte[] data, bool deepCopy) { return Module1.FromBytes<Barcode>(data, deepCopy); }
	internal static Barcode ToBarcode(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Barcode>(data, deepCopy); }
	internal static BarcodeDetectionParams ReadBarcodeDetectionParamsFromData_(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BarcodeDetectionParams>(reader); }
	internal static BarcodeDetectionParams ToBarcodeDetectionParams(byte[] data, bool deepCopy) { return Module1.FromBytes<BarcodeDetectionParams>(data, deepCopy); }
	internal static BarcodeDetectionParams ToBarcodeDetectionParams(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BarcodeDetectionParams>(data, deepCopy); }
	internal static BarcodeGrades ReadBarcodeGradesFromData_(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BarcodeGrades>(reader); }
	internal static BarcodeGrades ToBarcodeGrades(byte[] data, bool deepCopy) { return Module1.FromBytes<BarcodeGrades>(data, deepCopy); }
	internal static BarcodeGrades ToBarcodeGrades(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BarcodeGrades>(data, deepCopy); }
	internal static BarcodeGradingDiagnostic ReadBarcodeGradingDiagnosticFromData_(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BarcodeGradingDiagnostic>(reader); }
	internal static BarcodeGradingDiagnostic ToBarcodeGradingDiagnostic(byte[] data, bool deepCopy) { return Module1.FromBytes<BarcodeGradingDiagnostic>(data, deepCopy); }
	internal static BarcodeGradingDiagnostic ToBarcodeGradingDiagnostic(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BarcodeGradingDiagnostic>(data, deepCopy); }
	internal static BarcodeLength ReadBarcodeLengthFromData_(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BarcodeLength>(reader); }
	internal static BarcodeLength ToBarcodeLength(byte[] data, bool deepCopy) { return Module1.FromBytes<BarcodeLength>(data, deepCopy); }
	internal static BarcodeLength ToBarcodeLength(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BarcodeLength>(data, deepCopy); }
	internal static BarcodeParams ReadBarcodeParamsFromData_(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BarcodeParams>(reader); }
	internal static BarcodeParams ToBarcodeParams(byte[] data, bool deepCopy) { return Module1.FromBytes<BarcodeParams>(data, deepCopy); }
	internal static BarcodeParams ToBarcodeParams(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BarcodeParams>(data, deepCopy); }
	internal static BlobSplittingParams ReadBlobSplittingParamsFromData_(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BlobSplittingParams>(reader); }
	internal static BlobSplittingParams ToBlobSplittingParams(byte[] data, bool deepCopy) { return Module1.FromBytes<BlobSplittingParams>(data, deepCopy); }
	internal static BlobSplittingParams ToBlobSplittingParams(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BlobSplittingParams>(data, deepCopy); }
	internal static Box ReadBoxFromData_(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Box>(reader); }
	internal static Box ToBox(byte[] data, bool deepCopy) { return Module1.FromBytes<Box>(data, deepCopy); }
	internal static Box ToBox(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Box>(data, deepCopy); }
	internal static Box3D ReadBox3DFromData_(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Box3D>(reader); }
	internal static Box3D ToBox3D(byte[] data, bool deepCopy) { return Module1.FromBytes<Box3D>(data, deepCopy); }
	internal static Box3D ToBox3D(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Box3D>(data, deepCopy); }
	internal static BravaRex.FeatureClass bke(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.FeatureClass>(reader); }
	internal static BravaRex.FeatureClass rh(byte[] data, bool deepCopy) { return Module1.FromBytes<BravaRex.FeatureClass>(data, deepCopy); }
	internal static BravaRex.FeatureClass rh(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.FeatureClass>(data, deepCopy); }
	internal static BravaRex.GS1DatabarParameters bkm(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.GS1DatabarParameters>(reader); }
	internal static BravaRex.GS1DatabarParameters td(byte[] data, bool deepCopy) { return Module1.FromBytes<BravaRex.GS1DatabarParameters>(data, deepCopy); }
	internal static BravaRex.GS1DatabarParameters td(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.GS1DatabarParameters>(data, deepCopy); }
	internal static BravaRex.Gap1D bkf(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.Gap1D>(reader); }
	internal static BravaRex.Gap1D rn(byte[] data, bool deepCopy) { return Module1.FromBytes<BravaRex.Gap1D>(data, deepCopy); }
	internal static BravaRex.Gap1D rn(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.Gap1D>(data, deepCopy); }
	internal static BravaRex.GoPointPlot bkh(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.GoPointPlot>(reader); }
	internal static BravaRex.GoPointPlot rz(byte[] data, bool deepCopy) { return Module1.FromBytes<BravaRex.GoPointPlot>(data, deepCopy); }
	internal static BravaRex.GoPointPlot rz(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.GoPointPlot>(data, deepCopy); }
	internal static BravaRex.GoProfile bki(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.GoProfile>(reader); }
	internal static BravaRex.GoProfile sf(byte[] data, bool deepCopy) { return Module1.FromBytes<BravaRex.GoProfile>(data, deepCopy); }
	internal static BravaRex.GoProfile sf(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.GoProfile>(data, deepCopy); }
	internal static BravaRex.GoldenTemplate2Model bkg(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.GoldenTemplate2Model>(reader); }
	internal static BravaRex.GoldenTemplate2Model rt(byte[] data, bool deepCopy) { return Module1.FromBytes<BravaRex.GoldenTemplate2Model>(data, deepCopy); }
	internal static BravaRex.GoldenTemplate2Model rt(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.GoldenTemplate2Model>(data, deepCopy); }
	internal static BravaRex.GrayGoldenTemplate bkj(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.GrayGoldenTemplate>(reader); }
	internal static BravaRex.GrayGoldenTemplate sl(byte[] data, bool deepCopy) { return Module1.FromBytes<BravaRex.GrayGoldenTemplate>(data, deepCopy); }
	internal static BravaRex.GrayGoldenTemplate sl(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.GrayGoldenTemplate>(data, deepCopy); }
	internal static BravaRex.GrayModel bkk(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.GrayModel>(reader); }
	internal static BravaRex.GrayModel sr(byte[] data, bool deepCopy) { return Module1.FromBytes<BravaRex.GrayModel>(data, deepCopy); }
	internal static BravaRex.GrayModel sr(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.GrayModel>(data, deepCopy); }
	internal static BravaRex.GrayModel2 bkl(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.GrayModel2>(reader); }
	internal static BravaRex.GrayModel2 sx(byte[] data, bool deepCopy) { return Module1.FromBytes<BravaRex.GrayModel2>(data, deepCopy); }
	internal static BravaRex.GrayModel2 sx(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.GrayModel2>(data, deepCopy); }
	internal static BravaRex.Hash bkn(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.Hash>(reader); }
	internal static BravaRex.Hash tj(byte[] data, bool deepCopy) { return Module1.FromBytes<BravaRex.Hash>(data, deepCopy); }
	internal static BravaRex.Hash tj(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.Hash>(data, deepCopy); }
	internal static BravaRex.Heatmap bko(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.Heatmap>(reader); }
	internal static BravaRex.Heatmap tp(byte[] data, bool deepCopy) { return Module1.FromBytes<BravaRex.Heatmap>(data, deepCopy); }
	internal static BravaRex.Heatmap tp(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.Heatmap>(data, deepCopy); }
	internal static BravaRex.Histogram bkp(BravaRex.Amr.BinaryReader reader) { return Module1.Read<BravaRex.Histogram>(reader); }
	internal static BravaRex.Histogram tv(byte[] data, bool deepCopy) { return Module1.FromBytes<BravaRex.Histogram>(data, deepCopy); }
	internal static BravaRex.Histogram tv(global::Amr.Data data, bool deepCopy) { return Module1.FromData<BravaRex.Histogram>(data, deepCopy); }
	internal static ByteBuffer ReadByteBufferFromData_(BravaRex.Amr.BinaryReader reader) { return Module1.Read<ByteBuffer>(reader); }
	internal static ByteBuffer ToByteBuffer(byte[] data, bool deepCopy) { return Module1.FromBytes<ByteBuffer>(data, deepCopy); }
	internal static ByteBuffer ToByteBuffer(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ByteBuffer>(data, deepCopy); }
	internal static COMModel lk(byte[] data, bool deepCopy) { return Module1.FromBytes<COMModel>(data, deepCopy); }
	internal static COMModel lk(global::Amr.Data data, bool deepCopy) { return Module1.FromData<COMModel>(data, deepCopy); }
	internal static COMModelFull lr(byte[] data, bool deepCopy) { return Module1.FromBytes<COMModelFull>(data, deepCopy); }
	internal static COMModelFull lr(global::Amr.Data data, bool deepCopy) { return Module1.FromData<COMModelFull>(data, deepCopy); }
	internal static CharacterFeatures ReadCharacterFeaturesFromData_(BravaRex.Amr.BinaryReader reader) { return Module1.Read<CharacterFeatures>(reader); }
	internal static CharacterFeatures ToCharacterFeatures(byte[] data, bool deepCopy) { return Module1.FromBytes<CharacterFeatures>(data, deepCopy); }
	internal static CharacterFeatures ToCharacterFeatures(global::Amr.Data data, bool deepCopy) { return Module1.FromData<CharacterFeatures>(data, deepCopy); }
	internal static CharacterSample iw(byte[] data, bool deepCopy) { return Module1.FromBytes<CharacterSample>(data, deepCopy); }
	internal static CharacterSample iw(global::Amr.Data data, bool deepCopy) { return Module1.FromData<CharacterSample>(data, deepCopy); }
	internal static Circle2D jc(byte[] data, bool deepCopy) { return Module1.FromBytes<Circle2D>(data, deepCopy); }
	internal static Circle2D jc(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Circle2D>(data, deepCopy); }
	internal static Circle3D ji(byte[] data, bool deepCopy) { return Module1.FromBytes<Circle3D>(data, deepCopy); }
	internal static Circle3D ji(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Circle3D>(data, deepCopy); }
	internal static CircleFittingField jo(byte[] data, bool deepCopy) { return Module1.FromBytes<CircleFittingField>(data, deepCopy); }
	internal static CircleFittingField jo(global::Amr.Data data, bool deepCopy) { return Module1.FromData<CircleFittingField>(data, deepCopy); }
	internal static ClassConfidence ju(byte[] data, bool deepCopy) { return Module1.FromBytes<ClassConfidence>(data, deepCopy); }
	internal static ClassConfidence ju(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ClassConfidence>(data, deepCopy); }
	internal static ClassifiedRectangle ka(byte[] data, bool deepCopy) { return Module1.FromBytes<ClassifiedRectangle>(data, deepCopy); }
	internal static ClassifiedRectangle ka(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ClassifiedRectangle>(data, deepCopy); }
	internal static ClassifyObjectModelId kg(byte[] data, bool deepCopy) { return Module1.FromBytes<ClassifyObjectModelId>(data, deepCopy); }
	internal static ClassifyObjectModelId kg(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ClassifyObjectModelId>(data, deepCopy); }
	internal static CodabarParameters km(byte[] data, bool deepCopy) { return Module1.FromBytes<CodabarParameters>(data, deepCopy); }
	internal static CodabarParameters km(global::Amr.Data data, bool deepCopy) { return Module1.FromData<CodabarParameters>(data, deepCopy); }
	internal static Code128Parameters ks(byte[] data, bool deepCopy) { return Module1.FromBytes<Code128Parameters>(data, deepCopy); }
	internal static Code128Parameters ks(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Code128Parameters>(data, deepCopy); }
	internal static CodeDetectionParameters ky(byte[] data, bool deepCopy) { return Module1.FromBytes<CodeDetectionParameters>(data, deepCopy); }
	internal static CodeDetectionParameters ky(global::Amr.Data data, bool deepCopy) { return Module1.FromData<CodeDetectionParameters>(data, deepCopy); }
	internal static ColorThresholdParams le(byte[] data, bool deepCopy) { return Module1.FromBytes<ColorThresholdParams>(data, deepCopy); }
	internal static ColorThresholdParams le(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ColorThresholdParams>(data, deepCopy); }
	internal static ConfusionTable lx(byte[] data, bool deepCopy) { return Module1.FromBytes<ConfusionTable>(data, deepCopy); }
	internal static ConfusionTable lx(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ConfusionTable>(data, deepCopy); }
	internal static CoordinateSystem2D md(byte[] data, bool deepCopy) { return Module1.FromBytes<CoordinateSystem2D>(data, deepCopy); }
	internal static CoordinateSystem2D md(global::Amr.Data data, bool deepCopy) { return Module1.FromData<CoordinateSystem2D>(data, deepCopy); }
	internal static CudaDevice mj(byte[] data, bool deepCopy) { return Module1.FromBytes<CudaDevice>(data, deepCopy); }
	internal static CudaDevice mj(global::Amr.Data data, bool deepCopy) { return Module1.FromData<CudaDevice>(data, deepCopy); }
	internal static DataCode mp(byte[] data, bool deepCopy) { return Module1.FromBytes<DataCode>(data, deepCopy); }
	internal static DataCode mp(global::Amr.Data data, bool deepCopy) { return Module1.FromData<DataCode>(data, deepCopy); }
	internal static DataMatrix mv(byte[] data, bool deepCopy) { return Module1.FromBytes<DataMatrix>(data, deepCopy); }
	internal static DataMatrix mv(global::Amr.Data data, bool deepCopy) { return Module1.FromData<DataMatrix>(data, deepCopy); }
	internal static DataMatrixCodeParams nb(byte[] data, bool deepCopy) { return Module1.FromBytes<DataMatrixCodeParams>(data, deepCopy); }
	internal static DataMatrixCodeParams nb(global::Amr.Data data, bool deepCopy) { return Module1.FromData<DataMatrixCodeParams>(data, deepCopy); }
	internal static DataMatrixDetectionParams nh(byte[] data, bool deepCopy) { return Module1.FromBytes<DataMatrixDetectionParams>(data, deepCopy); }
	internal static DataMatrixDetectionParams nh(global::Amr.Data data, bool deepCopy) { return Module1.FromData<DataMatrixDetectionParams>(data, deepCopy); }
	internal static DatamatrixParameters nn(byte[] data, bool deepCopy) { return Module1.FromBytes<DatamatrixParameters>(data, deepCopy); }
	internal static DatamatrixParameters nn(global::Amr.Data data, bool deepCopy) { return Module1.FromData<DatamatrixParameters>(data, deepCopy); }
	internal static DetectAnomalies1ModelId nt(byte[] data, bool deepCopy) { return Module1.FromBytes<DetectAnomalies1ModelId>(data, deepCopy); }
	internal static DetectAnomalies1ModelId nt(global::Amr.Data data, bool deepCopy) { return Module1.FromData<DetectAnomalies1ModelId>(data, deepCopy); }
	internal static DetectAnomalies2ModelId nz(byte[] data, bool deepCopy) { return Module1.FromBytes<DetectAnomalies2ModelId>(data, deepCopy); }
	internal static DetectAnomalies2ModelId nz(global::Amr.Data data, bool deepCopy) { return Module1.FromData<DetectAnomalies2ModelId>(data, deepCopy); }
	internal static DetectFeaturesModelId of(byte[] data, bool deepCopy) { return Module1.FromBytes<DetectFeaturesModelId>(data, deepCopy); }
	internal static DetectFeaturesModelId of(global::Amr.Data data, bool deepCopy) { return Module1.FromData<DetectFeaturesModelId>(data, deepCopy); }
	internal static DrawingStyle ol(byte[] data, bool deepCopy) { return Module1.FromBytes<DrawingStyle>(data, deepCopy); }
	internal static DrawingStyle ol(global::Amr.Data data, bool deepCopy) { return Module1.FromData<DrawingStyle>(data, deepCopy); }
	internal static DynamicThresholdParams ot(byte[] data, bool deepCopy) { return Module1.FromBytes<DynamicThresholdParams>(data, deepCopy); }
	internal static DynamicThresholdParams ot(global::Amr.Data data, bool deepCopy) { return Module1.FromData<DynamicThresholdParams>(data, deepCopy); }
	internal static Edge1D oz(byte[] data, bool deepCopy) { return Module1.FromBytes<Edge1D>(data, deepCopy); }
	internal static Edge1D oz(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Edge1D>(data, deepCopy); }
	internal static EdgeGoldenTemplate pf(byte[] data, bool deepCopy) { return Module1.FromBytes<EdgeGoldenTemplate>(data, deepCopy); }
	internal static EdgeGoldenTemplate pf(global::Amr.Data data, bool deepCopy) { return Module1.FromData<EdgeGoldenTemplate>(data, deepCopy); }
	internal static EdgeModel pl(byte[] data, bool deepCopy) { return Module1.FromBytes<EdgeModel>(data, deepCopy); }
	internal static EdgeModel pl(global::Amr.Data data, bool deepCopy) { return Module1.FromData<EdgeModel>(data, deepCopy); }
	internal static EdgeModel2 px(byte[] data, bool deepCopy) { return Module1.FromBytes<EdgeModel2>(data, deepCopy); }
	internal static EdgeModel2 px(global::Amr.Data data, bool deepCopy) { return Module1.FromData<EdgeModel2>(data, deepCopy); }
	internal static EdgeModel_Elastic pr(byte[] data, bool deepCopy) { return Module1.FromBytes<EdgeModel_Elastic>(data, deepCopy); }
	internal static EdgeModel_Elastic pr(global::Amr.Data data, bool deepCopy) { return Module1.FromData<EdgeModel_Elastic>(data, deepCopy); }
	internal static EdgeScanParams qd(byte[] data, bool deepCopy) { return Module1.FromBytes<EdgeScanParams>(data, deepCopy); }
	internal static EdgeScanParams qd(global::Amr.Data data, bool deepCopy) { return Module1.FromData<EdgeScanParams>(data, deepCopy); }
	internal static EdgeScanParams3D qj(byte[] data, bool deepCopy) { return Module1.FromBytes<EdgeScanParams3D>(data, deepCopy); }
	internal static EdgeScanParams3D qj(global::Amr.Data data, bool deepCopy) { return Module1.FromData<EdgeScanParams3D>(data, deepCopy); }
	internal static Ellipse2D bkb(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Ellipse2D>(reader); }
	internal static Ellipse2D qp(byte[] data, bool deepCopy) { return Module1.FromBytes<Ellipse2D>(data, deepCopy); }
	internal static Ellipse2D qp(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Ellipse2D>(data, deepCopy); }
	internal static Extremum1D bkc(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Extremum1D>(reader); }
	internal static Extremum1D qv(byte[] data, bool deepCopy) { return Module1.FromBytes<Extremum1D>(data, deepCopy); }
	internal static Extremum1D qv(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Extremum1D>(data, deepCopy); }
	internal static Extremum2D bkd(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Extremum2D>(reader); }
	internal static Extremum2D rb(byte[] data, bool deepCopy) { return Module1.FromBytes<Extremum2D>(data, deepCopy); }
	internal static Extremum2D rb(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Extremum2D>(data, deepCopy); }
	internal static PointCloudCoordinateTransform afe(global::Amr.Data data, bool deepCopy) { return Module1.FromData<PointCloudCoordinateTransform>(data, deepCopy); }
	internal static Position3D afk(byte[] data, bool deepCopy) { return Module1.FromBytes<Position3D>(data, deepCopy); }
	internal static Position3D afk(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Position3D>(data, deepCopy); }
	internal static Position3D bmn(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Position3D>(reader); }
	internal static PreSplitProcessingParams afq(byte[] data, bool deepCopy) { return Module1.FromBytes<PreSplitProcessingParams>(data, deepCopy); }
	internal static PreSplitProcessingParams afq(global::Amr.Data data, bool deepCopy) { return Module1.FromData<PreSplitProcessingParams>(data, deepCopy); }
	internal static PreSplitProcessingParams bmo(BravaRex.Amr.BinaryReader reader) { return Module1.Read<PreSplitProcessingParams>(reader); }
	internal static Profile afw(byte[] data, bool deepCopy) { return Module1.FromBytes<Profile>(data, deepCopy); }
	internal static Profile afw(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Profile>(data, deepCopy); }
	internal static Profile bmp(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Profile>(reader); }
	internal static ProfileEdge agc(byte[] data, bool deepCopy) { return Module1.FromBytes<ProfileEdge>(data, deepCopy); }
	internal static ProfileEdge agc(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ProfileEdge>(data, deepCopy); }
	internal static ProfileEdge bmq(BravaRex.Amr.BinaryReader reader) { return Module1.Read<ProfileEdge>(reader); }
	internal static ProfileRidge agi(byte[] data, bool deepCopy) { return Module1.FromBytes<ProfileRidge>(data, deepCopy); }
	internal static ProfileRidge agi(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ProfileRidge>(data, deepCopy); }
	internal static ProfileRidge bmr(BravaRex.Amr.BinaryReader reader) { return Module1.Read<ProfileRidge>(reader); }
	internal static ProfileSection ago(byte[] data, bool deepCopy) { return Module1.FromBytes<ProfileSection>(data, deepCopy); }
	internal static ProfileSection ago(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ProfileSection>(data, deepCopy); }
	internal static ProfileSection bms(BravaRex.Amr.BinaryReader reader) { return Module1.Read<ProfileSection>(reader); }
	internal static ProfileStripe agu(byte[] data, bool deepCopy) { return Module1.FromBytes<ProfileStripe>(data, deepCopy); }
	internal static ProfileStripe agu(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ProfileStripe>(data, deepCopy); }
	internal static ProfileStripe bmt(BravaRex.Amr.BinaryReader reader) { return Module1.Read<ProfileStripe>(reader); }
	internal static QRCode aha(byte[] data, bool deepCopy) { return Module1.FromBytes<QRCode>(data, deepCopy); }
	internal static QRCode aha(global::Amr.Data data, bool deepCopy) { return Module1.FromData<QRCode>(data, deepCopy); }
	internal static QRCode bmu(BravaRex.Amr.BinaryReader reader) { return Module1.Read<QRCode>(reader); }
	internal static QuadraticFunction ahg(byte[] data, bool deepCopy) { return Module1.FromBytes<QuadraticFunction>(data, deepCopy); }
	internal static QuadraticFunction ahg(global::Amr.Data data, bool deepCopy) { return Module1.FromData<QuadraticFunction>(data, deepCopy); }
	internal static QuadraticFunction bmv(BravaRex.Amr.BinaryReader reader) { return Module1.Read<QuadraticFunction>(reader); }
	internal static Range ahm(byte[] data, bool deepCopy) { return Module1.FromBytes<Range>(data, deepCopy); }
	internal static Range ahm(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Range>(data, deepCopy); }
	internal static Range bmw(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Range>(reader); }
	internal static RangeThresholdParams ahs(byte[] data, bool deepCopy) { return Module1.FromBytes<RangeThresholdParams>(data, deepCopy); }
	internal static RangeThresholdParams ahs(global::Amr.Data data, bool deepCopy) { return Module1.FromData<RangeThresholdParams>(data, deepCopy); }
	internal static RangeThresholdParams bmx(BravaRex.Amr.BinaryReader reader) { return Module1.Read<RangeThresholdParams>(reader); }
	internal static ReadCharactersModelId ahy(byte[] data, bool deepCopy) { return Module1.FromBytes<ReadCharactersModelId>(data, deepCopy); }
	internal static ReadCharactersModelId ahy(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ReadCharactersModelId>(data, deepCopy); }
	internal static ReadCharactersModelId bmy(BravaRex.Amr.BinaryReader reader) { return Module1.Read<ReadCharactersModelId>(reader); }
	internal static StringLabel ant(global::Amr.Data data, bool deepCopy) { return Module1.FromData<StringLabel>(data, deepCopy); }
	internal static Stripe1D anz(byte[] data, bool deepCopy) { return Module1.FromBytes<Stripe1D>(data, deepCopy); }
	internal static Stripe1D anz(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Stripe1D>(data, deepCopy); }
	internal static Stripe1D bnx(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Stripe1D>(reader); }
	internal static StripeScanParams aof(byte[] data, bool deepCopy) { return Module1.FromBytes<StripeScanParams>(data, deepCopy); }
	internal static StripeScanParams aof(global::Amr.Data data, bool deepCopy) { return Module1.FromData<StripeScanParams>(data, deepCopy); }
	internal static StripeScanParams bny(BravaRex.Amr.BinaryReader reader) { return Module1.Read<StripeScanParams>(reader); }
	internal static StripeScanParams3D aol(byte[] data, bool deepCopy) { return Module1.FromBytes<StripeScanParams3D>(data, deepCopy); }
	internal static StripeScanParams3D aol(global::Amr.Data data, bool deepCopy) { return Module1.FromData<StripeScanParams3D>(data, deepCopy); }
	internal static StripeScanParams3D bnz(BravaRex.Amr.BinaryReader reader) { return Module1.Read<StripeScanParams3D>(reader); }
	internal static Surface aor(byte[] data, bool deepCopy) { return Module1.FromBytes<Surface>(data, deepCopy); }
	internal static Surface aor(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Surface>(data, deepCopy); }
	internal static Surface boa(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Surface>(reader); }
	internal static SurfaceCoordinatesFormat aox(byte[] data, bool deepCopy) { return Module1.FromBytes<SurfaceCoordinatesFormat>(data, deepCopy); }
	internal static SurfaceCoordinatesFormat aox(global::Amr.Data data, bool deepCopy) { return Module1.FromData<SurfaceCoordinatesFormat>(data, deepCopy); }
	internal static SurfaceCoordinatesFormat bob(BravaRex.Amr.BinaryReader reader) { return Module1.Read<SurfaceCoordinatesFormat>(reader); }
	internal static SurfaceEdge1D apd(byte[] data, bool deepCopy) { return Module1.FromBytes<SurfaceEdge1D>(data, deepCopy); }
	internal static SurfaceEdge1D apd(global::Amr.Data data, bool deepCopy) { return Module1.FromData<SurfaceEdge1D>(data, deepCopy); }
	internal static SurfaceEdge1D boc(BravaRex.Amr.BinaryReader reader) { return Module1.Read<SurfaceEdge1D>(reader); }
	internal static SurfaceExtremum apj(byte[] data, bool deepCopy) { return Module1.FromBytes<SurfaceExtremum>(data, deepCopy); }
	internal static SurfaceExtremum apj(global::Amr.Data data, bool deepCopy) { return Module1.FromData<SurfaceExtremum>(data, deepCopy); }
	internal static SurfaceExtremum bod(BravaRex.Amr.BinaryReader reader) { return Module1.Read<SurfaceExtremum>(reader); }
	internal static SurfaceFormat app(byte[] data, bool deepCopy) { return Module1.FromBytes<SurfaceFormat>(data, deepCopy); }
	internal static SurfaceFormat app(global::Amr.Data data, bool deepCopy) { return Module1.FromData<SurfaceFormat>(data, deepCopy); }
	internal static SurfaceFormat boe(BravaRex.Amr.BinaryReader reader) { return Module1.Read<SurfaceFormat>(reader); }
	internal static SurfaceLocalExtremaVerification apv(byte[] data, bool deepCopy) { return Module1.FromBytes<SurfaceLocalExtremaVerification>(data, deepCopy); }
	internal static SurfaceLocalExtremaVerification apv(global::Amr.Data data, bool deepCopy) { return Module1.FromData<SurfaceLocalExtremaVerification>(data, deepCopy); }
	internal static SurfaceLocalExtremaVerification bof(BravaRex.Amr.BinaryReader reader) { return Module1.Read<SurfaceLocalExtremaVerification>(reader); }
	internal static SurfaceRidge1D aqb(byte[] data, bool deepCopy) { return Module1.FromBytes<SurfaceRidge1D>(data, deepCopy); }
	internal static SurfaceRidge1D aqb(global::Amr.Data data, bool deepCopy) { return Module1.FromData<SurfaceRidge1D>(data, deepCopy); }
	internal static SurfaceRidge1D bog(BravaRex.Amr.BinaryReader reader) { return Module1.Read<SurfaceRidge1D>(reader); }
	internal static SurfaceStripe1D aqh(byte[] data, bool deepCopy) { return Module1.FromBytes<SurfaceStripe1D>(data, deepCopy); }
	internal static SurfaceStripe1D aqh(global::Amr.Data data, bool deepCopy) { return Module1.FromData<SurfaceStripe1D>(data, deepCopy); }
	internal static SurfaceStripe1D boh(BravaRex.Amr.BinaryReader reader) { return Module1.Read<SurfaceStripe1D>(reader); }
	internal static SvmModel aqn(byte[] data, bool deepCopy) { return Module1.FromBytes<SvmModel>(data, deepCopy); }
	internal static SvmModel aqn(global::Amr.Data data, bool deepCopy) { return Module1.FromData<SvmModel>(data, deepCopy); }
	internal static SvmModel boi(BravaRex.Amr.BinaryReader reader) { return Module1.Read<SvmModel>(reader); }
	internal static TelecentricCameraBasicParams aqt(byte[] data, bool deepCopy) { return Module1.FromBytes<TelecentricCameraBasicParams>(data, deepCopy); }
	internal static TelecentricCameraBasicParams aqt(global::Amr.Data data, bool deepCopy) { return Module1.FromData<TelecentricCameraBasicParams>(data, deepCopy); }
	internal static TelecentricCameraBasicParams boj(BravaRex.Amr.BinaryReader reader) { return Module1.Read<TelecentricCameraBasicParams>(reader); }
	internal static TelecentricCameraModel aqz(byte[] data, bool deepCopy) { return Module1.FromBytes<TelecentricCameraModel>(data, deepCopy); }
	internal static TelecentricCameraModel aqz(global::Amr.Data data, bool deepCopy) { return Module1.FromData<TelecentricCameraModel>(data, deepCopy); }
	internal static TelecentricCameraModel bok(BravaRex.Amr.BinaryReader reader) { return Module1.Read<TelecentricCameraModel>(reader); }
	internal static Tensor arf(byte[] data, bool deepCopy) { return Module1.FromBytes<Tensor>(data, deepCopy); }
	internal static Tensor arf(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Tensor>(data, deepCopy); }
	internal static Tensor bol(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Tensor>(reader); }
	internal static TensorFormat arl(byte[] data, bool deepCopy) { return Module1.FromBytes<TensorFormat>(data, deepCopy); }
	internal static TensorFormat arl(global::Amr.Data data, bool deepCopy) { return Module1.FromData<TensorFormat>(data, deepCopy); }
	internal static TensorFormat bom(BravaRex.Amr.BinaryReader reader) { return Module1.Read<TensorFormat>(reader); }
	internal static TexemModel arr(byte[] data, bool deepCopy) { return Module1.FromBytes<TexemModel>(data, deepCopy); }
	internal static TexemModel arr(global::Amr.Data data, bool deepCopy) { return Module1.FromData<TexemModel>(data, deepCopy); }
	internal static TexemModel bon(BravaRex.Amr.BinaryReader reader) { return Module1.Read<TexemModel>(reader); }
	internal static TextSegmentation arx(byte[] data, bool deepCopy) { return Module1.FromBytes<TextSegmentation>(data, deepCopy); }
	internal static TextSegmentation arx(global::Amr.Data data, bool deepCopy) { return Module1.FromData<TextSegmentation>(data, deepCopy); }
	internal static TextSegmentation boo(BravaRex.Amr.BinaryReader reader) { return Module1.Read<TextSegmentation>(reader); }
	internal static TextSegmentationMethod asd(byte[] data, bool deepCopy) { return Module1.FromBytes<TextSegmentationMethod>(data, deepCopy); }
	internal static TextSegmentationMethod asd(global::Amr.Data data, bool deepCopy) { return Module1.FromData<TextSegmentationMethod>(data, deepCopy); }
	internal static TextSegmentationMethod bop(BravaRex.Amr.BinaryReader reader) { return Module1.Read<TextSegmentationMethod>(reader); }
	internal static TextThresholdingMethod asj(byte[] data, bool deepCopy) { return Module1.FromBytes<TextThresholdingMethod>(data, deepCopy); }
	internal static TextThresholdingMethod asj(global::Amr.Data data, bool deepCopy) { return Module1.FromData<TextThresholdingMethod>(data, deepCopy); }
	internal static TextThresholdingMethod boq(BravaRex.Amr.BinaryReader reader) { return Module1.Read<TextThresholdingMethod>(reader); }
	internal static ThresholdParams asp(byte[] data, bool deepCopy) { return Module1.FromBytes<ThresholdParams>(data, deepCopy); }
	internal static ThresholdParams asp(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ThresholdParams>(data, deepCopy); }
	internal static ThresholdParams bor(BravaRex.Amr.BinaryReader reader) { return Module1.Read<ThresholdParams>(reader); }
	internal static TransformLimits3D asv(byte[] data, bool deepCopy) { return Module1.FromBytes<TransformLimits3D>(data, deepCopy); }
	internal static TransformLimits3D asv(global::Amr.Data data, bool deepCopy) { return Module1.FromData<TransformLimits3D>(data, deepCopy); }
	internal static TransformLimits3D bos(BravaRex.Amr.BinaryReader reader) { return Module1.Read<TransformLimits3D>(reader); }
	internal static TranslationLimits3D atb(byte[] data, bool deepCopy) { return Module1.FromBytes<TranslationLimits3D>(data, deepCopy); }
	internal static TranslationLimits3D atb(global::Amr.Data data, bool deepCopy) { return Module1.FromData<TranslationLimits3D>(data, deepCopy); }
	internal static TranslationLimits3D bot(BravaRex.Amr.BinaryReader reader) { return Module1.Read<TranslationLimits3D>(reader); }
	internal static ValueLimits ath(byte[] data, bool deepCopy) { return Module1.FromBytes<ValueLimits>(data, deepCopy); }
	internal static ValueLimits ath(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ValueLimits>(data, deepCopy); }
	internal static ValueLimits bou(BravaRex.Amr.BinaryReader reader) { return Module1.Read<ValueLimits>(reader); }
	internal static ValueLimits_f64 ato(byte[] data, bool deepCopy) { return Module1.FromBytes<ValueLimits_f64>(data, deepCopy); }
	internal static ValueLimits_f64 ato(global::Amr.Data data, bool deepCopy) { return Module1.FromData<ValueLimits_f64>(data, deepCopy); }
	internal static ValueLimits_f64 bov(BravaRex.Amr.BinaryReader reader) { return Module1.Read<ValueLimits_f64>(reader); }
	internal static Vector2D atu(byte[] data, bool deepCopy) { return Module1.FromBytes<Vector2D>(data, deepCopy); }
	internal static Vector2D atu(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Vector2D>(data, deepCopy); }
	internal static Vector2D bow(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Vector2D>(reader); }
	internal static Vector3D aua(byte[] data, bool deepCopy) { return Module1.FromBytes<Vector3D>(data, deepCopy); }
	internal static Vector3D aua(global::Amr.Data data, bool deepCopy) { return Module1.FromData<Vector3D>(data, deepCopy); }
	internal static Vector3D box(BravaRex.Amr.BinaryReader reader) { return Module1.Read<Vector3D>(reader); }
	internal static WeaverModelId aug(byte[] data, bool deepCopy) { return Module1.FromBytes<WeaverModelId>(data, deepCopy); }
	internal static WeaverModelId aug(global::Amr.Data data, bool deepCopy) { return Module1.FromData<WeaverModelId>(data, deepCopy); }
	internal static WeaverModelId boy(BravaRex.Amr.BinaryReader reader) { return Module1.Read<WeaverModelId>(reader); }
	internal static byte[] aaa(IList<Matrix> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] aaf(MlpModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] aag(IList<MlpModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] aal(Object2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] aam(IList<Object2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] aar(OcrCandidate value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] aas(IList<OcrCandidate> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] aax(OcrDeployHint value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] aay(IList<OcrDeployHint> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] abd(OcrMlpModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] abe(IList<OcrMlpModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] abj(OcrModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] abk(IList<OcrModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] abp(OcrResult value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] abq(IList<OcrResult> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] abv(OcrSvmModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] abw(IList<OcrSvmModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] acb(OutputSurfaceFormat value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] apc(IList<BravaRex.SurfaceCoordinatesFormat> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] aph(BravaRex.SurfaceEdge1D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] api(IList<BravaRex.SurfaceEdge1D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] apn(BravaRex.SurfaceExtremum value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] apo(IList<BravaRex.SurfaceExtremum> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] apt(BravaRex.SurfaceFormat value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] apu(IList<BravaRex.SurfaceFormat> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] apz(BravaRex.SurfaceLocalExtremaVerification value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] aqa(IList<BravaRex.SurfaceLocalExtremaVerification> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] aqf(BravaRex.SurfaceRidge1D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] aqg(IList<BravaRex.SurfaceRidge1D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] aql(BravaRex.SurfaceStripe1D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] aqm(IList<BravaRex.SurfaceStripe1D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] aqr(BravaRex.SvmModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] aqs(IList<BravaRex.SvmModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] aqx(BravaRex.TelecentricCameraBasicParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] aqy(IList<BravaRex.TelecentricCameraBasicParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ard(BravaRex.TelecentricCameraModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] are(IList<BravaRex.TelecentricCameraModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] arj(BravaRex.Tensor value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ark(IList<BravaRex.Tensor> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] arp(BravaRex.TensorFormat value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] arq(IList<BravaRex.TensorFormat> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] arv(BravaRex.TexemModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] arw(IList<BravaRex.TexemModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] asb(BravaRex.TextSegmentation value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] asc(IList<BravaRex.TextSegmentation> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ash(BravaRex.TextSegmentationMethod value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] asi(IList<BravaRex.TextSegmentationMethod> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] asn(BravaRex.TextThresholdingMethod value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] aso(IList<BravaRex.TextThresholdingMethod> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ast(BravaRex.ThresholdParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] asu(IList<BravaRex.ThresholdParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] asz(BravaRex.TransformLimits3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ata(IList<BravaRex.TransformLimits3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] atf(BravaRex.TranslationLimits3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] atg(IList<BravaRex.TranslationLimits3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] atm(BravaRex.ValueLimits value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] atn(IList<BravaRex.ValueLimits> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ats(BravaRex.ValueLimits_f64 value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] att(IList<BravaRex.ValueLimits_f64> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] aty(BravaRex.Vector2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] atz(IList<BravaRex.Vector2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] aue(BravaRex.Vector3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] auf(IList<BravaRex.Vector3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] auk(BravaRex.WeaverModelId value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] aul(IList<BravaRex.WeaverModelId> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] fe(Anchor3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ff(IList<Anchor3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] fk(AnnotatedPoint2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] fl(IList<AnnotatedPoint2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] fq(AnyCameraModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] fr(IList<AnyCameraModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] fw(Arc2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] fx(IList<Arc2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] gc(ArcFittingField value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] gd(IList<ArcFittingField> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] gi(Barcode value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] gj(IList<Barcode> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] go(BarcodeDetectionParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] gp(IList<BarcodeDetectionParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] gu(BarcodeGrades value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] gv(IList<BarcodeGrades> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ha(BarcodeGradingDiagnostic value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] hb(IList<BarcodeGradingDiagnostic> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] hg(BarcodeLength value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] hh(IList<BarcodeLength> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] hn(BarcodeParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ho(IList<BarcodeParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ht(BlobSplittingParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] hu(IList<BlobSplittingParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] hz(Box value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ia(IList<Box> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ig(Box3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ih(IList<Box3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] im(ByteBuffer value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] io(IList<ByteBuffer> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] iu(CharacterFeatures value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] iv(IList<CharacterFeatures> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ja(CharacterSample value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] jb(IList<CharacterSample> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] jg(Circle2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] jh(IList<Circle2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] jm(Circle3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] jn(IList<Circle3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] js(CircleFittingField value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] jt(IList<CircleFittingField> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] jy(ClassConfidence value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] jz(IList<ClassConfidence> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ke(ClassifiedRectangle value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] kf(IList<ClassifiedRectangle> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] kk(ClassifyObjectModelId value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] kl(IList<ClassifyObjectModelId> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] kq(CodabarParameters value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] kr(IList<CodabarParameters> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] kw(Code128Parameters value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] kx(IList<Code128Parameters> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] lc(CodeDetectionParameters value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ld(IList<CodeDetectionParameters> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] li(ColorThresholdParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] lj(IList<ColorThresholdParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] lp(COMModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] lq(IList<COMModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] lv(COMModelFull value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] lw(IList<COMModelFull> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] mb(ConfusionTable value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] mc(IList<ConfusionTable> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] mh(CoordinateSystem2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] mi(IList<CoordinateSystem2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] mn(CudaDevice value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] mo(IList<CudaDevice> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] mt(DataCode value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] mu(IList<DataCode> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] mz(DataMatrix value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] na(IList<DataMatrix> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] nf(DataMatrixCodeParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ng(IList<DataMatrixCodeParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] nl(DataMatrixDetectionParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] nm(IList<DataMatrixDetectionParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] nr(DatamatrixParameters value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ns(IList<DatamatrixParameters> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] nx(DetectAnomalies1ModelId value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ny(IList<DetectAnomalies1ModelId> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] od(DetectAnomalies2ModelId value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] oe(IList<DetectAnomalies2ModelId> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] oj(DetectFeaturesModelId value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ok(IList<DetectFeaturesModelId> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] oq(DrawingStyle value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] os(IList<DrawingStyle> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ox(DynamicThresholdParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] oy(IList<DynamicThresholdParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] pd(Edge1D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] pe(IList<Edge1D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] pj(EdgeGoldenTemplate value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] pk(IList<EdgeGoldenTemplate> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] pp(EdgeModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] pq(IList<EdgeModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] pv(EdgeModel_Elastic value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] pw(IList<EdgeModel_Elastic> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] qb(EdgeModel2 value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] qc(IList<EdgeModel2> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] qh(EdgeScanParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] qi(IList<EdgeScanParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] qn(EdgeScanParams3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] qo(IList<EdgeScanParams3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] qt(Ellipse2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] qu(IList<Ellipse2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] qz(Extremum1D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ra(IList<Extremum1D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] rf(Extremum2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] rg(IList<Extremum2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] rl(FeatureClass value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] rm(IList<FeatureClass> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] rr(Gap1D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] rs(IList<Gap1D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] rx(GoldenTemplate2Model value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ry(IList<GoldenTemplate2Model> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] sd(GoPointPlot value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] se(IList<GoPointPlot> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] sj(GoProfile value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] sk(IList<GoProfile> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] sp(GrayGoldenTemplate value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] sq(IList<GrayGoldenTemplate> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] sv(GrayModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] sw(IList<GrayModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] tb(GrayModel2 value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] tc(IList<GrayModel2> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] th(GS1DatabarParameters value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ti(IList<GS1DatabarParameters> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] tn(Hash value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] to(IList<Hash> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] tt(Heatmap value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] tu(IList<Heatmap> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] tz(Histogram value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ua(IList<Histogram> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] uf(HistogramExtremum value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ug(IList<HistogramExtremum> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ul(HoughCircle value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] um(IList<HoughCircle> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ur(Image value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] us(IList<Image> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] ux(ImageFormat value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] uy(IList<ImageFormat> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] vd(ImageLocalExtremaVerification value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ve(IList<ImageLocalExtremaVerification> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] vj(ImageLocationCoordinateTransform value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] vk(IList<ImageLocationCoordinateTransform> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] vp(ImageValueCoordinateTransform value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] vq(IList<ImageValueCoordinateTransform> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] vv(IntensityThresholdParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] vw(IList<IntensityThresholdParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] wb(Interval value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] wc(IList<Interval> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] wh(KNNModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] wi(IList<KNNModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] wn(LabeledPoint2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] wo(IList<LabeledPoint2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] wt(LensDistortion value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] wu(IList<LensDistortion> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] wz(Line2D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] xa(IList<Line2D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] xf(Line3D value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] xg(IList<Line3D> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] xl(LinearFunction value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] xm(IList<LinearFunction> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] xr(LineScanCameraBasicParams value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] xs(IList<LineScanCameraBasicParams> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] xx(LineScanCameraModel value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] xy(IList<LineScanCameraModel> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] yd(LocalBlindness value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] ye(IList<LocalBlindness> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] yj(LocateObjectsModelId value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] yk(IList<LocateObjectsModelId> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] yp(LocatePointsModelId value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] yq(IList<LocatePointsModelId> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] yv(LocateTextDeployHint value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] yw(IList<LocateTextDeployHint> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] zb(LocateTextModelId value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] zc(IList<LocateTextModelId> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] zh(LocateTextResult value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] zi(IList<LocateTextResult> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] zn(Location value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] zo(IList<Location> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] zt(ManyCodeSettings value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static byte[] zu(IList<ManyCodeSettings> value, bool deepCopy, string typeName) { return Module1.ListToBytes(value, deepCopy, typeName); }
	internal static byte[] zz(Matrix value, bool deepCopy, string typeName) { return Module1.ToBytes(value, deepCopy, typeName); }
	internal static global::Amr.Data aad(MlpModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aae(IList<MlpModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aaj(Object2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aak(IList<Object2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aap(OcrCandidate value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aaq(IList<OcrCandidate> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aav(OcrDeployHint value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aaw(IList<OcrDeployHint> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data abb(OcrMlpModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data abc(IList<OcrMlpModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data abh(OcrModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data abi(IList<OcrModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data abn(OcrResult value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data abo(IList<OcrResult> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data abt(OcrSvmModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data abu(IList<OcrSvmModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data abz(OutputSurfaceFormat value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aca(IList<OutputSurfaceFormat> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data acf(Path value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data acg(IList<Path> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data acl(PathFittingField value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data acm(IList<PathFittingField> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data acr(PCAModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data acs(IList<PCAModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data acx(PDF417Code value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data acy(IList<PDF417Code> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ade(PDF417CodeParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data adf(IList<PDF417CodeParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data adk(PDF417DetectionParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data adl(IList<PDF417DetectionParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data adq(PinholeCameraBasicParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data adr(IList<PinholeCameraBasicParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data adw(PinholeCameraModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data adx(IList<PinholeCameraModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aec(Pixel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aed(IList<Pixel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aei(Plane3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aej(IList<Plane3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aeo(Point2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aep(IList<Point2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aeu(Point3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aev(IList<Point3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data afa(Point3DGrid value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data afb(IList<Point3DGrid> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data afg(PointCloudCoordinateTransform value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data afh(IList<PointCloudCoordinateTransform> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data afm(Position3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data afn(IList<Position3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data afs(PreSplitProcessingParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aft(IList<PreSplitProcessingParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data afy(Profile value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data afz(IList<Profile> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data age(ProfileEdge value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data agf(IList<ProfileEdge> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data agk(ProfileRidge value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data agl(IList<ProfileRidge> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data agq(ProfileSection value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data agr(IList<ProfileSection> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data agw(ProfileStripe value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data agx(IList<ProfileStripe> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ahc(QRCode value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ahd(IList<QRCode> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ahi(QuadraticFunction value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ahj(IList<QuadraticFunction> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aho(Range value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ahp(IList<Range> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ahu(RangeThresholdParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ahv(IList<RangeThresholdParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aia(ReadCharactersModelId value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aib(IList<ReadCharactersModelId> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aig(Rectangle2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aih(IList<Rectangle2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aim(RectificationMap value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ain(IList<RectificationMap> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ais(RectificationTransform value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ait(IList<RectificationTransform> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aiy(Region value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aiz(IList<Region> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aje(RegionProcessingParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ajf(IList<RegionProcessingParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ajk(Ridge1D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ajl(IList<Ridge1D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ajq(RidgeScanParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ajr(IList<RidgeScanParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ajw(RidgeScanParams3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ajx(IList<RidgeScanParams3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data akc(Ring2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data akd(IList<Ring2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aki(RotationLimits3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data akj(IList<RotationLimits3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ako(SamplingParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data akp(IList<SamplingParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data aku(Segment2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data akv(IList<Segment2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ala(Segment3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data alb(IList<Segment3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data arz(TextSegmentation value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data asa(IList<TextSegmentation> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data fc(BravaRex.Anchor3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data fd(IList<BravaRex.Anchor3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data fi(BravaRex.AnnotatedPoint2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data fj(IList<BravaRex.AnnotatedPoint2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data fo(BravaRex.AnyCameraModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data fp(IList<BravaRex.AnyCameraModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data fu(BravaRex.Arc2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data fv(IList<BravaRex.Arc2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ga(BravaRex.ArcFittingField value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data gb(IList<BravaRex.ArcFittingField> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data gg(BravaRex.Barcode value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data gh(IList<BravaRex.Barcode> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data gm(BravaRex.BarcodeDetectionParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data gn(IList<BravaRex.BarcodeDetectionParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data gs(BravaRex.BarcodeGrades value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data gt(IList<BravaRex.BarcodeGrades> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data gy(BravaRex.BarcodeGradingDiagnostic value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data gz(IList<BravaRex.BarcodeGradingDiagnostic> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data he(BravaRex.BarcodeLength value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data hf(IList<BravaRex.BarcodeLength> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data hl(BravaRex.BarcodeParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data hm(IList<BravaRex.BarcodeParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data hr(BravaRex.BlobSplittingParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data hs(IList<BravaRex.BlobSplittingParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data hx(BravaRex.Box value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data hy(IList<BravaRex.Box> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data id(BravaRex.Box3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ie(IList<BravaRex.Box3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ik(BravaRex.ByteBuffer value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data il(IList<BravaRex.ByteBuffer> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ir(BravaRex.CharacterFeatures value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data it(IList<BravaRex.CharacterFeatures> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data iy(BravaRex.CharacterSample value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data iz(IList<BravaRex.CharacterSample> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data je(BravaRex.Circle2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data jf(IList<BravaRex.Circle2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data jk(BravaRex.Circle3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data jl(IList<BravaRex.Circle3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data jq(BravaRex.CircleFittingField value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data jr(IList<BravaRex.CircleFittingField> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data jw(BravaRex.ClassConfidence value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data jx(IList<BravaRex.ClassConfidence> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data kc(BravaRex.ClassifiedRectangle value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data kd(IList<BravaRex.ClassifiedRectangle> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ki(BravaRex.ClassifyObjectModelId value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data kj(IList<BravaRex.ClassifyObjectModelId> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ko(BravaRex.CodabarParameters value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data kp(IList<BravaRex.CodabarParameters> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ku(BravaRex.Code128Parameters value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data kv(IList<BravaRex.Code128Parameters> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data la(BravaRex.CodeDetectionParameters value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data lb(IList<BravaRex.CodeDetectionParameters> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data lg(BravaRex.ColorThresholdParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data lh(IList<BravaRex.ColorThresholdParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data lm(BravaRex.COMModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ln(IList<BravaRex.COMModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data lt(BravaRex.COMModelFull value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data lu(IList<BravaRex.COMModelFull> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data lz(BravaRex.ConfusionTable value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ma(IList<BravaRex.ConfusionTable> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data mf(BravaRex.CoordinateSystem2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data mg(IList<CoordinateSystem2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ml(CudaDevice value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data mm(IList<CudaDevice> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data mr(DataCode value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ms(IList<DataCode> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data mx(DataMatrix value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data my(IList<DataMatrix> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data nd(DataMatrixCodeParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ne(IList<DataMatrixCodeParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data nj(DataMatrixDetectionParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data nk(IList<DataMatrixDetectionParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data np(DatamatrixParameters value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data nq(IList<DatamatrixParameters> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data nv(DetectAnomalies1ModelId value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data nw(IList<DetectAnomalies1ModelId> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ob(DetectAnomalies2ModelId value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data oc(IList<DetectAnomalies2ModelId> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data oh(DetectFeaturesModelId value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data oi(IList<DetectFeaturesModelId> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data oo(DrawingStyle value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data op(IList<DrawingStyle> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ov(DynamicThresholdParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ow(IList<DynamicThresholdParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data pb(Edge1D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data pc(IList<Edge1D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ph(EdgeGoldenTemplate value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data pi(IList<EdgeGoldenTemplate> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data pn(EdgeModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data po(IList<EdgeModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data pt(EdgeModel_Elastic value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data pu(IList<EdgeModel_Elastic> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data pz(EdgeModel2 value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data qa(IList<EdgeModel2> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data qf(EdgeScanParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data qg(IList<EdgeScanParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ql(EdgeScanParams3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data qm(IList<EdgeScanParams3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data qr(Ellipse2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data qs(IList<Ellipse2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data qx(Extremum1D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data qy(IList<Extremum1D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data rd(Extremum2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data re(IList<Extremum2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data rj(FeatureClass value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data rk(IList<FeatureClass> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data rp(Gap1D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data rq(IList<Gap1D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data rv(GoldenTemplate2Model value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data rw(IList<GoldenTemplate2Model> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data sb(GoPointPlot value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data sc(IList<GoPointPlot> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data sh(GoProfile value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data si(IList<GoProfile> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data sn(GrayGoldenTemplate value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data so(IList<GrayGoldenTemplate> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data st(GrayModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data su(IList<GrayModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data sz(GrayModel2 value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ta(IList<GrayModel2> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data tf(GS1DatabarParameters value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data tg(IList<GS1DatabarParameters> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data tl(Hash value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data tm(IList<Hash> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data tr(Heatmap value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ts(IList<Heatmap> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data tx(Histogram value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ty(IList<Histogram> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ud(HistogramExtremum value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ue(IList<HistogramExtremum> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data uj(HoughCircle value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data uk(IList<HoughCircle> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data up(Image value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data uq(IList<Image> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data uv(ImageFormat value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data uw(IList<ImageFormat> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data vb(ImageLocalExtremaVerification value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data vc(IList<ImageLocalExtremaVerification> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data vh(ImageLocationCoordinateTransform value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data vi(IList<ImageLocationCoordinateTransform> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data vn(ImageValueCoordinateTransform value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data vo(IList<ImageValueCoordinateTransform> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data vt(IntensityThresholdParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data vu(IList<IntensityThresholdParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data vz(Interval value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data wa(IList<Interval> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data wf(KNNModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data wg(IList<KNNModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data wl(LabeledPoint2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data wm(IList<LabeledPoint2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data wr(LensDistortion value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data ws(IList<LensDistortion> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data wx(Line2D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data wy(IList<Line2D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data xd(Line3D value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data xe(IList<Line3D> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data xj(LinearFunction value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data xk(IList<LinearFunction> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data xp(LineScanCameraBasicParams value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data xq(IList<LineScanCameraBasicParams> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data xv(LineScanCameraModel value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data xw(IList<LineScanCameraModel> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data yb(LocalBlindness value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data yc(IList<LocalBlindness> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data yh(LocateObjectsModelId value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data yi(IList<LocateObjectsModelId> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data yn(LocatePointsModelId value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data yo(IList<LocatePointsModelId> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data yt(LocateTextDeployHint value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data yu(IList<LocateTextDeployHint> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data yz(LocateTextModelId value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data za(IList<LocateTextModelId> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data zf(LocateTextResult value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data zg(IList<LocateTextResult> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data zl(Location value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data zm(IList<Location> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data zr(ManyCodeSettings value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data zs(IList<ManyCodeSettings> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static global::Amr.Data zx(Matrix value, bool deepCopy, string typeName) { return Module1.ToData(value, deepCopy, typeName); }
	internal static global::Amr.Data zy(IList<Matrix> value, bool deepCopy, string typeName) { return Module1.ListToData(value, deepCopy, typeName); }
	internal static void ReadArc2DsFromData_(BravaRex.Amr.BinaryReader reader, IList<Arc2D> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadArcFittingFieldsFromData_(BravaRex.Amr.BinaryReader reader, IList<ArcFittingField> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadBarcodeDetectionParamsFromData_(BravaRex.Amr.BinaryReader reader, IList<BarcodeDetectionParams> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadBarcodeGradesFromData_(BravaRex.Amr.BinaryReader reader, IList<BarcodeGrades> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadBarcodeGradingDiagnosticsFromData_(BravaRex.Amr.BinaryReader reader, IList<BarcodeGradingDiagnostic> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadBarcodeLengthsFromData_(BravaRex.Amr.BinaryReader reader, IList<BarcodeLength> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadBarcodeParamsFromData_(BravaRex.Amr.BinaryReader reader, IList<BarcodeParams> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadBarcodesFromData_(BravaRex.Amr.BinaryReader reader, IList<Barcode> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadBlobSplittingParamsFromData_(BravaRex.Amr.BinaryReader reader, IList<BlobSplittingParams> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadBox3DsFromData_(BravaRex.Amr.BinaryReader reader, IList<Box3D> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadBoxesFromData_(BravaRex.Amr.BinaryReader reader, IList<Box> collection) { Module1.ReadList(reader, collection); }
	internal static void ReadByteBuffersFromData_(BravaRex.Amr.BinaryReader reader, IList<ByteBuffer> collection) { Module1.ReadList(reader, collection); }
	internal static void ToArc2DList(byte[] data, bool deepCopy, IList<Arc2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToArcFittingFieldList(byte[] data, bool deepCopy, IList<ArcFittingField> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToArcFittingFieldList(global::Amr.Data data, bool deepCopy, IList<ArcFittingField> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ToBarcodeDetectionParamsList(byte[] data, bool deepCopy, IList<BarcodeDetectionParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToBarcodeDetectionParamsList(global::Amr.Data data, bool deepCopy, IList<BarcodeDetectionParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ToBarcodeGradesList(byte[] data, bool deepCopy, IList<BarcodeGrades> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToBarcodeGradesList(global::Amr.Data data, bool deepCopy, IList<BarcodeGrades> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ToBarcodeGradingDiagnosticList(byte[] data, bool deepCopy, IList<BarcodeGradingDiagnostic> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToBarcodeGradingDiagnosticList(global::Amr.Data data, bool deepCopy, IList<BarcodeGradingDiagnostic> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ToBarcodeLengthList(byte[] data, bool deepCopy, IList<BarcodeLength> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToBarcodeLengthList(global::Amr.Data data, bool deepCopy, IList<BarcodeLength> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ToBarcodeList(byte[] data, bool deepCopy, IList<Barcode> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToBarcodeList(global::Amr.Data data, bool deepCopy, IList<Barcode> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ToBarcodeParamsList(byte[] data, bool deepCopy, IList<BarcodeParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToBarcodeParamsList(global::Amr.Data data, bool deepCopy, IList<BarcodeParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ToBlobSplittingParamsList(byte[] data, bool deepCopy, IList<BlobSplittingParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToBlobSplittingParamsList(global::Amr.Data data, bool deepCopy, IList<BlobSplittingParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ToBox3DList(byte[] data, bool deepCopy, IList<Box3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToBox3DList(global::Amr.Data data, bool deepCopy, IList<Box3D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ToBoxList(byte[] data, bool deepCopy, IList<Box> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToBoxList(global::Amr.Data data, bool deepCopy, IList<Box> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ToByteBufferList(byte[] data, bool deepCopy, IList<ByteBuffer> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ToByteBufferList(global::Amr.Data data, bool deepCopy, IList<ByteBuffer> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ToCharacterFeaturesList(global::Amr.Data data, bool deepCopy, IList<CharacterFeatures> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void aff(byte[] data, bool deepCopy, IList<PointCloudCoordinateTransform> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void aff(global::Amr.Data data, bool deepCopy, IList<PointCloudCoordinateTransform> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void afl(byte[] data, bool deepCopy, IList<Position3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void afl(global::Amr.Data data, bool deepCopy, IList<Position3D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void afr(byte[] data, bool deepCopy, IList<PreSplitProcessingParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void afr(global::Amr.Data data, bool deepCopy, IList<PreSplitProcessingParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void afx(byte[] data, bool deepCopy, IList<Profile> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void afx(global::Amr.Data data, bool deepCopy, IList<Profile> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void agd(byte[] data, bool deepCopy, IList<ProfileEdge> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void agd(global::Amr.Data data, bool deepCopy, IList<ProfileEdge> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void agj(byte[] data, bool deepCopy, IList<ProfileRidge> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void agj(global::Amr.Data data, bool deepCopy, IList<ProfileRidge> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void agp(byte[] data, bool deepCopy, IList<ProfileSection> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void agp(global::Amr.Data data, bool deepCopy, IList<ProfileSection> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void agv(byte[] data, bool deepCopy, IList<ProfileStripe> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void agv(global::Amr.Data data, bool deepCopy, IList<ProfileStripe> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ahb(byte[] data, bool deepCopy, IList<QRCode> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ahb(global::Amr.Data data, bool deepCopy, IList<QRCode> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ahh(byte[] data, bool deepCopy, IList<QuadraticFunction> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ahh(global::Amr.Data data, bool deepCopy, IList<QuadraticFunction> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ahn(byte[] data, bool deepCopy, IList<Range> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ahn(global::Amr.Data data, bool deepCopy, IList<Range> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void aht(byte[] data, bool deepCopy, IList<RangeThresholdParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void aht(global::Amr.Data data, bool deepCopy, IList<RangeThresholdParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void anu(byte[] data, bool deepCopy, IList<StringLabel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void anu(global::Amr.Data data, bool deepCopy, IList<StringLabel> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void aoa(byte[] data, bool deepCopy, IList<Stripe1D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void aoa(global::Amr.Data data, bool deepCopy, IList<Stripe1D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void aog(byte[] data, bool deepCopy, IList<StripeScanParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void aog(global::Amr.Data data, bool deepCopy, IList<StripeScanParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void aom(byte[] data, bool deepCopy, IList<StripeScanParams3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void aom(global::Amr.Data data, bool deepCopy, IList<StripeScanParams3D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void aos(byte[] data, bool deepCopy, IList<Surface> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void aos(global::Amr.Data data, bool deepCopy, IList<Surface> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void aoy(byte[] data, bool deepCopy, IList<SurfaceCoordinatesFormat> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void aoy(global::Amr.Data data, bool deepCopy, IList<SurfaceCoordinatesFormat> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ape(byte[] data, bool deepCopy, IList<SurfaceEdge1D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ape(global::Amr.Data data, bool deepCopy, IList<SurfaceEdge1D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void apk(byte[] data, bool deepCopy, IList<SurfaceExtremum> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void apk(global::Amr.Data data, bool deepCopy, IList<SurfaceExtremum> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void apq(byte[] data, bool deepCopy, IList<SurfaceFormat> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void apq(global::Amr.Data data, bool deepCopy, IList<SurfaceFormat> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void apw(byte[] data, bool deepCopy, IList<SurfaceLocalExtremaVerification> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void apw(global::Amr.Data data, bool deepCopy, IList<SurfaceLocalExtremaVerification> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void aqc(byte[] data, bool deepCopy, IList<SurfaceRidge1D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void aqc(global::Amr.Data data, bool deepCopy, IList<SurfaceRidge1D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void aqi(byte[] data, bool deepCopy, IList<SurfaceStripe1D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void aqi(global::Amr.Data data, bool deepCopy, IList<SurfaceStripe1D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void aqo(byte[] data, bool deepCopy, IList<SvmModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void aqo(global::Amr.Data data, bool deepCopy, IList<SvmModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void aqu(byte[] data, bool deepCopy, IList<TelecentricCameraBasicParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void aqu(global::Amr.Data data, bool deepCopy, IList<TelecentricCameraBasicParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ara(byte[] data, bool deepCopy, IList<TelecentricCameraModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ara(global::Amr.Data data, bool deepCopy, IList<TelecentricCameraModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void arg(byte[] data, bool deepCopy, IList<Tensor> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void arg(global::Amr.Data data, bool deepCopy, IList<Tensor> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void arm(byte[] data, bool deepCopy, IList<TensorFormat> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void arm(global::Amr.Data data, bool deepCopy, IList<TensorFormat> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ars(byte[] data, bool deepCopy, IList<TexemModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ars(global::Amr.Data data, bool deepCopy, IList<TexemModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ary(byte[] data, bool deepCopy, IList<TextSegmentation> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ary(global::Amr.Data data, bool deepCopy, IList<TextSegmentation> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ase(byte[] data, bool deepCopy, IList<TextSegmentationMethod> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ase(global::Amr.Data data, bool deepCopy, IList<TextSegmentationMethod> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ask(byte[] data, bool deepCopy, IList<TextThresholdingMethod> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ask(global::Amr.Data data, bool deepCopy, IList<TextThresholdingMethod> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void asq(byte[] data, bool deepCopy, IList<ThresholdParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void asq(global::Amr.Data data, bool deepCopy, IList<ThresholdParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void asw(byte[] data, bool deepCopy, IList<TransformLimits3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void asw(global::Amr.Data data, bool deepCopy, IList<TransformLimits3D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void atc(byte[] data, bool deepCopy, IList<TranslationLimits3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void atc(global::Amr.Data data, bool deepCopy, IList<TranslationLimits3D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ati(byte[] data, bool deepCopy, IList<ValueLimits> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ati(global::Amr.Data data, bool deepCopy, IList<ValueLimits> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void atp(byte[] data, bool deepCopy, IList<ValueLimits_f64> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void atp(global::Amr.Data data, bool deepCopy, IList<ValueLimits_f64> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void atv(byte[] data, bool deepCopy, IList<Vector2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void atv(global::Amr.Data data, bool deepCopy, IList<Vector2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void aub(byte[] data, bool deepCopy, IList<Vector3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void aub(global::Amr.Data data, bool deepCopy, IList<Vector3D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void auh(byte[] data, bool deepCopy, IList<WeaverModelId> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void auh(global::Amr.Data data, bool deepCopy, IList<WeaverModelId> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void aum(BravaRex.Amr.BinaryReader reader, IList<WeaverModelId> collection) { Module1.ReadList(reader, collection); }
	internal static void auo(BravaRex.Amr.BinaryReader reader, IList<Vector3D> collection) { Module1.ReadList(reader, collection); }
	internal static void auq(BravaRex.Amr.BinaryReader reader, IList<Vector2D> collection) { Module1.ReadList(reader, collection); }
	internal static void aus(BravaRex.Amr.BinaryReader reader, IList<ValueLimits_f64> collection) { Module1.ReadList(reader, collection); }
	internal static void awi(BravaRex.Amr.BinaryReader reader, IList<Surface> collection) { Module1.ReadList(reader, collection); }
	internal static void awk(BravaRex.Amr.BinaryReader reader, IList<StripeScanParams3D> collection) { Module1.ReadList(reader, collection); }
	internal static void awm(BravaRex.Amr.BinaryReader reader, IList<StripeScanParams> collection) { Module1.ReadList(reader, collection); }
	internal static void awo(BravaRex.Amr.BinaryReader reader, IList<Stripe1D> collection) { Module1.ReadList(reader, collection); }
	internal static void awq(BravaRex.Amr.BinaryReader reader, IList<StringLabel> collection) { Module1.ReadList(reader, collection); }
	internal static void ayo(BravaRex.Amr.BinaryReader reader, IList<BravaRex.ReadCharactersModelId> value) { Module1.ReadList(reader, value); }
	internal static void ayq(BravaRex.Amr.BinaryReader reader, IList<RangeThresholdParams> collection) { Module1.ReadList(reader, collection); }
	internal static void ayr(BravaRex.Amr.BinaryWriter writer, IList<BravaRex.RangeThresholdParams> value) { Module1.WriteList(writer, value); }
	internal static void ays(BravaRex.Amr.BinaryReader reader, IList<Range> collection) { Module1.ReadList(reader, collection); }
	internal static void ayt(BravaRex.Amr.BinaryWriter writer, IList<BravaRex.Range> value) { Module1.WriteList(writer, value); }
	internal static void ayu(BravaRex.Amr.BinaryReader reader, IList<QuadraticFunction> collection) { Module1.ReadList(reader, collection); }
	internal static void ayv(BravaRex.Amr.BinaryWriter writer, IList<BravaRex.QuadraticFunction> value) { Module1.WriteList(writer, value); }
	internal static void ayw(BravaRex.Amr.BinaryReader reader, IList<QRCode> collection) { Module1.ReadList(reader, collection); }
	internal static void ayy(BravaRex.Amr.BinaryReader reader, IList<ProfileStripe> collection) { Module1.ReadList(reader, collection); }
	internal static void aza(BravaRex.Amr.BinaryReader reader, IList<ProfileSection> collection) { Module1.ReadList(reader, collection); }
	internal static void azc(BravaRex.Amr.BinaryReader reader, IList<ProfileRidge> collection) { Module1.ReadList(reader, collection); }
	internal static void aze(BravaRex.Amr.BinaryReader reader, IList<ProfileEdge> collection) { Module1.ReadList(reader, collection); }
	internal static void azf(BravaRex.Amr.BinaryWriter writer, IList<BravaRex.ProfileEdge> value) { Module1.WriteList(writer, value); }
	internal static void azg(BravaRex.Amr.BinaryReader reader, IList<Profile> collection) { Module1.ReadList(reader, collection); }
	internal static void azh(BravaRex.Amr.BinaryWriter writer, IList<BravaRex.Profile> value) { Module1.WriteList(writer, value); }
	internal static void azi(BravaRex.Amr.BinaryReader reader, IList<PreSplitProcessingParams> collection) { Module1.ReadList(reader, collection); }
	internal static void azj(BravaRex.Amr.BinaryWriter writer, IList<BravaRex.PreSplitProcessingParams> value) { Module1.WriteList(writer, value); }
	internal static void azk(BravaRex.Amr.BinaryReader reader, IList<Position3D> collection) { Module1.ReadList(reader, collection); }
	internal static void azm(BravaRex.Amr.BinaryReader reader, IList<PointCloudCoordinateTransform> collection) { Module1.ReadList(reader, collection); }
	internal static void bdi(BravaRex.Amr.BinaryReader reader, IList<BravaRex.Heatmap> collection) { Module1.ReadList(reader, collection); }
	internal static void bdk(BravaRex.Amr.BinaryReader reader, IList<BravaRex.Hash> collection) { Module1.ReadList(reader, collection); }
	internal static void bdm(BravaRex.Amr.BinaryReader reader, IList<BravaRex.GS1DatabarParameters> collection) { Module1.ReadList(reader, collection); }
	internal static void bdo(BravaRex.Amr.BinaryReader reader, IList<BravaRex.GrayModel2> collection) { Module1.ReadList(reader, collection); }
	internal static void bdq(BravaRex.Amr.BinaryReader reader, IList<BravaRex.GrayModel> collection) { Module1.ReadList(reader, collection); }
	internal static void bds(BravaRex.Amr.BinaryReader reader, IList<BravaRex.GrayGoldenTemplate> collection) { Module1.ReadList(reader, collection); }
	internal static void bdu(BravaRex.Amr.BinaryReader reader, IList<BravaRex.GoProfile> collection) { Module1.ReadList(reader, collection); }
	internal static void bdw(BravaRex.Amr.BinaryReader reader, IList<BravaRex.GoPointPlot> collection) { Module1.ReadList(reader, collection); }
	internal static void bdy(BravaRex.Amr.BinaryReader reader, IList<BravaRex.GoldenTemplate2Model> collection) { Module1.ReadList(reader, collection); }
	internal static void bea(BravaRex.Amr.BinaryReader reader, IList<BravaRex.Gap1D> collection) { Module1.ReadList(reader, collection); }
	internal static void bec(BravaRex.Amr.BinaryReader reader, IList<BravaRex.FeatureClass> collection) { Module1.ReadList(reader, collection); }
	internal static void bee(BravaRex.Amr.BinaryReader reader, IList<BravaRex.Extremum2D> collection) { Module1.ReadList(reader, collection); }
	internal static void beg(BravaRex.Amr.BinaryReader reader, IList<Extremum1D> collection) { Module1.ReadList(reader, collection); }
	internal static void bei(BravaRex.Amr.BinaryReader reader, IList<Ellipse2D> collection) { Module1.ReadList(reader, collection); }
	internal static void bek(BravaRex.Amr.BinaryReader reader, IList<EdgeScanParams3D> collection) { Module1.ReadList(reader, collection); }
	internal static void bem(BravaRex.Amr.BinaryReader reader, IList<EdgeScanParams> collection) { Module1.ReadList(reader, collection); }
	internal static void beo(BravaRex.Amr.BinaryReader reader, IList<EdgeModel2> collection) { Module1.ReadList(reader, collection); }
	internal static void beq(BravaRex.Amr.BinaryReader reader, IList<EdgeModel_Elastic> collection) { Module1.ReadList(reader, collection); }
	internal static void bes(BravaRex.Amr.BinaryReader reader, IList<EdgeModel> collection) { Module1.ReadList(reader, collection); }
	internal static void beu(BravaRex.Amr.BinaryReader reader, IList<EdgeGoldenTemplate> collection) { Module1.ReadList(reader, collection); }
	internal static void bew(BravaRex.Amr.BinaryReader reader, IList<Edge1D> collection) { Module1.ReadList(reader, collection); }
	internal static void bey(BravaRex.Amr.BinaryReader reader, IList<DynamicThresholdParams> collection) { Module1.ReadList(reader, collection); }
	internal static void bfa(BravaRex.Amr.BinaryReader reader, IList<DrawingStyle> collection) { Module1.ReadList(reader, collection); }
	internal static void bfc(BravaRex.Amr.BinaryReader reader, IList<DetectFeaturesModelId> collection) { Module1.ReadList(reader, collection); }
	internal static void bfe(BravaRex.Amr.BinaryReader reader, IList<DetectAnomalies2ModelId> collection) { Module1.ReadList(reader, collection); }
	internal static void bfg(BravaRex.Amr.BinaryReader reader, IList<DetectAnomalies1ModelId> collection) { Module1.ReadList(reader, collection); }
	internal static void bfi(BravaRex.Amr.BinaryReader reader, IList<DatamatrixParameters> collection) { Module1.ReadList(reader, collection); }
	internal static void bfk(BravaRex.Amr.BinaryReader reader, IList<DataMatrixDetectionParams> collection) { Module1.ReadList(reader, collection); }
	internal static void bfm(BravaRex.Amr.BinaryReader reader, IList<DataMatrixCodeParams> collection) { Module1.ReadList(reader, collection); }
	internal static void bfo(BravaRex.Amr.BinaryReader reader, IList<DataMatrix> collection) { Module1.ReadList(reader, collection); }
	internal static void bfq(BravaRex.Amr.BinaryReader reader, IList<DataCode> collection) { Module1.ReadList(reader, collection); }
	internal static void bfs(BravaRex.Amr.BinaryReader reader, IList<CudaDevice> collection) { Module1.ReadList(reader, collection); }
	internal static void bfu(BravaRex.Amr.BinaryReader reader, IList<CoordinateSystem2D> collection) { Module1.ReadList(reader, collection); }
	internal static void fh(byte[] data, bool deepCopy, IList<AnnotatedPoint2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void fh(global::Amr.Data data, bool deepCopy, IList<AnnotatedPoint2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void fn(byte[] data, bool deepCopy, IList<AnyCameraModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void fn(global::Amr.Data data, bool deepCopy, IList<AnyCameraModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ft(global::Amr.Data data, bool deepCopy, IList<Arc2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void iq(byte[] data, bool deepCopy, IList<CharacterFeatures> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ix(byte[] data, bool deepCopy, IList<CharacterSample> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ix(global::Amr.Data data, bool deepCopy, IList<CharacterSample> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void jd(byte[] data, bool deepCopy, IList<Circle2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void jd(global::Amr.Data data, bool deepCopy, IList<Circle2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void jj(byte[] data, bool deepCopy, IList<Circle3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void jj(global::Amr.Data data, bool deepCopy, IList<Circle3D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void jp(byte[] data, bool deepCopy, IList<CircleFittingField> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void jp(global::Amr.Data data, bool deepCopy, IList<CircleFittingField> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void jv(byte[] data, bool deepCopy, IList<ClassConfidence> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void jv(global::Amr.Data data, bool deepCopy, IList<ClassConfidence> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void kb(byte[] data, bool deepCopy, IList<ClassifiedRectangle> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void kb(global::Amr.Data data, bool deepCopy, IList<ClassifiedRectangle> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void kh(byte[] data, bool deepCopy, IList<ClassifyObjectModelId> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void kh(global::Amr.Data data, bool deepCopy, IList<ClassifyObjectModelId> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void kn(byte[] data, bool deepCopy, IList<CodabarParameters> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void kn(global::Amr.Data data, bool deepCopy, IList<CodabarParameters> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void kt(byte[] data, bool deepCopy, IList<Code128Parameters> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void kt(global::Amr.Data data, bool deepCopy, IList<Code128Parameters> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void kz(byte[] data, bool deepCopy, IList<CodeDetectionParameters> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void kz(global::Amr.Data data, bool deepCopy, IList<CodeDetectionParameters> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void lf(byte[] data, bool deepCopy, IList<ColorThresholdParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void lf(global::Amr.Data data, bool deepCopy, IList<ColorThresholdParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ll(byte[] data, bool deepCopy, IList<COMModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ll(global::Amr.Data data, bool deepCopy, IList<COMModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ls(byte[] data, bool deepCopy, IList<COMModelFull> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ls(global::Amr.Data data, bool deepCopy, IList<COMModelFull> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ly(byte[] data, bool deepCopy, IList<ConfusionTable> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ly(global::Amr.Data data, bool deepCopy, IList<ConfusionTable> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void me(byte[] data, bool deepCopy, IList<CoordinateSystem2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void me(global::Amr.Data data, bool deepCopy, IList<CoordinateSystem2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void mk(byte[] data, bool deepCopy, IList<CudaDevice> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void mk(global::Amr.Data data, bool deepCopy, IList<CudaDevice> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void mq(byte[] data, bool deepCopy, IList<DataCode> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void mq(global::Amr.Data data, bool deepCopy, IList<DataCode> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void mw(byte[] data, bool deepCopy, IList<DataMatrix> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void mw(global::Amr.Data data, bool deepCopy, IList<DataMatrix> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void nc(byte[] data, bool deepCopy, IList<DataMatrixCodeParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void nc(global::Amr.Data data, bool deepCopy, IList<DataMatrixCodeParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ni(byte[] data, bool deepCopy, IList<DataMatrixDetectionParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ni(global::Amr.Data data, bool deepCopy, IList<DataMatrixDetectionParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void no(byte[] data, bool deepCopy, IList<DatamatrixParameters> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void no(global::Amr.Data data, bool deepCopy, IList<DatamatrixParameters> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void nu(byte[] data, bool deepCopy, IList<DetectAnomalies1ModelId> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void nu(global::Amr.Data data, bool deepCopy, IList<DetectAnomalies1ModelId> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void oa(byte[] data, bool deepCopy, IList<DetectAnomalies2ModelId> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void oa(global::Amr.Data data, bool deepCopy, IList<DetectAnomalies2ModelId> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void og(byte[] data, bool deepCopy, IList<DetectFeaturesModelId> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void og(global::Amr.Data data, bool deepCopy, IList<DetectFeaturesModelId> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void om(byte[] data, bool deepCopy, IList<DrawingStyle> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void om(global::Amr.Data data, bool deepCopy, IList<DrawingStyle> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ou(byte[] data, bool deepCopy, IList<DynamicThresholdParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ou(global::Amr.Data data, bool deepCopy, IList<DynamicThresholdParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void pa(byte[] data, bool deepCopy, IList<Edge1D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void pa(global::Amr.Data data, bool deepCopy, IList<Edge1D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void pg(byte[] data, bool deepCopy, IList<EdgeGoldenTemplate> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void pg(global::Amr.Data data, bool deepCopy, IList<EdgeGoldenTemplate> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void pm(byte[] data, bool deepCopy, IList<EdgeModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void pm(global::Amr.Data data, bool deepCopy, IList<EdgeModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ps(byte[] data, bool deepCopy, IList<EdgeModel_Elastic> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ps(global::Amr.Data data, bool deepCopy, IList<EdgeModel_Elastic> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void py(byte[] data, bool deepCopy, IList<EdgeModel2> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void py(global::Amr.Data data, bool deepCopy, IList<EdgeModel2> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void qe(byte[] data, bool deepCopy, IList<EdgeScanParams> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void qe(global::Amr.Data data, bool deepCopy, IList<EdgeScanParams> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void qk(byte[] data, bool deepCopy, IList<EdgeScanParams3D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void qk(global::Amr.Data data, bool deepCopy, IList<EdgeScanParams3D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void qq(byte[] data, bool deepCopy, IList<Ellipse2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void qq(global::Amr.Data data, bool deepCopy, IList<Ellipse2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void qw(byte[] data, bool deepCopy, IList<Extremum1D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void qw(global::Amr.Data data, bool deepCopy, IList<Extremum1D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void rc(byte[] data, bool deepCopy, IList<BravaRex.Extremum2D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void rc(global::Amr.Data data, bool deepCopy, IList<BravaRex.Extremum2D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ri(byte[] data, bool deepCopy, IList<BravaRex.FeatureClass> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ri(global::Amr.Data data, bool deepCopy, IList<BravaRex.FeatureClass> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ro(byte[] data, bool deepCopy, IList<BravaRex.Gap1D> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ro(global::Amr.Data data, bool deepCopy, IList<BravaRex.Gap1D> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ru(byte[] data, bool deepCopy, IList<BravaRex.GoldenTemplate2Model> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ru(global::Amr.Data data, bool deepCopy, IList<BravaRex.GoldenTemplate2Model> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void sa(byte[] data, bool deepCopy, IList<BravaRex.GoPointPlot> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void sa(global::Amr.Data data, bool deepCopy, IList<BravaRex.GoPointPlot> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void sg(byte[] data, bool deepCopy, IList<BravaRex.GoProfile> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void sg(global::Amr.Data data, bool deepCopy, IList<BravaRex.GoProfile> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void sm(byte[] data, bool deepCopy, IList<BravaRex.GrayGoldenTemplate> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void sm(global::Amr.Data data, bool deepCopy, IList<BravaRex.GrayGoldenTemplate> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void ss(byte[] data, bool deepCopy, IList<BravaRex.GrayModel> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void ss(global::Amr.Data data, bool deepCopy, IList<BravaRex.GrayModel> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void sy(byte[] data, bool deepCopy, IList<BravaRex.GrayModel2> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void sy(global::Amr.Data data, bool deepCopy, IList<BravaRex.GrayModel2> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void te(byte[] data, bool deepCopy, IList<BravaRex.GS1DatabarParameters> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void te(global::Amr.Data data, bool deepCopy, IList<BravaRex.GS1DatabarParameters> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void tk(byte[] data, bool deepCopy, IList<BravaRex.Hash> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void tk(global::Amr.Data data, bool deepCopy, IList<BravaRex.Hash> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void tq(byte[] data, bool deepCopy, IList<BravaRex.Heatmap> collection) { Module1.BytesToList(data, deepCopy, collection); }
	internal static void tq(global::Amr.Data data, bool deepCopy, IList<BravaRex.Heatmap> collection) { Module1.DataToList(data, deepCopy, collection); }
	internal static void tw(global::Amr.Data data, bool deepCopy, IList<BravaRex.Histogram> collection) { Module1.DataToList(data, deepCopy, collection); }
}
