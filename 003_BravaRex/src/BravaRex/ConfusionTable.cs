/*
 * Wraps a native confusion table with value equality, direct access to one count, and assignment.
 * Equality defers to Module1.aeq on the two native pointers after the disposal checks.
 * TruePositive reads and writes native memory in place, and op_Assign either passes both native
 * objects to Module1.aem or makes this wrapper borrow the other wrapper's pointer.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
	[DebuggerDisplay("TruePositive={TruePositive}, FalsePositive={FalsePositive}, FalseNegative={FalseNegative}, TrueNegative={TrueNegative}, ConditionPositive={ConditionPositive}")]
	public partial class ConfusionTable : NativeTableEquatable
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(ConfusionTable lhs, ConfusionTable rhs)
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
		public unsafe bool Equals(ConfusionTable other)
		{
			this.AssertDisposed();
			if (other == null)
			{
				return false;
			}
			bool result = Module1.aeq(this.GetNativeRef(), other.GetNativeRef());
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
			if (base.GetType() != type)
			{
				GC.KeepAlive(this);
				return false;
			}
			return this.Equals((ConfusionTable)obj);
		}

		public unsafe long TruePositive
		{
			get
			{
				this.AssertDisposed();
				// Reads and writes the 64-bit value at offset zero of the native table, so native
				// code holding the same pointer sees the change directly.
				return *(long*)this.GetNativePtr();
			}
			set
			{
				this.AssertDisposed();
				*(long*)this.GetNativePtr() = value;
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		public unsafe void op_Assign(ConfusionTable rhs)
		{
			this.AssertDisposed();
			if (rhs.IsDataOwner)
			{
				selriren.ConfusionTable* rhsRef = rhs.GetNativeRef();
				selriren.ConfusionTable* thisRef = this.GetNativeRef();
				// Unlike the model wrappers, this passes this object's pointer first and rhs's
				// pointer second.
				Module1.aem(thisRef, rhsRef);
			}
			else
			{
				this.SetPtr(rhs.GetNativePtr(), false);
			}
			GC.KeepAlive(this);
		}
	}
}
