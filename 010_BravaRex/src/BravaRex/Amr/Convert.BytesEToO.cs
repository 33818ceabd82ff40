#pragma warning disable 1591,108,114
#nullable disable
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex.Amr
{
    #region Conversion

    public partial class Convert
    {
        /// <summary>
        /// OutputSurfaceFormat is the one type in this group that has only a single-value overload,
        /// so a list of OutputSurfaceFormat binds to no ToBytes here. The U1 attribute, repeated on
        /// every deepCopy parameter, fixes the bool's native form at one byte if the method is
        /// called across a native boundary. Managed callers see no difference.
        /// </summary>
        public static byte[] ToBytes(OutputSurfaceFormat value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The tag is a string literal, not nameof, so renaming the OutputSurfaceFormat type
            // would leave this text unchanged.
            return Module1.acb(value, deepCopy, "OutputSurfaceFormat");
        }

        /// <summary>
        /// Arrays and List&lt;T&gt; both bind here because they implement IList&lt;OcrSvmModel&gt;.
        /// A plain IEnumerable&lt;OcrSvmModel&gt; or a lazy LINQ query does not, and must be
        /// materialised first, for example with ToList().
        /// </summary>
        public static byte[] ToBytes(IList<OcrSvmModel> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The list tag is the element tag with "Array" appended, so "OcrSvmModel" becomes
            // "OcrSvmModelArray"; keep that pairing when adding a type.
            return Module1.abw(value, deepCopy, "OcrSvmModelArray");
        }

        /// <summary>
        /// Overloads are chosen by compile-time type, so ToBytes(null, true) with an untyped null
        /// literal is ambiguous and does not compile. A null held in an OcrSvmModel variable binds
        /// here and reaches Module1.abv unchanged.
        /// </summary>
        public static byte[] ToBytes(OcrSvmModel value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.abv(value, deepCopy, "OcrSvmModel");
        }

        /// <summary>
        /// IList&lt;T&gt; is invariant: if OcrResult has subclasses, a List of a subclass does not
        /// convert to IList&lt;OcrResult&gt; and will not select this overload.
        /// </summary>
        public static byte[] ToBytes(IList<OcrResult> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.abq(value, deepCopy, "OcrResultArray");
        }

        /// <summary>
        /// If OcrResult can be derived from, a derived value whose static type is the subclass
        /// still binds here and is still tagged "OcrResult", because the literal is fixed rather
        /// than read from the runtime type.
        /// </summary>
        public static byte[] ToBytes(OcrResult value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.abp(value, deepCopy, "OcrResult");
        }

        /// <summary>
        /// The list object itself goes to Module1.abk. No element is read, counted or copied here,
        /// so an empty list passes through exactly as a non-empty one does.
        /// </summary>
        public static byte[] ToBytes(IList<OcrModel> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.abk(value, deepCopy, "OcrModelArray");
        }

        /// <summary>
        /// deepCopy is only forwarded. Whether anything is copied, and how true and false differ,
        /// is decided inside Module1.abj.
        /// </summary>
        public static byte[] ToBytes(OcrModel value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.abj(value, deepCopy, "OcrModel");
        }

        public static byte[] ToBytes(IList<OcrMlpModel> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Exceptions thrown by Module1.abe reach the caller directly, since no overload here
            // has a try/catch or a fallback result.
            return Module1.abe(value, deepCopy, "OcrMlpModelArray");
        }

        public static byte[] ToBytes(OcrMlpModel value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.abd(value, deepCopy, "OcrMlpModel");
        }

        /// <summary>
        /// Because the parameter is the IList&lt;OcrDeployHint&gt; interface rather than a concrete
        /// List, read-only wrappers such as ReadOnlyCollection&lt;OcrDeployHint&gt; also bind here.
        /// </summary>
        public static byte[] ToBytes(IList<OcrDeployHint> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aay(value, deepCopy, "OcrDeployHintArray");
        }

        public static byte[] ToBytes(OcrDeployHint value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aax(value, deepCopy, "OcrDeployHint");
        }

        public static byte[] ToBytes(IList<OcrCandidate> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aas(value, deepCopy, "OcrCandidateArray");
        }

        public static byte[] ToBytes(OcrCandidate value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aar(value, deepCopy, "OcrCandidate");
        }

        /// <summary>
        /// This overload returns one byte array for the whole list. A caller that wants one array
        /// per Object2D must call the single-value overload below in a loop.
        /// </summary>
        public static byte[] ToBytes(IList<Object2D> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aam(value, deepCopy, "Object2DArray");
        }

        public static byte[] ToBytes(Object2D value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aal(value, deepCopy, "Object2D");
        }

        public static byte[] ToBytes(IList<MlpModel> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aag(value, deepCopy, "MlpModelArray");
        }

        public static byte[] ToBytes(MlpModel value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aaf(value, deepCopy, "MlpModel");
        }

        /// <summary>
        /// A Matrix[] selects this overload rather than the single Matrix one, because an array
        /// converts to IList&lt;Matrix&gt; and not to Matrix.
        /// </summary>
        public static byte[] ToBytes(IList<Matrix> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aaa(value, deepCopy, "MatrixArray");
        }

        /// <summary>
        /// Matrix resolves within BravaRex.Amr or an enclosing namespace, since only System,
        /// System.Collections.Generic and System.Runtime.InteropServices are imported.
        /// </summary>
        public static byte[] ToBytes(Matrix value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.zz(value, deepCopy, "Matrix");
        }

        public static byte[] ToBytes(IList<ManyCodeSettings> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The result is whatever byte array Module1.zu returns. It is not padded, prefixed or
            // checked here, so a null return would reach the caller as null.
            return Module1.zu(value, deepCopy, "ManyCodeSettingsArray");
        }

        public static byte[] ToBytes(ManyCodeSettings value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.zt(value, deepCopy, "ManyCodeSettings");
        }

        public static byte[] ToBytes(IList<Location> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.zo(value, deepCopy, "LocationArray");
        }

        /// <summary>
        /// A value typed as object matches no ToBytes overload, so callers holding an object must
        /// cast to Location first; the choice is never made at run time.
        /// </summary>
        public static byte[] ToBytes(Location value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.zn(value, deepCopy, "Location");
        }

        public static byte[] ToBytes(IList<LocateTextResult> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The tag differs from the single-value form's only by the suffix,
            // "LocateTextResultArray" against "LocateTextResult".
            return Module1.zi(value, deepCopy, "LocateTextResultArray");
        }

        public static byte[] ToBytes(LocateTextResult value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.zh(value, deepCopy, "LocateTextResult");
        }

        public static byte[] ToBytes(IList<LocateTextModelId> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.zc(value, deepCopy, "LocateTextModelIdArray");
        }

        public static byte[] ToBytes(LocateTextModelId value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.zb(value, deepCopy, "LocateTextModelId");
        }

        public static byte[] ToBytes(IList<LocateTextDeployHint> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.yw(value, deepCopy, "LocateTextDeployHintArray");
        }

        /// <summary>
        /// The list form just above calls a different Module1 member (yw, not yv) with the
        /// "LocateTextDeployHintArray" tag, so it does not route through this method once per
        /// element.
        /// </summary>
        public static byte[] ToBytes(LocateTextDeployHint value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.yv(value, deepCopy, "LocateTextDeployHint");
        }

        public static byte[] ToBytes(IList<LocatePointsModelId> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.yq(value, deepCopy, "LocatePointsModelIdArray");
        }

        public static byte[] ToBytes(LocatePointsModelId value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Both overloads for LocatePointsModelId take the deepCopy flag in the same position,
            // so callers can switch between single and list forms without changing the second
            // argument.
            return Module1.yp(value, deepCopy, "LocatePointsModelId");
        }

        public static byte[] ToBytes(IList<LocateObjectsModelId> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.yk(value, deepCopy, "LocateObjectsModelIdArray");
        }

        public static byte[] ToBytes(LocateObjectsModelId value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.yj(value, deepCopy, "LocateObjectsModelId");
        }

        public static byte[] ToBytes(IList<LocalBlindness> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ye(value, deepCopy, "LocalBlindnessArray");
        }

        public static byte[] ToBytes(LocalBlindness value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The value goes through as given: no default is substituted for LocalBlindness and no
            // field is inspected before the call.
            return Module1.yd(value, deepCopy, "LocalBlindness");
        }

        public static byte[] ToBytes(IList<LineScanCameraModel> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.xy(value, deepCopy, "LineScanCameraModelArray");
        }

        public static byte[] ToBytes(LineScanCameraModel value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // These methods are static and hold no fields, so they share no state of their own.
            // Concurrent calls interact only through whatever Module1.xx does.
            return Module1.xx(value, deepCopy, "LineScanCameraModel");
        }

        public static byte[] ToBytes(IList<LineScanCameraBasicParams> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.xs(value, deepCopy, "LineScanCameraBasicParamsArray");
        }

        public static byte[] ToBytes(LineScanCameraBasicParams value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.xr(value, deepCopy, "LineScanCameraBasicParams");
        }

        public static byte[] ToBytes(IList<LinearFunction> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.xm(value, deepCopy, "LinearFunctionArray");
        }

        public static byte[] ToBytes(LinearFunction value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Like every overload here, this returns Module1.xl's result directly, so the byte
            // array the caller gets is the same reference that call produced.
            return Module1.xl(value, deepCopy, "LinearFunction");
        }

        public static byte[] ToBytes(IList<Line3D> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.xg(value, deepCopy, "Line3DArray");
        }

        public static byte[] ToBytes(Line3D value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Line3D and Line2D below have separate overloads and tags, so a value is encoded
            // under the type its static declaration names, never under a neighbouring geometry
            // type.
            return Module1.xf(value, deepCopy, "Line3D");
        }

        public static byte[] ToBytes(IList<Line2D> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.xa(value, deepCopy, "Line2DArray");
        }

        public static byte[] ToBytes(Line2D value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.wz(value, deepCopy, "Line2D");
        }

        public static byte[] ToBytes(IList<LensDistortion> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.wu(value, deepCopy, "LensDistortionArray");
        }

        public static byte[] ToBytes(LensDistortion value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.wt(value, deepCopy, "LensDistortion");
        }

        public static byte[] ToBytes(IList<LabeledPoint2D> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.wo(value, deepCopy, "LabeledPoint2DArray");
        }

        public static byte[] ToBytes(LabeledPoint2D value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // An exact type match wins overload resolution, so a LabeledPoint2D argument lands
            // here even if other overloads could accept it through a conversion.
            return Module1.wn(value, deepCopy, "LabeledPoint2D");
        }

        public static byte[] ToBytes(IList<KNNModel> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.wi(value, deepCopy, "KNNModelArray");
        }

        public static byte[] ToBytes(KNNModel value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.wh(value, deepCopy, "KNNModel");
        }

        public static byte[] ToBytes(IList<Interval> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.wc(value, deepCopy, "IntervalArray");
        }

        public static byte[] ToBytes(Interval value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Interval is resolved from the library's namespaces. No imported namespace declares a
            // type of that name, so no using clause could make this overload bind to some other
            // Interval.
            return Module1.wb(value, deepCopy, "Interval");
        }

        public static byte[] ToBytes(IList<IntensityThresholdParams> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.vw(value, deepCopy, "IntensityThresholdParamsArray");
        }

        public static byte[] ToBytes(IntensityThresholdParams value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.vv(value, deepCopy, "IntensityThresholdParams");
        }

        public static byte[] ToBytes(IList<ImageValueCoordinateTransform> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.vq(value, deepCopy, "ImageValueCoordinateTransformArray");
        }

        public static byte[] ToBytes(ImageValueCoordinateTransform value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Only the caller's compile-time type decides between this overload and the
            // ImageLocationCoordinateTransform one two pairs below. They never fall back on each
            // other.
            return Module1.vp(value, deepCopy, "ImageValueCoordinateTransform");
        }

        public static byte[] ToBytes(IList<ImageLocationCoordinateTransform> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.vk(value, deepCopy, "ImageLocationCoordinateTransformArray");
        }

        public static byte[] ToBytes(ImageLocationCoordinateTransform value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.vj(value, deepCopy, "ImageLocationCoordinateTransform");
        }

        public static byte[] ToBytes(IList<ImageLocalExtremaVerification> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ve(value, deepCopy, "ImageLocalExtremaVerificationArray");
        }

        public static byte[] ToBytes(ImageLocalExtremaVerification value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.vd(value, deepCopy, "ImageLocalExtremaVerification");
        }

        public static byte[] ToBytes(IList<ImageFormat> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.uy(value, deepCopy, "ImageFormatArray");
        }

        public static byte[] ToBytes(ImageFormat value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // ImageFormat here is not System.Drawing.Imaging.ImageFormat, which is not imported. A
            // caller that imports System.Drawing may need to qualify the name to reach this
            // overload.
            return Module1.ux(value, deepCopy, "ImageFormat");
        }

        public static byte[] ToBytes(IList<Image> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.us(value, deepCopy, "ImageArray");
        }

        public static byte[] ToBytes(Image value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The same holds for Image: a caller with System.Drawing imported must qualify the
            // name, or the call becomes ambiguous or binds to the wrong type.
            return Module1.ur(value, deepCopy, "Image");
        }

        public static byte[] ToBytes(IList<HoughCircle> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.um(value, deepCopy, "HoughCircleArray");
        }

        public static byte[] ToBytes(HoughCircle value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ul(value, deepCopy, "HoughCircle");
        }

        public static byte[] ToBytes(IList<HistogramExtremum> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ug(value, deepCopy, "HistogramExtremumArray");
        }

        public static byte[] ToBytes(HistogramExtremum value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.uf(value, deepCopy, "HistogramExtremum");
        }

        public static byte[] ToBytes(IList<Histogram> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ua(value, deepCopy, "HistogramArray");
        }

        public static byte[] ToBytes(Histogram value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The Histogram overload and the HistogramExtremum pair above are unrelated as far as
            // this code goes. Each tag names exactly its own type.
            return Module1.tz(value, deepCopy, "Histogram");
        }

        public static byte[] ToBytes(IList<Heatmap> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.tu(value, deepCopy, "HeatmapArray");
        }

        public static byte[] ToBytes(Heatmap value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.tt(value, deepCopy, "Heatmap");
        }

        public static byte[] ToBytes(IList<Hash> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.to(value, deepCopy, "HashArray");
        }

        public static byte[] ToBytes(Hash value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Hash resolves within the library, not System.Security.Cryptography, which is not
            // imported.
            return Module1.tn(value, deepCopy, "Hash");
        }

        public static byte[] ToBytes(IList<GS1DatabarParameters> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ti(value, deepCopy, "GS1DatabarParametersArray");
        }

        public static byte[] ToBytes(GS1DatabarParameters value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.th(value, deepCopy, "GS1DatabarParameters");
        }

        public static byte[] ToBytes(IList<GrayModel2> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.tc(value, deepCopy, "GrayModel2Array");
        }

        public static byte[] ToBytes(GrayModel2 value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // A value typed as GrayModel2 lands here and never in the GrayModel overload below,
            // because an exact type match wins overload resolution.
            return Module1.tb(value, deepCopy, "GrayModel2");
        }

        public static byte[] ToBytes(IList<GrayModel> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.sw(value, deepCopy, "GrayModelArray");
        }

        public static byte[] ToBytes(GrayModel value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.sv(value, deepCopy, "GrayModel");
        }

        public static byte[] ToBytes(IList<GrayGoldenTemplate> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.sq(value, deepCopy, "GrayGoldenTemplateArray");
        }

        public static byte[] ToBytes(GrayGoldenTemplate value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.sp(value, deepCopy, "GrayGoldenTemplate");
        }

        public static byte[] ToBytes(IList<GoProfile> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.sk(value, deepCopy, "GoProfileArray");
        }

        public static byte[] ToBytes(GoProfile value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.sj(value, deepCopy, "GoProfile");
        }

        public static byte[] ToBytes(IList<GoPointPlot> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.se(value, deepCopy, "GoPointPlotArray");
        }

        public static byte[] ToBytes(GoPointPlot value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // As elsewhere, the tag passed for the single-value form is the bare type name, here
            // "GoPointPlot", with no namespace prefix.
            return Module1.sd(value, deepCopy, "GoPointPlot");
        }

        public static byte[] ToBytes(IList<GoldenTemplate2Model> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ry(value, deepCopy, "GoldenTemplate2ModelArray");
        }

        public static byte[] ToBytes(GoldenTemplate2Model value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.rx(value, deepCopy, "GoldenTemplate2Model");
        }

        public static byte[] ToBytes(IList<Gap1D> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.rs(value, deepCopy, "Gap1DArray");
        }

        public static byte[] ToBytes(Gap1D value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Gap1D passes through with deepCopy unchanged. A false flag is forwarded as false,
            // not replaced by a default.
            return Module1.rr(value, deepCopy, "Gap1D");
        }

        public static byte[] ToBytes(IList<FeatureClass> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.rm(value, deepCopy, "FeatureClassArray");
        }

        public static byte[] ToBytes(FeatureClass value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.rl(value, deepCopy, "FeatureClass");
        }

        public static byte[] ToBytes(IList<Extremum2D> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.rg(value, deepCopy, "Extremum2DArray");
        }

        public static byte[] ToBytes(Extremum2D value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.rf(value, deepCopy, "Extremum2D");
        }

        public static byte[] ToBytes(IList<Extremum1D> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ra(value, deepCopy, "Extremum1DArray");
        }

        public static byte[] ToBytes(Extremum1D value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.qz(value, deepCopy, "Extremum1D");
        }

        public static byte[] ToBytes(IList<Ellipse2D> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.qu(value, deepCopy, "Ellipse2DArray");
        }

        public static byte[] ToBytes(Ellipse2D value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Ellipse2D values are not inspected, so a degenerate or empty ellipse reaches
            // Module1.qt as it is.
            return Module1.qt(value, deepCopy, "Ellipse2D");
        }

        public static byte[] ToBytes(IList<EdgeScanParams3D> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.qo(value, deepCopy, "EdgeScanParams3DArray");
        }

        public static byte[] ToBytes(EdgeScanParams3D value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // EdgeScanParams3D and EdgeScanParams have separate Module1 members and tags, so the
            // 3D form is never encoded under the 2D tag.
            return Module1.qn(value, deepCopy, "EdgeScanParams3D");
        }

        public static byte[] ToBytes(IList<EdgeScanParams> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.qi(value, deepCopy, "EdgeScanParamsArray");
        }

        public static byte[] ToBytes(EdgeScanParams value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.qh(value, deepCopy, "EdgeScanParams");
        }

        public static byte[] ToBytes(IList<EdgeModel2> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.qc(value, deepCopy, "EdgeModel2Array");
        }

        public static byte[] ToBytes(EdgeModel2 value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.qb(value, deepCopy, "EdgeModel2");
        }

        public static byte[] ToBytes(IList<EdgeModel_Elastic> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.pw(value, deepCopy, "EdgeModel_ElasticArray");
        }

        public static byte[] ToBytes(EdgeModel_Elastic value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The underscore in EdgeModel_Elastic is kept in both tags, which gives
            // "EdgeModel_ElasticArray" for the list form.
            return Module1.pv(value, deepCopy, "EdgeModel_Elastic");
        }

        public static byte[] ToBytes(IList<EdgeModel> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.pq(value, deepCopy, "EdgeModelArray");
        }

        public static byte[] ToBytes(EdgeModel value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.pp(value, deepCopy, "EdgeModel");
        }

        public static byte[] ToBytes(IList<EdgeGoldenTemplate> value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.pk(value, deepCopy, "EdgeGoldenTemplateArray");
        }

        public static byte[] ToBytes(EdgeGoldenTemplate value,[MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Which Module1 member runs is settled by which overload the compiler picks. Adding a
            // type therefore means adding both overloads in this same shape, each naming its own
            // Module1 member and tag.
            return Module1.pj(value, deepCopy, "EdgeGoldenTemplate");
        }
    }
    #endregion
}
