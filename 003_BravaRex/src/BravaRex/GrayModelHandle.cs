/*
 * Forwards the three construction forms to NativeGrayModelHandle; the single-pointer form makes
 * the new handle the owner of the model.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BravaRex
{
	public abstract class GrayModelHandle : NativeGrayModelHandle
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public GrayModelHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData)
		{
		}

		internal unsafe GrayModelHandle(selriren.GrayModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner)
		{
		}

		internal unsafe GrayModelHandle(selriren.GrayModel* own) : base(own)
		{
		}
	}
}
