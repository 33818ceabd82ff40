/*
 * Default equality and hashing for native COMModelFull wrappers. Any NativeFullResource can be
 * compared: two null native pointers are equal, exactly one null is unequal, and two non-null
 * pointers are compared by Module1.TestCOMModelFullEqual.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace BravaRex
{
	public abstract class NativeFullModelEquatable : NativeFullHandle
	{
		internal unsafe NativeFullModelEquatable(selriren.COMModelFull* native) : base(native)
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool Equals(object other)
		{
			this.AssertDisposed();
			if (other == null)
			{
				return false;
			}
			NativeFullResource resource = other as NativeFullResource;
			if (resource == null)
			{
				return false;
			}
			if (this.GetNativePtr() == null && resource.GetNativePtr() == null)
			{
				GC.KeepAlive(this);
				return true;
			}
			if (this.GetNativePtr() != null && resource.GetNativePtr() != null)
			{
				bool result = Module1.TestCOMModelFullEqual(this.GetNativeRef(), resource.GetNativeRef());
				GC.KeepAlive(this);
				return result;
			}
			GC.KeepAlive(this);
			return false;
		}

		public override int GetHashCode()
		{
			this.AssertDisposed();
			// Hashes only the runtime type, so every instance of one type shares a hash, and
			// hashed collections rely on Equals to tell them apart.
			int hashCode = base.GetType().GetHashCode();
			GC.KeepAlive(this);
			return hashCode;
		}
	}
}
