using System;
using System.Runtime.InteropServices;

namespace BravaRex
{
	/// <summary>
	/// Base class for golden templates with value equality computed by the native library.
	/// </summary>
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
			NativeGoldenTemplateHandle handle = other as NativeGoldenTemplateHandle;
			if (handle == null)
			{
				return false;
			}
			selriren.GrayGoldenTemplate* nativePtr = base.GetNativePtr();
			selriren.GrayGoldenTemplate* nativePtr2 = handle.GetNativePtr();
			// Two null pointers count as equal; a null pointer never equals a non-null one.
			if (nativePtr == null && nativePtr2 == null)
			{
				GC.KeepAlive(this);
				return true;
			}
			if (nativePtr != null && nativePtr2 != null)
			{
				selriren.GrayGoldenTemplate* ptr = base.GetNativeRef();
				selriren.GrayGoldenTemplate* ptr2 = handle.GetNativeRef();
				bool result = Module1.TestGrayGoldenTemplateEqual(ptr, ptr2);
				GC.KeepAlive(this);
				return result;
			}
			GC.KeepAlive(this);
			return false;
		}

		public override int GetHashCode()
		{
			this.AssertDisposed();
			// Type-only hash keeps equal templates in the same bucket, since the native contents
			// are not hashed.
			int hashCode = base.GetType().GetHashCode();
			GC.KeepAlive(this);
			return hashCode;
		}
	}
}
