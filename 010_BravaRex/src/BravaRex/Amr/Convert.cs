/*
 * Converts between the Amr data model and the library's image, region and geometry types, and from
 * those types back into Amr data. Reading takes one of three inputs: a native pointer read through
 * a BinaryReader, a byte array, or an already built global::Amr.Data. The byte-array and Data
 * forms are handed straight to AmrMarshal. Writing is a long run of ToAmr overloads, a list form
 * and a single-value form per type, each passing AmrMarshal a type label. ToBitmap builds on
 * ToImage(Data) and turns its result into a System.Drawing.Bitmap, optionally fitted to a square
 * of a given side. Every method here is static and none keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex.Amr
{
    public partial class Convert
    {
        /// <summary>
        /// Builds a bitmap at the image's own size by going through ToImage(Data). Null or nil data
        /// gives null, and an unsupported TypeName lets the ArgumentException escape from this
        /// method.
        /// </summary>
        public static System.Drawing.Bitmap ToBitmap(global::Amr.Data data)
        {

            // The using disposes the intermediate Image on every exit, both after CreateBitmap has
            // run and when null is returned.
            using (var image = ToImage(data))
            {
                // A null image and an image whose Valid is false both yield null rather than an
                // exception.
                return image != null && image.Valid ? image.CreateBitmap() : null;
            }
        }

        /// <summary>
        /// Fits the image into a length-by-length box and keeps its aspect ratio: the longer side
        /// becomes length and the shorter side is scaled by the same factor. highScalingQuality is
        /// only passed on to CreateBitmap. The MarshalAs attribute makes the bool a one-byte value
        /// when the method is called through interop.
        /// </summary>
        public static System.Drawing.Bitmap ToBitmap(global::Amr.Data data, int length, [MarshalAs(UnmanagedType.U1)] bool highScalingQuality)
        {
            using (var image = ToImage(data))
            {
                if (image == null || !image.Valid)
                    return null;

                // Local copies let the image's size be read once and then overwritten with the
                // scaled values.
                int width = image.Width;
                int height = image.Height;

                // Landscape case. Example: 640x480 with length 200 gives height (480/640)*200 =
                // 150 and width 200. A square image falls to the else branch and becomes length by
                // length.
                if (width > height)
                {
                    // Float division keeps the ratio, where integer division would give 0 for any
                    // image wider than it is tall. The cast truncates toward zero, so 0.75*201 =
                    // 150.75 becomes 150.
                    height = (int)(((float)height / width) * length);
                    width = length;
                }
                else
                {
                    // Portrait or square case. Example: 300x900 with length 100 gives width
                    // (300/900)*100 = 33.3, truncated to 33, and height 100.
                    width = (int)(((float)width / height) * length);
                    height = length;
                }

                // Stops truncation from producing a zero size. Example: 1000x2 with length 100
                // gives height 0.2, truncated to 0 and clamped to 1. A length of zero or below
                // ends as a 1 by 1 request.
                width = Math.Max(width, 1);
                height = Math.Max(height, 1);

                // The bitmap is created while the image is still inside the using block, and the
                // image is disposed right after.
                return image.CreateBitmap(width, height, highScalingQuality);
            }
        }

        /// <summary>
        /// Reads an Image from memory at a native pointer. deepCopy only chooses the reader's mode,
        /// DeepCopy or ByReference. The same reader setup recurs in the ToRegion, ToAnchor3D and
        /// ToAnchor3DList pointer overloads.
        /// </summary>
        public static Image ToImage(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This BinaryReader takes a pointer and a BinaryMode, so it is the project's reader
            // and not System.IO's. The using disposes it once ReadImage returns, so all reading
            // must finish within this call.
            using (BinaryReader stream = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.ByReference, int.MaxValue))
                return global::AmrMarshal.ReadImage(stream);
        }

        /// <summary>
        /// The byte-array and Data overloads hand the flag unchanged to AmrMarshal.ImageFromAmr and
        /// build no reader of their own.
        /// </summary>
        public static Image ToImage(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.ImageFromAmr(data, deepCopy);
        }

        /// <summary>
        /// Unlike the one-argument ToImage(Data), this overload leaves all field decoding to
        /// AmrMarshal.
        /// </summary>
        public static Image ToImage(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.ImageFromAmr(data, deepCopy);
        }

        /// <summary>
        /// Decodes Amr data by its TypeName, with no deepCopy flag. Null or nil gives null, "Image"
        /// is built from its struct fields, and "Region" goes through a Region. Any other name
        /// throws ArgumentException.
        /// </summary>
        public static Image ToImage(global::Amr.Data data)
        {
            // IsNil is checked as well as null, so an Amr value that is present but nil also gives
            // null instead of throwing.
            if (data != null && !data.IsNil)
            {
                // String equality in C# is ordinal and case-sensitive, so "image" would not match
                // and would end in the exception.
                if (data.TypeName == "Image")
                {
                    // Each field is looked up by name through a fresh asStruct() call. Arguments
                    // are evaluated left to right: Width, Height, Pitch, Type, Depth, then the
                    // blob's Data and Pointer. Type's Selected value is cast straight to
                    // PlainType, so the enum's numbering is taken as PlainType's numbering.
                    return new Image(
                        data.asStruct()["Width"].asInt().Value,
                        data.asStruct()["Height"].asInt().Value,
                        data.asStruct()["Pitch"].asInt().Value,
                        (PlainType)data.asStruct()["Type"].asEnum().Selected,
                        data.asStruct()["Depth"].asInt().Value,
                        data.asStruct()["Data"].asBlob().Data,
                        data.asStruct()["Data"].asBlob().Pointer);
                }
                // The Image branch has already returned, so this if/else only chooses between the
                // region path and the exception for every other name.
                if (data.TypeName == "Region")
                {
                    // The region is only an intermediate. The using disposes it once
                    // ToImage(region) has returned, and only the image goes back to the caller.
                    using (Region region = ToRegion(data))
                    {
                        // This calls the ToImage overload that takes a Region, not ToImage(Data)
                        // again, so there is no recursion on the Amr value.
                        return ToImage(region);
                    }
                }
                else
                    throw new System.ArgumentException("Data couldn't be converted to an Image.");
            }
            // Reached only when data is null or IsNil.
            return null;
        }

        /// <summary>
        /// Pointer form of region reading, set up exactly like ToImage(IntPtr, bool), with the
        /// reader handed to AmrMarshal.ReadRegion.
        /// </summary>
        public static Region ToRegion(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            using (BinaryReader stream = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.ByReference, int.MaxValue))
                return global::AmrMarshal.ReadRegion(stream);
        }

        /// <summary>
        /// Both remaining region overloads pass the same deepCopy flag straight through to
        /// AmrMarshal.RegionFromAmr.
        /// </summary>
        public static Region ToRegion(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.RegionFromAmr(data, deepCopy);
        }

        public static Region ToRegion(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.RegionFromAmr(data, deepCopy);
        }

        /// <summary>
        /// Reads one Anchor3D from a native pointer, with deepCopy choosing the reader mode as in
        /// the image and region pointer overloads.
        /// </summary>
        public static Anchor3D ToAnchor3D(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            using (BinaryReader stream = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.ByReference, int.MaxValue))
                return global::AmrMarshal.ReadAnchor3D(stream);
        }

        /// <summary>
        /// Byte-array input goes to AmrMarshal.Anchor3DFromAmr without building a reader.
        /// </summary>
        public static Anchor3D ToAnchor3D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.Anchor3DFromAmr(data, deepCopy);
        }

        /// <summary>
        /// deepCopy is forwarded untouched, and this class never inspects it for Data inputs.
        /// </summary>
        public static Anchor3D ToAnchor3D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.Anchor3DFromAmr(data, deepCopy);
        }

        /// <summary>
        /// The list readers return nothing: results go into the collection the caller passes in, so
        /// the caller supplies and owns the target list.
        /// </summary>
        public static void ToAnchor3DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Anchor3D> collection)
        {
            global::AmrMarshal.Anchor3DListFromAmr(data, deepCopy, collection);
        }

        public static void ToAnchor3DList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Anchor3D> collection)
        {
            // Same reader construction as the other pointer readers. ReadAnchor3DList fills the
            // collection while the reader is still open, before the using disposes it.
            using (BinaryReader stream = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.ByReference, int.MaxValue))
                global::AmrMarshal.ReadAnchor3DList(stream, collection);
        }

        /// <summary>
        /// Byte-array list input goes to Anchor3DListFromAmr, like the Data form, and fills the
        /// same caller-owned collection.
        /// </summary>
        public static void ToAnchor3DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Anchor3D> collection)
        {
            global::AmrMarshal.Anchor3DListFromAmr(data, deepCopy, collection);
        }

        /// <summary>
        /// All the ToAmr overloads follow one pattern: a list form and a single-value form per
        /// type. Each passes AmrMarshal a label, the type name for one value and the type name plus
        /// "Array" for a list. Taking IList&lt;T&gt; lets both arrays and List&lt;T&gt; be passed.
        /// A bare null argument will not compile without a cast, because it fits many of these
        /// overloads at once.
        /// </summary>
        public static global::Amr.Data ToAmr(IList<WeaverModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.WeaverModelIdListToAmr(value, deepCopy, "WeaverModelIdArray");
        }

        /// <summary>
        /// Single-value half of the pair above, labelled with the plain type name.
        /// </summary>
        public static global::Amr.Data ToAmr(WeaverModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.WeaverModelIdToAmr(value, deepCopy, "WeaverModelId");
        }

        public static global::Amr.Data ToAmr(IList<Vector3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.Vector3DListToAmr(value, deepCopy, "Vector3DArray");
        }

        public static global::Amr.Data ToAmr(Vector3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.Vector3DToAmr(value, deepCopy, "Vector3D");
        }

        public static global::Amr.Data ToAmr(IList<Vector2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.Vector2DListToAmr(value, deepCopy, "Vector2DArray");
        }

        public static global::Amr.Data ToAmr(Vector2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.Vector2DToAmr(value, deepCopy, "Vector2D");
        }

        /// <summary>
        /// The marshal method's name drops the underscore (ValueLimitsF64ListToAmr), but the label
        /// keeps it as "ValueLimits_f64Array". The label follows the type's name, not the method's.
        /// </summary>
        public static global::Amr.Data ToAmr(IList<ValueLimits_f64> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.ValueLimitsF64ListToAmr(value, deepCopy, "ValueLimits_f64Array");
        }

        /// <summary>
        /// The same holds for the single value, whose label is "ValueLimits_f64", spelled as the
        /// type.
        /// </summary>
        public static global::Amr.Data ToAmr(ValueLimits_f64 value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.ValueLimitsF64ToAmr(value, deepCopy, "ValueLimits_f64");
        }

        /// <summary>
        /// ValueLimits and ValueLimits_f64 are separate types with separate overloads and labels,
        /// so the compiler picks between them by the argument's static type.
        /// </summary>
        public static global::Amr.Data ToAmr(IList<ValueLimits> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.ValueLimitsListToAmr(value, deepCopy, "ValueLimitsArray");
        }

        public static global::Amr.Data ToAmr(ValueLimits value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.ValueLimitsToAmr(value, deepCopy, "ValueLimits");
        }

        public static global::Amr.Data ToAmr(IList<TranslationLimits3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TranslationLimits3DListToAmr(value, deepCopy, "TranslationLimits3DArray");
        }

        public static global::Amr.Data ToAmr(TranslationLimits3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TranslationLimits3DToAmr(value, deepCopy, "TranslationLimits3D");
        }

        public static global::Amr.Data ToAmr(IList<TransformLimits3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TransformLimits3DListToAmr(value, deepCopy, "TransformLimits3DArray");
        }

        public static global::Amr.Data ToAmr(TransformLimits3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TransformLimits3DToAmr(value, deepCopy, "TransformLimits3D");
        }

        public static global::Amr.Data ToAmr(IList<ThresholdParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.ThresholdParamsListToAmr(value, deepCopy, "ThresholdParamsArray");
        }

        public static global::Amr.Data ToAmr(ThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.ThresholdParamsToAmr(value, deepCopy, "ThresholdParams");
        }

        public static global::Amr.Data ToAmr(IList<TextThresholdingMethod> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TextThresholdingMethodListToAmr(value, deepCopy, "TextThresholdingMethodArray");
        }

        public static global::Amr.Data ToAmr(TextThresholdingMethod value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TextThresholdingMethodToAmr(value, deepCopy, "TextThresholdingMethod");
        }

        public static global::Amr.Data ToAmr(IList<TextSegmentationMethod> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TextSegmentationMethodListToAmr(value, deepCopy, "TextSegmentationMethodArray");
        }

        public static global::Amr.Data ToAmr(TextSegmentationMethod value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TextSegmentationMethodToAmr(value, deepCopy, "TextSegmentationMethod");
        }

        public static global::Amr.Data ToAmr(IList<TextSegmentation> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TextSegmentationListToAmr(value, deepCopy, "TextSegmentationArray");
        }

        public static global::Amr.Data ToAmr(TextSegmentation value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TextSegmentationToAmr(value, deepCopy, "TextSegmentation");
        }

        public static global::Amr.Data ToAmr(IList<TexemModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TexemModelListToAmr(value, deepCopy, "TexemModelArray");
        }

        public static global::Amr.Data ToAmr(TexemModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TexemModelToAmr(value, deepCopy, "TexemModel");
        }

        public static global::Amr.Data ToAmr(IList<TensorFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TensorFormatListToAmr(value, deepCopy, "TensorFormatArray");
        }

        public static global::Amr.Data ToAmr(TensorFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TensorFormatToAmr(value, deepCopy, "TensorFormat");
        }

        public static global::Amr.Data ToAmr(IList<Tensor> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TensorListToAmr(value, deepCopy, "TensorArray");
        }

        public static global::Amr.Data ToAmr(Tensor value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TensorToAmr(value, deepCopy, "Tensor");
        }

        public static global::Amr.Data ToAmr(IList<TelecentricCameraModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TelecentricCameraModelListToAmr(value, deepCopy, "TelecentricCameraModelArray");
        }

        public static global::Amr.Data ToAmr(TelecentricCameraModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TelecentricCameraModelToAmr(value, deepCopy, "TelecentricCameraModel");
        }

        public static global::Amr.Data ToAmr(IList<TelecentricCameraBasicParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TelecentricCameraBasicParamsListToAmr(value, deepCopy, "TelecentricCameraBasicParamsArray");
        }

        public static global::Amr.Data ToAmr(TelecentricCameraBasicParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.TelecentricCameraBasicParamsToAmr(value, deepCopy, "TelecentricCameraBasicParams");
        }

        public static global::Amr.Data ToAmr(IList<SvmModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SvmModelListToAmr(value, deepCopy, "SvmModelArray");
        }

        public static global::Amr.Data ToAmr(SvmModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SvmModelToAmr(value, deepCopy, "SvmModel");
        }

        public static global::Amr.Data ToAmr(IList<SurfaceStripe1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceStripe1DListToAmr(value, deepCopy, "SurfaceStripe1DArray");
        }

        public static global::Amr.Data ToAmr(SurfaceStripe1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceStripe1DToAmr(value, deepCopy, "SurfaceStripe1D");
        }

        public static global::Amr.Data ToAmr(IList<SurfaceRidge1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceRidge1DListToAmr(value, deepCopy, "SurfaceRidge1DArray");
        }

        public static global::Amr.Data ToAmr(SurfaceRidge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceRidge1DToAmr(value, deepCopy, "SurfaceRidge1D");
        }

        public static global::Amr.Data ToAmr(IList<SurfaceLocalExtremaVerification> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceLocalExtremaVerificationListToAmr(value, deepCopy, "SurfaceLocalExtremaVerificationArray");
        }

        public static global::Amr.Data ToAmr(SurfaceLocalExtremaVerification value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceLocalExtremaVerificationToAmr(value, deepCopy, "SurfaceLocalExtremaVerification");
        }

        public static global::Amr.Data ToAmr(IList<SurfaceFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceFormatListToAmr(value, deepCopy, "SurfaceFormatArray");
        }

        public static global::Amr.Data ToAmr(SurfaceFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceFormatToAmr(value, deepCopy, "SurfaceFormat");
        }

        public static global::Amr.Data ToAmr(IList<SurfaceExtremum> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceExtremumListToAmr(value, deepCopy, "SurfaceExtremumArray");
        }

        public static global::Amr.Data ToAmr(SurfaceExtremum value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceExtremumToAmr(value, deepCopy, "SurfaceExtremum");
        }

        public static global::Amr.Data ToAmr(IList<SurfaceEdge1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceEdge1DListToAmr(value, deepCopy, "SurfaceEdge1DArray");
        }

        public static global::Amr.Data ToAmr(SurfaceEdge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceEdge1DToAmr(value, deepCopy, "SurfaceEdge1D");
        }

        public static global::Amr.Data ToAmr(IList<SurfaceCoordinatesFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceCoordinatesFormatListToAmr(value, deepCopy, "SurfaceCoordinatesFormatArray");
        }

        public static global::Amr.Data ToAmr(SurfaceCoordinatesFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceCoordinatesFormatToAmr(value, deepCopy, "SurfaceCoordinatesFormat");
        }

        public static global::Amr.Data ToAmr(IList<Surface> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceListToAmr(value, deepCopy, "SurfaceArray");
        }

        public static global::Amr.Data ToAmr(Surface value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SurfaceToAmr(value, deepCopy, "Surface");
        }

        public static global::Amr.Data ToAmr(IList<StripeScanParams3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.StripeScanParams3DListToAmr(value, deepCopy, "StripeScanParams3DArray");
        }

        public static global::Amr.Data ToAmr(StripeScanParams3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.StripeScanParams3DToAmr(value, deepCopy, "StripeScanParams3D");
        }

        public static global::Amr.Data ToAmr(IList<StripeScanParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.StripeScanParamsListToAmr(value, deepCopy, "StripeScanParamsArray");
        }

        public static global::Amr.Data ToAmr(StripeScanParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.StripeScanParamsToAmr(value, deepCopy, "StripeScanParams");
        }

        public static global::Amr.Data ToAmr(IList<Stripe1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.Stripe1DListToAmr(value, deepCopy, "Stripe1DArray");
        }

        public static global::Amr.Data ToAmr(Stripe1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.Stripe1DToAmr(value, deepCopy, "Stripe1D");
        }

        public static global::Amr.Data ToAmr(IList<StringLabel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.StringLabelListToAmr(value, deepCopy, "StringLabelArray");
        }

        public static global::Amr.Data ToAmr(StringLabel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.StringLabelToAmr(value, deepCopy, "StringLabel");
        }

        /// <summary>
        /// This pair is labelled "StringArray" and "String". A string argument can never bind to
        /// the IList&lt;string&gt; overload, because string does not implement IList&lt;string&gt;.
        /// </summary>
        public static global::Amr.Data ToAmr(IList<string> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.StringListToAmr(value, deepCopy, "StringArray");
        }

        public static global::Amr.Data ToAmr(string value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.StringToAmr(value, deepCopy, "String");
        }

        public static global::Amr.Data ToAmr(IList<SplittingParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SplittingParamsListToAmr(value, deepCopy, "SplittingParamsArray");
        }

        public static global::Amr.Data ToAmr(SplittingParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SplittingParamsToAmr(value, deepCopy, "SplittingParams");
        }

        public static global::Amr.Data ToAmr(IList<Sphere3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.Sphere3DListToAmr(value, deepCopy, "Sphere3DArray");
        }

        public static global::Amr.Data ToAmr(Sphere3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.Sphere3DToAmr(value, deepCopy, "Sphere3D");
        }

        public static global::Amr.Data ToAmr(IList<SpatialMap> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SpatialMapListToAmr(value, deepCopy, "SpatialMapArray");
        }

        public static global::Amr.Data ToAmr(SpatialMap value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SpatialMapToAmr(value, deepCopy, "SpatialMap");
        }

        public static global::Amr.Data ToAmr(IList<SparseImage> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SparseImageListToAmr(value, deepCopy, "SparseImageArray");
        }

        public static global::Amr.Data ToAmr(SparseImage value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SparseImageToAmr(value, deepCopy, "SparseImage");
        }

        public static global::Amr.Data ToAmr(IList<Size> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SizeListToAmr(value, deepCopy, "SizeArray");
        }

        public static global::Amr.Data ToAmr(Size value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SizeToAmr(value, deepCopy, "Size");
        }

        /// <summary>
        /// ShapeRegionDeprecated and ShapeRegion keep separate overloads and labels, so each
        /// converts under its own type name.
        /// </summary>
        public static global::Amr.Data ToAmr(IList<ShapeRegionDeprecated> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.ShapeRegionDeprecatedListToAmr(value, deepCopy, "ShapeRegionDeprecatedArray");
        }

        public static global::Amr.Data ToAmr(ShapeRegionDeprecated value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.ShapeRegionDeprecatedToAmr(value, deepCopy, "ShapeRegionDeprecated");
        }

        public static global::Amr.Data ToAmr(IList<ShapeRegion> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.ShapeRegionListToAmr(value, deepCopy, "ShapeRegionArray");
        }

        public static global::Amr.Data ToAmr(ShapeRegion value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.ShapeRegionToAmr(value, deepCopy, "ShapeRegion");
        }

        public static global::Amr.Data ToAmr(IList<SegmentScanField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SegmentScanFieldListToAmr(value, deepCopy, "SegmentScanFieldArray");
        }

        public static global::Amr.Data ToAmr(SegmentScanField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SegmentScanFieldToAmr(value, deepCopy, "SegmentScanField");
        }

        /// <summary>
        /// Model identifiers such as SegmentInstancesModelId and WeaverModelId go through their own
        /// marshal method and label, the same way as every other type here.
        /// </summary>
        public static global::Amr.Data ToAmr(IList<SegmentInstancesModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SegmentInstancesModelIdListToAmr(value, deepCopy, "SegmentInstancesModelIdArray");
        }

        public static global::Amr.Data ToAmr(SegmentInstancesModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SegmentInstancesModelIdToAmr(value, deepCopy, "SegmentInstancesModelId");
        }

        /// <summary>
        /// SegmentFittingField is the last pair and follows the same list and single-value pattern.
        /// A new type added alongside it needs both forms, with labels in the same Name and
        /// NameArray shape as its neighbours.
        /// </summary>
        public static global::Amr.Data ToAmr(IList<SegmentFittingField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SegmentFittingFieldListToAmr(value, deepCopy, "SegmentFittingFieldArray");
        }

        public static global::Amr.Data ToAmr(SegmentFittingField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::AmrMarshal.SegmentFittingFieldToAmr(value, deepCopy, "SegmentFittingField");
        }
    }
}
