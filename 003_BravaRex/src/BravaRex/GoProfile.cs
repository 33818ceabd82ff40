/*
 * Wraps a native profile behind managed equality and the Y offset and scale properties. Equality
 * is handed to the native GoProfile_TestEqual, and the properties call Module1 getters and setters
 * on the native pointer. Each instance member first calls AssertDisposed, so using the profile
 * after Dispose throws ObjectDisposedException.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace BravaRex {
	/// <summary>
	/// Normal class
	/// </summary>
	[DebuggerTypeProxy(typeof(GoProfileDebugView))] 
	[DebuggerDisplay("XOffset={XOffset}, XScale={XScale}, YOffset={YOffset}, YScale={YScale}, Size={Size}")] 
	public partial class GoProfile : GoProfileBase {
		[return: MarshalAs(UnmanagedType.U1)] 
		public static bool Equals(GoProfile lhs, GoProfile rhs) 
		{
			// Two null references are equal; a null left side with a non-null right side is not.
			if (object.Equals(lhs, null)) {
				return object.Equals(rhs, null);
			}
			return lhs.Equals(rhs);
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public unsafe bool Equals(GoProfile other) 
		{
			// Runs before the null check, so a disposed instance throws even when other is null.
			this.AssertDisposed();
			if (object.Equals(other, null)) {
				return false;
			}
			var native = this.GetNativeRef();
			// Throws ObjectDisposedException if other has been disposed.
			var native_1 = other.GetNativeRef();
			var returnValue = (Module1.GoProfile_TestEqual(native, native_1));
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
			// Exact type match; a subclass instance is rejected before any native comparison.
			if (this.GetType() != other) {
				GC.KeepAlive(this);
				return false;
			}
			return (this.Equals((GoProfile)obj));
		}
		
		/// <summary>
		/// Setters that pass the value straight to the native profile.
		/// </summary>
		public unsafe float YOffset 
		{
			get
			{
				this.AssertDisposed();
				return Module1.GoProfile_GetYOffset(this.GetNativePtr());
			}
			set 
			{
				this.AssertDisposed();
				Module1.GoProfile_SetYOffset(this.GetNativePtr(), value);
				GC.KeepAlive(this);
			}
		}
		
		public unsafe float YScale 
		{
			get
			{
				this.AssertDisposed();
				return Module1.GoProfile_GetYScale(this.GetNativePtr());
			}
			set 
			{
				this.AssertDisposed();
				Module1.GoProfile_SetYScale(this.GetNativePtr(), value);
				GC.KeepAlive(this);
			}
		}
	}
}
