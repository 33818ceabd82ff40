/*
 * 24-byte sequential native layout; its single long field covers the first 8 bytes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace atl;

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct BinaryReader
{
	private long _value;
}
