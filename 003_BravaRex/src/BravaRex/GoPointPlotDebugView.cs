/*
 * Gives the debugger a flat view of a GoPointPlot, as named by the plot's DebuggerTypeProxy
 * attribute. Each property reads one member of the wrapped plot and returns it unchanged. The
 * offset and scale properties throw ObjectDisposedException once the plot has been disposed.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace BravaRex {
	internal class GoPointPlotDebugView {
		private GoPointPlot m_viewable;
		public GoPointPlotDebugView(GoPointPlot viewable)
		{
			m_viewable = viewable;
		}
		
		public int Capacity 
		{
			get 
			{
				var returnValue = m_viewable.Capacity;
				System.GC.KeepAlive(this);
				return returnValue;
			}
		}
		
		public IntPtr Data 
		{
			get 
			{
				var returnValue = m_viewable.Data;
				System.GC.KeepAlive(this);
				return returnValue;
			}
		}
		
		public bool Empty 
		{
			[return: MarshalAs(UnmanagedType.U1)] 
			get 
			{
				var returnValue = m_viewable.Empty;
				System.GC.KeepAlive(this);
				return returnValue;
			}
		}
		
		public object[] Items 
		{
			get 
			{
				// Copies the plot's items into an object array so the debugger can list them one
				// by one; an empty plot gives an empty array.
				var from = m_viewable.ToArray();
				var to = new object[from.Length];
				for (int i = 0; i < from.Length; ++i) {
					to[i] = from[i];
				}
				System.GC.KeepAlive(this);
				return to;
			}
		}
		
		public int MaxSize 
		{
			get 
			{
				// Static on GoPointPlot, so every view shows the same value.
				var returnValue = GoPointPlot.MaxSize;
				System.GC.KeepAlive(this);
				return returnValue;
			}
		}
		
		public int Size 
		{
			get 
			{
				var returnValue = m_viewable.Size;
				System.GC.KeepAlive(this);
				return returnValue;
			}
		}
		
		public float XOffset 
		{
			get 
			{
				var returnValue = m_viewable.XOffset;
				System.GC.KeepAlive(this);
				return returnValue;
			}
		}
		
		public float XScale 
		{
			get 
			{
				var returnValue = m_viewable.XScale;
				System.GC.KeepAlive(this);
				return returnValue;
			}
		}
		
		public float YOffset 
		{
			get 
			{
				var returnValue = m_viewable.YOffset;
				System.GC.KeepAlive(this);
				return returnValue;
			}
		}
		
		public float YScale 
		{
			get 
			{
				var returnValue = m_viewable.YScale;
				System.GC.KeepAlive(this);
				return returnValue;
			}
		}
	}
}
