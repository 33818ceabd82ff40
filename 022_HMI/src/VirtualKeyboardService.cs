using System;
using System.Windows.Forms;

namespace HMI
{
	/// <summary>
	/// The on-screen keyboard service of an HMI: the controls of the observed container that it
	/// serves, and the window it belongs to.
	/// </summary>
	public interface IVirtualKeyboardService
	{
		Control ObservedContainer { get; }
		Form ParentWindow { get; }
	}

	public class VirtualKeyboardService : IVirtualKeyboardService, IDisposable
	{
		public Control ObservedContainer { get; set; }
		public Form ParentWindow { get; set; }

		public void Dispose()
		{
			ObservedContainer = null;
			ParentWindow = null;
		}
	}
}
