// Stand-in for the native vision library: the entry points and types 003 names NativeApi, and the
// native histogram (a vector of bin values, the domain start and the bin size).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NativeInterop
{
	/// <summary>
	/// A native vector: the first element and one past the last.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
	internal unsafe struct NativeRecord16H
	{
		public double* Begin;
		public double* End;
	}
}

namespace selriren
{
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	public struct Histogram
	{
		internal NativeInterop.NativeRecord16H Bins;
		public float DomainStart;
		public float BinSize;
	}
}

public static unsafe class NativeApi
{
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ScanMap { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ScanMapState { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct SegmentFittingMap { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct ShapeRegion { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct FittingMap { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] public struct LocateTextResult { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 20)] [NativeCppClass] public struct Rectangle2D { private float data; }

	internal static int HistogramBinCount(NativeInterop.NativeRecord16H* self)
	{
		return (int)(self->End - self->Begin);
	}

	internal static void CheckHistogramBinCount(int count)
	{
		if (count < 0)
			throw new ArgumentOutOfRangeException("value", "A histogram cannot have a negative number of bins.");
	}

	/// <summary>
	/// Resizes the bins; new bins are zero, kept bins keep their values.
	/// </summary>
	internal static void SetHistogramBinCount(NativeInterop.NativeRecord16H* self, int count)
	{
		int old = HistogramBinCount(self);
		double* bins = (double*)Module1.@new((ulong)count * 8UL);
		for (int i = 0; i < Math.Min(old, count); i++)
			bins[i] = self->Begin[i];
		Module1.@delete(self->Begin);
		self->Begin = bins;
		self->End = bins + count;
	}

	internal static void AssignHistogram(selriren.Histogram* self, selriren.Histogram* other)
	{
		if (self == other)
			return;
		int count = HistogramBinCount(&other->Bins);
		SetHistogramBinCount(&self->Bins, 0);
		SetHistogramBinCount(&self->Bins, count);
		for (int i = 0; i < count; i++)
			self->Bins.Begin[i] = other->Bins.Begin[i];
		self->DomainStart = other->DomainStart;
		self->BinSize = other->BinSize;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EqualHistogram(selriren.Histogram* a, selriren.Histogram* b)
	{
		return a->DomainStart == b->DomainStart && a->BinSize == b->BinSize;
	}

	/// <summary>
	/// Whether both hold the same bin values.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool SameHistogramInternals(NativeInterop.NativeRecord16H* a, NativeInterop.NativeRecord16H* b)
	{
		int count = HistogramBinCount(a);
		if (count != HistogramBinCount(b))
			return false;
		for (int i = 0; i < count; i++)
		{
			if (a->Begin[i] != b->Begin[i])
				return false;
		}
		return true;
	}

	internal static void cleanAfterTS(NativeInterop.NativeRecord16H* self)
	{
		Module1.@delete(self->Begin);
		self->Begin = self->End = null;
	}

	internal static void MemFreeTS(void* ptr, ulong size)
	{
		Module1.@delete(ptr);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EqualImageValueCoordTransform(selriren.ImageValueCoordinateTransform* a, selriren.ImageValueCoordinateTransform* b)
	{
		return Module1.TestObjectEqual(a, b);
	}
}
