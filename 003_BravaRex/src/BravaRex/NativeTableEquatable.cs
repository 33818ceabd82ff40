/*
 * Default equality and hashing for native ConfusionTable wrappers. Any NativeTableResource can be
 * compared: two null pointers are equal, exactly one null is unequal, and two non-null pointers go
 * to Module1.aeq.
 */
using System;
using System.Runtime.InteropServices;

namespace BravaRex
{
	public abstract class NativeTableEquatable : NativeTableHandle
	{
		internal unsafe NativeTableEquatable(selriren.ConfusionTable* native) : base(native)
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
			NativeTableResource resource = other as NativeTableResource;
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
				bool result = Module1.aeq(this.GetNativeRef(), resource.GetNativeRef());
				GC.KeepAlive(this);
				return result;
			}
			GC.KeepAlive(this);
			return false;
		}

		public override int GetHashCode()
		{
			this.AssertDisposed();
			// The hash depends only on the runtime type, so equal tables always hash alike.
			int hashCode = base.GetType().GetHashCode();
			GC.KeepAlive(this);
			return hashCode;
		}
	}
}
