/*
 * Read-only view of a native int vector. Reads go through NativeIntList. Every mutating member
 * throws InvalidOperationException from GetModifyException, including the indexer setter,
 * AddRange, Clear, Insert, Remove and RemoveAt.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using BravaRex;
using NativeInterop;

namespace BravaRex {
internal class ReadOnlyNativeIntList : NativeIntList, System.Collections.Generic.IReadOnlyList<int> {
	/// <summary>
	/// Throws instead of returning, so each caller leaves with InvalidOperationException at the
	/// point of the call.
	/// </summary>
	private Exception GetModifyException() {
		throw new InvalidOperationException("Read-only list modifications are forbidden.");
	}

	unsafe public ReadOnlyNativeIntList(NativeInterop.NativeMoObject* nativeArray) : base(nativeArray) {
	}

	public override int this[int index] {
		get {
			// Reads are served by the base indexer unchanged.
			return base[index];
		}
		set {
			throw GetModifyException();
		}
	}

	public override bool IsReadOnly {
		[return: MarshalAs(UnmanagedType.U1)]
		get {
			return true;
		}
	}

	public override void Add(int item) {
		throw GetModifyException();
	}

	public override void AddRange(System.Collections.Generic.IEnumerable<int> items) {
		throw GetModifyException();
	}

	public override void Clear() {
		throw GetModifyException();
	}

	public override void Insert(int index, int item) {
		throw GetModifyException();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Remove(int item) {
		// Unlike the base Remove, a missing value does not produce false here, because every call
		// throws.
		throw GetModifyException();
	}

	public override void RemoveAt(int index) {
		throw GetModifyException();
	}
}
}
