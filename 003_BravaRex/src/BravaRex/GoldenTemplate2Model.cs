/*
 * Wraps a native golden template model with native equality and assignment. Equality is handed to
 * GoldenTemplate2Model_TestEqual after disposal and type checks. op_Assign either copies native
 * contents or shares rhs's native pointer through NativeObjectBase3.SetPtr.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace BravaRex {
	/// <summary>
	/// Normal class
	/// </summary>
	public partial class GoldenTemplate2Model : GoldenTemplate2ModelBase {
		[return: MarshalAs(UnmanagedType.U1)] 
		public static bool Equals(GoldenTemplate2Model lhs, GoldenTemplate2Model rhs) 
		{
			if (object.Equals(lhs, null)) {
				return object.Equals(rhs, null);
			}
			return lhs.Equals(rhs);
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public unsafe bool Equals(GoldenTemplate2Model other) 
		{
			this.AssertDisposed();
			// AssertDisposed has already run, so a disposed instance throws even when other is
			// null.
			if (object.Equals(other, null)) {
				return false;
			}
			var native = this.GetNativeRef();
			var native_1 = other.GetNativeRef();
			var returnValue = (Module1.GoldenTemplate2Model_TestEqual(native, native_1));
			// Keeps both wrappers reachable until the native comparison returns.
			GC.KeepAlive(this);
			GC.KeepAlive(other);
			GC.KeepAlive(this);
			return returnValue;
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public override bool Equals(object obj) 
		{
			this.AssertDisposed();
			if (object.ReferenceEquals(null, obj)) {
				return false;
			}
			var other = obj.GetType();
			if (this.GetType() != other) {
				GC.KeepAlive(this);
				return false;
			}
			return (this.Equals((GoldenTemplate2Model)obj));
		}
		[SpecialName] 
		public unsafe void op_Assign(GoldenTemplate2Model rhs) 
		{
			this.AssertDisposed();
			// rhs must be non-null. An owning rhs has its native object passed to
			// GoldenTemplate2Model_Copy after this one's, and this wrapper keeps its pointer and
			// ownership.
			if (rhs.IsDataOwner) {
				var native = rhs.GetNativeRef();
				Module1.GoldenTemplate2Model_Copy(this.GetNativeRef(), native);
			}
			else {
				// A non-owning rhs is shared: SetPtr destroys and deletes this wrapper's previous
				// native object if it owned a different one, then marks this wrapper as
				// non-owning.
				this.SetPtr(rhs.GetNativePtr(), false);
			}
			GC.KeepAlive(this);
		}
	}
}
