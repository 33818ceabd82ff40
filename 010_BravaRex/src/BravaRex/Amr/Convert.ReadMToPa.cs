/*
 * Converts binary-encoded input into Amr objects, either one object per call or a sequence placed
 * into a caller-supplied list. Every type here gets the same pattern of entry points. The
 * native-pointer form wraps the memory in a local BinaryReader and passes it to a Read or
 * Add…FromNativeBinaryList helper. The byte-array and Data forms forward straight to …FromBinary
 * or Add…FromBinaryList helpers in other parts of the partial Convert class. The deepCopy flag is
 * the only choice a caller makes, and no state is kept between calls.
 */
namespace BravaRex.Amr
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections;
    using global::System.Runtime.InteropServices;
    using global::System.Text;
    using global::Amr;
    using global::Amr.EDO;

public partial class Convert
{
    /// <summary>
    /// Reads one ManyCodeSettings from unmanaged memory at data, so that memory must be valid for
    /// the whole call. MarshalAs(UnmanagedType.U1) makes deepCopy marshal as a single byte when the
    /// method is reached through interop.
    /// </summary>
    public static ManyCodeSettings ToManyCodeSettings(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        // True maps to BinaryMode.DeepCopy and false to BinaryMode.NoCopy. Every reader in this
        // file gets the same third argument, int.MaxValue. The using declaration disposes the
        // reader when the method exits, whether ReadManyCodeSettings returns or throws.
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        // The decoded value is captured here, while the reader is still in scope; disposal runs
        // only after the return value is taken.
        var result = ReadManyCodeSettings(reader);
        return result;
    }

    /// <summary>
    /// Byte-array form creates no reader itself. ManyCodeSettingsFromBinary receives the array and
    /// the deepCopy flag unchanged.
    /// </summary>
    public static ManyCodeSettings ToManyCodeSettings(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return ManyCodeSettingsFromBinary(data, deepCopy);
    }

    /// <summary>
    /// Same delegation as the byte-array form. Which ManyCodeSettingsFromBinary overload runs is
    /// picked at compile time from the static type Data.
    /// </summary>
    public static ManyCodeSettings ToManyCodeSettings(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return ManyCodeSettingsFromBinary(data, deepCopy);
    }

    /// <summary>
    /// List forms return nothing. Decoded items go into the collection the caller passes, and the
    /// caller keeps ownership of that list.
    /// </summary>
    public static void ToManyCodeSettingsList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ManyCodeSettings> collection)
    {
        AddManyCodeSettingsFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// In the pointer list form, deepCopy is used up here to choose the reader mode and is not
    /// forwarded. The helper only sees the reader and the collection.
    /// </summary>
    public static void ToManyCodeSettingsList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ManyCodeSettings> collection)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        // AddManyCodeSettingsFromNativeBinaryList works from the reader configured on the previous
        // line, so that one copy mode applies to every item it decodes.
        AddManyCodeSettingsFromNativeBinaryList(reader, collection);
    }

    /// <summary>
    /// The byte-array list form passes deepCopy through to AddManyCodeSettingsFromBinaryList,
    /// unlike the pointer form above.
    /// </summary>
    public static void ToManyCodeSettingsList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ManyCodeSettings> collection)
    {
        AddManyCodeSettingsFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// Matrix follows the same scheme. The pointer overload decodes through ReadMatrix on a reader
    /// local to this call.
    /// </summary>
    public static Matrix ToMatrix(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        // Example: ToMatrix(ptr, false) builds a NoCopy reader over ptr, while ToMatrix(ptr, true)
        // builds a DeepCopy one; nothing else about the call differs.
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        var result = ReadMatrix(reader);
        return result;
    }

    /// <summary>
    /// Forwards the array and flag to MatrixFromBinary without inspecting either.
    /// </summary>
    public static Matrix ToMatrix(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return MatrixFromBinary(data, deepCopy);
    }

    /// <summary>
    /// Identical to the byte-array overload except that the Data overload of MatrixFromBinary is
    /// chosen.
    /// </summary>
    public static Matrix ToMatrix(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return MatrixFromBinary(data, deepCopy);
    }

    /// <summary>
    /// Matrix items decoded from the Data buffer are handed to the caller's collection through
    /// AddMatrixFromBinaryList, with deepCopy passed along.
    /// </summary>
    public static void ToMatrixList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Matrix> collection)
    {
        AddMatrixFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// The reader lives only for this call, so the native list decode must finish inside
    /// AddMatrixFromNativeBinaryList before disposal.
    /// </summary>
    public static void ToMatrixList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Matrix> collection)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        AddMatrixFromNativeBinaryList(reader, collection);
    }

    /// <summary>
    /// The byte-array list counterpart of the Data overload at ToMatrixList; both reach
    /// AddMatrixFromBinaryList.
    /// </summary>
    public static void ToMatrixList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Matrix> collection)
    {
        AddMatrixFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// MlpModel entry points: the pointer overload decodes via ReadMlpModel, and the managed-buffer
    /// overloads delegate to MlpModelFromBinary.
    /// </summary>
    public static MlpModel ToMlpModel(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        // The reader mode is fixed at construction, so ReadMlpModel cannot switch between copying
        // and non-copying reads midway.
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        var result = ReadMlpModel(reader);
        return result;
    }

    /// <summary>
    /// No argument checks here; behaviour on a null or short array is whatever MlpModelFromBinary
    /// does.
    /// </summary>
    public static MlpModel ToMlpModel(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return MlpModelFromBinary(data, deepCopy);
    }

    public static MlpModel ToMlpModel(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return MlpModelFromBinary(data, deepCopy);
    }

    /// <summary>
    /// Fills collection from a Data buffer by calling AddMlpModelFromBinaryList with the same three
    /// arguments.
    /// </summary>
    public static void ToMlpModelList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<MlpModel> collection)
    {
        AddMlpModelFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// Same as the single-object pointer form, but the reader feeds
    /// AddMlpModelFromNativeBinaryList, which appends into collection.
    /// </summary>
    public static void ToMlpModelList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<MlpModel> collection)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        AddMlpModelFromNativeBinaryList(reader, collection);
    }

    public static void ToMlpModelList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<MlpModel> collection)
    {
        AddMlpModelFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// Object2D conversions mirror the other types. This overload reads directly from unmanaged
    /// memory through ReadObject2D.
    /// </summary>
    public static Object2D ToObject2D(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        // The reader is scoped to this method, so no reader outlives the call or is shared with
        // other conversions.
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        var result = ReadObject2D(reader);
        return result;
    }

    /// <summary>
    /// Delegates to Object2DFromBinary; the array and flag are passed through untouched.
    /// </summary>
    public static Object2D ToObject2D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return Object2DFromBinary(data, deepCopy);
    }

    public static Object2D ToObject2D(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return Object2DFromBinary(data, deepCopy);
    }

    /// <summary>
    /// Object2D list from Data: forwarded to AddObject2DFromBinaryList together with the caller's
    /// collection.
    /// </summary>
    public static void ToObject2DList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Object2D> collection)
    {
        AddObject2DFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// The native list path for Object2D wraps data in a reader before
    /// AddObject2DFromNativeBinaryList runs.
    /// </summary>
    public static void ToObject2DList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Object2D> collection)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        AddObject2DFromNativeBinaryList(reader, collection);
    }

    public static void ToObject2DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Object2D> collection)
    {
        AddObject2DFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// OcrCandidate from a native pointer, decoded by ReadOcrCandidate on a reader whose mode comes
    /// from deepCopy.
    /// </summary>
    public static OcrCandidate ToOcrCandidate(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        var result = ReadOcrCandidate(reader);
        return result;
    }

    /// <summary>
    /// Byte-array and Data overloads for OcrCandidate both end in OcrCandidateFromBinary.
    /// </summary>
    public static OcrCandidate ToOcrCandidate(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OcrCandidateFromBinary(data, deepCopy);
    }

    public static OcrCandidate ToOcrCandidate(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OcrCandidateFromBinary(data, deepCopy);
    }

    /// <summary>
    /// Appends OcrCandidate items through AddOcrCandidateFromBinaryList. The list object itself is
    /// the caller's, so items land in whatever it already holds.
    /// </summary>
    public static void ToOcrCandidateList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrCandidate> collection)
    {
        AddOcrCandidateFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// Pointer form of the OcrCandidate list; the mode decision happens here and
    /// AddOcrCandidateFromNativeBinaryList only receives the reader.
    /// </summary>
    public static void ToOcrCandidateList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrCandidate> collection)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        AddOcrCandidateFromNativeBinaryList(reader, collection);
    }

    public static void ToOcrCandidateList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrCandidate> collection)
    {
        AddOcrCandidateFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// OcrDeployHint single-object decode through ReadOcrDeployHint over a local reader.
    /// </summary>
    public static OcrDeployHint ToOcrDeployHint(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        var result = ReadOcrDeployHint(reader);
        return result;
    }

    /// <summary>
    /// Forwards to OcrDeployHintFromBinary; the Data overload below does the same with a Data
    /// argument.
    /// </summary>
    public static OcrDeployHint ToOcrDeployHint(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OcrDeployHintFromBinary(data, deepCopy);
    }

    public static OcrDeployHint ToOcrDeployHint(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OcrDeployHintFromBinary(data, deepCopy);
    }

    /// <summary>
    /// OcrDeployHint list from Data, delegated to AddOcrDeployHintFromBinaryList.
    /// </summary>
    public static void ToOcrDeployHintList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrDeployHint> collection)
    {
        AddOcrDeployHintFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// Native OcrDeployHint list: the reader is built and disposed here, and
    /// AddOcrDeployHintFromNativeBinaryList does the decoding.
    /// </summary>
    public static void ToOcrDeployHintList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrDeployHint> collection)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        AddOcrDeployHintFromNativeBinaryList(reader, collection);
    }

    public static void ToOcrDeployHintList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrDeployHint> collection)
    {
        AddOcrDeployHintFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// OcrMlpModel from a native pointer; ReadOcrMlpModel consumes the reader created on the next
    /// line.
    /// </summary>
    public static OcrMlpModel ToOcrMlpModel(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        var result = ReadOcrMlpModel(reader);
        return result;
    }

    /// <summary>
    /// Managed-buffer OcrMlpModel overloads rely entirely on OcrMlpModelFromBinary.
    /// </summary>
    public static OcrMlpModel ToOcrMlpModel(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OcrMlpModelFromBinary(data, deepCopy);
    }

    public static OcrMlpModel ToOcrMlpModel(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OcrMlpModelFromBinary(data, deepCopy);
    }

    /// <summary>
    /// OcrMlpModel list from Data, placed into collection by AddOcrMlpModelFromBinaryList.
    /// </summary>
    public static void ToOcrMlpModelList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrMlpModel> collection)
    {
        AddOcrMlpModelFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// Pointer-based OcrMlpModel list; one reader serves all items that
    /// AddOcrMlpModelFromNativeBinaryList reads.
    /// </summary>
    public static void ToOcrMlpModelList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrMlpModel> collection)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        AddOcrMlpModelFromNativeBinaryList(reader, collection);
    }

    public static void ToOcrMlpModelList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrMlpModel> collection)
    {
        AddOcrMlpModelFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// OcrModel from unmanaged memory through ReadOcrModel, same reader setup as every other
    /// pointer overload.
    /// </summary>
    public static OcrModel ToOcrModel(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        var result = ReadOcrModel(reader);
        return result;
    }

    /// <summary>
    /// Delegates to OcrModelFromBinary with the flag unchanged.
    /// </summary>
    public static OcrModel ToOcrModel(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OcrModelFromBinary(data, deepCopy);
    }

    public static OcrModel ToOcrModel(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OcrModelFromBinary(data, deepCopy);
    }

    /// <summary>
    /// OcrModel list from Data through AddOcrModelFromBinaryList.
    /// </summary>
    public static void ToOcrModelList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrModel> collection)
    {
        AddOcrModelFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// Native OcrModel list: reader mode chosen here, decoding done by
    /// AddOcrModelFromNativeBinaryList.
    /// </summary>
    public static void ToOcrModelList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrModel> collection)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        AddOcrModelFromNativeBinaryList(reader, collection);
    }

    public static void ToOcrModelList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrModel> collection)
    {
        AddOcrModelFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// OcrResult from a native pointer via ReadOcrResult. The reader is disposed after the value is
    /// captured.
    /// </summary>
    public static OcrResult ToOcrResult(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        var result = ReadOcrResult(reader);
        return result;
    }

    /// <summary>
    /// Byte-array and Data OcrResult overloads both forward to OcrResultFromBinary.
    /// </summary>
    public static OcrResult ToOcrResult(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OcrResultFromBinary(data, deepCopy);
    }

    public static OcrResult ToOcrResult(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OcrResultFromBinary(data, deepCopy);
    }

    /// <summary>
    /// OcrResult list from Data into the caller's collection.
    /// </summary>
    public static void ToOcrResultList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrResult> collection)
    {
        AddOcrResultFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// Pointer-based OcrResult list: the reader is scoped to the call and
    /// AddOcrResultFromNativeBinaryList fills collection.
    /// </summary>
    public static void ToOcrResultList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrResult> collection)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        AddOcrResultFromNativeBinaryList(reader, collection);
    }

    public static void ToOcrResultList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrResult> collection)
    {
        AddOcrResultFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// OcrSvmModel from unmanaged memory, decoded by ReadOcrSvmModel.
    /// </summary>
    public static OcrSvmModel ToOcrSvmModel(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        var result = ReadOcrSvmModel(reader);
        return result;
    }

    /// <summary>
    /// OcrSvmModelFromBinary handles the array; no reader is created at this level.
    /// </summary>
    public static OcrSvmModel ToOcrSvmModel(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OcrSvmModelFromBinary(data, deepCopy);
    }

    public static OcrSvmModel ToOcrSvmModel(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OcrSvmModelFromBinary(data, deepCopy);
    }

    /// <summary>
    /// OcrSvmModel list from Data via AddOcrSvmModelFromBinaryList.
    /// </summary>
    public static void ToOcrSvmModelList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrSvmModel> collection)
    {
        AddOcrSvmModelFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// Native OcrSvmModel list; deepCopy selects the reader mode and goes no further.
    /// </summary>
    public static void ToOcrSvmModelList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrSvmModel> collection)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        AddOcrSvmModelFromNativeBinaryList(reader, collection);
    }

    public static void ToOcrSvmModelList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OcrSvmModel> collection)
    {
        AddOcrSvmModelFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// OutputSurfaceFormat from a native pointer through ReadOutputSurfaceFormat.
    /// </summary>
    public static OutputSurfaceFormat ToOutputSurfaceFormat(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        var result = ReadOutputSurfaceFormat(reader);
        return result;
    }

    /// <summary>
    /// Managed OutputSurfaceFormat overloads delegate to OutputSurfaceFormatFromBinary.
    /// </summary>
    public static OutputSurfaceFormat ToOutputSurfaceFormat(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OutputSurfaceFormatFromBinary(data, deepCopy);
    }

    public static OutputSurfaceFormat ToOutputSurfaceFormat(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return OutputSurfaceFormatFromBinary(data, deepCopy);
    }

    /// <summary>
    /// OutputSurfaceFormat list from Data through AddOutputSurfaceFormatFromBinaryList.
    /// </summary>
    public static void ToOutputSurfaceFormatList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OutputSurfaceFormat> collection)
    {
        AddOutputSurfaceFormatFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// Pointer-based OutputSurfaceFormat list, decoded by
    /// AddOutputSurfaceFormatFromNativeBinaryList from a reader local to this call.
    /// </summary>
    public static void ToOutputSurfaceFormatList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OutputSurfaceFormat> collection)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        AddOutputSurfaceFormatFromNativeBinaryList(reader, collection);
    }

    public static void ToOutputSurfaceFormatList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<OutputSurfaceFormat> collection)
    {
        AddOutputSurfaceFormatFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// Path from a native pointer, decoded by ReadPath. Path here is the Amr type in scope,
    /// resolved by this file's using directives and namespace.
    /// </summary>
    public static Path ToPath(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        var result = ReadPath(reader);
        return result;
    }

    /// <summary>
    /// Byte-array and Data Path overloads both forward to PathFromBinary.
    /// </summary>
    public static Path ToPath(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return PathFromBinary(data, deepCopy);
    }

    public static Path ToPath(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        return PathFromBinary(data, deepCopy);
    }

    /// <summary>
    /// Path list from Data through AddPathFromBinaryList.
    /// </summary>
    public static void ToPathList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Path> collection)
    {
        AddPathFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// Native Path list: the reader is created with the chosen mode, then
    /// AddPathFromNativeBinaryList fills collection.
    /// </summary>
    public static void ToPathList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Path> collection)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        AddPathFromNativeBinaryList(reader, collection);
    }

    public static void ToPathList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Path> collection)
    {
        AddPathFromBinaryList(data, deepCopy, collection);
    }

    /// <summary>
    /// PathFittingField from unmanaged memory, using the same DeepCopy or NoCopy reader
    /// construction and ReadPathFittingField to produce the value.
    /// </summary>
    public static PathFittingField ToPathFittingField(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
        using var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, int.MaxValue);
        var result = ReadPathFittingField(reader);
        return result;
    }

}
}
