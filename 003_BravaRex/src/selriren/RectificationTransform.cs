using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 144-byte native block; the size must match the native structure.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 144)]
	[NativeCppClass]
	public struct RectificationTransform
	{
		private long data;
	}
}
