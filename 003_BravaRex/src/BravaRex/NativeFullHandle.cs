/*
 * A thin abstract layer over NativeFullResource that adds no state and only forwards its three
 * constructors; the single-pointer form marks the wrapper as owner of the native COMModelFull.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace BravaRex
{
	public abstract class NativeFullHandle : NativeFullResource
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NativeFullHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData)
		{
		}

		internal unsafe NativeFullHandle(selriren.COMModelFull* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner)
		{
		}

		internal unsafe NativeFullHandle(selriren.COMModelFull* own) : base(own)
		{
		}
	}
}
