/*
 * Wraps a native point plot behind managed equality and properties. Equality is handed to the
 * native GoPointPlot_TestEqual, the offset and scale properties call Module1 getters and setters
 * on the native pointer, and op_Assign either copies native contents or shares the native pointer.
 * Each instance member first calls AssertDisposed, so using the plot after Dispose throws
 * ObjectDisposedException.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace BravaRex {
	/// <summary>
	/// Normal class
	/// </summary>
	[DebuggerTypeProxy(typeof(GoPointPlotDebugView))] 
	[DebuggerDisplay("XOffset={XOffset}, XScale={XScale}, YOffset={YOffset}, YScale={YScale}, Size={Size}")] 
	public partial class GoPointPlot : GoPointPlotBase {
		[return: MarshalAs(UnmanagedType.U1)] 
		public static bool Equals(GoPointPlot lhs, GoPointPlot rhs) 
		{
			if (object.Equals(lhs, null)) {
				return object.Equals(rhs, null);
			}
			return lhs.Equals(rhs);
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public unsafe bool Equals(GoPointPlot other) 
		{
			// Runs before the null check, so a disposed instance throws even when other is null.
			this.AssertDisposed();
			if (object.Equals(other, null)) {
				return false;
			}
			var native = this.GetNativeRef();
			// Throws ObjectDisposedException if other has been disposed.
			var native_1 = other.GetNativeRef();
			var returnValue = (Module1.GoPointPlot_TestEqual(native, native_1));
			// Keeps both wrappers reachable until the native comparison returns, so neither can be
			// collected while its pointer is in use.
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
			// Exact type match; a subclass instance is rejected here before any native comparison.
			if (this.GetType() != other) {
				GC.KeepAlive(this);
				return false;
			}
			return (this.Equals((GoPointPlot)obj));
		}
		
		/// <summary>
		/// Each setter passes the value straight to the native plot.
		/// </summary>
		public unsafe float XOffset 
		{
			get
			{
				this.AssertDisposed();
				return Module1.GoPointPlot_GetXOffset(this.GetNativePtr());
			}
			set 
			{
				this.AssertDisposed();
				Module1.GoPointPlot_SetXOffset(this.GetNativePtr(), value);
				GC.KeepAlive(this);
			}
		}
		
		public unsafe float XScale 
		{
			get
			{
				this.AssertDisposed();
				return Module1.GoPointPlot_GetXScale(this.GetNativePtr());
			}
			set 
			{
				this.AssertDisposed();
				Module1.GoPointPlot_SetXScale(this.GetNativePtr(), value);
				GC.KeepAlive(this);
			}
		}
		
		public unsafe float YOffset 
		{
			get
			{
				this.AssertDisposed();
				return Module1.GoPointPlot_GetYOffset(this.GetNativePtr());
			}
			set 
			{
				this.AssertDisposed();
				Module1.GoPointPlot_SetYOffset(this.GetNativePtr(), value);
				GC.KeepAlive(this);
			}
		}
		
		public unsafe float YScale 
		{
			get
			{
				this.AssertDisposed();
				return Module1.GoPointPlot_GetYScale(this.GetNativePtr());
			}
			set 
			{
				this.AssertDisposed();
				Module1.GoPointPlot_SetYScale(this.GetNativePtr(), value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName] 
		public unsafe void op_Assign(GoPointPlot rhs) 
		{
			this.AssertDisposed();
			// rhs must be non-null. When rhs owns its data, both native objects go to
			// GoPointPlot_Copy, this one first and rhs's second, and this wrapper keeps its own
			// pointer and ownership.
			if (rhs.IsDataOwner) {
				var native = rhs.GetNativeRef();
				Module1.GoPointPlot_Copy(this.GetNativeRef(), native);
			}
			else {
				// When rhs does not own its data, this wrapper takes rhs's native pointer with
				// false as the owner flag, so both wrappers refer to one native object.
				this.SetPtr(rhs.GetNativePtr(), false);
			}
			GC.KeepAlive(this);
		}
	}
}
