/*
 * Gives image wrappers content equality. Null pointers on both sides match and a null on one side
 * does not. Two live native images are compared by Module1.TestImageEqual.
 */
using System;
using System.Runtime.InteropServices;

namespace BravaRex
{
	public abstract class ImageBase : ImageHandle
	{
		internal unsafe ImageBase(selriren.Image* native) : base(native)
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
			// Only handles in the native image family can compare equal.
			NativeImageHandle handle = other as NativeImageHandle;
			if (handle == null)
			{
				return false;
			}
			selriren.Image* nativePtr = base.GetNativePtr();
			selriren.Image* otherNativePtr = handle.GetNativePtr();
			if (nativePtr == null && otherNativePtr == null)
			{
				GC.KeepAlive(this);
				return true;
			}
			if (nativePtr != null && otherNativePtr != null)
			{
				selriren.Image* nativeRef = base.GetNativeRef();
				selriren.Image* otherNativeRef = handle.GetNativeRef();
				bool result = Module1.TestImageEqual(nativeRef, otherNativeRef);
				GC.KeepAlive(this);
				return result;
			}
			GC.KeepAlive(this);
			return false;
		}

		public override int GetHashCode()
		{
			this.AssertDisposed();
			// A hash based only on the type keeps equal images in the same bucket.
			int hashCode = base.GetType().GetHashCode();
			GC.KeepAlive(this);
			return hashCode;
		}
	}
}
