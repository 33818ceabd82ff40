/*
 * Adds nothing of its own: each of its three constructors passes the pointer and ownership
 * arguments straight to the matching NativeObject2 constructor.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using System.ComponentModel;

namespace BravaRex
{
public abstract class NativeObjectBase : NativeObject2
{

	[EditorBrowsable(EditorBrowsableState.Never)]
	public NativeObjectBase(IntPtr ptr, bool ownData) : base(ptr, ownData)
	{
	}

	internal unsafe NativeObjectBase(selriren.ColorizeImageState* own, bool isDataOwner) : base(own, isDataOwner)
	{
	}

	internal unsafe NativeObjectBase(selriren.ColorizeImageState* own) : base(own)
	{
	}
}
}
