using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 104-byte native block; the size must match the native structure.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 104)]
	[NativeCppClass]
	public struct PointCloudCoordinateTransform
	{
		private long data;
	}
}
