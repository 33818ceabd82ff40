using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 112-byte native block; the size must match the native structure.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 112)]
	[NativeCppClass]
	public struct TextThresholdingMethod
	{
		private long data;
	}
}
