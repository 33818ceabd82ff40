/*
 * Converts BravaRex values, and lists of them, into global::Amr.Data. ToAmr is overloaded once for
 * each element type and once for an IList of that type. Each overload is a one-line forwarder: it
 * passes the value, the deepCopy flag and a string tag to a Module1 member and returns that
 * member's result unchanged. The tag is the type name for a single value, and the type name plus
 * "Array" for a list, so each type has two distinct tags and two distinct Module1 members. No
 * overload validates, transforms or stores anything itself, so the calls may be made in any order.
 */
namespace BravaRex.Amr
{
  using global::System;
  using global::System.Collections;
  using global::System.Collections.Generic;
  using global::System.Linq;
  using global::System.Runtime.InteropServices;
  using global::System.IO;

  public partial class Convert
  {
    /// <summary>
    /// List form for LocatePointsModelId. The overload is picked at compile time from the
    /// argument's static type. A List&lt;LocatePointsModelId&gt; or a LocatePointsModelId[] binds
    /// here, but the same list held in a variable typed object matches no ToAmr overload and fails
    /// to compile.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<LocatePointsModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      // There is no null or empty check here. A null list or a zero-length array goes to yo
      // exactly as received, and whatever Amr.Data comes back is returned without inspection.
      return global::Module1.yo(value, deepCopy, "LocatePointsModelIdArray");
    }

    /// <summary>
    /// The MarshalAs(UnmanagedType.U1) on deepCopy, repeated on every overload, only takes effect
    /// if the method is called through interop marshalling. The flag then crosses as one byte
    /// instead of the four-byte Win32 BOOL that bool uses by default.
    /// </summary>
    public static global::Amr.Data ToAmr(LocatePointsModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      // A single value's tag is the bare type name, and the list overload above uses the same name
      // with Array appended. Every pair in this class keeps that pairing.
      return global::Module1.yn(value, deepCopy, "LocatePointsModelId");
    }

    /// <summary>
    /// Generic IList&lt;T&gt; is invariant, so the argument's static type must implement
    /// IList&lt;LocateObjectsModelId&gt; itself. A list declared over some other element type will
    /// not bind here.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<LocateObjectsModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      // deepCopy is forwarded unchanged. No overload in this class reads or alters it, so its
      // meaning lies wholly in the Module1 member it reaches.
      return global::Module1.yi(value, deepCopy, "LocateObjectsModelIdArray");
    }

    /// <summary>
    /// An untyped null literal passed to ToAmr does not compile, because null converts to every
    /// IList&lt;T&gt; parameter and the call is ambiguous. Cast it, as in
    /// (LocateObjectsModelId)null, or use a typed variable to select this overload.
    /// </summary>
    public static global::Amr.Data ToAmr(LocateObjectsModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.yh(value, deepCopy, "LocateObjectsModelId");
    }

    /// <summary>
    /// A variable whose static type is IReadOnlyList&lt;LocalBlindness&gt; does not bind here,
    /// since that interface does not derive from IList&lt;T&gt;. A
    /// ReadOnlyCollection&lt;LocalBlindness&gt; does bind, because that class implements
    /// IList&lt;T&gt;.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<LocalBlindness> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      // Example: a LocalBlindness[] of length 2 resolves to this overload as a single call to yc
      // carrying both elements. A single element such as items[0] resolves to the overload below
      // instead.
      return global::Module1.yc(value, deepCopy, "LocalBlindnessArray");
    }

    public static global::Amr.Data ToAmr(LocalBlindness value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      // The result of yb is returned directly, with no try or catch. Any exception raised during
      // the call propagates to the caller unchanged.
      return global::Module1.yb(value, deepCopy, "LocalBlindness");
    }

    public static global::Amr.Data ToAmr(IList<LineScanCameraModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      // Nested lists such as IList<IList<LineScanCameraModel>> match no overload in this class.
      return global::Module1.xw(value, deepCopy, "LineScanCameraModelArray");
    }

    public static global::Amr.Data ToAmr(LineScanCameraModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.xv(value, deepCopy, "LineScanCameraModel");
    }

    /// <summary>
    /// With a List&lt;LineScanCameraBasicParams&gt; of five items, this makes one forward to xq
    /// carrying all five, not five separate calls.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<LineScanCameraBasicParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.xq(value, deepCopy, "LineScanCameraBasicParamsArray");
    }

    /// <summary>
    /// A new convertible type needs both overloads in this shape, with the list tag equal to the
    /// single tag plus Array, to keep the pairing used throughout.
    /// </summary>
    public static global::Amr.Data ToAmr(LineScanCameraBasicParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.xp(value, deepCopy, "LineScanCameraBasicParams");
    }

    /// <summary>
    /// Each tag is a string literal, so renaming a type elsewhere does not update it. The string
    /// has to be edited here by hand.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<LinearFunction> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.xk(value, deepCopy, "LinearFunctionArray");
    }

    /// <summary>
    /// A LinearFunction variable resolves here. A LinearFunction[] resolves to the list overload
    /// above, because arrays implement IList&lt;T&gt;.
    /// </summary>
    public static global::Amr.Data ToAmr(LinearFunction value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.xj(value, deepCopy, "LinearFunction");
    }

    /// <summary>
    /// Line3D and Line2D have separate overload pairs. A List&lt;Line3D&gt; cannot reach the Line2D
    /// overloads, since each IList&lt;T&gt; parameter accepts only its own element type.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<Line3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.xe(value, deepCopy, "Line3DArray");
    }

    public static global::Amr.Data ToAmr(Line3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.xd(value, deepCopy, "Line3D");
    }

    /// <summary>
    /// List&lt;Line2D&gt;, Line2D[] and Collection&lt;Line2D&gt; all land here. An
    /// IEnumerable&lt;Line2D&gt; from a LINQ query matches nothing until it is materialised, for
    /// example with ToList().
    /// </summary>
    public static global::Amr.Data ToAmr(IList<Line2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.wy(value, deepCopy, "Line2DArray");
    }

    public static global::Amr.Data ToAmr(Line2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.wx(value, deepCopy, "Line2D");
    }

    /// <summary>
    /// The order and any duplicates in the list are exactly what the caller supplied, because this
    /// method neither sorts nor filters.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<LensDistortion> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ws(value, deepCopy, "LensDistortionArray");
    }

    public static global::Amr.Data ToAmr(LensDistortion value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.wr(value, deepCopy, "LensDistortion");
    }

    public static global::Amr.Data ToAmr(IList<LabeledPoint2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.wm(value, deepCopy, "LabeledPoint2DArray");
    }

    public static global::Amr.Data ToAmr(LabeledPoint2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.wl(value, deepCopy, "LabeledPoint2D");
    }

    /// <summary>
    /// The list and single forms for KNNModel call two different Module1 members, wg here and wf
    /// below, rather than one member with a flag.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<KNNModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.wg(value, deepCopy, "KNNModelArray");
    }

    public static global::Amr.Data ToAmr(KNNModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.wf(value, deepCopy, "KNNModel");
    }

    /// <summary>
    /// An empty Interval[] still resolves here by its static type and is forwarded with length 0.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<Interval> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.wa(value, deepCopy, "IntervalArray");
    }

    public static global::Amr.Data ToAmr(Interval value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.vz(value, deepCopy, "Interval");
    }

    public static global::Amr.Data ToAmr(IList<IntensityThresholdParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.vu(value, deepCopy, "IntensityThresholdParamsArray");
    }

    public static global::Amr.Data ToAmr(IntensityThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.vt(value, deepCopy, "IntensityThresholdParams");
    }

    /// <summary>
    /// ImageValueCoordinateTransform and ImageLocationCoordinateTransform have independent overload
    /// pairs. The choice between them depends only on the argument's declared type.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<ImageValueCoordinateTransform> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.vo(value, deepCopy, "ImageValueCoordinateTransformArray");
    }

    public static global::Amr.Data ToAmr(ImageValueCoordinateTransform value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.vn(value, deepCopy, "ImageValueCoordinateTransform");
    }

    public static global::Amr.Data ToAmr(IList<ImageLocationCoordinateTransform> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.vi(value, deepCopy, "ImageLocationCoordinateTransformArray");
    }

    public static global::Amr.Data ToAmr(ImageLocationCoordinateTransform value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.vh(value, deepCopy, "ImageLocationCoordinateTransform");
    }

    public static global::Amr.Data ToAmr(IList<ImageLocalExtremaVerification> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.vc(value, deepCopy, "ImageLocalExtremaVerificationArray");
    }

    public static global::Amr.Data ToAmr(ImageLocalExtremaVerification value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.vb(value, deepCopy, "ImageLocalExtremaVerification");
    }

    public static global::Amr.Data ToAmr(IList<ImageFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.uw(value, deepCopy, "ImageFormatArray");
    }

    public static global::Amr.Data ToAmr(ImageFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.uv(value, deepCopy, "ImageFormat");
    }

    /// <summary>
    /// A variable declared as IList&lt;Image&gt; binds here whatever collection it holds at run
    /// time. Only the static type decides, and the runtime type is never examined.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<Image> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.uq(value, deepCopy, "ImageArray");
    }

    /// <summary>
    /// A single Image goes to up. Wrapping it in a one-element list would instead send it to uq
    /// with the ImageArray tag, which is a different call.
    /// </summary>
    public static global::Amr.Data ToAmr(Image value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.up(value, deepCopy, "Image");
    }

    public static global::Amr.Data ToAmr(IList<HoughCircle> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.uk(value, deepCopy, "HoughCircleArray");
    }

    public static global::Amr.Data ToAmr(HoughCircle value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.uj(value, deepCopy, "HoughCircle");
    }

    public static global::Amr.Data ToAmr(IList<HistogramExtremum> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ue(value, deepCopy, "HistogramExtremumArray");
    }

    public static global::Amr.Data ToAmr(HistogramExtremum value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ud(value, deepCopy, "HistogramExtremum");
    }

    public static global::Amr.Data ToAmr(IList<Histogram> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ty(value, deepCopy, "HistogramArray");
    }

    public static global::Amr.Data ToAmr(Histogram value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.tx(value, deepCopy, "Histogram");
    }

    public static global::Amr.Data ToAmr(IList<Heatmap> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ts(value, deepCopy, "HeatmapArray");
    }

    public static global::Amr.Data ToAmr(Heatmap value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.tr(value, deepCopy, "Heatmap");
    }

    /// <summary>
    /// Nothing here computes or checks a hash value; the Hash object is only passed on with its
    /// tag.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<Hash> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.tm(value, deepCopy, "HashArray");
    }

    public static global::Amr.Data ToAmr(Hash value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.tl(value, deepCopy, "Hash");
    }

    public static global::Amr.Data ToAmr(IList<GS1DatabarParameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.tg(value, deepCopy, "GS1DatabarParametersArray");
    }

    public static global::Amr.Data ToAmr(GS1DatabarParameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.tf(value, deepCopy, "GS1DatabarParameters");
    }

    /// <summary>
    /// If GrayModel2 were convertible to GrayModel, a GrayModel2 argument would still bind to its
    /// own overloads first, since C# prefers the exact parameter type.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<GrayModel2> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ta(value, deepCopy, "GrayModel2Array");
    }

    public static global::Amr.Data ToAmr(GrayModel2 value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.sz(value, deepCopy, "GrayModel2");
    }

    public static global::Amr.Data ToAmr(IList<GrayModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.su(value, deepCopy, "GrayModelArray");
    }

    public static global::Amr.Data ToAmr(GrayModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.st(value, deepCopy, "GrayModel");
    }

    public static global::Amr.Data ToAmr(IList<GrayGoldenTemplate> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.so(value, deepCopy, "GrayGoldenTemplateArray");
    }

    public static global::Amr.Data ToAmr(GrayGoldenTemplate value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.sn(value, deepCopy, "GrayGoldenTemplate");
    }

    public static global::Amr.Data ToAmr(IList<GoProfile> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.si(value, deepCopy, "GoProfileArray");
    }

    public static global::Amr.Data ToAmr(GoProfile value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.sh(value, deepCopy, "GoProfile");
    }

    public static global::Amr.Data ToAmr(IList<GoPointPlot> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.sc(value, deepCopy, "GoPointPlotArray");
    }

    public static global::Amr.Data ToAmr(GoPointPlot value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.sb(value, deepCopy, "GoPointPlot");
    }

    public static global::Amr.Data ToAmr(IList<GoldenTemplate2Model> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.rw(value, deepCopy, "GoldenTemplate2ModelArray");
    }

    public static global::Amr.Data ToAmr(GoldenTemplate2Model value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.rv(value, deepCopy, "GoldenTemplate2Model");
    }

    /// <summary>
    /// One deepCopy value covers the whole list, because only a single flag is passed for all
    /// elements.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<Gap1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.rq(value, deepCopy, "Gap1DArray");
    }

    public static global::Amr.Data ToAmr(Gap1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.rp(value, deepCopy, "Gap1D");
    }

    public static global::Amr.Data ToAmr(IList<FeatureClass> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.rk(value, deepCopy, "FeatureClassArray");
    }

    public static global::Amr.Data ToAmr(FeatureClass value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.rj(value, deepCopy, "FeatureClass");
    }

    /// <summary>
    /// The dimension in the type name is part of each tag string, so the Extremum2D and Extremum1D
    /// pairs never share a tag.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<Extremum2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.re(value, deepCopy, "Extremum2DArray");
    }

    public static global::Amr.Data ToAmr(Extremum2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.rd(value, deepCopy, "Extremum2D");
    }

    public static global::Amr.Data ToAmr(IList<Extremum1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.qy(value, deepCopy, "Extremum1DArray");
    }

    public static global::Amr.Data ToAmr(Extremum1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.qx(value, deepCopy, "Extremum1D");
    }

    public static global::Amr.Data ToAmr(IList<Ellipse2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.qs(value, deepCopy, "Ellipse2DArray");
    }

    public static global::Amr.Data ToAmr(Ellipse2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.qr(value, deepCopy, "Ellipse2D");
    }

    /// <summary>
    /// An EdgeScanParams argument resolves to its own overloads below, not to these 3D ones.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<EdgeScanParams3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.qm(value, deepCopy, "EdgeScanParams3DArray");
    }

    public static global::Amr.Data ToAmr(EdgeScanParams3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ql(value, deepCopy, "EdgeScanParams3D");
    }

    public static global::Amr.Data ToAmr(IList<EdgeScanParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.qg(value, deepCopy, "EdgeScanParamsArray");
    }

    public static global::Amr.Data ToAmr(EdgeScanParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.qf(value, deepCopy, "EdgeScanParams");
    }

    public static global::Amr.Data ToAmr(IList<EdgeModel2> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.qa(value, deepCopy, "EdgeModel2Array");
    }

    public static global::Amr.Data ToAmr(EdgeModel2 value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.pz(value, deepCopy, "EdgeModel2");
    }

    /// <summary>
    /// The underscore in EdgeModel_Elastic appears in both tags just as in the type name, so the
    /// name-plus-Array rule holds for this spelling too.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<EdgeModel_Elastic> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.pu(value, deepCopy, "EdgeModel_ElasticArray");
    }

    public static global::Amr.Data ToAmr(EdgeModel_Elastic value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.pt(value, deepCopy, "EdgeModel_Elastic");
    }

    public static global::Amr.Data ToAmr(IList<EdgeModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.po(value, deepCopy, "EdgeModelArray");
    }

    public static global::Amr.Data ToAmr(EdgeModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.pn(value, deepCopy, "EdgeModel");
    }

    public static global::Amr.Data ToAmr(IList<EdgeGoldenTemplate> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.pi(value, deepCopy, "EdgeGoldenTemplateArray");
    }

    public static global::Amr.Data ToAmr(EdgeGoldenTemplate value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ph(value, deepCopy, "EdgeGoldenTemplate");
    }

    public static global::Amr.Data ToAmr(IList<Edge1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.pc(value, deepCopy, "Edge1DArray");
    }

    public static global::Amr.Data ToAmr(Edge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.pb(value, deepCopy, "Edge1D");
    }

    public static global::Amr.Data ToAmr(IList<DynamicThresholdParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ow(value, deepCopy, "DynamicThresholdParamsArray");
    }

    public static global::Amr.Data ToAmr(DynamicThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ov(value, deepCopy, "DynamicThresholdParams");
    }

    public static global::Amr.Data ToAmr(IList<DrawingStyle> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.op(value, deepCopy, "DrawingStyleArray");
    }

    public static global::Amr.Data ToAmr(DrawingStyle value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.oo(value, deepCopy, "DrawingStyle");
    }

    /// <summary>
    /// Model id types are forwarded exactly like data types. No id is looked up or validated in
    /// this method.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<DetectFeaturesModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.oi(value, deepCopy, "DetectFeaturesModelIdArray");
    }

    public static global::Amr.Data ToAmr(DetectFeaturesModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.oh(value, deepCopy, "DetectFeaturesModelId");
    }

    public static global::Amr.Data ToAmr(IList<DetectAnomalies2ModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.oc(value, deepCopy, "DetectAnomalies2ModelIdArray");
    }

    public static global::Amr.Data ToAmr(DetectAnomalies2ModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ob(value, deepCopy, "DetectAnomalies2ModelId");
    }

    public static global::Amr.Data ToAmr(IList<DetectAnomalies1ModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.nw(value, deepCopy, "DetectAnomalies1ModelIdArray");
    }

    public static global::Amr.Data ToAmr(DetectAnomalies1ModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.nv(value, deepCopy, "DetectAnomalies1ModelId");
    }

    /// <summary>
    /// DatamatrixParameters and DataMatrixDetectionParams differ in letter case, and each tag
    /// copies its own type's casing exactly. Keep that casing if either line is edited.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<DatamatrixParameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.nq(value, deepCopy, "DatamatrixParametersArray");
    }

    public static global::Amr.Data ToAmr(DatamatrixParameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.np(value, deepCopy, "DatamatrixParameters");
    }

    public static global::Amr.Data ToAmr(IList<DataMatrixDetectionParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.nk(value, deepCopy, "DataMatrixDetectionParamsArray");
    }

    public static global::Amr.Data ToAmr(DataMatrixDetectionParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.nj(value, deepCopy, "DataMatrixDetectionParams");
    }

    public static global::Amr.Data ToAmr(IList<DataMatrixCodeParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ne(value, deepCopy, "DataMatrixCodeParamsArray");
    }

    public static global::Amr.Data ToAmr(DataMatrixCodeParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.nd(value, deepCopy, "DataMatrixCodeParams");
    }

    public static global::Amr.Data ToAmr(IList<DataMatrix> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.my(value, deepCopy, "DataMatrixArray");
    }

    public static global::Amr.Data ToAmr(DataMatrix value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.mx(value, deepCopy, "DataMatrix");
    }

    public static global::Amr.Data ToAmr(IList<DataCode> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ms(value, deepCopy, "DataCodeArray");
    }

    public static global::Amr.Data ToAmr(DataCode value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.mr(value, deepCopy, "DataCode");
    }

    /// <summary>
    /// The CudaDevice object and the flag are only passed on; this method performs no device call
    /// of its own.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<CudaDevice> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.mm(value, deepCopy, "CudaDeviceArray");
    }

    public static global::Amr.Data ToAmr(CudaDevice value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.ml(value, deepCopy, "CudaDevice");
    }

    /// <summary>
    /// A List&lt;CoordinateSystem2D&gt; or CoordinateSystem2D[] binds here and goes to mg with the
    /// Array tag, following the same name-plus-Array rule as every pair above.
    /// </summary>
    public static global::Amr.Data ToAmr(IList<CoordinateSystem2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return global::Module1.mg(value, deepCopy, "CoordinateSystem2DArray");
    }
  }
}
