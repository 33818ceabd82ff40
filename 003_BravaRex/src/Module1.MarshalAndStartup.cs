using System;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BravaRex;

partial class Module1
{
/// <summary>
/// These are the loader's DllMain reason codes, compared against __scrt_native_dllmain_reason.
/// </summary>
private const uint DLL_PROCESS_DETACH = 0;
private const uint DLL_PROCESS_ATTACH = 1;

/// <summary>
/// Native operator delete with a size argument. The pointer must come from the matching native
/// allocator.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig),
    SuppressUnmanagedCodeSecurity]
internal static unsafe void delete(void* p0, ulong p1) => FreeNative(p0);

/// <summary>
/// Native operator delete without a size argument. The pointer must come from the matching native
/// allocator.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig),
    SuppressUnmanagedCodeSecurity]
internal static unsafe void delete(void* p0) => FreeNative(p0);

/// <summary>
/// Read* helpers build a new managed object from the native struct at the pointer. The bool
/// argument is never read. A null pointer is passed on to the constructor without any check.
/// </summary>
internal static unsafe BravaRex.Line2D ReadLine2D(selriren.Line2D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.Line2D(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `Line2D` from managed to unmanaged types.
internal static unsafe selriren.Line2D* WriteLine2D(
    selriren.Line2D* a,
    BravaRex.Line2D value)
{
    value.Marshal(a);
    return a;
}

/// <summary>
/// Get*Native helpers reject null with ArgumentNullException and then return the native pointer
/// held by the managed wrapper. The wrapper keeps ownership, so it must stay alive for as long as
/// the pointer is used.
/// </summary>
internal static unsafe selriren.LensDistortion* GetLensDistortionNative(
    BravaRex.LensDistortion value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe BravaRex.LabeledPoint2D ReadLabeledPoint2D(selriren.LabeledPoint2D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.LabeledPoint2D(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `LabeledPoint2D` from managed to unmanaged types.
internal static unsafe selriren.LabeledPoint2D* WriteLabeledPoint2D(
    selriren.LabeledPoint2D* a,
    BravaRex.LabeledPoint2D value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe selriren.KNNModel* GetKnnModelNative(
    BravaRex.KNNModel value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe BravaRex.Interval ReadInterval(selriren.Interval* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.Interval(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `Interval` from managed to unmanaged types.
internal static unsafe selriren.Interval* WriteInterval(
    selriren.Interval* a,
    BravaRex.Interval value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.IntensityThresholdParams ReadIntensityThresholdParams(selriren.IntensityThresholdParams* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.IntensityThresholdParams(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `IntensityThresholdParams` from managed to unmanaged types.
internal static unsafe selriren.IntensityThresholdParams* WriteIntensityThresholdParams(
    selriren.IntensityThresholdParams* a,
    BravaRex.IntensityThresholdParams value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.ImageLocalExtremaVerification ReadImageLocalExtremaVerification(selriren.ImageLocalExtremaVerification* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.ImageLocalExtremaVerification(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `ImageLocalExtremaVerification` from managed to unmanaged types.
internal static unsafe selriren.ImageLocalExtremaVerification* WriteImageLocalExtremaVerification(
    selriren.ImageLocalExtremaVerification* a,
    BravaRex.ImageLocalExtremaVerification value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.ImageFormat ReadImageFormat(selriren.ImageFormat* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.ImageFormat(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `ImageFormat` from managed to unmanaged types.
internal static unsafe selriren.ImageFormat* WriteImageFormat(
    selriren.ImageFormat* a,
    BravaRex.ImageFormat value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe selriren.Image* GetImageNative(
    BravaRex.Image value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe BravaRex.HoughCircle ReadHoughCircle(selriren.HoughCircle* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    // The object is returned directly, with no local variable. It behaves the same as the other
    // Read* helpers.
    return new BravaRex.HoughCircle(value);
}

/// This is a C# wrapper for the conversion of `HoughCircle` from managed to unmanaged types.
internal static unsafe selriren.HoughCircle* WriteHoughCircle(
    selriren.HoughCircle* a,
    BravaRex.HoughCircle value)
{
    // Unlike most Write* helpers, this one checks for null first. A null value therefore raises
    // ArgumentNullException instead of failing when Marshal is called.
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.HistogramExtremum ReadHistogramExtremum(selriren.HistogramExtremum* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.HistogramExtremum(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `HistogramExtremum` from managed to unmanaged types.
internal static unsafe selriren.HistogramExtremum* WriteHistogramExtremum(
    selriren.HistogramExtremum* a,
    BravaRex.HistogramExtremum value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe selriren.Histogram* GetHistogramNative(
    BravaRex.Histogram value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe selriren.Heatmap* GetHeatmapNative(
    BravaRex.Heatmap value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe BravaRex.Hash ReadHash(selriren.Hash* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.Hash(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `Hash` from managed to unmanaged types.
internal static unsafe selriren.Hash* WriteHash(
    selriren.Hash* a,
    BravaRex.Hash value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.GS1DatabarParameters ReadGs1DatabarParameters(selriren.GS1DatabarParameters* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.GS1DatabarParameters(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `GS1DatabarParameters` from managed to unmanaged types.
internal static unsafe selriren.GS1DatabarParameters* WriteGs1DatabarParameters(
    selriren.GS1DatabarParameters* a,
    BravaRex.GS1DatabarParameters value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe selriren.GrayModel2* GetGrayModel2Native(
    BravaRex.GrayModel2 value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe selriren.GrayModel* GetGrayModelNative(
    BravaRex.GrayModel value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe selriren.GrayGoldenTemplate* GetGrayGoldenTemplateNative(
    BravaRex.GrayGoldenTemplate value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe selriren.GoProfile* GetGoProfileNative(
    BravaRex.GoProfile value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe selriren.GoPointPlot* GetGoPointPlotNative(
    BravaRex.GoPointPlot value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe selriren.GoldenTemplate2Model* GetGoldenTemplate2ModelNative(
    BravaRex.GoldenTemplate2Model value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe BravaRex.Gap1D ReadGap1D(selriren.Gap1D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.Gap1D(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `Gap1D` from managed to unmanaged types.
internal static unsafe selriren.Gap1D* WriteGap1D(
    selriren.Gap1D* a,
    BravaRex.Gap1D value)
{
    value.Marshal(a);
    return a;
}

/// <summary>
/// FeatureClass has only a read direction. No Write helper exists for it here.
/// </summary>
internal static unsafe BravaRex.FeatureClass ReadFeatureClass(selriren.FeatureClass* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.FeatureClass(value);
}

internal static unsafe BravaRex.Extremum2D ReadExtremum2D(selriren.Extremum2D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.Extremum2D(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `Extremum2D` from managed to unmanaged types.
internal static unsafe selriren.Extremum2D* WriteExtremum2D(
    selriren.Extremum2D* a,
    BravaRex.Extremum2D value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.Extremum1D ReadExtremum1D(selriren.Extremum1D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.Extremum1D(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `Extremum1D` from managed to unmanaged types.
internal static unsafe selriren.Extremum1D* WriteExtremum1D(
    selriren.Extremum1D* a,
    BravaRex.Extremum1D value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.Ellipse2D ReadEllipse2D(selriren.Ellipse2D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.Ellipse2D(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `Ellipse2D` from managed to unmanaged types.
internal static unsafe selriren.Ellipse2D* WriteEllipse2D(
    selriren.Ellipse2D* a,
    BravaRex.Ellipse2D value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.EdgeScanParams3D ReadEdgeScanParams3D(selriren.EdgeScanParams3D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.EdgeScanParams3D(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `EdgeScanParams3D` from managed to unmanaged types.
internal static unsafe selriren.EdgeScanParams3D* WriteEdgeScanParams3D(
    selriren.EdgeScanParams3D* a,
    BravaRex.EdgeScanParams3D value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.EdgeScanParams ReadEdgeScanParams(selriren.EdgeScanParams* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.EdgeScanParams(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `EdgeScanParams` from managed to unmanaged types.
internal static unsafe selriren.EdgeScanParams* WriteEdgeScanParams(
    selriren.EdgeScanParams* a,
    BravaRex.EdgeScanParams value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe selriren.EdgeModel2* GetEdgeModel2Native(
    BravaRex.EdgeModel2 value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe selriren.EdgeModel_Elastic* GetEdgeModelElasticNative(
    BravaRex.EdgeModel_Elastic value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe selriren.EdgeModel* GetEdgeModelNative(
    BravaRex.EdgeModel value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe selriren.EdgeGoldenTemplate* GetEdgeGoldenTemplateNative(
    BravaRex.EdgeGoldenTemplate value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe BravaRex.Edge1D ReadEdge1D(selriren.Edge1D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.Edge1D(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `Edge1D` from managed to unmanaged types.
internal static unsafe selriren.Edge1D* WriteEdge1D(
    selriren.Edge1D* a,
    BravaRex.Edge1D value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.DynamicThresholdParams ReadDynamicThresholdParams(selriren.DynamicThresholdParams* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.DynamicThresholdParams(value);
}

/// This is a C# wrapper for the conversion of `DynamicThresholdParams` from managed to unmanaged types.
internal static unsafe selriren.DynamicThresholdParams* WriteDynamicThresholdParams(
    selriren.DynamicThresholdParams* a,
    BravaRex.DynamicThresholdParams value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.DrawingStyle ReadDrawingStyle(selriren.DrawingStyle* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.DrawingStyle(value);
}

/// This is a C# wrapper for the conversion of `DrawingStyle` from managed to unmanaged types.
internal static unsafe selriren.DrawingStyle* WriteDrawingStyle(
    selriren.DrawingStyle* a,
    BravaRex.DrawingStyle value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    value.Marshal(a);
    return a;
}

/// <summary>
/// Model-id types are converted only from native to managed. No Write helper exists for them.
/// </summary>
internal static unsafe BravaRex.DetectFeaturesModelId ReadDetectFeaturesModelId(selriren.DetectFeaturesModelId* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.DetectFeaturesModelId(value);
}

internal static unsafe BravaRex.DetectAnomalies2ModelId ReadDetectAnomalies2ModelId(selriren.DetectAnomalies2ModelId* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.DetectAnomalies2ModelId(value);
}

internal static unsafe BravaRex.DetectAnomalies1ModelId ReadDetectAnomalies1ModelId(selriren.DetectAnomalies1ModelId* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.DetectAnomalies1ModelId(value);
}

internal static unsafe BravaRex.DatamatrixParameters ReadDatamatrixParameters(selriren.DatamatrixParameters* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.DatamatrixParameters(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `DatamatrixParameters` from managed to unmanaged types.
internal static unsafe selriren.DatamatrixParameters* WriteDatamatrixParameters(
    selriren.DatamatrixParameters* a,
    BravaRex.DatamatrixParameters value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.DataMatrixDetectionParams ReadDataMatrixDetectionParams(selriren.DataMatrixDetectionParams* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.DataMatrixDetectionParams(value);
}

/// This is a C# wrapper for the conversion of `DataMatrixDetectionParams` from managed to unmanaged types.
internal static unsafe selriren.DataMatrixDetectionParams* WriteDataMatrixDetectionParams(
    selriren.DataMatrixDetectionParams* a,
    BravaRex.DataMatrixDetectionParams value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    value.Marshal(a);
    return a;
}

internal static unsafe selriren.DataMatrixCodeParams* GetDataMatrixCodeParamsNative(
    BravaRex.DataMatrixCodeParams value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe BravaRex.DataMatrix ReadDataMatrix(selriren.DataMatrix* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.DataMatrix(value);
}

internal static unsafe selriren.DataCode* GetDataCodeNative(
    BravaRex.DataCode value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe BravaRex.CudaDevice ReadCudaDevice(selriren.CudaDevice* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.CudaDevice(value);
}

internal static unsafe BravaRex.CoordinateSystem2D ReadCoordinateSystem2D(selriren.CoordinateSystem2D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.CoordinateSystem2D(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `CoordinateSystem2D` from managed to unmanaged types.
internal static unsafe selriren.CoordinateSystem2D* WriteCoordinateSystem2D(
    selriren.CoordinateSystem2D* a,
    BravaRex.CoordinateSystem2D value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe selriren.ConfusionTable* GetConfusionTableNative(
    BravaRex.ConfusionTable value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe selriren.COMModelFull* GetComModelFullNative(
    BravaRex.COMModelFull value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe selriren.COMModel* GetComModelNative(
    BravaRex.COMModel value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe BravaRex.ColorThresholdParams ReadColorThresholdParams(selriren.ColorThresholdParams* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.ColorThresholdParams(value);
}

/// This is a C# wrapper for the conversion of `ColorThresholdParams` from managed to unmanaged types.
internal static unsafe selriren.ColorThresholdParams* WriteColorThresholdParams(
    selriren.ColorThresholdParams* a,
    BravaRex.ColorThresholdParams value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.CodeDetectionParameters ReadCodeDetectionParameters(selriren.CodeDetectionParameters* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.CodeDetectionParameters(value);
}

/// This is a C# wrapper for the conversion of `CodeDetectionParameters` from managed to unmanaged types.
internal static unsafe selriren.CodeDetectionParameters* WriteCodeDetectionParameters(
    selriren.CodeDetectionParameters* a,
    BravaRex.CodeDetectionParameters value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.Code128Parameters ReadCode128Parameters(selriren.Code128Parameters* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.Code128Parameters(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `Code128Parameters` from managed to unmanaged types.
internal static unsafe selriren.Code128Parameters* WriteCode128Parameters(
    selriren.Code128Parameters* a,
    BravaRex.Code128Parameters value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.CodabarParameters ReadCodabarParameters(selriren.CodabarParameters* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.CodabarParameters(value);
}

/// This is a C# wrapper for the conversion of `CodabarParameters` from managed to unmanaged types.
internal static unsafe selriren.CodabarParameters* WriteCodabarParameters(
    selriren.CodabarParameters* a,
    BravaRex.CodabarParameters value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.ClassifyObjectModelId ReadClassifyObjectModelId(selriren.ClassifyObjectModelId* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.ClassifyObjectModelId(value);
}

internal static unsafe BravaRex.ClassifiedRectangle ReadClassifiedRectangle(selriren.ClassifiedRectangle* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.ClassifiedRectangle(value);
}

internal static unsafe BravaRex.ClassConfidence ReadClassConfidence(selriren.ClassConfidence* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.ClassConfidence(value);
    return instance;
}

internal static unsafe BravaRex.CircleFittingField ReadCircleFittingField(selriren.CircleFittingField* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.CircleFittingField(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `CircleFittingField` from managed to unmanaged types.
internal static unsafe selriren.CircleFittingField* WriteCircleFittingField(
    selriren.CircleFittingField* a,
    BravaRex.CircleFittingField value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.Circle3D ReadCircle3D(selriren.Circle3D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.Circle3D(value);
}

/// This is a C# wrapper for the conversion of `Circle3D` from managed to unmanaged types.
internal static unsafe selriren.Circle3D* WriteCircle3D(
    selriren.Circle3D* a,
    BravaRex.Circle3D value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.Circle2D ReadCircle2D(selriren.Circle2D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.Circle2D(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `Circle2D` from managed to unmanaged types.
internal static unsafe selriren.Circle2D* WriteCircle2D(
    selriren.Circle2D* a,
    BravaRex.Circle2D value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe selriren.CharacterSample* GetCharacterSampleNative(
    BravaRex.CharacterSample value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe BravaRex.CharacterFeatures ReadCharacterFeatures(selriren.CharacterFeatures* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.CharacterFeatures(value);
}

/// This is a C# wrapper for the conversion of `CharacterFeatures` from managed to unmanaged types.
internal static unsafe selriren.CharacterFeatures* WriteCharacterFeatures(
    selriren.CharacterFeatures* a,
    BravaRex.CharacterFeatures value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    value.Marshal(a);
    return a;
}

internal static unsafe selriren.ByteBuffer* GetByteBufferNative(
    BravaRex.ByteBuffer value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe BravaRex.Box3D ReadBox3D(selriren.Box3D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.Box3D(value);
}

/// This is a C# wrapper for the conversion of `Box3D` from managed to unmanaged types.
internal static unsafe selriren.Box3D* WriteBox3D(
    selriren.Box3D* a,
    BravaRex.Box3D value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.Box ReadBox(selriren.Box* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.Box(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `Box` from managed to unmanaged types.
internal static unsafe selriren.Box* WriteBox(
    selriren.Box* a,
    BravaRex.Box value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.BlobSplittingParams ReadBlobSplittingParams(selriren.BlobSplittingParams* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.BlobSplittingParams(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `BlobSplittingParams` from managed to unmanaged types.
internal static unsafe selriren.BlobSplittingParams* WriteBlobSplittingParams(
    selriren.BlobSplittingParams* a,
    BravaRex.BlobSplittingParams value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.BarcodeParams ReadBarcodeParams(selriren.BarcodeParams* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.BarcodeParams(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `BarcodeParams` from managed to unmanaged types.
internal static unsafe selriren.BarcodeParams* WriteBarcodeParams(
    selriren.BarcodeParams* a,
    BravaRex.BarcodeParams value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.BarcodeGradingDiagnostic ReadBarcodeGradingDiagnostic(selriren.BarcodeGradingDiagnostic* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.BarcodeGradingDiagnostic(value);
    return instance;
}

internal static unsafe selriren.BarcodeGrades* GetBarcodeGradesNative(
    BravaRex.BarcodeGrades value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    return value.GetNativeRef();
}

internal static unsafe BravaRex.BarcodeDetectionParams ReadBarcodeDetectionParams(selriren.BarcodeDetectionParams* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.BarcodeDetectionParams(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `BarcodeDetectionParams` from managed to unmanaged types.
internal static unsafe selriren.BarcodeDetectionParams* WriteBarcodeDetectionParams(
    selriren.BarcodeDetectionParams* a,
    BravaRex.BarcodeDetectionParams value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.Barcode ReadBarcode(selriren.Barcode* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.Barcode(value);
}

internal static unsafe BravaRex.ArcFittingField ReadArcFittingField(selriren.ArcFittingField* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    return new BravaRex.ArcFittingField(value);
}

/// This is a C# wrapper for the conversion of `ArcFittingField` from managed to unmanaged types.
internal static unsafe selriren.ArcFittingField* WriteArcFittingField(
    selriren.ArcFittingField* a,
    BravaRex.ArcFittingField value)
{
    if (value == null)
    {
        throw new System.ArgumentNullException("value");
    }
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.Arc2D ReadArc2D(selriren.Arc2D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.Arc2D(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `Arc2D` from managed to unmanaged types.
internal static unsafe selriren.Arc2D* WriteArc2D(
    selriren.Arc2D* a,
    BravaRex.Arc2D value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.AnnotatedPoint2D ReadAnnotatedPoint2D(selriren.AnnotatedPoint2D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.AnnotatedPoint2D(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `AnnotatedPoint2D` from managed to unmanaged types.
internal static unsafe selriren.AnnotatedPoint2D* WriteAnnotatedPoint2D(
    selriren.AnnotatedPoint2D* a,
    BravaRex.AnnotatedPoint2D value)
{
    value.Marshal(a);
    return a;
}

internal static unsafe BravaRex.Anchor3D ReadAnchor3D(selriren.Anchor3D* value,
    [MarshalAs(UnmanagedType.U1)] bool __unnamed001)
{
    var instance = new BravaRex.Anchor3D(value);
    return instance;
}

/// This is a C# wrapper for the conversion of `Anchor3D` from managed to unmanaged types.
internal static unsafe selriren.Anchor3D* WriteAnchor3D(
    selriren.Anchor3D* a,
    BravaRex.Anchor3D value)
{
    value.Marshal(a);
    return a;
}

/// <summary>
/// Matches placement new. Memory placed this way is owned by the caller, so this overload releases
/// nothing.
/// </summary>
internal static unsafe void delete(void* A_0, void* A_1, ah.__clr_placement_new_t A_2)
{
}
	
/// <summary>
/// Raised when a second exception occurs while the first load failure is still being handled. Both
/// exceptions are kept, so the root cause is not lost behind the later one.
/// </summary>
internal static void ThrowNestedLoadException(System.Exception innerException, System.Exception nestedException)
{
    throw new e.ModuleLoadExceptionHandlerException(
            "A nested exception occurred after the primary exception that caused "
            + "the C++ module to fail to load.\n", innerException, nestedException);
}

/// <summary>
/// Always throws and never returns normally. Callers can treat a call to it as the end of their
/// control flow.
/// </summary>
internal static void ThrowLoadException(string errorMessage)
{
    throw new e.ModuleLoadException(errorMessage);
}

/// <summary>
/// Same as ThrowLoadException, but keeps the underlying exception as the inner exception.
/// </summary>
internal static void ThrowLoadExceptionWithInner(string errorMessage, System.Exception innerException)
{
    throw new e.ModuleLoadException(errorMessage, innerException);
}

/// <summary>
/// Handlers are added to one shared uninitializer list, so each call adds another entry.
/// Registering the same handler twice makes it run twice.
/// </summary>
internal static void RegisterUnloadHandler(System.EventHandler handler)
{
    e.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
}

/// <summary>
/// Returns false while the loader is calling DllMain for process attach (1) or process detach (0).
/// During those calls managed code must not run. Any other stored reason counts as safe.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool __scrt_is_safe_for_managed_code()
{
    uint reason = __scrt_native_dllmain_reason;
    if (reason == DLL_PROCESS_DETACH || reason == DLL_PROCESS_ATTACH)
    {
      return false;
    }

    return true;
}

/// <summary>
/// The cookie pointer is ignored and the call always returns 0. GC.KeepAlive receives a boxed
/// constant, not the cookie.
/// </summary>
[SecuritySafeCritical]
internal static unsafe int KeepAliveCookie(void* cookie)
{
    GC.KeepAlive(int.MaxValue);
    return 0;
}

/// <summary>
/// True when managed startup still has to run. That holds on either of two paths: cau() is set and
/// managed startup has not happened, or cav() is set, no unload is in progress, and native startup
/// is still uninitialized. The &amp;&amp; operators bind tighter than ||, so the grouping is (cau
/// &amp;&amp; !started) || (cav &amp;&amp; !unloading &amp;&amp; uninitialized).
/// </summary>
[SecuritySafeCritical]
[return: MarshalAs(UnmanagedType.U1)]
internal static bool IsManagedStartupPending()
{
    return (cau() && !IsManagedStarted ||
        cav() && !IsUnloading &&
        __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
}

/// <summary>
/// Reports only the HasInitialized flag. It does not look at the native startup state.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool IsInitialized()
{
    return HasInitialized;
}
	
/// <summary>
/// The Reset methods below each set one field back to zero, false or a default Progress value.
/// Calling one of them does not change any of the other fields.
/// </summary>
internal static void ResetRefCount()
{
    RefCount = 0;
}

internal static void ResetInitCounter()
{
    InitCounter = 0;
}

internal static void ResetIsLoaded()
{
    IsLoaded = false;
}

/// <summary>
/// Progress values return to default(e.Progress), which is the all-zero struct value.
/// </summary>
internal static void ResetReportedProgress()
{
    ReportedProgress = default(e.Progress);
}

internal static void ResetCurrentProgress()
{
    CurrentProgress = default(e.Progress);
}

internal static void ResetFinalProgress()
{
    FinalProgress = default(e.Progress);
}

internal static void ResetPendingProgress()
{
     PendingProgress = default(e.Progress);
}
	
/// <summary>
/// The message is registered with the language support record before cay() runs. If cay() fails,
/// the failure is then reported with this default-appdomain text.
/// </summary>
[SecuritySafeCritical]
internal unsafe static void ThrowAppDomainInitFailure(e.LanguageSupport* pLanguageSupport)
{
    cbw((OpaqueRecord8*)pLanguageSupport, System.String.Format(
        "The C++ module failed to load while attempting to initialize the default appdomain.\n"));

    cay();
}

/// <summary>
/// The message is registered first, so that a failure while adding the handler is reported as a
/// failure during unload-event registration.
/// </summary>
[SecurityCritical, DebuggerStepThrough]
internal unsafe static void RegisterUnloadEvents(e.LanguageSupport* pLanguageSupport)
{
    cbw((OpaqueRecord8*)pLanguageSupport, System.String.Format(
        "The C++ module failed to load during registration for the unload events.\n"));

    // cbq is added to the module uninitializer's handler list and runs when the module unloads.
    RegisterUnloadHandler(new System.EventHandler(cbq));
}
	
/// <summary>
/// Calls the native application-exit callback. This takes no part in the shutdown order of
/// OnModuleShutdown.
/// </summary>
[SecurityCritical]
internal static void RunAppExitCallback()
{
    _app_exit_callback();
}

/// <summary>
/// Tears down module state in a fixed order: the exit callback runs first, while the native runtime
/// is still up, and _cexit only runs afterwards. The return value is always 0, and the cookie
/// argument is never read.
/// </summary>
[SecurityCritical]
internal unsafe static int OnModuleShutdown(void* cookie)
{
    _exit_callback();

    // IsManagedStarted is cleared before any native teardown. After this, IsManagedStartupPending
    // can report a pending start again on its first branch.
    IsManagedStarted = false;

    // Native CRT shutdown runs only if this module marked itself as the owner of native startup. A
    // module that joined an already started native runtime must not call _cexit on it.
    if (OwnsNativeStartup == true)
    {
        _cexit();

        // The state goes back to uninitialized only after _cexit has finished.
        // IsManagedStartupPending reads this state, so a later load can start over from a clean
        // state.
        __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;

        // Clearing ownership after _cexit means a second shutdown call skips the native teardown
        // and does not run _cexit twice.
        OwnsNativeStartup = false;
    }

    // IsUnloading is cleared last, after the rest of the teardown. Until then
    // IsManagedStartupPending keeps returning false on its second branch.
    IsUnloading = false;

    return 0;
}
} // class Module1
