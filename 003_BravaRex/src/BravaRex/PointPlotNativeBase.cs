/*
 * Passes each of its three constructor forms straight to NativePointPlotBase: a raw handle with an
 * ownership flag, a typed pointer with an ownership flag, and a typed pointer that the wrapper
 * owns.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Runtime.ExceptionServices;

namespace BravaRex {
	public abstract class PointPlotNativeBase : NativePointPlotBase {
		[EditorBrowsable(EditorBrowsableState.Never)] 
		public PointPlotNativeBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData) {
			
		}
		
		internal unsafe PointPlotNativeBase(selriren.GoPointPlot* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) {
			
		}
		
		internal unsafe PointPlotNativeBase(selriren.GoPointPlot* own) : base(own) {
			
		}
	}
}
