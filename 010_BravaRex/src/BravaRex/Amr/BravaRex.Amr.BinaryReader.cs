using System;
using Amr;

namespace BravaRex.Amr;

public partial class BinaryReader : NativeReaderBase, IBinaryReader
{
	public unsafe nint NativeReader
	{
		get
		{
			nint nativeReader = (nint)GetNativePtr();
			// Keeps this wrapper reachable until the native pointer has been fetched.
			GC.KeepAlive(this);
			return nativeReader;
		}
	}
}
