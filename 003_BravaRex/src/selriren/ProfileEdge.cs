using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 12-byte native block; the int field gives four-byte alignment.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	public struct ProfileEdge
	{
		private int data;
	}
}
