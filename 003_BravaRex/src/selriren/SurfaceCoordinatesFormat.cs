using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 32-byte native block; the double field gives eight-byte alignment.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	public struct SurfaceCoordinatesFormat
	{
		private double data;
	}
}
