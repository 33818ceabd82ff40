/*
 * Passes each of its three constructor forms straight to NativeProfileBase: a raw handle with an
 * ownership flag, a typed pointer with an ownership flag, and an owned typed pointer.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Runtime.ExceptionServices;

namespace BravaRex {
	public abstract class ProfileNativeBase : NativeProfileBase {
		[EditorBrowsable(EditorBrowsableState.Never)] 
		public ProfileNativeBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) {
			
		}
		
		internal unsafe ProfileNativeBase(selriren.GoProfile* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) {
			
		}
		
		internal unsafe ProfileNativeBase(selriren.GoProfile* own) : base(own) {
			
		}
	}
}
