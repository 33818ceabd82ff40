/*
 * Value-style equality for thresholding handles, accepting any NativeThresholdingHandle. Handles
 * whose pointers are both null are equal, and mixed null and non-null pointers are not. Two live
 * objects are compared by Module1.aty.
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
public abstract class TextThresholdingMethodValue : TextThresholdingMethodBase {
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe public override bool Equals(object other) {
		AssertDisposed();
		if(other == null) {
			{
				return false;
			}
		}
		BravaRex.NativeThresholdingHandle otherObject = other as BravaRex.NativeThresholdingHandle;
		if(otherObject == null) {
			{
				return false;
			}
		}
		bool returnValue;
		// GetNativePtr checks disposal on the other handle as well, so a disposed argument causes
		// ObjectDisposedException instead of false.
		if(this.GetNativePtr() == null && otherObject.GetNativePtr() == null) {
			{
				GC.KeepAlive(this);
				return true;
			}
		} else if(this.GetNativePtr() != null &&  otherObject.GetNativePtr() != null) {
			returnValue = Module1.aty(GetNativeRef(), otherObject.GetNativeRef());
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
		// The hash comes from the runtime type alone, so every instance of one type hashes the
		// same whatever its native settings.
		int hash = GetType().GetHashCode();
		GC.KeepAlive(this);
		return hash;
	}

	internal unsafe TextThresholdingMethodValue(selriren.TextThresholdingMethod* native) :  base(native) {
	}
}
}
