/*
 * Fixed 16-byte layout for a native object, with one declared Int64 field and StructLayout padding
 * the rest. Destruct passes the pointer to Module1.ati, the same call NativeIntEnumerator makes
 * before deleting 16 bytes.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using BravaRex;

namespace NativeInterop {
	[StructLayout(LayoutKind.Sequential, Size=16)]
	[NativeCppClass]
	unsafe internal struct NativeMoObject {
		private Int64 storage;

		[SpecialName]
		unsafe public static void Destruct(NativeInterop.NativeMoObject* instance) {
			Module1.ati(instance);
		}
	}
}
