/*
 * Gives the managed COMModelFull wrapper value equality and assignment, both working through the
 * native pointers. Equality asks Module1.TestCOMModelFullEqual after the disposal checks.
 * Assignment either passes both native objects to Module1.CopyCOMModelFull or switches this
 * wrapper to borrowing rhs's pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
	public partial class COMModelFull : NativeFullModelEquatable
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(COMModelFull lhs, COMModelFull rhs)
		{
			bool result;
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
		public unsafe bool Equals(COMModelFull other)
		{
			this.AssertDisposed();
			if (other == null)
			{
				return false;
			}
			bool result = Module1.TestCOMModelFullEqual(this.GetNativeRef(), other.GetNativeRef());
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
			// Only the exact runtime type qualifies; this override replaces the looser check in
			// NativeFullModelEquatable.
			if (base.GetType() != type)
			{
				GC.KeepAlive(this);
				return false;
			}
			return this.Equals((COMModelFull)obj);
		}

		[SpecialName]
		public unsafe void op_Assign(COMModelFull rhs)
		{
			this.AssertDisposed();
			// rhs must not be null. In the borrowing branch, SetPtr first frees this wrapper's own
			// native data if it owned it, then stores rhs's pointer without taking ownership.
			if (rhs.IsDataOwner)
			{
				selriren.COMModelFull* rhsRef = rhs.GetNativeRef();
				selriren.COMModelFull* thisRef = this.GetNativeRef();
				Module1.CopyCOMModelFull(rhsRef, thisRef);
			}
			else
			{
				this.SetPtr(rhs.GetNativePtr(), false);
			}
			GC.KeepAlive(this);
		}
	}
}
