using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;

namespace BravaRex
{
// Selriren.NET.ColorizeImageState
/// <summary>
/// This structure stores the parameters of an image->color image mapping, plus an optional mapping from
/// 'color image pixels' to actual data values stored in the source pixels.
/// </summary>
[System.Diagnostics.DebuggerDisplay("MaxValue={MaxValue}, MinValue={MinValue}, Negate={Negate}")]
public partial class ColorizeImageState : NativeObjectBase
{

	public unsafe void op_Assign(ColorizeImageState rhs)
	{
		this.AssertDisposed();
		if (rhs.IsDataOwner)
		{
			selriren.ColorizeImageState* nativeRef = rhs.GetNativeRef();
			NativeMethods.AssignColorizeImageState(this.GetNativeRef(), nativeRef);
		}
		else
		{
			this.SetPtr(rhs.GetNativePtr(), false);
		}
		GC.KeepAlive(this);
	}

	private IList<byte> m_indices;
}
}
