/*
 * Gives tensor handles value-style equality, and any NativeTensorHandle2 can be compared. Two
 * handles with null pointers are equal, and a null pointer never equals a non-null one. Two live
 * tensors are compared by Module1.atc.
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
public abstract class TensorValue : TensorBase {
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe public override bool Equals(object other) {
		AssertDisposed();
		if(other == null) {
			{
				return false;
			}
		}
		BravaRex.NativeTensorHandle2 otherObject = other as BravaRex.NativeTensorHandle2;
		if(otherObject == null) {
			{
				return false;
			}
		}
		bool returnValue;
		// GetNativePtr checks disposal on both sides, so comparing with a disposed handle throws
		// ObjectDisposedException rather than returning false.
		if(this.GetNativePtr() == null && otherObject.GetNativePtr() == null) {
			{
				GC.KeepAlive(this);
				return true;
			}
		} else if(this.GetNativePtr() != null &&  otherObject.GetNativePtr() != null) {
			returnValue = Module1.atc(GetNativeRef(), otherObject.GetNativeRef());
			GC.KeepAlive(this);
			return returnValue;
		} else {
			{
				GC.KeepAlive(this);
				return false;
			}
		}
	}

	public override int GetHashCode() {
		AssertDisposed();
		// The hash depends only on the runtime type, so every tensor of one type hashes alike
		// whatever its content.
		int hash = GetType().GetHashCode();
		GC.KeepAlive(this);
		return hash;
	}

	internal unsafe TensorValue(selriren.Tensor* native) :  base(native) {
	}
}
}
