using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 72-byte native block; the size must match the native structure.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 72)]
	[NativeCppClass]
	public struct TelecentricCameraModel
	{
		private long data;
	}
}
