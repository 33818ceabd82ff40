/*
 * Adds value equality and assignment to the managed COMModel wrapper. Equality runs
 * Module1.TestCOMModelEqual on both native pointers after the disposal checks. Assignment either
 * hands both native objects to Module1.CopyCOMModel or makes this wrapper borrow the other
 * wrapper's pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
	public partial class COMModel : NativeModelEquatable
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(COMModel lhs, COMModel rhs)
		{
			bool result;
			// Two null references count as equal; a null lhs with a non-null rhs does not.
			if (lhs == null)
			{
				result = (rhs == null);
			}
			else
			{
				result = lhs.Equals(rhs);
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Equals(COMModel other)
		{
			this.AssertDisposed();
			if (other == null)
			{
				return false;
			}
			bool result = Module1.TestCOMModelEqual(this.GetNativeRef(), other.GetNativeRef());
			// Keeps both wrappers reachable until the native comparison has returned.
			GC.KeepAlive(this);
			GC.KeepAlive(other);
			GC.KeepAlive(this);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			this.AssertDisposed();
			if (obj == null)
			{
				return false;
			}
			Type type = obj.GetType();
			// Only the exact runtime type qualifies, so an instance of a derived type never equals
			// a COMModel here.
			if (base.GetType() != type)
			{
				GC.KeepAlive(this);
				return false;
			}
			return this.Equals((COMModel)obj);
		}

		[SpecialName]
		public unsafe void op_Assign(COMModel rhs)
		{
			this.AssertDisposed();
			if (rhs.IsDataOwner)
			{
				selriren.COMModel* rhsRef = rhs.GetNativeRef();
				selriren.COMModel* thisRef = this.GetNativeRef();
				Module1.CopyCOMModel(rhsRef, thisRef);
			}
			else
			{
				this.SetPtr(rhs.GetNativePtr(), false);
			}
			GC.KeepAlive(this);
		}
	}
}
