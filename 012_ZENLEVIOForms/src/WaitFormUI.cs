/*
 * Lays out a fixed dialog with a header, an optional message, a progress bar and a Cancel button,
 * exposing them through properties. The header and message setters call PerformLayout so OnLayout
 * recentres the message block vertically; placement comes from CenterOnLoad at load time or from
 * SetPreferredScreen.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

using ZENLEVIO.Common;

#endregion

namespace ZENLEVIO.Forms
{
    public partial class WaitFormUI : Form
    {

        public new string Title
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string Header
        {
            get { return this.headerLabel.Text; }
            set 
            { 
                this.headerLabel.Text = value;
                this.PerformLayout();
            }
        }

        public string Message
        {
            get 
            { 
                return messageLabel.Text; 
            }
            set {
                messageLabel.Text               = value;
                // A hidden label takes no space in the flow layout, so an empty message leaves no
                // gap above the progress bar.
                messageLabel.Visible            = !String.IsNullOrEmpty(value);
                this.PerformLayout();
            }
        }

        public bool CenterOnLoad { get; set; }

        public Button Cancel { get { return cancelButton; } }
        public ProgressBar ProgressBar { get { return progressBar; } }

        public void SetPreferredScreen(Screen screen)
        {
            Rectangle bounds = screen.Bounds;
            this.StartPosition = FormStartPosition.Manual;
            // Centres on the given screen using the current size, e.g. bounds 1920,0,1920x1080 and
            // form 420x256 give location 2670,412.
            this.Location = new Point(bounds.X + bounds.Width / 2 - this.Width / 2,
                                      bounds.Y + bounds.Height / 2 - this.Height / 2); 
        }

        public WaitFormUI()
        {
            InitializeComponent();
            Load += WaitForm_Load;

            cancelButton.Text = Translator.Tr("&Cancel");
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            // Integer halves centre the table vertically: panel height 131 and table height 71
            // give y = 65 - 35 = 30.
            mainMessageTableLayoutPanel.Location = new Point(
                0,                                          centeringPanel.Height / 2 - mainMessageTableLayoutPanel.Height / 2);
        }

        private void WaitForm_Load(object sender, EventArgs e)
        {
            if (this.CenterOnLoad)
                this.CenterToParent();
        }
    }
}
