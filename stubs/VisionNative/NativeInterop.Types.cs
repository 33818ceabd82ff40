// Stand-in for the native vision library: the native types that 003's managed side points at.
// Each is an opaque block: a value type keeps its managed layout in it, an object keeps a handle
// to the stand-in's own object in its first word.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NativeInterop
{
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeKzObject { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeLaObject { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord104A { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord104B { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord16A { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord16B { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord16C { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord16D { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord16E { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord16F { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord16G { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord16I { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord16J { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord16K { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord40A { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct NativeRecord8A { private IntPtr data; }
	[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct String { private IntPtr data; }
}
