/*
 * Supplies default equality and hashing for point plots. Equals accepts any NativePointPlotBase:
 * two null native pointers are equal, two non-null pointers are compared by the native
 * GoPointPlot_TestEqual, and one null against one non-null gives false. The hash depends only on
 * the runtime type.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace BravaRex {
	public abstract class GoPointPlotBase : PointPlotNativeBase {
		internal unsafe GoPointPlotBase(selriren.GoPointPlot* native) : base(native) {
			
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public override unsafe bool Equals(object other) 
		{
			this.AssertDisposed();
			if (object.ReferenceEquals(null, other)) {
				return false;
			}
			var casted_1 = other as NativePointPlotBase;
			if (casted_1 == null) {
				return false;
			}
			// Calling casted_1.GetNativePtr throws ObjectDisposedException if the other object has
			// been disposed.
			if (this.GetNativePtr() == default(selriren.GoPointPlot*) && casted_1.GetNativePtr() == default(selriren.GoPointPlot*)) {
				GC.KeepAlive(this);
				return true;
			}
			if (this.GetNativePtr() != default(selriren.GoPointPlot*) && casted_1.GetNativePtr() != default(selriren.GoPointPlot*)) {
				var native = this.GetNativeRef();
				var native_1 = casted_1.GetNativeRef();
				var returnValue = Module1.GoPointPlot_TestEqual(native, native_1);
				GC.KeepAlive(this);
				return returnValue;
			}
			GC.KeepAlive(this);
			return false;
		}
		
		public override int GetHashCode() 
		{
			this.AssertDisposed();
			// Every instance of one concrete type gets the same hash, which stays consistent with
			// native equality whatever TestEqual compares.
			var returnValue = this.GetType().GetHashCode();
			GC.KeepAlive(this);
			return returnValue;
		}
	}
}
