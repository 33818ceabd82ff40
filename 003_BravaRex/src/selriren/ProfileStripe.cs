using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace selriren
{
	/// <summary>
	/// Opaque 20-byte native block; the size must match the native structure.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 20)]
	[NativeCppClass]
	public struct ProfileStripe
	{
		private int data;
	}
}
