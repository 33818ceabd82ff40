// Stand-in for the native vision library: the entry points 003 calls to copy, compare and release
// its native objects, native strings and vectors, under the names its classes use for them. Models,
// maps and other objects keep a managed object in their first word (Objects.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BravaRex;

namespace selriren
{
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	public struct ConfusionTable
	{
		public long TruePositive;
		public long FalsePositive;
		public long FalseNegative;
		public long TrueNegative;
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
	public unsafe struct ByteBuffer
	{
		public int Size;
		public byte* Data;
	}

	public struct AnyCameraModelType
	{
		public enum Type { }
	}

	/// <summary>
	/// Global functions of the native namespace.
	/// </summary>
	internal static unsafe class global_
	{
		internal static void DestructFittingMap(void* self) { Module1.FreeObject(self); }
		internal static bool Equals(void* a, void* b) { return Module1.TestObjectEqual(a, b); }
		internal static void delete(void* ptr, ulong size) { Module1.DestroyNative(ptr); }
		internal static void op_Assign_AnyCameraModel(void* self, void* other) { Module1.CopyObject(other, self); }
		internal static void setTag(void* self, AnyCameraModelType.Type tag) { *(int*)((byte*)self + 8) = (int)tag; }
	}

	internal static unsafe class Functions
	{
		internal static void DataMatrixCodeParams_opAssign(void* self, void* other) { Module1.CopyObject(other, self); }
		internal static bool DataMatrixCodeParams_opEquality(void* a, void* b) { return Module1.TestObjectEqual(a, b); }
	}
}

namespace e
{
	/// <summary>
	/// Progress of the C++ module's start-up.
	/// </summary>
	internal struct Progress
	{
	}

	internal class ModuleLoadException : Exception
	{
		public ModuleLoadException(string message) : base(message)
		{
		}

		public ModuleLoadException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct OpaqueRecord8
{
	private IntPtr data;
}

unsafe partial class Module1
{
	/// <summary>
	/// Releases a native object and the memory that holds it.
	/// </summary>
	internal static void DestroyNative(void* self)
	{
		FreeObject(self);
		FreeNative(self);
	}

	internal static void DestroyNative(selriren.Image* self) { DestructImage(self); FreeNative(self); }
	internal static void DestroyNative(selriren.Region* self) { DestructRegion(self); FreeNative(self); }

	// Native strings keep the managed string.
	internal static void InitString(NativeInterop.String* self) { *(IntPtr*)self = IntPtr.Zero; }
	internal static void SetAnsiText(NativeInterop.String* self, sbyte* text) { SetObject(self, new string(text)); }
	internal static void SetWideText(NativeInterop.String* self, char* text) { SetObject(self, new string(text)); }
	internal static void DestroyString(NativeInterop.String* self) { FreeObject(self); }
	internal static void aad(NativeInterop.String* self) { FreeObject(self); }

	// Native vectors.
	internal static void ClearRecord16E(void* self) { VectorClear(self); }
	internal static void DestroyMoObject(void* self) { VectorClear(self); }
	internal static void DestroyRecord16A(void* self) { VectorClear(self); }
	internal static void DestroyRecord16B(void* self) { VectorClear(self); }
	internal static void DestroyRecord16C(void* self) { VectorClear(self); }
	internal static void DestroyRecord16D(void* self) { VectorClear(self); }
	internal static void DestroyRecord16G(void* self) { VectorClear(self); }
	internal static void DestroyRecord16H(void* self) { VectorClear(self); }
	internal static void DestroyRecord16I(void* self) { VectorClear(self); }
	internal static void DestroyRecord16J(void* self) { VectorClear(self); }
	internal static void DestroySparsePixelRecord(void* self) { VectorClear(self); }
	internal static void DestroySparseRowRecord(void* self) { VectorClear(self); }
	internal static void afs(void* self) { VectorClear(self); }
	internal static void alt(void* self) { VectorClear(self); }
	internal static void amr(void* self) { VectorClear(self); }
	internal static void ati(void* self) { VectorClear(self); }

	internal static void DestroyImage(selriren.Image* self) { DestructImage(self); }

	// Objects: copy (source first), release and compare.
	internal static void CopyCOMModel(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyCOMModelFull(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyEdgeModel(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyEdgeModel2(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyEdgeModel_Elastic(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyFittingMap(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyGrayModel(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyGrayModel2(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyKNNModel(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyMlpModel(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyOcrMlpModel(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyOcrModel(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyOcrSvmModel(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyPixelLut(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyScanMap(void* source, void* target) { CopyObject(source, target); }
	internal static void CopySpatialMap(void* source, void* target) { CopyObject(source, target); }
	internal static void CopySvmModel(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyTexemModel(void* source, void* target) { CopyObject(source, target); }
	internal static void CopyGrayGoldenTemplate(void* target, void* source) { CopyObject(source, target); }
	internal static void CopyAssignShapeRegion(void* target, void* source) { *(int*)target = *(int*)source; CopyObject((byte*)source + 8, (byte*)target + 8); }
	internal static void CopyAssignSparseImage(void* target, void* source) { CopyObject(source, target); }
	internal static void GoldenTemplate2Model_CreateCopy(void* source, void* target) { CopyObject(source, target); }
	internal static void GoldenTemplate2Model_Copy(void* target, void* source) { CopyObject(source, target); }
	internal static void GoPointPlot_Copy(void* target, void* source) { CopyObject(source, target); }
	internal static void selrirenSurface_op_assign(void* target, void* source) { CopyObject(source, target); }
	internal static void acz(void* target, void* source) { CopyObject(source, target); }
	internal static void aiz(void* target, void* source) { CopyObject(source, target); }
	internal static void aoc(void* target, void* source) { CopyObject(source, target); }
	internal static void aov(void* target, void* source) { CopyObject(source, target); }
	internal static void asr(void* target, void* source) { CopyObject(source, target); }
	internal static void atu(void* target, void* source) { Buffer.MemoryCopy(source, target, 64, 64); }
	internal static void atv(void* target, void* source) { Buffer.MemoryCopy(source, target, 64, 64); }
	internal static void cyr(void* target, void* source) { CopyObject(source, target); }
	internal static void czj(void* target, void* source) { CopyObject(source, target); }

	internal static void DestructCOMModel(void* self) { FreeObject(self); }
	internal static void DestructCOMModelFull(void* self) { FreeObject(self); }
	internal static void DestructEdgeModel(void* self) { FreeObject(self); }
	internal static void DestructEdgeModel2(void* self) { FreeObject(self); }
	internal static void DestructEdgeModel_Elastic(void* self) { FreeObject(self); }
	internal static void DestructFittingMap(void* self) { FreeObject(self); }
	internal static void DestructGrayGoldenTemplate(void* self) { FreeObject(self); }
	internal static void DestructGrayModel(void* self) { FreeObject(self); }
	internal static void DestructMlpModel(void* self) { FreeObject(self); }
	internal static void DestructOcrMlpModel(void* self) { FreeObject(self); }
	internal static void DestructOcrModel(void* self) { FreeObject(self); }
	internal static void DestructOcrSvmModel(void* self) { FreeObject(self); }
	internal static void DestructScanMap(void* self) { FreeObject(self); }
	internal static void DestructSpatialMap(void* self) { FreeObject(self); }
	internal static void DestructTexemModel(void* self) { FreeObject(self); }
	internal static void GoldenTemplate2Model_Destroy(void* self) { FreeObject(self); }
	internal static void ClearShapeRegion(void* self) { FreeObject((byte*)self + 8); }
	internal static void InitShapeRegion(void* self, selriren.ShapeRegionType.Type tag) { *(int*)self = (int)tag; }
	internal static void arf(void* self) { ClearShapeRegion(self); }
	internal static void asq(void* self) { FreeObject(self); }
	internal static void ags(void* self, uint flags) { DestroyNative(self); }
	internal static void anv(void* self, uint flags) { DestroyNative(self); }
	internal static void selrirenSurface_free_shared_ptr(void* self, uint flags) { DestroyNative(self); }

	internal static bool TestCOMModelEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool TestCOMModelFullEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool TestEdgeModel2Equal(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool TestEdgeModelEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool TestEdgeModel_ElasticEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool TestGrayGoldenTemplateEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool TestGrayModelEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool TestMlpModelEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool TestOcrMlpModelEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool TestOcrModelEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool TestOcrSvmModelEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool TestScanMapEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool TestTexemModelEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool GoPointPlot_TestEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool GoProfile_TestEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool GoldenTemplate2Model_TestEqual(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool ShapeRegionEquals(void* a, void* b) { return *(int*)a == *(int*)b && TestObjectEqual((byte*)a + 8, (byte*)b + 8); }
	internal static bool selrirenEquals(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool abi(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool abk(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool adg(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool agu(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool ajc(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool ane(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool any(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool aor(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool aox(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool atc(void* a, void* b) { return TestObjectEqual(a, b); }
	internal static bool atx(void* a, void* b) { return *(int*)a == *(int*)b; }
	internal static bool aty(void* a, void* b) { return *(int*)a == *(int*)b; }
	internal static bool atz(void* a, void* b) { return TestObjectEqual(a, b); }

	// Plain values written by the native constructors.
	internal static void acw(selriren.Box* box, int x, int y, int width, int height) { StoreValue(box, new Box(x, y, width, height)); }
	internal static void acx(selriren.Box3D* box, float x, float y, float z, float xLength, float yLength, float zLength) { StoreValue(box, new Box3D(x, y, z, xLength, yLength, zLength)); }

	// Confusion tables are four counts.
	internal static void aem(selriren.ConfusionTable* target, selriren.ConfusionTable* source) { *target = *source; }
	internal static bool aeq(selriren.ConfusionTable* a, selriren.ConfusionTable* b) { return a->TruePositive == b->TruePositive && a->FalsePositive == b->FalsePositive && a->FalseNegative == b->FalseNegative && a->TrueNegative == b->TrueNegative; }

	// Byte buffers.
	internal static void avf(selriren.ByteBuffer* self, uint flags) { FreeNative(self->Data); FreeNative(self); }
	internal static bool avg(selriren.ByteBuffer* a, selriren.ByteBuffer* b)
	{
		if (a->Size != b->Size)
			return false;
		for (int i = 0; i < a->Size; i++)
		{
			if (a->Data[i] != b->Data[i])
				return false;
		}
		return true;
	}
	internal static byte* avh(selriren.ByteBuffer* self) { return self->Data; }
	internal static void avj(selriren.ByteBuffer* self, int size)
	{
		byte* data = (byte*)@new((ulong)size);
		Buffer.MemoryCopy(self->Data, data, size, Math.Min(size, self->Size));
		FreeNative(self->Data);
		self->Data = data;
		self->Size = size;
	}
	internal static void avi(selriren.ByteBuffer* self, void* data, int size) { avi(self, size); Buffer.MemoryCopy(data, self->Data, size, size); }
	internal static void avi(selriren.ByteBuffer* self, int size, selriren.ByteBuffer* source) { avi(self, source->Data, size); }
	internal static void avi(selriren.ByteBuffer* self, int size) { FreeNative(self->Data); self->Data = (byte*)@new((ulong)size); self->Size = size; }

	// Models, maps and surfaces.
	internal static bool GetOcrModelIsTrained(void* self) { return GetObject<object>(self) != null; }
	internal static int GetOcrModelType(void* self) { return 0; }
	internal static void GoldenTemplate2Model_Create(void* self) { FreeObject(self); }
	internal static bool TestSpatialMapEmpty(void* self) { return GetObject<object>(self) == null; }
	internal static int GetSpatialMapWidth(void* self) { return 0; }
	internal static int GetSpatialMapHeight(void* self) { return 0; }
	internal static int GetSpatialMapImageWidth(void* self) { return 0; }
	internal static int GetSpatialMapImageHeight(void* self) { return 0; }
	internal static int GetSpatialMapImagePitch(void* self) { return 0; }
	internal static int GetSpatialMapImageDepth(void* self) { return 0; }
	internal static int GetSpatialMapImageType(void* self) { return 0; }
	internal static void GoPointPlot_SetXOffset(void* self, float value) { GetPlot(self).XOffset = value; }
	internal static void GoPointPlot_SetXScale(void* self, float value) { GetPlot(self).XScale = value; }
	internal static void GoPointPlot_SetYOffset(void* self, float value) { GetPlot(self).YOffset = value; }
	internal static void GoPointPlot_SetYScale(void* self, float value) { GetPlot(self).YScale = value; }
	internal static void GoProfile_SetYOffset(void* self, float value) { GetPlot(self).YOffset = value; }
	internal static void GoProfile_SetYScale(void* self, float value) { GetPlot(self).YScale = value; }

	internal static int ReadInt32(NativeInterop.NativeRecord16K* reader) { return NativeBinary.Reader(reader).ReadInt32(); }

	// The C runtime's own functions.
	internal static float atan2f(float y, float x) { return (float)Math.Atan2(y, x); }
	internal static float ceilf(float x) { return (float)Math.Ceiling(x); }
	internal static float floorf(float x) { return (float)Math.Floor(x); }
}

/// <summary>
/// The same entry points under the names other classes use.
/// </summary>
internal static unsafe class SelrirenModule
{
	internal static void CopyGrayModel(void* source, void* target) { Module1.CopyObject(source, target); }
	internal static void CopyGrayModel2(void* source, void* target) { Module1.CopyObject(source, target); }
	internal static void DestructGrayModel2(void* self) { Module1.FreeObject(self); }
	internal static void DestructImage(selriren.Image* self) { Module1.DestructImage(self); }
	internal static bool TestGrayModelEqual(void* a, void* b) { return Module1.TestObjectEqual(a, b); }
	internal static bool TestGrayModel2Equal(void* a, void* b) { return Module1.TestObjectEqual(a, b); }
	internal static bool TestHeatmapEqual(void* a, void* b) { return Module1.TestImageEqual((selriren.Image*)a, (selriren.Image*)b); }
	internal static void delete(void* ptr, ulong size) { Module1.FreeNative(ptr); }
}

internal static unsafe class NativeModule
{
	internal static void AssignBarcodeGrades(void* target, void* source) { Module1.CopyObject(source, target); }
	internal static void CopyFittingMap(void* source, void* target) { Module1.CopyObject(source, target); }
	internal static void DestructFittingMap(void* self) { Module1.FreeObject(self); }
	internal static void DestructString(NativeInterop.String* self) { Module1.FreeObject(self); }
	internal static bool TestBarcodeGradesEqual(void* a, void* b) { return Module1.TestObjectEqual(a, b); }
	internal static bool TestFittingMapEqual(void* a, void* b) { return Module1.TestObjectEqual(a, b); }
	internal static void delete(void* ptr, ulong size) { Module1.DestroyNative(ptr); }
}

internal static unsafe class NativeMethods
{
	internal static void AssignColorizeImageState(void* target, void* source) { Module1.CopyObject(source, target); }
	internal static void AssignImageValueCoordinateTransform(void* target, void* source) { Module1.CopyObject(source, target); }
	internal static void AssignLicense(void* target, void* source) { Module1.CopyObject(source, target); }
	internal static void AssignTensorFormat(void* target, void* source) { Module1.CopyObject(source, target); }
	internal static void ClearStringVector(void* vector)
	{
		for (int i = 0; i < Module1.VectorCount(vector, 8); i++)
			Module1.FreeObject(Module1.VectorAt(vector, i, 8));
		Module1.VectorClear(vector);
	}
	internal static void CopyKNNModel(void* source, void* target) { Module1.CopyObject(source, target); }
	internal static void CopySvmModel(void* source, void* target) { Module1.CopyObject(source, target); }
	internal static void Delete(void* ptr, ulong size) { Module1.FreeNative(ptr); }
	internal static void DestroyNativeRecord(void* vector) { Module1.VectorClear(vector); }
	internal static void DestructDoubleVector(void* vector) { Module1.VectorClear(vector); }
	internal static void DestructKNNModel(void* self) { Module1.FreeObject(self); }
	internal static void DestructLicense(void* self) { Module1.FreeObject(self); }
	internal static void DestructSvmModel(void* self) { Module1.FreeObject(self); }
	internal static bool ImageValueCoordinateTransformEquals(void* a, void* b) { return Module1.TestObjectEqual(a, b); }
	internal static bool TestKNNModelEqual(void* a, void* b) { return Module1.TestObjectEqual(a, b); }
	internal static bool TestSvmModelEqual(void* a, void* b) { return Module1.TestObjectEqual(a, b); }
	internal static bool TestTensorFormatEqual(void* a, void* b) { return Module1.TestObjectEqual(a, b); }
	internal static void delete(void* ptr, ulong size) { Module1.FreeNative(ptr); }
}

internal static unsafe class NativeAllocator
{
	internal static void Delete(void* ptr, ulong size) { Module1.FreeNative(ptr); }
}

internal static unsafe class NativeDataCode
{
	internal static void Destroy(void* self) { Module1.FreeObject(self); }
	internal static void SelrirenDataCode_op_Assign(void* target, void* source) { Module1.CopyObject(source, target); }
	internal static bool equals(void* a, void* b) { return Module1.TestObjectEqual(a, b); }
}

namespace BravaRex
{
	internal static unsafe class PathApi
	{
		internal static void DestroyPointArray(void* points) { Module1.VectorClear(points); }

		/// <summary>
		/// A path is its points and whether it is closed.
		/// </summary>
		internal static void selriren_Path_op_Assign(void* target, void* source)
		{
			if (target == source)
				return;
			int count = Module1.VectorCount(source, 8);
			Module1.VectorResize(target, count, 8);
			for (int i = 0; i < count; i++)
				*(Point2D*)Module1.VectorAt(target, i, 8) = *(Point2D*)Module1.VectorAt(source, i, 8);
			((byte*)target)[16] = ((byte*)source)[16];
		}
	}
}

/// <summary>
/// Profiles, point plots and surfaces keep their values and axes in a managed object.
/// </summary>
internal class NativePlot : ICloneable
{
	public float[] Values = new float[0];
	public Point2D[] Points = new Point2D[0];
	public Array Surface;
	public int Width, Height;
	public float XOffset, YOffset;
	public float XScale = 1f, YScale = 1f;

	public object Clone()
	{
		return MemberwiseClone();
	}

	public override bool Equals(object obj)
	{
		var other = obj as NativePlot;
		return other != null && XOffset == other.XOffset && YOffset == other.YOffset && XScale == other.XScale && YScale == other.YScale
			&& System.Linq.Enumerable.SequenceEqual(Values, other.Values) && System.Linq.Enumerable.SequenceEqual(Points, other.Points)
			&& Width == other.Width && Height == other.Height
			&& (Surface == null ? other.Surface == null : other.Surface != null && System.Linq.Enumerable.SequenceEqual(System.Linq.Enumerable.Cast<object>(Surface), System.Linq.Enumerable.Cast<object>(other.Surface)));
	}

	public override int GetHashCode()
	{
		return Values.Length ^ Points.Length;
	}
}

unsafe partial class Module1
{
	internal static NativePlot GetPlot(void* self)
	{
		NativePlot plot = GetObject<NativePlot>(self);
		if (plot == null)
		{
			plot = new NativePlot();
			SetObject(self, plot);
		}
		return plot;
	}

	internal static float GoPointPlot_GetXOffset(void* self) { return GetPlot(self).XOffset; }
	internal static float GoPointPlot_GetXScale(void* self) { return GetPlot(self).XScale; }
	internal static float GoPointPlot_GetYOffset(void* self) { return GetPlot(self).YOffset; }
	internal static float GoPointPlot_GetYScale(void* self) { return GetPlot(self).YScale; }
	internal static float GoProfile_GetYOffset(void* self) { return GetPlot(self).YOffset; }
	internal static float GoProfile_GetYScale(void* self) { return GetPlot(self).YScale; }

	internal static void selrirenSurface_reset_1(void* self, int width, int height, float[] data) { ResetSurface(self, width, height, data); }
	internal static void selrirenSurface_reset_2(void* self, int width, int height, int[] data) { ResetSurface(self, width, height, data); }
	internal static void selrirenSurface_reset_3(void* self, int width, int height, short[] data) { ResetSurface(self, width, height, data); }
	internal static void selrirenSurface_reset_4(void* self, int width, int height, ushort[] data) { ResetSurface(self, width, height, data); }
	internal static void selrirenSurface_reset_5(void* self, int width, int height, sbyte[] data) { ResetSurface(self, width, height, data); }
	internal static void selrirenSurface_reset_6(void* self, int width, int height, byte[] data) { ResetSurface(self, width, height, data); }

	private static void ResetSurface(void* self, int width, int height, Array data)
	{
		NativePlot plot = GetPlot(self);
		plot.Width = width;
		plot.Height = height;
		plot.Surface = (Array)data.Clone();
	}
}
