using System.Collections;
using System.Diagnostics;

namespace BravaRex
{
	/// <summary>
	/// Debugger proxy of a SafeList: its items.
	/// </summary>
	internal class SafeListDebugView
	{
		private readonly IEnumerable m_viewable;

		public SafeListDebugView(IEnumerable viewable)
		{
			m_viewable = viewable;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		public object[] Items
		{
			get
			{
				var result = new ArrayList();
				foreach (var item in m_viewable)
					result.Add(item);
				return result.ToArray();
			}
		}
	}
}
