/*
 * Keeps its single child panel centered on each axis where the child fits inside the client area.
 * On an axis where the child is larger, it falls back to the auto-scroll position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HMI
{
	/// <summary>
	/// Internal panel that manages positioning of user panel.
	/// </summary>
	public class HostCenteringPanel: Panel
	{
		private Panel childPanel;

		protected override void OnControlAdded(ControlEventArgs e)
		{
			Panel childPanel = e.Control as Panel;
			// A non-panel child or a second child throws, because layout handles only one child
			// panel.
			if (childPanel == null || this.childPanel != null)
				throw new InvalidOperationException("HostCenteringPanel can accept only one child panel control.");
			this.childPanel = childPanel;
			this.childPanel.Dock = DockStyle.None;
			this.childPanel.Location = new Point(0);
			base.OnControlAdded(e);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			if (childPanel != null)
			{
				int x;
				// Example: client width 800 and child width 600 give x = (800 - 600) / 2 = 100.
				if (ClientRectangle.Width > childPanel.Width)
					x = (ClientRectangle.Width - childPanel.Width) / 2;
				else
					x = AutoScrollPosition.X;
				int y;
				if (ClientRectangle.Height > childPanel.Height)
					y = (ClientRectangle.Height - childPanel.Height) / 2;
				else
					y = AutoScrollPosition.Y;
				childPanel.Location = new Point(x, y);
			}
		}
	}
}
