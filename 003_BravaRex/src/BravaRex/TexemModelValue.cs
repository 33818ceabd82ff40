/*
 * Value-style equality for texem model handles, accepting any NativeTexemModelHandle. Two null
 * pointers are equal and a null with a non-null pointer are not. Two live models are compared by
 * Module1.TestTexemModelEqual.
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
public abstract class TexemModelValue : TexemModelBase {
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe public override bool Equals(object other) {
		AssertDisposed();
		if(other == null) {
			{
				return false;
			}
		}
		BravaRex.NativeTexemModelHandle otherObject = other as BravaRex.NativeTexemModelHandle;
		if(otherObject == null) {
			{
				return false;
			}
		}
		bool returnValue;
		// GetNativePtr runs the disposal check on the other handle too, so comparing with a
		// disposed model throws ObjectDisposedException.
		if(this.GetNativePtr() == null && otherObject.GetNativePtr() == null) {
			{
				GC.KeepAlive(this);
				return true;
			}
		} else if(this.GetNativePtr() != null &&  otherObject.GetNativePtr() != null) {
			returnValue = Module1.TestTexemModelEqual(GetNativeRef(), otherObject.GetNativeRef());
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
		// Only the runtime type feeds the hash, so all models of one type share a hash regardless
		// of content.
		int hash = GetType().GetHashCode();
		GC.KeepAlive(this);
		return hash;
	}

	internal unsafe TexemModelValue(selriren.TexemModel* native) :  base(native) {
	}
}
}
