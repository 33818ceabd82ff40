using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex.Amr
{
    public partial class Convert
    {
        /// <summary>
        /// global:: is required here. Inside namespace BravaRex.Amr, a bare Amr.Data would resolve
        /// to BravaRex.Amr.Data instead of the top-level Amr namespace. MarshalAs(U1) makes deepCopy
        /// a one-byte boolean when this is called through interop, not the default four-byte BOOL.
        /// Every overload below carries it, so a native caller can pass one flag width throughout.
        /// </summary>
        public static global::Amr.Data ToAmr(BravaRex.Amr.CoordinateSystem2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The cast names the type the value already has and leaves the value unchanged. The
            // tag must match the type name exactly, including case, because the result is
            // described by this string.
            return Module1.mf((BravaRex.Amr.CoordinateSystem2D)(value), (bool)(deepCopy), "CoordinateSystem2D");
        }
        /// <summary>
        /// The list and single-value overloads of a type always come as a pair, each with its own
        /// helper. Editing one of the two tags without the other leaves a list's tag no longer
        /// equal to its element's tag plus "Array".
        /// </summary>
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.ConfusionTable> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This tag must stay "ConfusionTable" + "Array" to match the single-value tag below.
            return Module1.ma((System.Collections.Generic.IList<BravaRex.Amr.ConfusionTable>)(value), (bool)(deepCopy), "ConfusionTableArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.ConfusionTable value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.lz((BravaRex.Amr.ConfusionTable)(value), (bool)(deepCopy), "ConfusionTable");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.COMModelFull> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The tag keeps the "COM" prefix in the same case as the type name. "COMModelFull" and
            // "COMModel" are separate tags even though one name starts with the other.
            return Module1.lu((System.Collections.Generic.IList<BravaRex.Amr.COMModelFull>)(value), (bool)(deepCopy), "COMModelFullArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.COMModelFull value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.lt((BravaRex.Amr.COMModelFull)(value), (bool)(deepCopy), "COMModelFull");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.COMModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // "COMModelArray" and "COMModelFullArray" differ only in the middle of the string.
            // Copy them whole rather than building them from a shared prefix.
            return Module1.ln((System.Collections.Generic.IList<BravaRex.Amr.COMModel>)(value), (bool)(deepCopy), "COMModelArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.COMModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.lm((BravaRex.Amr.COMModel)(value), (bool)(deepCopy), "COMModel");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.ColorThresholdParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.lh((System.Collections.Generic.IList<BravaRex.Amr.ColorThresholdParams>)(value), (bool)(deepCopy), "ColorThresholdParamsArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.ColorThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.lg((BravaRex.Amr.ColorThresholdParams)(value), (bool)(deepCopy), "ColorThresholdParams");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.CodeDetectionParameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.lb((System.Collections.Generic.IList<BravaRex.Amr.CodeDetectionParameters>)(value), (bool)(deepCopy), "CodeDetectionParametersArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.CodeDetectionParameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.la((BravaRex.Amr.CodeDetectionParameters)(value), (bool)(deepCopy), "CodeDetectionParameters");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.Code128Parameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.kv((System.Collections.Generic.IList<BravaRex.Amr.Code128Parameters>)(value), (bool)(deepCopy), "Code128ParametersArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.Code128Parameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ku((BravaRex.Amr.Code128Parameters)(value), (bool)(deepCopy), "Code128Parameters");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.CodabarParameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.kp((System.Collections.Generic.IList<BravaRex.Amr.CodabarParameters>)(value), (bool)(deepCopy), "CodabarParametersArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.CodabarParameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ko((BravaRex.Amr.CodabarParameters)(value), (bool)(deepCopy), "CodabarParameters");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.ClassifyObjectModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.kj((System.Collections.Generic.IList<BravaRex.Amr.ClassifyObjectModelId>)(value), (bool)(deepCopy), "ClassifyObjectModelIdArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.ClassifyObjectModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ki((BravaRex.Amr.ClassifyObjectModelId)(value), (bool)(deepCopy), "ClassifyObjectModelId");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.ClassifiedRectangle> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.kd((System.Collections.Generic.IList<BravaRex.Amr.ClassifiedRectangle>)(value), (bool)(deepCopy), "ClassifiedRectangleArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.ClassifiedRectangle value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.kc((BravaRex.Amr.ClassifiedRectangle)(value), (bool)(deepCopy), "ClassifiedRectangle");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.ClassConfidence> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jx((System.Collections.Generic.IList<BravaRex.Amr.ClassConfidence>)(value), (bool)(deepCopy), "ClassConfidenceArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.ClassConfidence value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jw((BravaRex.Amr.ClassConfidence)(value), (bool)(deepCopy), "ClassConfidence");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.CircleFittingField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jr((System.Collections.Generic.IList<BravaRex.Amr.CircleFittingField>)(value), (bool)(deepCopy), "CircleFittingFieldArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.CircleFittingField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jq((BravaRex.Amr.CircleFittingField)(value), (bool)(deepCopy), "CircleFittingField");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.Circle3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jl((System.Collections.Generic.IList<BravaRex.Amr.Circle3D>)(value), (bool)(deepCopy), "Circle3DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.Circle3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jk((BravaRex.Amr.Circle3D)(value), (bool)(deepCopy), "Circle3D");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.Circle2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.jf((System.Collections.Generic.IList<BravaRex.Amr.Circle2D>)(value), (bool)(deepCopy), "Circle2DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.Circle2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.je((BravaRex.Amr.Circle2D)(value), (bool)(deepCopy), "Circle2D");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.CharacterSample> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.iz((System.Collections.Generic.IList<BravaRex.Amr.CharacterSample>)(value), (bool)(deepCopy), "CharacterSampleArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.CharacterSample value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.iy((BravaRex.Amr.CharacterSample)(value), (bool)(deepCopy), "CharacterSample");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.CharacterFeatures> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.it((System.Collections.Generic.IList<BravaRex.Amr.CharacterFeatures>)(value), (bool)(deepCopy), "CharacterFeaturesArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.CharacterFeatures value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ir((BravaRex.Amr.CharacterFeatures)(value), (bool)(deepCopy), "CharacterFeatures");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.ByteBuffer> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // A list of ByteBuffer values gets its own "ByteBufferArray" tag. It is not merged
            // into a single buffer, so each element keeps its own tag inside the list.
            return Module1.il((System.Collections.Generic.IList<BravaRex.Amr.ByteBuffer>)(value), (bool)(deepCopy), "ByteBufferArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.ByteBuffer value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // A single ByteBuffer still goes through a helper with the "ByteBuffer" tag like every
            // other type, even though it already holds bytes.
            return Module1.ik((BravaRex.Amr.ByteBuffer)(value), (bool)(deepCopy), "ByteBuffer");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.Box3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // "Box3D" and "Box" are distinct tags. A Box3D list is tagged "Box3DArray", never
            // "BoxArray".
            return Module1.ie((System.Collections.Generic.IList<BravaRex.Amr.Box3D>)(value), (bool)(deepCopy), "Box3DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.Box3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.id((BravaRex.Amr.Box3D)(value), (bool)(deepCopy), "Box3D");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.Box> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hy((System.Collections.Generic.IList<BravaRex.Amr.Box>)(value), (bool)(deepCopy), "BoxArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.Box value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hx((BravaRex.Amr.Box)(value), (bool)(deepCopy), "Box");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.BlobSplittingParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hs((System.Collections.Generic.IList<BravaRex.Amr.BlobSplittingParams>)(value), (bool)(deepCopy), "BlobSplittingParamsArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.BlobSplittingParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hr((BravaRex.Amr.BlobSplittingParams)(value), (bool)(deepCopy), "BlobSplittingParams");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.BarcodeParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hm((System.Collections.Generic.IList<BravaRex.Amr.BarcodeParams>)(value), (bool)(deepCopy), "BarcodeParamsArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.BarcodeParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hl((BravaRex.Amr.BarcodeParams)(value), (bool)(deepCopy), "BarcodeParams");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.BarcodeLength> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.hf((System.Collections.Generic.IList<BravaRex.Amr.BarcodeLength>)(value), (bool)(deepCopy), "BarcodeLengthArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.BarcodeLength value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.he((BravaRex.Amr.BarcodeLength)(value), (bool)(deepCopy), "BarcodeLength");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.BarcodeGradingDiagnostic> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gz((System.Collections.Generic.IList<BravaRex.Amr.BarcodeGradingDiagnostic>)(value), (bool)(deepCopy), "BarcodeGradingDiagnosticArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.BarcodeGradingDiagnostic value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gy((BravaRex.Amr.BarcodeGradingDiagnostic)(value), (bool)(deepCopy), "BarcodeGradingDiagnostic");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.BarcodeGrades> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gt((System.Collections.Generic.IList<BravaRex.Amr.BarcodeGrades>)(value), (bool)(deepCopy), "BarcodeGradesArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.BarcodeGrades value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gs((BravaRex.Amr.BarcodeGrades)(value), (bool)(deepCopy), "BarcodeGrades");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.BarcodeDetectionParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gn((System.Collections.Generic.IList<BravaRex.Amr.BarcodeDetectionParams>)(value), (bool)(deepCopy), "BarcodeDetectionParamsArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.BarcodeDetectionParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gm((BravaRex.Amr.BarcodeDetectionParams)(value), (bool)(deepCopy), "BarcodeDetectionParams");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.Barcode> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gh((System.Collections.Generic.IList<BravaRex.Amr.Barcode>)(value), (bool)(deepCopy), "BarcodeArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.Barcode value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gg((BravaRex.Amr.Barcode)(value), (bool)(deepCopy), "Barcode");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.ArcFittingField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.gb((System.Collections.Generic.IList<BravaRex.Amr.ArcFittingField>)(value), (bool)(deepCopy), "ArcFittingFieldArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.ArcFittingField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ga((BravaRex.Amr.ArcFittingField)(value), (bool)(deepCopy), "ArcFittingField");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.Arc2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fv((System.Collections.Generic.IList<BravaRex.Amr.Arc2D>)(value), (bool)(deepCopy), "Arc2DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.Arc2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fu((BravaRex.Amr.Arc2D)(value), (bool)(deepCopy), "Arc2D");
        }
        /// <summary>
        /// AnyCameraModel gets its own tag, as do its list form and the specific camera model types
        /// further down. The tag says which declared type was passed, not anything about the
        /// value's contents.
        /// </summary>
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.AnyCameraModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fp((System.Collections.Generic.IList<BravaRex.Amr.AnyCameraModel>)(value), (bool)(deepCopy), "AnyCameraModelArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.AnyCameraModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fo((BravaRex.Amr.AnyCameraModel)(value), (bool)(deepCopy), "AnyCameraModel");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.AnnotatedPoint2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fj((System.Collections.Generic.IList<BravaRex.Amr.AnnotatedPoint2D>)(value), (bool)(deepCopy), "AnnotatedPoint2DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.AnnotatedPoint2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fi((BravaRex.Amr.AnnotatedPoint2D)(value), (bool)(deepCopy), "AnnotatedPoint2D");
        }
        public static global::Amr.Data ToAmr(IList<BravaRex.Amr.Anchor3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fd((System.Collections.Generic.IList<BravaRex.Amr.Anchor3D>)(value), (bool)(deepCopy), "Anchor3DArray");
        }
        public static global::Amr.Data ToAmr(BravaRex.Amr.Anchor3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.fc((BravaRex.Amr.Anchor3D)(value), (bool)(deepCopy), "Anchor3D");
        }
        /// <summary>
        /// From here on the overloads return byte[] instead of Amr.Data. They take the same (value,
        /// deepCopy) arguments and follow the same tagging rule, so the same type name and "Array"
        /// suffix appear in both output forms.
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.Amr.WeaverModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Byte-producing helpers are separate from the Amr.Data helpers for the same type.
            // Changing a tag here does not change the tag used by ToAmr.
            return Module1.aul((System.Collections.Generic.IList<BravaRex.Amr.WeaverModelId>)(value), (bool)(deepCopy), "WeaverModelIdArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.WeaverModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The single WeaverModelId overload uses the bare type name, matching the list tag
            // above minus "Array".
            return Module1.auk((BravaRex.Amr.WeaverModelId)(value), (bool)(deepCopy), "WeaverModelId");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.Vector3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.auf((System.Collections.Generic.IList<BravaRex.Amr.Vector3D>)(value), (bool)(deepCopy), "Vector3DArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.Vector3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aue((BravaRex.Amr.Vector3D)(value), (bool)(deepCopy), "Vector3D");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.Vector2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.atz((System.Collections.Generic.IList<BravaRex.Amr.Vector2D>)(value), (bool)(deepCopy), "Vector2DArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.Vector2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aty((BravaRex.Amr.Vector2D)(value), (bool)(deepCopy), "Vector2D");
        }
        /// <summary>
        /// The underscore in ValueLimits_f64 is part of the type name and so part of the tag. The
        /// list tag is "ValueLimits_f64Array", with no separator before "Array".
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.Amr.ValueLimits_f64> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.att((System.Collections.Generic.IList<BravaRex.Amr.ValueLimits_f64>)(value), (bool)(deepCopy), "ValueLimits_f64Array");
        }
        public static byte[] ToBytes(BravaRex.Amr.ValueLimits_f64 value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ats((BravaRex.Amr.ValueLimits_f64)(value), (bool)(deepCopy), "ValueLimits_f64");
        }
        /// <summary>
        /// "ValueLimits" and "ValueLimits_f64" are different tags for different types. Overload
        /// resolution on the declared parameter type decides which one a call gets.
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.Amr.ValueLimits> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.atn((System.Collections.Generic.IList<BravaRex.Amr.ValueLimits>)(value), (bool)(deepCopy), "ValueLimitsArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.ValueLimits value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.atm((BravaRex.Amr.ValueLimits)(value), (bool)(deepCopy), "ValueLimits");
        }
        /// <summary>
        /// TranslationLimits3D and TransformLimits3D have similar names but separate helpers and
        /// tags. Swapping the strings would label one type's bytes with the other's name.
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.Amr.TranslationLimits3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.atg((System.Collections.Generic.IList<BravaRex.Amr.TranslationLimits3D>)(value), (bool)(deepCopy), "TranslationLimits3DArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.TranslationLimits3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.atf((BravaRex.Amr.TranslationLimits3D)(value), (bool)(deepCopy), "TranslationLimits3D");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.TransformLimits3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ata((System.Collections.Generic.IList<BravaRex.Amr.TransformLimits3D>)(value), (bool)(deepCopy), "TransformLimits3DArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.TransformLimits3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asz((BravaRex.Amr.TransformLimits3D)(value), (bool)(deepCopy), "TransformLimits3D");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.ThresholdParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asu((System.Collections.Generic.IList<BravaRex.Amr.ThresholdParams>)(value), (bool)(deepCopy), "ThresholdParamsArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.ThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ast((BravaRex.Amr.ThresholdParams)(value), (bool)(deepCopy), "ThresholdParams");
        }
        /// <summary>
        /// TextThresholdingMethod, TextSegmentationMethod and TextSegmentation each keep a distinct
        /// tag. "TextSegmentation" is a prefix of "TextSegmentationMethod", so the full string must
        /// be kept.
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.Amr.TextThresholdingMethod> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aso((System.Collections.Generic.IList<BravaRex.Amr.TextThresholdingMethod>)(value), (bool)(deepCopy), "TextThresholdingMethodArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.TextThresholdingMethod value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asn((BravaRex.Amr.TextThresholdingMethod)(value), (bool)(deepCopy), "TextThresholdingMethod");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.TextSegmentationMethod> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asi((System.Collections.Generic.IList<BravaRex.Amr.TextSegmentationMethod>)(value), (bool)(deepCopy), "TextSegmentationMethodArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.TextSegmentationMethod value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ash((BravaRex.Amr.TextSegmentationMethod)(value), (bool)(deepCopy), "TextSegmentationMethod");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.TextSegmentation> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asc((System.Collections.Generic.IList<BravaRex.Amr.TextSegmentation>)(value), (bool)(deepCopy), "TextSegmentationArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.TextSegmentation value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.asb((BravaRex.Amr.TextSegmentation)(value), (bool)(deepCopy), "TextSegmentation");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.TexemModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arw((System.Collections.Generic.IList<BravaRex.Amr.TexemModel>)(value), (bool)(deepCopy), "TexemModelArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.TexemModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arv((BravaRex.Amr.TexemModel)(value), (bool)(deepCopy), "TexemModel");
        }
        /// <summary>
        /// TensorFormat and Tensor are separate types with separate tags. "Tensor" is a prefix of
        /// "TensorFormat".
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.Amr.TensorFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arq((System.Collections.Generic.IList<BravaRex.Amr.TensorFormat>)(value), (bool)(deepCopy), "TensorFormatArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.TensorFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arp((BravaRex.Amr.TensorFormat)(value), (bool)(deepCopy), "TensorFormat");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.Tensor> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ark((System.Collections.Generic.IList<BravaRex.Amr.Tensor>)(value), (bool)(deepCopy), "TensorArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.Tensor value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.arj((BravaRex.Amr.Tensor)(value), (bool)(deepCopy), "Tensor");
        }
        /// <summary>
        /// The telecentric camera model and its basic parameters are tagged separately. A list of
        /// either is tagged with its own name plus "Array".
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.Amr.TelecentricCameraModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.are((System.Collections.Generic.IList<BravaRex.Amr.TelecentricCameraModel>)(value), (bool)(deepCopy), "TelecentricCameraModelArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.TelecentricCameraModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.ard((BravaRex.Amr.TelecentricCameraModel)(value), (bool)(deepCopy), "TelecentricCameraModel");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.TelecentricCameraBasicParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqy((System.Collections.Generic.IList<BravaRex.Amr.TelecentricCameraBasicParams>)(value), (bool)(deepCopy), "TelecentricCameraBasicParamsArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.TelecentricCameraBasicParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqx((BravaRex.Amr.TelecentricCameraBasicParams)(value), (bool)(deepCopy), "TelecentricCameraBasicParams");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.SvmModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqs((System.Collections.Generic.IList<BravaRex.Amr.SvmModel>)(value), (bool)(deepCopy), "SvmModelArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.SvmModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqr((BravaRex.Amr.SvmModel)(value), (bool)(deepCopy), "SvmModel");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.SurfaceStripe1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqm((System.Collections.Generic.IList<BravaRex.Amr.SurfaceStripe1D>)(value), (bool)(deepCopy), "SurfaceStripe1DArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.SurfaceStripe1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aql((BravaRex.Amr.SurfaceStripe1D)(value), (bool)(deepCopy), "SurfaceStripe1D");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.SurfaceRidge1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqg((System.Collections.Generic.IList<BravaRex.Amr.SurfaceRidge1D>)(value), (bool)(deepCopy), "SurfaceRidge1DArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.SurfaceRidge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqf((BravaRex.Amr.SurfaceRidge1D)(value), (bool)(deepCopy), "SurfaceRidge1D");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.SurfaceLocalExtremaVerification> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aqa((System.Collections.Generic.IList<BravaRex.Amr.SurfaceLocalExtremaVerification>)(value), (bool)(deepCopy), "SurfaceLocalExtremaVerificationArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.SurfaceLocalExtremaVerification value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apz((BravaRex.Amr.SurfaceLocalExtremaVerification)(value), (bool)(deepCopy), "SurfaceLocalExtremaVerification");
        }
        /// <summary>
        /// "SurfaceFormat" and "SurfaceCoordinatesFormat" are different tags for different types.
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.Amr.SurfaceFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apu((System.Collections.Generic.IList<BravaRex.Amr.SurfaceFormat>)(value), (bool)(deepCopy), "SurfaceFormatArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.SurfaceFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apt((BravaRex.Amr.SurfaceFormat)(value), (bool)(deepCopy), "SurfaceFormat");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.SurfaceExtremum> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apo((System.Collections.Generic.IList<BravaRex.Amr.SurfaceExtremum>)(value), (bool)(deepCopy), "SurfaceExtremumArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.SurfaceExtremum value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apn((BravaRex.Amr.SurfaceExtremum)(value), (bool)(deepCopy), "SurfaceExtremum");
        }
        public static byte[] ToBytes(IList<BravaRex.Amr.SurfaceEdge1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.api((System.Collections.Generic.IList<BravaRex.Amr.SurfaceEdge1D>)(value), (bool)(deepCopy), "SurfaceEdge1DArray");
        }
        public static byte[] ToBytes(BravaRex.Amr.SurfaceEdge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.aph((BravaRex.Amr.SurfaceEdge1D)(value), (bool)(deepCopy), "SurfaceEdge1D");
        }
        /// <summary>
        /// This list overload follows the same rule: the element type name plus "Array".
        /// </summary>
        public static byte[] ToBytes(IList<BravaRex.Amr.SurfaceCoordinatesFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return Module1.apc((System.Collections.Generic.IList<BravaRex.Amr.SurfaceCoordinatesFormat>)(value), (bool)(deepCopy), "SurfaceCoordinatesFormatArray");
        }
    }
}
