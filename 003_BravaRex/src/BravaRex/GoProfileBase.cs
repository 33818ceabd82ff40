/*
 * Supplies default equality and hashing for profiles. Equals accepts any NativeProfileBase: two
 * null native pointers are equal, two non-null ones are compared by GoProfile_TestEqual, and a
 * mixed pair is unequal. The hash depends only on the runtime type.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace BravaRex {
	public abstract class GoProfileBase : ProfileNativeBase {
		internal unsafe GoProfileBase(selriren.GoProfile* native) : base(native) {
			
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public override unsafe bool Equals(object other) 
		{
			this.AssertDisposed();
			if (object.ReferenceEquals(null, other)) {
				return false;
			}
			var casted_1 = other as NativeProfileBase;
			if (casted_1 == null) {
				return false;
			}
			// casted_1.GetNativePtr throws ObjectDisposedException if the other object has been
			// disposed.
			if (this.GetNativePtr() == default(selriren.GoProfile*) && casted_1.GetNativePtr() == default(selriren.GoProfile*)) {
				GC.KeepAlive(this);
				return true;
			}
			if (this.GetNativePtr() != default(selriren.GoProfile*) && casted_1.GetNativePtr() != default(selriren.GoProfile*)) {
				var native = this.GetNativeRef();
				var native_1 = casted_1.GetNativeRef();
				var returnValue = Module1.GoProfile_TestEqual(native, native_1);
				GC.KeepAlive(this);
				return returnValue;
			}
			GC.KeepAlive(this);
			return false;
		}
		
		public override int GetHashCode() 
		{
			this.AssertDisposed();
			// All instances of one concrete type share a hash, which stays consistent with native
			// equality whatever TestEqual compares.
			var returnValue = this.GetType().GetHashCode();
			GC.KeepAlive(this);
			return returnValue;
		}
	}
}
