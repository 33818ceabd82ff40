/*
 * Routes each construction form to NativeImageHandle; a pointer given without a flag makes this
 * handle the owner of the native image.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BravaRex
{
	public abstract class ImageHandle : NativeImageHandle
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ImageHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData)
		{
		}

		internal unsafe ImageHandle(selriren.Image* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner)
		{
		}

		internal unsafe ImageHandle(selriren.Image* own) : base(own)
		{
		}
	}
}
