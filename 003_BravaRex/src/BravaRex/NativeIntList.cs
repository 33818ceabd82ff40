/*
 * Presents a native int vector, held in a NativeMoObject, as an IList<int>. Membership and removal
 * are built on IndexOf, Count and RemoveAt. Every enumerator request creates a NativeIntEnumerator
 * over the same raw pointer, so each enumerator reads the vector's current contents.
 */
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
internal partial class NativeIntList : System.Collections.Generic.IList<int> {
	private unsafe NativeInterop.NativeMoObject* nativeArray;

	unsafe public NativeIntList(NativeInterop.NativeMoObject* nativeArray) {
		this.nativeArray = nativeArray;
	}

	public virtual bool IsReadOnly {
		[return: MarshalAs(UnmanagedType.U1)]
		get {
			return false;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool Contains(int value) {
		int native = IndexOf(value);
		// IndexOf signals absence with -1, and any other result counts as found.
		int found = native != -1 ? 1 : 0;
		return found != 0;
	}

	public virtual unsafe System.Collections.Generic.IEnumerator<int> GetEnumerator() {
		var enumerator = new BravaRex.NativeIntEnumerator(nativeArray);
		return enumerator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool Remove(int value) {
		int index = IndexOf(value);
		// The index is checked against Count before RemoveAt. A value that is not present gives
		// -1, so the method returns false and the list is left unchanged.
		if(index >= 0 && index < Count) {
			{
				RemoveAt(index);
				return true;
			}
		} else {
			{
				return false;
			}
		}
	}

	public virtual unsafe System.Collections.IEnumerator GetNonGenericEnumerator() {
		// The generic and non-generic paths both build the same enumerator type over the same
		// pointer.
		var enumerator = new BravaRex.NativeIntEnumerator(nativeArray);
		return enumerator;
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
		return this.GetNonGenericEnumerator();
	}

	public unsafe NativeInterop.NativeMoObject* NativeArray {
		get {
			return nativeArray;
		}
	}
}
}
