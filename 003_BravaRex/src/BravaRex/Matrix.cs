using System;
using System.Runtime.InteropServices;

namespace BravaRex
{
	/// <summary>
	/// A matrix of real values held by the native library.
	/// </summary>
	public class Matrix : NativeMatrixObject
	{
		public unsafe Matrix() : base((selriren.Matrix*)Module1.@new(16UL))
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe override bool Equals(object obj)
		{
			Matrix other = obj as Matrix;
			return other != null && Module1.TestObjectEqual(GetNativeRef(), other.GetNativeRef());
		}

		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}
	}
}
