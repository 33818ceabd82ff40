/*
 * Gives gray-model wrappers content equality. Two null native pointers count as equal and a single
 * null as unequal. Two live pointers are compared by Module1.TestGrayModelEqual.
 */
using System;
using System.Runtime.InteropServices;

namespace BravaRex
{
	public abstract class GrayModelBase : GrayModelHandle
	{
		internal unsafe GrayModelBase(selriren.GrayModel* native) : base(native)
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
			NativeGrayModelHandle handle = other as NativeGrayModelHandle;
			if (handle == null)
			{
				return false;
			}
			selriren.GrayModel* nativePtr = base.GetNativePtr();
			// GetNativePtr on the other handle throws ObjectDisposedException if that handle has
			// been disposed.
			selriren.GrayModel* otherNativePtr = handle.GetNativePtr();
			if (nativePtr == null && otherNativePtr == null)
			{
				GC.KeepAlive(this);
				return true;
			}
			if (nativePtr != null && otherNativePtr != null)
			{
				selriren.GrayModel* nativeRef = base.GetNativeRef();
				selriren.GrayModel* otherNativeRef = handle.GetNativeRef();
				bool result = Module1.TestGrayModelEqual(nativeRef, otherNativeRef);
				GC.KeepAlive(this);
				return result;
			}
			GC.KeepAlive(this);
			return false;
		}

		public override int GetHashCode()
		{
			this.AssertDisposed();
			// Equal models always share a bucket, because the hash depends only on the runtime
			// type.
			int hashCode = base.GetType().GetHashCode();
			GC.KeepAlive(this);
			return hashCode;
		}
	}
}
