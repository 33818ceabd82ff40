using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 72-byte native block, marked unsafe so overruns are guarded.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 72)]
	[NativeCppClass]
	[UnsafeValueType]
	public struct QRCode
	{
		private long data;
	}
}
