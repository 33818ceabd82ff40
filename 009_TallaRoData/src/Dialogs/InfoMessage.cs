/*
 * User control that shows a bold, centered message beside an icon; the label's maximum width
 * follows textPanel's width, so long messages wrap rather than widen the control.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;

using ZENLEVIO;
using ZENLEVIO.Forms;

namespace TallaRo.Data.Dialogs
{
	internal partial class InfoMessage : UserControl
	{
		public InfoMessage()
		{
			InitializeComponent();
			InfoLabel.MaximumSize = new System.Drawing.Size(textPanel.Width - 3, 0);
		}
		public string Message
		{
			get { return InfoLabel.Text; }
			set { InfoLabel.Text = value; }
		}

		private void mainPanel_SizeChanged(object sender, EventArgs e)
		{
			InfoLabel.MaximumSize = new System.Drawing.Size(textPanel.Width - 3, 0);
		}

	}
}
