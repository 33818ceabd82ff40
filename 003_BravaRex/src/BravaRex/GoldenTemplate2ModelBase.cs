/*
 * Supplies default equality and hashing for golden template models. Equals accepts any
 * NativeObjectBase3: two null pointers are equal, two non-null ones are compared by
 * GoldenTemplate2Model_TestEqual, and a mixed pair is unequal. The hash depends only on the
 * runtime type.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace BravaRex {
	public abstract class GoldenTemplate2ModelBase : NativeModelBase {
		internal unsafe GoldenTemplate2ModelBase(selriren.GoldenTemplate2Model* native) : base(native) {
			
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public override unsafe bool Equals(object other) 
		{
			this.AssertDisposed();
			if (object.ReferenceEquals(null, other)) {
				return false;
			}
			var casted = other as NativeObjectBase3;
			if (casted == null) {
				return false;
			}
			// casted.GetNativePtr throws ObjectDisposedException if the other object has been
			// disposed.
			if (this.GetNativePtr() == default(selriren.GoldenTemplate2Model*) && casted.GetNativePtr() == default(selriren.GoldenTemplate2Model*)) {
				GC.KeepAlive(this);
				return true;
			}
			if (this.GetNativePtr() != default(selriren.GoldenTemplate2Model*) && casted.GetNativePtr() != default(selriren.GoldenTemplate2Model*)) {
				var native = this.GetNativeRef();
				var native_1 = casted.GetNativeRef();
				var returnValue = Module1.GoldenTemplate2Model_TestEqual(native, native_1);
				GC.KeepAlive(this);
				return returnValue;
			}
			GC.KeepAlive(this);
			return false;
		}
		
		public override int GetHashCode() 
		{
			this.AssertDisposed();
			// Every instance of one concrete type gets the same hash.
			var returnValue = this.GetType().GetHashCode();
			GC.KeepAlive(this);
			return returnValue;
		}
	}
}
