using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 32-byte native block; the long field only sets eight-byte alignment.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	public struct Point3DGrid
	{
		private long data;
	}
}
