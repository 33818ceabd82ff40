using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 48-byte native block, marked unsafe so overruns are guarded.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 48)]
	[NativeCppClass]
	[UnsafeValueType]
	public struct StringLabel
	{
		private long data;
	}
}
