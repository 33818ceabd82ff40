using System;
using System.Drawing;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public class FinishedEventHandlerArgs : EventArgs
    {
        public bool Finished { get; set; }
    }

    public class CancelEventHandlerArgs : EventArgs
    {
        public bool Canceled { get; set; }
    }

    public delegate void FinishedEventHandler(object sender, FinishedEventHandlerArgs args);

    public delegate void CancelEventHandler(object sender, CancelEventHandlerArgs args);

    /// <summary>
    /// Returns the percent done to show.
    /// </summary>
    public delegate int ProgressEventHandler(object sender);

    /// <summary>
    /// A modal progress window that polls its owner: every Interval it asks for the progress and
    /// whether the work has finished, and closes once it has.
    /// </summary>
    public interface IProgressbarDialog : IDisposable
    {
        int Interval { get; set; }

        bool CancelDisabled { get; set; }

        event ProgressEventHandler Progress;

        event FinishedEventHandler Finished;

        event CancelEventHandler TryCancel;

        void Finish();

        DialogResult ShowDialog();
    }

    public class ProgressbarDialog : Form, IProgressbarDialog
    {
        private readonly Label messageLabel = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 22 };
        private readonly Button cancelButton = new Button { Dock = DockStyle.Bottom };
        private readonly Timer timer = new Timer { Interval = 100 };
        private readonly string cancelingText;
        private bool finished;

        public ProgressbarDialog(string title, string message, string cancelingText, bool marque)
        {
            Text = title;
            messageLabel.Text = message;
            this.cancelingText = cancelingText;
            if (marque)
                progressBar.Style = ProgressBarStyle.Marquee;
            cancelButton.Text = Translator.Tr("Cancel");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ControlBox = false;
            ClientSize = new Size(360, 100);
            Padding = new Padding(8);
            Controls.Add(cancelButton);
            Controls.Add(progressBar);
            Controls.Add(messageLabel);
            cancelButton.Click += (s, e) => OnCancel();
            timer.Tick += (s, e) => Poll();
            // Work that finished before the window was shown has nothing left to wait for.
            Shown += (s, e) =>
            {
                if (finished)
                {
                    Close();
                    return;
                }
                timer.Start();
                Poll();
            };
            FormClosing += (s, e) => e.Cancel = !finished;
        }

        public int Interval
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }

        public bool CancelDisabled
        {
            get { return !cancelButton.Visible; }
            set { cancelButton.Visible = !value; }
        }

        public event ProgressEventHandler Progress;

        public event FinishedEventHandler Finished;

        public event CancelEventHandler TryCancel;

        public void Finish()
        {
            finished = true;
            timer.Stop();
            if (Visible)
                Close();
        }

        private void Poll()
        {
            if (Progress != null && progressBar.Style != ProgressBarStyle.Marquee)
                progressBar.Value = Math.Max(0, Math.Min(100, Progress(this)));
            var args = new FinishedEventHandlerArgs();
            Finished?.Invoke(this, args);
            if (args.Finished)
                Finish();
        }

        private void OnCancel()
        {
            var args = new CancelEventHandlerArgs { Canceled = true };
            TryCancel?.Invoke(this, args);
            if (args.Canceled)
            {
                DialogResult = DialogResult.Cancel;
                Finish();
                return;
            }

            cancelButton.Enabled = false;
            messageLabel.Text = cancelingText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
