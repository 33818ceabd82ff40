/*
 * Fixed 40-byte layout for a native tensor format, with one declared Int64 field padded by
 * StructLayout. CopyFrom calls Module1.czj only for a non-null target. A null target makes it do
 * nothing, and source is passed on unchecked.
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

namespace selriren {
	[StructLayout(LayoutKind.Sequential, Size=40)]
	[NativeCppClass]
	unsafe public struct TensorFormat {
		private Int64 storage;

		[SpecialName]
		unsafe public static void CopyFrom(selriren.TensorFormat* target, selriren.TensorFormat* source) {
			if(target != null) {
				Module1.czj(target, source);
			}
		}
	}
}
