/*
 * Concrete tensor wrapper that adds typed equality, an assignment operation and disposal of its
 * TensorFormat member. For objects of the same runtime type, Module1.atc compares both native
 * tensors to decide equality. When the source owns its data, op_Assign passes both native tensors
 * to Module1.asr. Otherwise it makes this handle a non-owning alias of the source's pointer.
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
public partial class Tensor : TensorValue {
	private readonly TensorFormat m_format;

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe public static bool Equals(Tensor lhs, Tensor rhs) {
		// Two nulls are equal, and a null lhs with a non-null rhs is not. Otherwise the instance
		// overload decides.
		bool returnValue = (lhs != null ? lhs.Equals(rhs) : rhs == null);
		return returnValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe public bool Equals(Tensor other) {
		AssertDisposed();
		if(other == null) {
			{
				return false;
			}
		}
		bool returnValue;
		returnValue = Module1.atc(GetNativeRef(), other.GetNativeRef());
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
		// The runtime types must match exactly, so this override returns false for an object of
		// any other type, derived ones included.
		if(GetType() != otherType) {
			{
				GC.KeepAlive(this);
				return false;
			}
		}
		return this.Equals((BravaRex.Tensor)obj);
	}

	[SpecialName]
	unsafe public void op_Assign(Tensor rhs) {
		AssertDisposed();
		if(rhs.IsDataOwner) {
			Module1.asr(GetNativeRef(), rhs.GetNativeRef());
		} else {
			// Because owner is false, disposing this handle will not release the borrowed tensor.
			SetPtr(rhs.GetNativePtr(), false);
		}
		GC.KeepAlive(this);
	}

	public void Refresh() {
	}

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
		if(disposing) {
			try {
			} finally {
				// The nested finally makes sure m_format is disposed even if base disposal throws.
				// The non-disposing branch leaves m_format untouched.
				try {
					base.Dispose(true);
				} finally {
					((System.IDisposable)(m_format)).Dispose();
				}
			}
		} else {
			base.Dispose(false);
		}
	}
}
}
