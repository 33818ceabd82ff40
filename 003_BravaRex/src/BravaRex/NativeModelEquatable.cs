/*
 * Default equality and hashing for native COMModel wrappers. Any NativeResource can be compared:
 * two null native pointers are equal, exactly one null is unequal, and two non-null pointers are
 * compared by Module1.TestCOMModelEqual.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace BravaRex
{
	public abstract class NativeModelEquatable : NativeModelHandle
	{
		internal unsafe NativeModelEquatable(selriren.COMModel* native) : base(native)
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
			NativeResource resource = other as NativeResource;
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
				bool result = Module1.TestCOMModelEqual(this.GetNativeRef(), resource.GetNativeRef());
				GC.KeepAlive(this);
				return result;
			}
			GC.KeepAlive(this);
			return false;
		}

		public override int GetHashCode()
		{
			this.AssertDisposed();
			// Every instance of one runtime type gets the same hash, which stays consistent with
			// Equals but leaves telling instances apart to Equals.
			int hashCode = base.GetType().GetHashCode();
			GC.KeepAlive(this);
			return hashCode;
		}
	}
}
