using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 6-byte native block; the short field gives two-byte alignment.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 6)]
	[NativeCppClass]
	public struct PointRun
	{
		private short data;
	}
}
