using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 64-byte native block, marked unsafe so overruns are guarded.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 64)]
	[NativeCppClass]
	[UnsafeValueType]
	public struct WeaverModelId
	{
		private long data;
	}
}
