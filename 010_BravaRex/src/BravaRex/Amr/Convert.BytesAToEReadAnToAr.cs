/*
 * Converts vision data types to and from binary form. The ToBytes overloads take one value or an
 * IList of values plus a deepCopy flag and pass them to a Module1 helper along with a type-name
 * tag, returning that helper's byte array. The To... methods go the other way for
 * AnnotatedPoint2D, AnyCameraModel and Arc2D, reading from a raw pointer, a byte array or an
 * Amr.Data object. For a pointer, the method builds a BinaryReader whose mode follows the flag and
 * disposes it after the read, whether the read returns or throws. Byte-array and Data inputs go
 * straight to one shared helper per type, and the List variants fill a collection the caller
 * supplies instead of returning a value.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex.Amr
{
public partial class Convert
{
	/// <summary>
	/// Any IList&lt;Edge1D&gt;, including a List&lt;Edge1D&gt; or an Edge1D[], binds to this
	/// overload. The list, the flag and the tag "Edge1DArray" go to a Module1 helper, and its byte
	/// array is returned unchanged. Every list overload here builds its tag the same way: the
	/// element type name followed by "Array". The MarshalAs(U1) attribute makes deepCopy a one-byte
	/// value (0 or 1) when the method is called through interop marshaling. It has no effect on
	/// ordinary managed calls.
	/// </summary>
	public static byte[] ToBytes(IList<Edge1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.pe(value, deepCopy, "Edge1DArray");
	}

	/// <summary>
	/// The single-value overload passes the bare type name "Edge1D" as its tag and calls a
	/// different helper from the list overload above. This method adds no checks or copying of its
	/// own, so null handling and the meaning of deepCopy are left to the helper.
	/// </summary>
	public static byte[] ToBytes(Edge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.pd(value, deepCopy, "Edge1D");
	}

	/// <summary>
	/// The tags are string literals, not nameof expressions, so renaming a type such as
	/// DynamicThresholdParams leaves its tag unchanged. Any rename has to edit the strings by hand,
	/// in both the list overload and the single-value overload.
	/// </summary>
	public static byte[] ToBytes(IList<DynamicThresholdParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.oy(value, deepCopy, "DynamicThresholdParamsArray");
	}

	public static byte[] ToBytes(DynamicThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ox(value, deepCopy, "DynamicThresholdParams");
	}

	public static byte[] ToBytes(IList<DrawingStyle> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.os(value, deepCopy, "DrawingStyleArray");
	}

	public static byte[] ToBytes(DrawingStyle value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.oq(value, deepCopy, "DrawingStyle");
	}

	public static byte[] ToBytes(IList<DetectFeaturesModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ok(value, deepCopy, "DetectFeaturesModelIdArray");
	}

	public static byte[] ToBytes(DetectFeaturesModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.oj(value, deepCopy, "DetectFeaturesModelId");
	}

	/// <summary>
	/// DetectAnomalies2ModelId and DetectAnomalies1ModelId, below, are separate overloads with
	/// their own helpers and tags. Overload resolution picks between them purely by the static type
	/// of the argument.
	/// </summary>
	public static byte[] ToBytes(IList<DetectAnomalies2ModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.oe(value, deepCopy, "DetectAnomalies2ModelIdArray");
	}

	public static byte[] ToBytes(DetectAnomalies2ModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.od(value, deepCopy, "DetectAnomalies2ModelId");
	}

	public static byte[] ToBytes(IList<DetectAnomalies1ModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ny(value, deepCopy, "DetectAnomalies1ModelIdArray");
	}

	public static byte[] ToBytes(DetectAnomalies1ModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.nx(value, deepCopy, "DetectAnomalies1ModelId");
	}

	public static byte[] ToBytes(IList<DatamatrixParameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ns(value, deepCopy, "DatamatrixParametersArray");
	}

	public static byte[] ToBytes(DatamatrixParameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.nr(value, deepCopy, "DatamatrixParameters");
	}

	public static byte[] ToBytes(IList<DataMatrixDetectionParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.nm(value, deepCopy, "DataMatrixDetectionParamsArray");
	}

	public static byte[] ToBytes(DataMatrixDetectionParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.nl(value, deepCopy, "DataMatrixDetectionParams");
	}

	public static byte[] ToBytes(IList<DataMatrixCodeParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ng(value, deepCopy, "DataMatrixCodeParamsArray");
	}

	public static byte[] ToBytes(DataMatrixCodeParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.nf(value, deepCopy, "DataMatrixCodeParams");
	}

	/// <summary>
	/// DataMatrix, DataMatrixCodeParams and DataMatrixDetectionParams each have their own tag. A
	/// value is labelled by the overload that the compiler selects, not by its runtime contents.
	/// </summary>
	public static byte[] ToBytes(IList<DataMatrix> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.na(value, deepCopy, "DataMatrixArray");
	}

	public static byte[] ToBytes(DataMatrix value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.mz(value, deepCopy, "DataMatrix");
	}

	public static byte[] ToBytes(IList<DataCode> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.mu(value, deepCopy, "DataCodeArray");
	}

	public static byte[] ToBytes(DataCode value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.mt(value, deepCopy, "DataCode");
	}

	public static byte[] ToBytes(IList<CudaDevice> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.mo(value, deepCopy, "CudaDeviceArray");
	}

	public static byte[] ToBytes(CudaDevice value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.mn(value, deepCopy, "CudaDevice");
	}

	public static byte[] ToBytes(IList<CoordinateSystem2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.mi(value, deepCopy, "CoordinateSystem2DArray");
	}

	public static byte[] ToBytes(CoordinateSystem2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.mh(value, deepCopy, "CoordinateSystem2D");
	}

	public static byte[] ToBytes(IList<ConfusionTable> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.mc(value, deepCopy, "ConfusionTableArray");
	}

	public static byte[] ToBytes(ConfusionTable value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.mb(value, deepCopy, "ConfusionTable");
	}

	/// <summary>
	/// COMModelFull and COMModel, below, get distinct tags ("COMModelFull…" vs "COMModel…"). So the
	/// two stay separate in the output even though one tag begins with the other.
	/// </summary>
	public static byte[] ToBytes(IList<COMModelFull> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.lw(value, deepCopy, "COMModelFullArray");
	}

	public static byte[] ToBytes(COMModelFull value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.lv(value, deepCopy, "COMModelFull");
	}

	public static byte[] ToBytes(IList<COMModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.lq(value, deepCopy, "COMModelArray");
	}

	public static byte[] ToBytes(COMModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.lp(value, deepCopy, "COMModel");
	}

	public static byte[] ToBytes(IList<ColorThresholdParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.lj(value, deepCopy, "ColorThresholdParamsArray");
	}

	public static byte[] ToBytes(ColorThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.li(value, deepCopy, "ColorThresholdParams");
	}

	public static byte[] ToBytes(IList<CodeDetectionParameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ld(value, deepCopy, "CodeDetectionParametersArray");
	}

	public static byte[] ToBytes(CodeDetectionParameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.lc(value, deepCopy, "CodeDetectionParameters");
	}

	public static byte[] ToBytes(IList<Code128Parameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.kx(value, deepCopy, "Code128ParametersArray");
	}

	public static byte[] ToBytes(Code128Parameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.kw(value, deepCopy, "Code128Parameters");
	}

	public static byte[] ToBytes(IList<CodabarParameters> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.kr(value, deepCopy, "CodabarParametersArray");
	}

	public static byte[] ToBytes(CodabarParameters value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.kq(value, deepCopy, "CodabarParameters");
	}

	public static byte[] ToBytes(IList<ClassifyObjectModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.kl(value, deepCopy, "ClassifyObjectModelIdArray");
	}

	public static byte[] ToBytes(ClassifyObjectModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.kk(value, deepCopy, "ClassifyObjectModelId");
	}

	public static byte[] ToBytes(IList<ClassifiedRectangle> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.kf(value, deepCopy, "ClassifiedRectangleArray");
	}

	public static byte[] ToBytes(ClassifiedRectangle value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ke(value, deepCopy, "ClassifiedRectangle");
	}

	public static byte[] ToBytes(IList<ClassConfidence> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.jz(value, deepCopy, "ClassConfidenceArray");
	}

	public static byte[] ToBytes(ClassConfidence value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.jy(value, deepCopy, "ClassConfidence");
	}

	public static byte[] ToBytes(IList<CircleFittingField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.jt(value, deepCopy, "CircleFittingFieldArray");
	}

	public static byte[] ToBytes(CircleFittingField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.js(value, deepCopy, "CircleFittingField");
	}

	/// <summary>
	/// The Circle3D and Circle2D overloads differ only in the element type and the tag string. Both
	/// the list and the single-value form pass the caller's deepCopy flag through untouched.
	/// </summary>
	public static byte[] ToBytes(IList<Circle3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.jn(value, deepCopy, "Circle3DArray");
	}

	public static byte[] ToBytes(Circle3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.jm(value, deepCopy, "Circle3D");
	}

	public static byte[] ToBytes(IList<Circle2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.jh(value, deepCopy, "Circle2DArray");
	}

	public static byte[] ToBytes(Circle2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.jg(value, deepCopy, "Circle2D");
	}

	public static byte[] ToBytes(IList<CharacterSample> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.jb(value, deepCopy, "CharacterSampleArray");
	}

	public static byte[] ToBytes(CharacterSample value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ja(value, deepCopy, "CharacterSample");
	}

	public static byte[] ToBytes(IList<CharacterFeatures> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.iv(value, deepCopy, "CharacterFeaturesArray");
	}

	public static byte[] ToBytes(CharacterFeatures value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.iu(value, deepCopy, "CharacterFeatures");
	}

	/// <summary>
	/// ByteBuffer follows the same scheme as the other types: "ByteBufferArray" for a list and
	/// "ByteBuffer" for one value. A byte buffer gets no special path here.
	/// </summary>
	public static byte[] ToBytes(IList<ByteBuffer> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.io(value, deepCopy, "ByteBufferArray");
	}

	public static byte[] ToBytes(ByteBuffer value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.im(value, deepCopy, "ByteBuffer");
	}

	public static byte[] ToBytes(IList<Box3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ih(value, deepCopy, "Box3DArray");
	}

	public static byte[] ToBytes(Box3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ig(value, deepCopy, "Box3D");
	}

	/// <summary>
	/// Box and Box3D, above, are unrelated overloads, so a Box3D argument never falls back to this
	/// Box overload.
	/// </summary>
	public static byte[] ToBytes(IList<Box> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ia(value, deepCopy, "BoxArray");
	}

	public static byte[] ToBytes(Box value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.hz(value, deepCopy, "Box");
	}

	public static byte[] ToBytes(IList<BlobSplittingParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.hu(value, deepCopy, "BlobSplittingParamsArray");
	}

	public static byte[] ToBytes(BlobSplittingParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ht(value, deepCopy, "BlobSplittingParams");
	}

	public static byte[] ToBytes(IList<BarcodeParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ho(value, deepCopy, "BarcodeParamsArray");
	}

	public static byte[] ToBytes(BarcodeParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.hn(value, deepCopy, "BarcodeParams");
	}

	public static byte[] ToBytes(IList<BarcodeLength> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.hh(value, deepCopy, "BarcodeLengthArray");
	}

	public static byte[] ToBytes(BarcodeLength value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.hg(value, deepCopy, "BarcodeLength");
	}

	public static byte[] ToBytes(IList<BarcodeGradingDiagnostic> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.hb(value, deepCopy, "BarcodeGradingDiagnosticArray");
	}

	public static byte[] ToBytes(BarcodeGradingDiagnostic value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ha(value, deepCopy, "BarcodeGradingDiagnostic");
	}

	public static byte[] ToBytes(IList<BarcodeGrades> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.gv(value, deepCopy, "BarcodeGradesArray");
	}

	public static byte[] ToBytes(BarcodeGrades value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.gu(value, deepCopy, "BarcodeGrades");
	}

	public static byte[] ToBytes(IList<BarcodeDetectionParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.gp(value, deepCopy, "BarcodeDetectionParamsArray");
	}

	public static byte[] ToBytes(BarcodeDetectionParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.go(value, deepCopy, "BarcodeDetectionParams");
	}

	/// <summary>
	/// "BarcodeArray" and "Barcode" are the tags for the list and single-value forms. Each goes to
	/// its own helper, matching the pattern of every other type in the class.
	/// </summary>
	public static byte[] ToBytes(IList<Barcode> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.gj(value, deepCopy, "BarcodeArray");
	}

	public static byte[] ToBytes(Barcode value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.gi(value, deepCopy, "Barcode");
	}

	public static byte[] ToBytes(IList<ArcFittingField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.gd(value, deepCopy, "ArcFittingFieldArray");
	}

	public static byte[] ToBytes(ArcFittingField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.gc(value, deepCopy, "ArcFittingField");
	}

	public static byte[] ToBytes(IList<Arc2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.fx(value, deepCopy, "Arc2DArray");
	}

	public static byte[] ToBytes(Arc2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.fw(value, deepCopy, "Arc2D");
	}

	public static byte[] ToBytes(IList<AnyCameraModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.fr(value, deepCopy, "AnyCameraModelArray");
	}

	public static byte[] ToBytes(AnyCameraModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.fq(value, deepCopy, "AnyCameraModel");
	}

	public static byte[] ToBytes(IList<AnnotatedPoint2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.fl(value, deepCopy, "AnnotatedPoint2DArray");
	}

	public static byte[] ToBytes(AnnotatedPoint2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.fk(value, deepCopy, "AnnotatedPoint2D");
	}

	public static byte[] ToBytes(IList<Anchor3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.ff(value, deepCopy, "Anchor3DArray");
	}

	/// <summary>
	/// This is the last of the ToBytes overloads. The methods that follow read values back,
	/// starting from three input kinds: a pointer, a byte[] or an Amr.Data.
	/// </summary>
	public static byte[] ToBytes(Anchor3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.fe(value, deepCopy, "Anchor3D");
	}

	/// <summary>
	/// Reads one AnnotatedPoint2D from unmanaged memory at data. It wraps the pointer in a
	/// BinaryReader and hands that reader to Module1.bif, whose result is returned.
	/// </summary>
	public static AnnotatedPoint2D ToAnnotatedPoint2D(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		// The reader starts as null so that the finally block can tell whether construction
		// succeeded. If the BinaryReader constructor throws, the null-conditional call skips
		// Dispose rather than failing on a null reference.
		BinaryReader binaryReader = null;
		// A deepCopy of true maps to BinaryMode.DeepCopy and false to BinaryMode.ShallowCopy.
		// Every pointer-based reader in this class uses this same mapping.
		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.ShallowCopy;
		try
		{
			// The pointer is not checked for zero here, so any such check is left to the
			// BinaryReader. The third argument is the largest int value and is passed identically
			// by every pointer overload.
			binaryReader = new BinaryReader(data, mode, int.MaxValue);
			// The return value is fully computed before the finally block runs. The reader is
			// therefore still open while bif reads, and it is disposed only after the value has
			// been obtained. If bif throws, the reader is still disposed and the exception
			// propagates.
			return global::Module1.bif(binaryReader);
		}
		finally
		{
			((System.IDisposable)binaryReader)?.Dispose();
		}
	}

	/// <summary>
	/// No reader is built for a byte array; the array and the flag go directly to Module1.fg. The
	/// Amr.Data overload below calls fg by the same name, so fg accepts both argument types.
	/// </summary>
	public static AnnotatedPoint2D ToAnnotatedPoint2D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.fg(data, deepCopy);
	}

	/// <summary>
	/// Same route as the byte[] overload, with an Amr.Data as input. The result is whatever fg
	/// returns, with no extra handling here.
	/// </summary>
	public static AnnotatedPoint2D ToAnnotatedPoint2D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.fg(data, deepCopy);
	}

	/// <summary>
	/// The list variants return nothing and instead pass the caller's collection to the helper. The
	/// caller must therefore create the collection before the call, and the filled items are seen
	/// through that same reference afterwards.
	/// </summary>
	public static void ToAnnotatedPoint2DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<AnnotatedPoint2D> collection)
	{
		global::Module1.fh(data, deepCopy, collection);
	}

	/// <summary>
	/// Pointer-based list read. It follows the reader setup and disposal of
	/// ToAnnotatedPoint2D(nint), but passes the reader and the collection to Module1.bia rather
	/// than returning a value.
	/// </summary>
	public static void ToAnnotatedPoint2DList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<AnnotatedPoint2D> collection)
	{
		BinaryReader binaryReader = null;
		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.ShallowCopy;
		try
		{
			binaryReader = new BinaryReader(data, mode, int.MaxValue);
			// Anything bia adds to the collection before an exception remains in it, because the
			// collection belongs to the caller. The reader is disposed regardless.
			global::Module1.bia(binaryReader, collection);
		}
		finally
		{
			((System.IDisposable)binaryReader)?.Dispose();
		}
	}

	/// <summary>
	/// The byte-array list overload shares Module1.fh with the Amr.Data list overload, just as the
	/// single-value overloads share fg.
	/// </summary>
	public static void ToAnnotatedPoint2DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<AnnotatedPoint2D> collection)
	{
		global::Module1.fh(data, deepCopy, collection);
	}

	/// <summary>
	/// AnyCameraModel repeats the AnnotatedPoint2D shape. The pointer overload wraps data in its
	/// own BinaryReader and returns the result of Module1.big.
	/// </summary>
	public static AnyCameraModel ToAnyCameraModel(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		BinaryReader binaryReader = null;
		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.ShallowCopy;
		try
		{
			binaryReader = new BinaryReader(data, mode, int.MaxValue);
			// As in the other pointer overloads, the value is read before disposal, and the reader
			// is released on both the success path and the exception path.
			return global::Module1.big(binaryReader);
		}
		finally
		{
			((System.IDisposable)binaryReader)?.Dispose();
		}
	}

	/// <summary>
	/// The byte[] and Amr.Data inputs both go to Module1.fm, so the two overloads behave the same
	/// apart from the argument type.
	/// </summary>
	public static AnyCameraModel ToAnyCameraModel(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.fm(data, deepCopy);
	}

	public static AnyCameraModel ToAnyCameraModel(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.fm(data, deepCopy);
	}

	/// <summary>
	/// Fills the caller's collection from an Amr.Data through Module1.fn. The byte[] list overload
	/// below uses the same helper.
	/// </summary>
	public static void ToAnyCameraModelList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<AnyCameraModel> collection)
	{
		global::Module1.fn(data, deepCopy, collection);
	}

	/// <summary>
	/// The pointer list read for AnyCameraModel builds the reader locally and passes it, along with
	/// the collection, to Module1.bhy.
	/// </summary>
	public static void ToAnyCameraModelList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<AnyCameraModel> collection)
	{
		BinaryReader binaryReader = null;
		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.ShallowCopy;
		try
		{
			binaryReader = new BinaryReader(data, mode, int.MaxValue);
			global::Module1.bhy(binaryReader, collection);
		}
		finally
		{
			((System.IDisposable)binaryReader)?.Dispose();
		}
	}

	/// <summary>
	/// Byte-array counterpart of the Data list overload. It has the same helper and the same
	/// caller-owned collection.
	/// </summary>
	public static void ToAnyCameraModelList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<AnyCameraModel> collection)
	{
		global::Module1.fn(data, deepCopy, collection);
	}

	/// <summary>
	/// Reads one Arc2D from the pointer through a locally built BinaryReader and Module1.bih,
	/// following the same deepCopy-to-mode mapping and disposal order as the other pointer reads.
	/// </summary>
	public static Arc2D ToArc2D(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		BinaryReader binaryReader = null;
		BinaryMode mode = deepCopy ? BinaryMode.DeepCopy : BinaryMode.ShallowCopy;
		try
		{
			binaryReader = new BinaryReader(data, mode, int.MaxValue);
			return global::Module1.bih(binaryReader);
		}
		finally
		{
			((System.IDisposable)binaryReader)?.Dispose();
		}
	}

	/// <summary>
	/// The byte[] and Amr.Data overloads for Arc2D share Module1.fs.
	/// </summary>
	public static Arc2D ToArc2D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.fs(data, deepCopy);
	}

	public static Arc2D ToArc2D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		return global::Module1.fs(data, deepCopy);
	}

	/// <summary>
	/// Fills the caller-supplied collection with Arc2D values read from an Amr.Data through
	/// Module1.ft, returning nothing.
	/// </summary>
	public static void ToArc2DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Arc2D> collection)
	{
		global::Module1.ft(data, deepCopy, collection);
	}
}
}
