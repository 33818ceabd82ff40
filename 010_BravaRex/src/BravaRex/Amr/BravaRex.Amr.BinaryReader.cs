/*
 * Exposes the native reader pointer, keeping this object alive until the pointer is read.
 */
using System;
using Amr;

namespace BravaRex.Amr;

public partial class BinaryReader : NativeReaderBase, IBinaryReader
{
	public unsafe IntPtr NativeReader
	{
		get
		{
			IntPtr nativeReader = (IntPtr)GetNativePtr();
			GC.KeepAlive(this);
			return nativeReader;
		}
	}
}
