/*
 * Concrete texem model wrapper with typed equality through Module1.TestTexemModelEqual and an
 * assignment operation. Equals(object) accepts only objects of exactly the same runtime type. When
 * the source owns its data, op_Assign calls Module1.CopyTexemModel with the source first and this
 * model second. Otherwise it makes this handle a non-owning alias of the source's pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using BravaRex;

namespace BravaRex {
public partial class TexemModel : TexemModelValue {
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe public static bool Equals(TexemModel lhs, TexemModel rhs) {
		// A null lhs equals only a null rhs. A non-null lhs hands the decision to the typed
		// instance overload.
		bool returnValue = (lhs != null ? lhs.Equals(rhs) : rhs == null);
		return returnValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe public bool Equals(TexemModel other) {
		AssertDisposed();
		if(other == null) {
			{
				return false;
			}
		}
		bool returnValue;
		returnValue = Module1.TestTexemModelEqual(GetNativeRef(), other.GetNativeRef());
		GC.KeepAlive(this);
		GC.KeepAlive(other);
		GC.KeepAlive(this);
		return returnValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe public override bool Equals(object obj) {
		AssertDisposed();
		if(obj == null) {
			{
				return false;
			}
		}
		Type otherType = obj.GetType();
		// Instances of other runtime types, including derived ones, compare unequal before any
		// native comparison is made.
		if(GetType() != otherType) {
			{
				GC.KeepAlive(this);
				return false;
			}
		}
		return this.Equals((BravaRex.TexemModel)obj);
	}

	[SpecialName]
	unsafe public void op_Assign(TexemModel rhs) {
		AssertDisposed();
		if(rhs.IsDataOwner) {
			Module1.CopyTexemModel(rhs.GetNativeRef(), GetNativeRef());
		} else {
			// The alias is held with owner false, so disposing this model leaves the source's
			// native object alone.
			SetPtr(rhs.GetNativePtr(), false);
		}
		GC.KeepAlive(this);
	}
}
}
