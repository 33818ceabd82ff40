/*
 * Adds nothing to NativeTexemModelHandle beyond constructors that forward their arguments. The
 * single-pointer form takes ownership, the other two take it from their flag, and the IntPtr form
 * is hidden from editor completion.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using BravaRex;

namespace BravaRex {
public abstract class TexemModelBase : NativeTexemModelHandle {
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public TexemModelBase(System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) :  base(ptr, ownData) {
	}

	internal unsafe TexemModelBase(selriren.TexemModel* own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) :  base(own, isDataOwner) {
	}

	internal unsafe TexemModelBase(selriren.TexemModel* own) :  base(own) {
	}
}
}
