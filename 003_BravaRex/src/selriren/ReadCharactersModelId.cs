using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 80-byte native block, marked unsafe so overruns are guarded.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 80)]
	[NativeCppClass]
	[UnsafeValueType]
	public struct ReadCharactersModelId
	{
		private long data;
	}
}
