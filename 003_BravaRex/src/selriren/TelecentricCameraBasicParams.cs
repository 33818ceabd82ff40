using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 24-byte native block; the double field gives eight-byte alignment.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	public struct TelecentricCameraBasicParams
	{
		private double data;
	}
}
