/*
 * Adds no behaviour of its own to NativeTensorHandle2, because each constructor forwards its
 * arguments unchanged. The single-pointer form makes the handle the owner. The other two forms
 * take ownership from ownData or isDataOwner. The IntPtr form is hidden from editor completion.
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
public abstract class TensorBase : NativeTensorHandle2 {
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public TensorBase(System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) :  base(ptr, ownData) {
	}

	internal unsafe TensorBase(selriren.Tensor* own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) :  base(own, isDataOwner) {
	}

	internal unsafe TensorBase(selriren.Tensor* own) :  base(own) {
	}
}
}
