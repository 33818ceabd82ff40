using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 16-byte native block; Size sets the footprint, not the float field.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
	public struct Plane3D
	{
		private float data;
	}
}
