/*
 * Converts a long set of BravaRex types into two output shapes: the ToAmr overloads return a
 * global::Amr.Data and the ToBytes overloads return a byte array. Each overload is a one-line
 * forwarder to its own Module1 member. It passes the value, the deepCopy flag unchanged, and a
 * label that spells the type name, with Array appended for the IList form. The wrappers keep no
 * state and check nothing, so handling of null, empty or failing input comes only from the Module1
 * call. The argument's static type picks the overload at compile time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex.Amr
{
    public partial class Convert
    {
        /// <summary>
        /// global:: is required here. Inside namespace BravaRex.Amr, a bare Amr.Data would resolve
        /// to BravaRex.Data instead of the top-level Amr namespace. MarshalAs(U1) makes deepCopy
        /// a one-byte boolean when this is called through interop, not the default four-byte BOOL.
        /// Every overload below carries it, so a native caller can pass one flag width throughout.
        /// </summary>
        public static global::Amr.Data ToAmr(BravaRex.CoordinateSystem2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The label is the exact text CoordinateSystem2D, and the wrapper adds nothing else,
            // so value and flag reach Module1.mf exactly as the caller supplied them.
            return Module1.mf(value, deepCopy, "CoordinateSystem2D");
        }
        /// <summary>
        /// Both T[] and List&lt;T&gt; implement IList&lt;T&gt;, so an array of ConfusionTable binds
        /// to this overload as well as a list does. The collection is handed over as is, with no
        /// copy and no null check in this wrapper.
        /// </summary>
        public static global::Amr.Data ToAmr(IList<BravaRex.ConfusionTable> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Every list overload labels its data as the element type name plus Array, here
            // ConfusionTableArray. Apart from which Module1 member is called, this string is the
            // only difference between the list and single forms, so keep the pairing intact.
            return Module1.ma(value, deepCopy, "ConfusionTableArray");
        }
        /// <summary>
        /// A bare ToAmr(null, true) does not compile, because a null literal fits every overload
        /// equally and the call is ambiguous. A null held in a variable of type ConfusionTable
        /// binds here by that static type and is forwarded unchecked.
        /// </summary>
        public static global::Amr.Data ToAmr(BravaRex.ConfusionTable value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The single and list forms call different Module1 members, lz here and ma above, so a
            // change to how one form is handled does not carry over to the other.
            return Module1.lz(value, deepCopy, "ConfusionTable");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.COMModelFull> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Binding goes by the static type only. A sequence of COMModelFull typed as
            // IEnumerable<COMModelFull> or as object converts to none of these parameter types and
            // fails to compile, so the caller must supply an IList.
            return Module1.lu(value, deepCopy, "COMModelFullArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.COMModelFull value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The result of Module1.lt is returned directly, and the wrapper adds no conversion,
            // caching or error handling around it. An exception from that call reaches the caller
            // unchanged.
            return Module1.lt(value, deepCopy, "COMModelFull");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.COMModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // An empty list is passed through like any other list. What comes back for zero
            // elements is decided inside Module1.ln, not here.
            return Module1.ln(value, deepCopy, "COMModelArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.COMModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // COMModel and COMModelFull each have their own overloads and labels. An argument
            // whose static type is COMModelFull binds to the exact-match overload above, not to
            // this one.
            return Module1.lm(value, deepCopy, "COMModel");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.ColorThresholdParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // These methods are static and read or write no fields, so they add no shared state
            // between concurrent calls.
            return Module1.lh(value, deepCopy, "ColorThresholdParamsArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.ColorThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // To add a type, copy a single and list pair and point each at its own Module1 member.
            // Pass the type name and the name plus Array as labels, the same convention every
            // overload in this class follows.
            return Module1.lg(value, deepCopy, "ColorThresholdParams");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.CodeDetectionParameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Only the list form carries the Array suffix, CodeDetectionParametersArray here,
            // while the single form below passes the bare name.
            return Module1.lb(value, deepCopy, "CodeDetectionParametersArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.CodeDetectionParameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.la(value, deepCopy, "CodeDetectionParameters");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Code128Parameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Code128Parameters and CodabarParameters sit next to each other with similar labels.
            // An edit that swaps their Module1 members or strings would send one type's value
            // under the other's label without any compile error, because the label is just a
            // string.
            return Module1.kv(value, deepCopy, "Code128ParametersArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Code128Parameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The label is a literal, not nameof, so renaming the Code128Parameters type leaves
            // this string unchanged unless it is edited by hand.
            return Module1.ku(value, deepCopy, "Code128Parameters");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.CodabarParameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.kp(value, deepCopy, "CodabarParametersArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.CodabarParameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ko(value, deepCopy, "CodabarParameters");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.ClassifyObjectModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // ClassifyObjectModelId follows the same two-method pattern. The list goes to
            // Module1.kj with ClassifyObjectModelIdArray, and the single value goes to Module1.ki
            // below.
            return Module1.kj(value, deepCopy, "ClassifyObjectModelIdArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.ClassifyObjectModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ki(value, deepCopy, "ClassifyObjectModelId");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.ClassifiedRectangle> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.kd(value, deepCopy, "ClassifiedRectangleArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.ClassifiedRectangle value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // ClassifiedRectangle and ClassConfidence are separate overloads, so each value is
            // labelled by its own static type even when both are built from one result.
            return Module1.kc(value, deepCopy, "ClassifiedRectangle");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.ClassConfidence> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jx(value, deepCopy, "ClassConfidenceArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.ClassConfidence value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jw(value, deepCopy, "ClassConfidence");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.CircleFittingField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jr(value, deepCopy, "CircleFittingFieldArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.CircleFittingField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // deepCopy is forwarded as the second argument here as in every other overload. The
            // wrapper neither reads nor changes it, so its effect is entirely the Module1
            // member's.
            return Module1.jq(value, deepCopy, "CircleFittingField");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Circle3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jl(value, deepCopy, "Circle3DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Circle3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Circle3D and Circle2D are distinct overloads with distinct labels, Circle3D here and
            // Circle2D below, so the dimension is fixed by the static type of the argument.
            return Module1.jk(value, deepCopy, "Circle3D");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Circle2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jf(value, deepCopy, "Circle2DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Circle2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.je(value, deepCopy, "Circle2D");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.CharacterSample> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.iz(value, deepCopy, "CharacterSampleArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.CharacterSample value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.iy(value, deepCopy, "CharacterSample");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.CharacterFeatures> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.it(value, deepCopy, "CharacterFeaturesArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.CharacterFeatures value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ir(value, deepCopy, "CharacterFeatures");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.ByteBuffer> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // A list of ByteBuffer is labelled ByteBufferArray, with the element name plus Array,
            // like any other list. It is not special-cased as raw bytes in this wrapper.
            return Module1.il(value, deepCopy, "ByteBufferArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.ByteBuffer value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ik(value, deepCopy, "ByteBuffer");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Box3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ie(value, deepCopy, "Box3DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Box3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Box3D and Box keep separate Module1 members and labels. A Box3D value binds here by
            // exact type match rather than to the Box overload further down.
            return Module1.id(value, deepCopy, "Box3D");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Box> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hy(value, deepCopy, "BoxArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Box value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hx(value, deepCopy, "Box");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.BlobSplittingParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hs(value, deepCopy, "BlobSplittingParamsArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.BlobSplittingParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // As with the other single forms, the label is the plain type name,
            // BlobSplittingParams, with no suffix.
            return Module1.hr(value, deepCopy, "BlobSplittingParams");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.BarcodeParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hm(value, deepCopy, "BarcodeParamsArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.BarcodeParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hl(value, deepCopy, "BarcodeParams");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.BarcodeLength> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hf(value, deepCopy, "BarcodeLengthArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.BarcodeLength value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.he(value, deepCopy, "BarcodeLength");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.BarcodeGradingDiagnostic> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gz(value, deepCopy, "BarcodeGradingDiagnosticArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.BarcodeGradingDiagnostic value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gy(value, deepCopy, "BarcodeGradingDiagnostic");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.BarcodeGrades> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gt(value, deepCopy, "BarcodeGradesArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.BarcodeGrades value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // BarcodeGrades, BarcodeGradingDiagnostic, BarcodeLength, BarcodeParams and
            // BarcodeDetectionParams each have their own pair of overloads. Changing one pair's
            // helper or label leaves the others as they are.
            return Module1.gs(value, deepCopy, "BarcodeGrades");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.BarcodeDetectionParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gn(value, deepCopy, "BarcodeDetectionParamsArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.BarcodeDetectionParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gm(value, deepCopy, "BarcodeDetectionParams");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Barcode> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gh(value, deepCopy, "BarcodeArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Barcode value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Barcode is the last of the barcode-related pairs. Its list overload above uses
            // BarcodeArray, and this single form uses Barcode.
            return Module1.gg(value, deepCopy, "Barcode");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.ArcFittingField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gb(value, deepCopy, "ArcFittingFieldArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.ArcFittingField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ga(value, deepCopy, "ArcFittingField");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Arc2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fv(value, deepCopy, "Arc2DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Arc2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fu(value, deepCopy, "Arc2D");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.AnyCameraModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fp(value, deepCopy, "AnyCameraModelArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.AnyCameraModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // AnyCameraModel is converted through its own Module1 member like every other type.
            // The wrapper does no dispatch on the runtime camera type.
            return Module1.fo(value, deepCopy, "AnyCameraModel");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.AnnotatedPoint2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fj(value, deepCopy, "AnnotatedPoint2DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.AnnotatedPoint2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fi(value, deepCopy, "AnnotatedPoint2D");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Anchor3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fd(value, deepCopy, "Anchor3DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Anchor3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Anchor3D ends the ToAmr family. The overloads below keep the same inputs and label
            // convention but return byte[] instead of global::Amr.Data.
            return Module1.fc(value, deepCopy, "Anchor3D");
        }
        /// <summary>
        /// The ToBytes family mirrors ToAmr: one Module1 member per form, the value and deepCopy
        /// passed unchanged, and an Array-suffixed label for lists.
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.WeaverModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aul(value, deepCopy, "WeaverModelIdArray");
        }
        public static byte[] ToBytes(BravaRex.WeaverModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The byte array comes straight from Module1.auk and is returned without a copy being
            // made in this wrapper.
            return Module1.auk(value, deepCopy, "WeaverModelId");
        }
        public static byte[] ToBytes(IList<BravaRex.Vector3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.auf(value, deepCopy, "Vector3DArray");
        }
        public static byte[] ToBytes(BravaRex.Vector3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aue(value, deepCopy, "Vector3D");
        }
        public static byte[] ToBytes(IList<BravaRex.Vector2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.atz(value, deepCopy, "Vector2DArray");
        }
        public static byte[] ToBytes(BravaRex.Vector2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aty(value, deepCopy, "Vector2D");
        }
        public static byte[] ToBytes(IList<BravaRex.ValueLimits_f64> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The underscore of ValueLimits_f64 is kept and Array is appended after the whole
            // name, giving ValueLimits_f64Array.
            return Module1.att(value, deepCopy, "ValueLimits_f64Array");
        }
        public static byte[] ToBytes(BravaRex.ValueLimits_f64 value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ats(value, deepCopy, "ValueLimits_f64");
        }
        public static byte[] ToBytes(IList<BravaRex.ValueLimits> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.atn(value, deepCopy, "ValueLimitsArray");
        }
        public static byte[] ToBytes(BravaRex.ValueLimits value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // ValueLimits and ValueLimits_f64 are separate types with separate labels. A value of
            // one never binds to the other's overload unless a conversion between them exists.
            return Module1.atm(value, deepCopy, "ValueLimits");
        }
        public static byte[] ToBytes(IList<BravaRex.TranslationLimits3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.atg(value, deepCopy, "TranslationLimits3DArray");
        }
        public static byte[] ToBytes(BravaRex.TranslationLimits3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // TranslationLimits3D and TransformLimits3D differ by one word in both the type name
            // and the label, so check both when editing either pair.
            return Module1.atf(value, deepCopy, "TranslationLimits3D");
        }
        public static byte[] ToBytes(IList<BravaRex.TransformLimits3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ata(value, deepCopy, "TransformLimits3DArray");
        }
        public static byte[] ToBytes(BravaRex.TransformLimits3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asz(value, deepCopy, "TransformLimits3D");
        }
        public static byte[] ToBytes(IList<BravaRex.ThresholdParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asu(value, deepCopy, "ThresholdParamsArray");
        }
        public static byte[] ToBytes(BravaRex.ThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ast(value, deepCopy, "ThresholdParams");
        }
        public static byte[] ToBytes(IList<BravaRex.TextThresholdingMethod> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aso(value, deepCopy, "TextThresholdingMethodArray");
        }
        public static byte[] ToBytes(BravaRex.TextThresholdingMethod value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // TextThresholdingMethod and TextSegmentationMethod follow the same pattern as the
            // structured types: single and list forms with plain and Array-suffixed labels.
            return Module1.asn(value, deepCopy, "TextThresholdingMethod");
        }
        public static byte[] ToBytes(IList<BravaRex.TextSegmentationMethod> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asi(value, deepCopy, "TextSegmentationMethodArray");
        }
        public static byte[] ToBytes(BravaRex.TextSegmentationMethod value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ash(value, deepCopy, "TextSegmentationMethod");
        }
        public static byte[] ToBytes(IList<BravaRex.TextSegmentation> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asc(value, deepCopy, "TextSegmentationArray");
        }
        public static byte[] ToBytes(BravaRex.TextSegmentation value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asb(value, deepCopy, "TextSegmentation");
        }
        public static byte[] ToBytes(IList<BravaRex.TexemModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arw(value, deepCopy, "TexemModelArray");
        }
        public static byte[] ToBytes(BravaRex.TexemModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arv(value, deepCopy, "TexemModel");
        }
        public static byte[] ToBytes(IList<BravaRex.TensorFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arq(value, deepCopy, "TensorFormatArray");
        }
        public static byte[] ToBytes(BravaRex.TensorFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arp(value, deepCopy, "TensorFormat");
        }
        public static byte[] ToBytes(IList<BravaRex.Tensor> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ark(value, deepCopy, "TensorArray");
        }
        public static byte[] ToBytes(BravaRex.Tensor value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Tensor and TensorFormat have separate overloads. Passing a TensorFormat binds to the
            // pair above, not to this one.
            return Module1.arj(value, deepCopy, "Tensor");
        }
        public static byte[] ToBytes(IList<BravaRex.TelecentricCameraModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.are(value, deepCopy, "TelecentricCameraModelArray");
        }
        public static byte[] ToBytes(BravaRex.TelecentricCameraModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ard(value, deepCopy, "TelecentricCameraModel");
        }
        public static byte[] ToBytes(IList<BravaRex.TelecentricCameraBasicParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqy(value, deepCopy, "TelecentricCameraBasicParamsArray");
        }
        public static byte[] ToBytes(BravaRex.TelecentricCameraBasicParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqx(value, deepCopy, "TelecentricCameraBasicParams");
        }
        public static byte[] ToBytes(IList<BravaRex.SvmModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqs(value, deepCopy, "SvmModelArray");
        }
        public static byte[] ToBytes(BravaRex.SvmModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The list form of SvmModel above and this single form call different Module1 members,
            // aqs and aqr, with labels SvmModelArray and SvmModel.
            return Module1.aqr(value, deepCopy, "SvmModel");
        }
        public static byte[] ToBytes(IList<BravaRex.SurfaceStripe1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqm(value, deepCopy, "SurfaceStripe1DArray");
        }
        public static byte[] ToBytes(BravaRex.SurfaceStripe1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aql(value, deepCopy, "SurfaceStripe1D");
        }
        public static byte[] ToBytes(IList<BravaRex.SurfaceRidge1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqg(value, deepCopy, "SurfaceRidge1DArray");
        }
        public static byte[] ToBytes(BravaRex.SurfaceRidge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqf(value, deepCopy, "SurfaceRidge1D");
        }
        public static byte[] ToBytes(IList<BravaRex.SurfaceLocalExtremaVerification> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqa(value, deepCopy, "SurfaceLocalExtremaVerificationArray");
        }
        public static byte[] ToBytes(BravaRex.SurfaceLocalExtremaVerification value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apz(value, deepCopy, "SurfaceLocalExtremaVerification");
        }
        public static byte[] ToBytes(IList<BravaRex.SurfaceFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apu(value, deepCopy, "SurfaceFormatArray");
        }
        public static byte[] ToBytes(BravaRex.SurfaceFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // SurfaceFormat follows the same convention. The list goes to apu with
            // SurfaceFormatArray, and the single value goes to apt with SurfaceFormat.
            return Module1.apt(value, deepCopy, "SurfaceFormat");
        }
        public static byte[] ToBytes(IList<BravaRex.SurfaceExtremum> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apo(value, deepCopy, "SurfaceExtremumArray");
        }
        public static byte[] ToBytes(BravaRex.SurfaceExtremum value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apn(value, deepCopy, "SurfaceExtremum");
        }
        public static byte[] ToBytes(IList<BravaRex.SurfaceEdge1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.api(value, deepCopy, "SurfaceEdge1DArray");
        }
        public static byte[] ToBytes(BravaRex.SurfaceEdge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // SurfaceEdge1D, like the other Surface types above it, is routed by static type to
            // its own Module1 member.
            return Module1.aph(value, deepCopy, "SurfaceEdge1D");
        }
        public static byte[] ToBytes(IList<BravaRex.SurfaceCoordinatesFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The list label SurfaceCoordinatesFormatArray is the element type name plus Array.
            // The result of Module1.apc is returned as is.
            return Module1.apc(value, deepCopy, "SurfaceCoordinatesFormatArray");
        }
    }
}
