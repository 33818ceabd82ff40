/*
 * Passes the three construction forms to NativeGoldenTemplateHandle unchanged; the single-pointer
 * form makes the new handle the owner of the native template.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BravaRex
{
	public abstract class GoldenTemplateHandle : NativeGoldenTemplateHandle
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public GoldenTemplateHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData)
		{
		}

		internal unsafe GoldenTemplateHandle(selriren.GrayGoldenTemplate* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner)
		{
		}

		internal unsafe GoldenTemplateHandle(selriren.GrayGoldenTemplate* own) : base(own)
		{
		}
	}
}
