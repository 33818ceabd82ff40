/*
 * Gives golden-template wrappers content equality. Two handles match when both native pointers are
 * null. They also match when both pointers are non-null and the native comparison reports them
 * equal.
 */
using System;
using System.Runtime.InteropServices;

namespace BravaRex
{
	public abstract class GoldenTemplateBase : GoldenTemplateHandle
	{
		internal unsafe GoldenTemplateBase(selriren.GrayGoldenTemplate* native) : base(native)
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe override bool Equals(object other)
		{
			this.AssertDisposed();
			if (other == null)
			{
				return false;
			}
			// Any object outside the native golden-template handle family is unequal, including
			// wrappers of other native types.
			NativeGoldenTemplateHandle handle = other as NativeGoldenTemplateHandle;
			if (handle == null)
			{
				return false;
			}
			selriren.GrayGoldenTemplate* nativePtr = base.GetNativePtr();
			selriren.GrayGoldenTemplate* otherNativePtr = handle.GetNativePtr();
			if (nativePtr == null && otherNativePtr == null)
			{
				GC.KeepAlive(this);
				return true;
			}
			if (nativePtr != null && otherNativePtr != null)
			{
				selriren.GrayGoldenTemplate* nativeRef = base.GetNativeRef();
				selriren.GrayGoldenTemplate* otherNativeRef = handle.GetNativeRef();
				bool result = Module1.TestGrayGoldenTemplateEqual(nativeRef, otherNativeRef);
				GC.KeepAlive(this);
				return result;
			}
			GC.KeepAlive(this);
			return false;
		}

		public override int GetHashCode()
		{
			this.AssertDisposed();
			// All instances of one runtime type share this hash, which stays consistent with
			// content-based Equals at the price of many collisions.
			int hashCode = base.GetType().GetHashCode();
			GC.KeepAlive(this);
			return hashCode;
		}
	}
}
