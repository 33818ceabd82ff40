// Stand-in for the native vision library: the native types that 003's managed side points at.
// Each is an opaque block: a value type keeps its managed layout in it, an object keeps a handle
// to the stand-in's own object in its first word.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct StdNwHolder { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct StdNyHolder { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct _Zero_then_variadic_args_t { private IntPtr data; }
}
