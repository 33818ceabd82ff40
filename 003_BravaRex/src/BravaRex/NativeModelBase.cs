/*
 * Passes each of its three constructor forms straight to NativeObjectBase3: a raw handle with an
 * ownership flag, a typed pointer with an ownership flag, and a typed pointer that the wrapper
 * owns.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Runtime.ExceptionServices;

namespace BravaRex {
	public abstract class NativeModelBase : NativeObjectBase3 {
		[EditorBrowsable(EditorBrowsableState.Never)] 
		public NativeModelBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) {
			
		}
		
		internal unsafe NativeModelBase(selriren.GoldenTemplate2Model* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) {
			
		}
		
		internal unsafe NativeModelBase(selriren.GoldenTemplate2Model* own) : base(own) {
			
		}
	}
}
