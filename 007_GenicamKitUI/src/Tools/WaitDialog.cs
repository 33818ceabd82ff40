using System.Drawing;
using System.Windows.Forms;

namespace GenicamKit.UI.Tools
{
    /// <summary>
    /// A small borderless window with a prompt, shown while a long operation blocks the caller.
    /// </summary>
    internal class WaitDialog : Form
    {
        private readonly Label lbPrompt;

        public WaitDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ClientSize = new Size(300, 60);
            lbPrompt = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(lbPrompt);
        }

        public string PromptText
        {
            get { return lbPrompt.Text; }
            set { lbPrompt.Text = value; }
        }
    }
}
