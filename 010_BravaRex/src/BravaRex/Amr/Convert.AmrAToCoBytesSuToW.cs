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
            // The cast names the type the value already has and leaves the value unchanged. The
            // tag must match the type name exactly, including case, because the result is
            // described by this string.
            return Module1.mf((BravaRex.CoordinateSystem2D)(value), (bool)(deepCopy), "CoordinateSystem2D");
        }
        /// <summary>
        /// The list and single-value overloads of a type always come as a pair, each with its own
        /// helper. Editing one of the two tags without the other leaves a list's tag no longer
        /// equal to its element's tag plus "Array".
        /// </summary>
        public static global::Amr.Data ToAmr(IList<BravaRex.ConfusionTable> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This tag must stay "ConfusionTable" + "Array" to match the single-value tag below.
            return Module1.ma((System.Collections.Generic.IList<BravaRex.ConfusionTable>)(value), (bool)(deepCopy), "ConfusionTableArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.ConfusionTable value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.lz((BravaRex.ConfusionTable)(value), (bool)(deepCopy), "ConfusionTable");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.COMModelFull> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The tag keeps the "COM" prefix in the same case as the type name. "COMModelFull" and
            // "COMModel" are separate tags even though one name starts with the other.
            return Module1.lu((System.Collections.Generic.IList<BravaRex.COMModelFull>)(value), (bool)(deepCopy), "COMModelFullArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.COMModelFull value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.lt((BravaRex.COMModelFull)(value), (bool)(deepCopy), "COMModelFull");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.COMModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // "COMModelArray" and "COMModelFullArray" differ only in the middle of the string.
            // Copy them whole rather than building them from a shared prefix.
            return Module1.ln((System.Collections.Generic.IList<BravaRex.COMModel>)(value), (bool)(deepCopy), "COMModelArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.COMModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.lm((BravaRex.COMModel)(value), (bool)(deepCopy), "COMModel");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.ColorThresholdParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.lh((System.Collections.Generic.IList<BravaRex.ColorThresholdParams>)(value), (bool)(deepCopy), "ColorThresholdParamsArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.ColorThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.lg((BravaRex.ColorThresholdParams)(value), (bool)(deepCopy), "ColorThresholdParams");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.CodeDetectionParameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.lb((System.Collections.Generic.IList<BravaRex.CodeDetectionParameters>)(value), (bool)(deepCopy), "CodeDetectionParametersArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.CodeDetectionParameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.la((BravaRex.CodeDetectionParameters)(value), (bool)(deepCopy), "CodeDetectionParameters");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Code128Parameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.kv((System.Collections.Generic.IList<BravaRex.Code128Parameters>)(value), (bool)(deepCopy), "Code128ParametersArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Code128Parameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ku((BravaRex.Code128Parameters)(value), (bool)(deepCopy), "Code128Parameters");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.CodabarParameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.kp((System.Collections.Generic.IList<BravaRex.CodabarParameters>)(value), (bool)(deepCopy), "CodabarParametersArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.CodabarParameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ko((BravaRex.CodabarParameters)(value), (bool)(deepCopy), "CodabarParameters");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.ClassifyObjectModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.kj((System.Collections.Generic.IList<BravaRex.ClassifyObjectModelId>)(value), (bool)(deepCopy), "ClassifyObjectModelIdArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.ClassifyObjectModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ki((BravaRex.ClassifyObjectModelId)(value), (bool)(deepCopy), "ClassifyObjectModelId");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.ClassifiedRectangle> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.kd((System.Collections.Generic.IList<BravaRex.ClassifiedRectangle>)(value), (bool)(deepCopy), "ClassifiedRectangleArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.ClassifiedRectangle value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.kc((BravaRex.ClassifiedRectangle)(value), (bool)(deepCopy), "ClassifiedRectangle");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.ClassConfidence> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jx((System.Collections.Generic.IList<BravaRex.ClassConfidence>)(value), (bool)(deepCopy), "ClassConfidenceArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.ClassConfidence value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jw((BravaRex.ClassConfidence)(value), (bool)(deepCopy), "ClassConfidence");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.CircleFittingField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jr((System.Collections.Generic.IList<BravaRex.CircleFittingField>)(value), (bool)(deepCopy), "CircleFittingFieldArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.CircleFittingField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jq((BravaRex.CircleFittingField)(value), (bool)(deepCopy), "CircleFittingField");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Circle3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jl((System.Collections.Generic.IList<BravaRex.Circle3D>)(value), (bool)(deepCopy), "Circle3DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Circle3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jk((BravaRex.Circle3D)(value), (bool)(deepCopy), "Circle3D");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Circle2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jf((System.Collections.Generic.IList<BravaRex.Circle2D>)(value), (bool)(deepCopy), "Circle2DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Circle2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.je((BravaRex.Circle2D)(value), (bool)(deepCopy), "Circle2D");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.CharacterSample> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.iz((System.Collections.Generic.IList<BravaRex.CharacterSample>)(value), (bool)(deepCopy), "CharacterSampleArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.CharacterSample value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.iy((BravaRex.CharacterSample)(value), (bool)(deepCopy), "CharacterSample");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.CharacterFeatures> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.it((System.Collections.Generic.IList<BravaRex.CharacterFeatures>)(value), (bool)(deepCopy), "CharacterFeaturesArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.CharacterFeatures value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ir((BravaRex.CharacterFeatures)(value), (bool)(deepCopy), "CharacterFeatures");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.ByteBuffer> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // A list of ByteBuffer values gets its own "ByteBufferArray" tag. It is not merged
            // into a single buffer, so each element keeps its own tag inside the list.
            return Module1.il((System.Collections.Generic.IList<BravaRex.ByteBuffer>)(value), (bool)(deepCopy), "ByteBufferArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.ByteBuffer value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // A single ByteBuffer still goes through a helper with the "ByteBuffer" tag like every
            // other type, even though it already holds bytes.
            return Module1.ik((BravaRex.ByteBuffer)(value), (bool)(deepCopy), "ByteBuffer");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Box3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // "Box3D" and "Box" are distinct tags. A Box3D list is tagged "Box3DArray", never
            // "BoxArray".
            return Module1.ie((System.Collections.Generic.IList<BravaRex.Box3D>)(value), (bool)(deepCopy), "Box3DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Box3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.id((BravaRex.Box3D)(value), (bool)(deepCopy), "Box3D");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Box> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hy((System.Collections.Generic.IList<BravaRex.Box>)(value), (bool)(deepCopy), "BoxArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Box value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hx((BravaRex.Box)(value), (bool)(deepCopy), "Box");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.BlobSplittingParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hs((System.Collections.Generic.IList<BravaRex.BlobSplittingParams>)(value), (bool)(deepCopy), "BlobSplittingParamsArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.BlobSplittingParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hr((BravaRex.BlobSplittingParams)(value), (bool)(deepCopy), "BlobSplittingParams");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.BarcodeParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hm((System.Collections.Generic.IList<BravaRex.BarcodeParams>)(value), (bool)(deepCopy), "BarcodeParamsArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.BarcodeParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hl((BravaRex.BarcodeParams)(value), (bool)(deepCopy), "BarcodeParams");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.BarcodeLength> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hf((System.Collections.Generic.IList<BravaRex.BarcodeLength>)(value), (bool)(deepCopy), "BarcodeLengthArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.BarcodeLength value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.he((BravaRex.BarcodeLength)(value), (bool)(deepCopy), "BarcodeLength");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.BarcodeGradingDiagnostic> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gz((System.Collections.Generic.IList<BravaRex.BarcodeGradingDiagnostic>)(value), (bool)(deepCopy), "BarcodeGradingDiagnosticArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.BarcodeGradingDiagnostic value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gy((BravaRex.BarcodeGradingDiagnostic)(value), (bool)(deepCopy), "BarcodeGradingDiagnostic");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.BarcodeGrades> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gt((System.Collections.Generic.IList<BravaRex.BarcodeGrades>)(value), (bool)(deepCopy), "BarcodeGradesArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.BarcodeGrades value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gs((BravaRex.BarcodeGrades)(value), (bool)(deepCopy), "BarcodeGrades");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.BarcodeDetectionParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gn((System.Collections.Generic.IList<BravaRex.BarcodeDetectionParams>)(value), (bool)(deepCopy), "BarcodeDetectionParamsArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.BarcodeDetectionParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gm((BravaRex.BarcodeDetectionParams)(value), (bool)(deepCopy), "BarcodeDetectionParams");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Barcode> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gh((System.Collections.Generic.IList<BravaRex.Barcode>)(value), (bool)(deepCopy), "BarcodeArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Barcode value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gg((BravaRex.Barcode)(value), (bool)(deepCopy), "Barcode");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.ArcFittingField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gb((System.Collections.Generic.IList<BravaRex.ArcFittingField>)(value), (bool)(deepCopy), "ArcFittingFieldArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.ArcFittingField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ga((BravaRex.ArcFittingField)(value), (bool)(deepCopy), "ArcFittingField");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Arc2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fv((System.Collections.Generic.IList<BravaRex.Arc2D>)(value), (bool)(deepCopy), "Arc2DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Arc2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fu((BravaRex.Arc2D)(value), (bool)(deepCopy), "Arc2D");
        }
        /// <summary>
        /// AnyCameraModel gets its own tag, as do its list form and the specific camera model types
        /// further down. The tag says which declared type was passed, not anything about the
        /// value's contents.
        /// </summary>
        public static global::Amr.Data ToAmr(IList<BravaRex.AnyCameraModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fp((System.Collections.Generic.IList<BravaRex.AnyCameraModel>)(value), (bool)(deepCopy), "AnyCameraModelArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.AnyCameraModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fo((BravaRex.AnyCameraModel)(value), (bool)(deepCopy), "AnyCameraModel");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.AnnotatedPoint2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fj((System.Collections.Generic.IList<BravaRex.AnnotatedPoint2D>)(value), (bool)(deepCopy), "AnnotatedPoint2DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.AnnotatedPoint2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fi((BravaRex.AnnotatedPoint2D)(value), (bool)(deepCopy), "AnnotatedPoint2D");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Anchor3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fd((System.Collections.Generic.IList<BravaRex.Anchor3D>)(value), (bool)(deepCopy), "Anchor3DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Anchor3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fc((BravaRex.Anchor3D)(value), (bool)(deepCopy), "Anchor3D");
        }
        /// <summary>
        /// From here on the overloads return byte[] instead of Amr.Data. They take the same (value,
        /// deepCopy) arguments and follow the same tagging rule, so the same type name and "Array"
        /// suffix appear in both output forms.
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.WeaverModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Byte-producing helpers are separate from the Amr.Data helpers for the same type.
            // Changing a tag here does not change the tag used by ToAmr.
            return Module1.aul((System.Collections.Generic.IList<BravaRex.WeaverModelId>)(value), (bool)(deepCopy), "WeaverModelIdArray");
        }
        public static byte[] ToBytes(BravaRex.WeaverModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The single WeaverModelId overload uses the bare type name, matching the list tag
            // above minus "Array".
            return Module1.auk((BravaRex.WeaverModelId)(value), (bool)(deepCopy), "WeaverModelId");
        }
        public static byte[] ToBytes(IList<BravaRex.Vector3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.auf((System.Collections.Generic.IList<BravaRex.Vector3D>)(value), (bool)(deepCopy), "Vector3DArray");
        }
        public static byte[] ToBytes(BravaRex.Vector3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aue((BravaRex.Vector3D)(value), (bool)(deepCopy), "Vector3D");
        }
        public static byte[] ToBytes(IList<BravaRex.Vector2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.atz((System.Collections.Generic.IList<BravaRex.Vector2D>)(value), (bool)(deepCopy), "Vector2DArray");
        }
        public static byte[] ToBytes(BravaRex.Vector2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aty((BravaRex.Vector2D)(value), (bool)(deepCopy), "Vector2D");
        }
        /// <summary>
        /// The underscore in ValueLimits_f64 is part of the type name and so part of the tag. The
        /// list tag is "ValueLimits_f64Array", with no separator before "Array".
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.ValueLimits_f64> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.att((System.Collections.Generic.IList<BravaRex.ValueLimits_f64>)(value), (bool)(deepCopy), "ValueLimits_f64Array");
        }
        public static byte[] ToBytes(BravaRex.ValueLimits_f64 value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ats((BravaRex.ValueLimits_f64)(value), (bool)(deepCopy), "ValueLimits_f64");
        }
        /// <summary>
        /// "ValueLimits" and "ValueLimits_f64" are different tags for different types. Overload
        /// resolution on the declared parameter type decides which one a call gets.
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.ValueLimits> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.atn((System.Collections.Generic.IList<BravaRex.ValueLimits>)(value), (bool)(deepCopy), "ValueLimitsArray");
        }
        public static byte[] ToBytes(BravaRex.ValueLimits value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.atm((BravaRex.ValueLimits)(value), (bool)(deepCopy), "ValueLimits");
        }
        /// <summary>
        /// TranslationLimits3D and TransformLimits3D have similar names but separate helpers and
        /// tags. Swapping the strings would label one type's bytes with the other's name.
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.TranslationLimits3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.atg((System.Collections.Generic.IList<BravaRex.TranslationLimits3D>)(value), (bool)(deepCopy), "TranslationLimits3DArray");
        }
        public static byte[] ToBytes(BravaRex.TranslationLimits3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.atf((BravaRex.TranslationLimits3D)(value), (bool)(deepCopy), "TranslationLimits3D");
        }
        public static byte[] ToBytes(IList<BravaRex.TransformLimits3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ata((System.Collections.Generic.IList<BravaRex.TransformLimits3D>)(value), (bool)(deepCopy), "TransformLimits3DArray");
        }
        public static byte[] ToBytes(BravaRex.TransformLimits3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asz((BravaRex.TransformLimits3D)(value), (bool)(deepCopy), "TransformLimits3D");
        }
        public static byte[] ToBytes(IList<BravaRex.ThresholdParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asu((System.Collections.Generic.IList<BravaRex.ThresholdParams>)(value), (bool)(deepCopy), "ThresholdParamsArray");
        }
        public static byte[] ToBytes(BravaRex.ThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ast((BravaRex.ThresholdParams)(value), (bool)(deepCopy), "ThresholdParams");
        }
        /// <summary>
        /// TextThresholdingMethod, TextSegmentationMethod and TextSegmentation each keep a distinct
        /// tag. "TextSegmentation" is a prefix of "TextSegmentationMethod", so the full string must
        /// be kept.
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.TextThresholdingMethod> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aso((System.Collections.Generic.IList<BravaRex.TextThresholdingMethod>)(value), (bool)(deepCopy), "TextThresholdingMethodArray");
        }
        public static byte[] ToBytes(BravaRex.TextThresholdingMethod value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asn((BravaRex.TextThresholdingMethod)(value), (bool)(deepCopy), "TextThresholdingMethod");
        }
        public static byte[] ToBytes(IList<BravaRex.TextSegmentationMethod> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asi((System.Collections.Generic.IList<BravaRex.TextSegmentationMethod>)(value), (bool)(deepCopy), "TextSegmentationMethodArray");
        }
        public static byte[] ToBytes(BravaRex.TextSegmentationMethod value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ash((BravaRex.TextSegmentationMethod)(value), (bool)(deepCopy), "TextSegmentationMethod");
        }
        public static byte[] ToBytes(IList<BravaRex.TextSegmentation> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asc((System.Collections.Generic.IList<BravaRex.TextSegmentation>)(value), (bool)(deepCopy), "TextSegmentationArray");
        }
        public static byte[] ToBytes(BravaRex.TextSegmentation value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asb((BravaRex.TextSegmentation)(value), (bool)(deepCopy), "TextSegmentation");
        }
        public static byte[] ToBytes(IList<BravaRex.TexemModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arw((System.Collections.Generic.IList<BravaRex.TexemModel>)(value), (bool)(deepCopy), "TexemModelArray");
        }
        public static byte[] ToBytes(BravaRex.TexemModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arv((BravaRex.TexemModel)(value), (bool)(deepCopy), "TexemModel");
        }
        /// <summary>
        /// TensorFormat and Tensor are separate types with separate tags. "Tensor" is a prefix of
        /// "TensorFormat".
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.TensorFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arq((System.Collections.Generic.IList<BravaRex.TensorFormat>)(value), (bool)(deepCopy), "TensorFormatArray");
        }
        public static byte[] ToBytes(BravaRex.TensorFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arp((BravaRex.TensorFormat)(value), (bool)(deepCopy), "TensorFormat");
        }
        public static byte[] ToBytes(IList<BravaRex.Tensor> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ark((System.Collections.Generic.IList<BravaRex.Tensor>)(value), (bool)(deepCopy), "TensorArray");
        }
        public static byte[] ToBytes(BravaRex.Tensor value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arj((BravaRex.Tensor)(value), (bool)(deepCopy), "Tensor");
        }
        /// <summary>
        /// The telecentric camera model and its basic parameters are tagged separately. A list of
        /// either is tagged with its own name plus "Array".
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.TelecentricCameraModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.are((System.Collections.Generic.IList<BravaRex.TelecentricCameraModel>)(value), (bool)(deepCopy), "TelecentricCameraModelArray");
        }
        public static byte[] ToBytes(BravaRex.TelecentricCameraModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ard((BravaRex.TelecentricCameraModel)(value), (bool)(deepCopy), "TelecentricCameraModel");
        }
        public static byte[] ToBytes(IList<BravaRex.TelecentricCameraBasicParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqy((System.Collections.Generic.IList<BravaRex.TelecentricCameraBasicParams>)(value), (bool)(deepCopy), "TelecentricCameraBasicParamsArray");
        }
        public static byte[] ToBytes(BravaRex.TelecentricCameraBasicParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqx((BravaRex.TelecentricCameraBasicParams)(value), (bool)(deepCopy), "TelecentricCameraBasicParams");
        }
        public static byte[] ToBytes(IList<BravaRex.SvmModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqs((System.Collections.Generic.IList<BravaRex.SvmModel>)(value), (bool)(deepCopy), "SvmModelArray");
        }
        public static byte[] ToBytes(BravaRex.SvmModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqr((BravaRex.SvmModel)(value), (bool)(deepCopy), "SvmModel");
        }
        public static byte[] ToBytes(IList<BravaRex.SurfaceStripe1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqm((System.Collections.Generic.IList<BravaRex.SurfaceStripe1D>)(value), (bool)(deepCopy), "SurfaceStripe1DArray");
        }
        public static byte[] ToBytes(BravaRex.SurfaceStripe1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aql((BravaRex.SurfaceStripe1D)(value), (bool)(deepCopy), "SurfaceStripe1D");
        }
        public static byte[] ToBytes(IList<BravaRex.SurfaceRidge1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqg((System.Collections.Generic.IList<BravaRex.SurfaceRidge1D>)(value), (bool)(deepCopy), "SurfaceRidge1DArray");
        }
        public static byte[] ToBytes(BravaRex.SurfaceRidge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqf((BravaRex.SurfaceRidge1D)(value), (bool)(deepCopy), "SurfaceRidge1D");
        }
        public static byte[] ToBytes(IList<BravaRex.SurfaceLocalExtremaVerification> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqa((System.Collections.Generic.IList<BravaRex.SurfaceLocalExtremaVerification>)(value), (bool)(deepCopy), "SurfaceLocalExtremaVerificationArray");
        }
        public static byte[] ToBytes(BravaRex.SurfaceLocalExtremaVerification value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apz((BravaRex.SurfaceLocalExtremaVerification)(value), (bool)(deepCopy), "SurfaceLocalExtremaVerification");
        }
        /// <summary>
        /// "SurfaceFormat" and "SurfaceCoordinatesFormat" are different tags for different types.
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.SurfaceFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apu((System.Collections.Generic.IList<BravaRex.SurfaceFormat>)(value), (bool)(deepCopy), "SurfaceFormatArray");
        }
        public static byte[] ToBytes(BravaRex.SurfaceFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apt((BravaRex.SurfaceFormat)(value), (bool)(deepCopy), "SurfaceFormat");
        }
        public static byte[] ToBytes(IList<BravaRex.SurfaceExtremum> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apo((System.Collections.Generic.IList<BravaRex.SurfaceExtremum>)(value), (bool)(deepCopy), "SurfaceExtremumArray");
        }
        public static byte[] ToBytes(BravaRex.SurfaceExtremum value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apn((BravaRex.SurfaceExtremum)(value), (bool)(deepCopy), "SurfaceExtremum");
        }
        public static byte[] ToBytes(IList<BravaRex.SurfaceEdge1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.api((System.Collections.Generic.IList<BravaRex.SurfaceEdge1D>)(value), (bool)(deepCopy), "SurfaceEdge1DArray");
        }
        public static byte[] ToBytes(BravaRex.SurfaceEdge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aph((BravaRex.SurfaceEdge1D)(value), (bool)(deepCopy), "SurfaceEdge1D");
        }
        /// <summary>
        /// This list overload follows the same rule: the element type name plus "Array".
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.SurfaceCoordinatesFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apc((System.Collections.Generic.IList<BravaRex.SurfaceCoordinatesFormat>)(value), (bool)(deepCopy), "SurfaceCoordinatesFormatArray");
        }
    }
}
