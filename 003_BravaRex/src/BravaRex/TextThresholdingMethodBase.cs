/*
 * Adds no behaviour to NativeThresholdingHandle, because all three constructors forward their
 * arguments unchanged. The single-pointer constructor makes the handle owner of the native object.
 * The IntPtr constructor is hidden from editor completion.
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
public abstract class TextThresholdingMethodBase : NativeThresholdingHandle {
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public TextThresholdingMethodBase(System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) :  base(ptr, ownData) {
	}

	internal unsafe TextThresholdingMethodBase(selriren.TextThresholdingMethod* own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) :  base(own, isDataOwner) {
	}

	internal unsafe TextThresholdingMethodBase(selriren.TextThresholdingMethod* own) :  base(own) {
	}
}
}
