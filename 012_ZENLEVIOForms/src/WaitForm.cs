/*
 * Wraps a WaitFormUI so worker threads can drive it: the progress, style and message setters check
 * InvokeRequired and re-post themselves onto the form's thread. A worker can block in
 * WaitForDialogShow until the Shown handler signals. A close from the Cancel button raises
 * Cancelled once via FormClosing, while Close() clears allowCancelEvent first so none is raised.
 * uilock keeps SetProgressBarValue, SetMessage and Dispose from overlapping.
 */
#region Using directives

using System;
using System.Threading;
using System.Windows.Forms;

using ZENLEVIO.Common;

#endregion

namespace ZENLEVIO.Forms
{
    /// <summary>
    /// Adapts a WaitFormUI to be thread-safe and more easily used between multiple threads.
    /// Actual UI methods run on the main thread.
    /// </summary>
    public class WaitForm : IWaitForm
    {
        /// <summary>
        /// Gate for raising Cancelled: set by a user cancel, cleared after one notification or by a
        /// programmatic Close.
        /// </summary>
        private bool allowCancelEvent;
        private readonly ManualResetEvent dialogShownEvent;
        private readonly WaitFormUI UI;
        private readonly object uilock = new object();

        public event EventHandler Cancelled;
        /// <summary>
        /// Starts with an empty handler so UI_Shown can invoke it without a null check.
        /// </summary>
        public event EventHandler Shown = (b, e) => { };

        public WaitForm(string title, string header, string message, EventHandler cancelHandler = null)
        {
            UI = new WaitFormUI();
            UI.Title = title;
            UI.Header = header;
            UI.Message = message;
            // With no handler the button is hidden and Cancelled stays null, so OnCancelled raises
            // nothing.
            UI.Cancel.Visible = cancelHandler != null;
            UI.Cancel.Click += UI_CancelClicked;
            UI.FormClosing += UI_FormClosing;
            UI.Shown += UI_Shown;
            this.Cancelled += cancelHandler;
            allowCancelEvent = true;
            dialogShownEvent = new ManualResetEvent(false);
        }

        void UI_FormClosing(object sender, FormClosingEventArgs e)
        {
            OnCancelled();
        }

        private void UI_Shown(object sender, EventArgs e)
        {
            dialogShownEvent.Set(); // signal to main thread that dialog is ready to be used.
            Shown(sender, e); // dispatch the Shown event for subscribers. Will execute on calling thread!
        }

        private void UI_CancelClicked(object sender, EventArgs e)
        {
            // Re-arms the gate so this user cancel is reported even after an earlier notification;
            // the close then routes through UI_FormClosing.
            this.allowCancelEvent = true;
            this.UI.DialogResult = DialogResult.Cancel;
            this.UI.Close();
        }

        private void OnCancelled()
        {
            if (this.allowCancelEvent && this.Cancelled != null)
            {
                this.Cancelled(this, EventArgs.Empty);

                // guard against double-closing if user clicks the cancel X as well as the cancel button
                this.allowCancelEvent = false;
            }
        }

        public void Close()
        {
            if (this.UI.InvokeRequired)
            {
                // BeginInvoke queues the close without waiting, so the form may still be open when
                // this returns.
                UI.BeginInvoke(new Action(Close));
                return;
            }

            this.allowCancelEvent = false;
            this.UI.Close();
        }

        public void SetStyle(ProgressBarStyle newStyle)
        {
            if (this.UI.InvokeRequired)
            {
                this.UI.BeginInvoke((MethodInvoker) (() => { SetStyle(newStyle); }));
                return;
            }

            this.UI.ProgressBar.Style = newStyle;
        }

        public void SetProgressBarMaxValue(int maxValue)
        {
            if (this.UI.InvokeRequired)
            {
                // Unlike the other setters this waits, so the new maximum is in place before any
                // later queued SetProgressBarValue runs.
                this.UI.Invoke((MethodInvoker) (() => { SetProgressBarMaxValue(maxValue); }));
                return;
            }

            this.UI.ProgressBar.Maximum = maxValue;
            // A known maximum means determinate progress, so the marquee animation is switched
            // off.
            this.UI.ProgressBar.Style = ProgressBarStyle.Continuous;
        }

        public void SetProgressBarValue(int value)
        {
            lock (uilock)
            {
                // Checked again when the queued call runs on the UI thread, so updates posted
                // before disposal are dropped.
                if (this.UI.IsDisposed) return;

                if (this.UI.InvokeRequired)
                {
                    this.UI.BeginInvoke((MethodInvoker) (() => { SetProgressBarValue(value); }));
                    return;
                }

                // ProgressBar throws ArgumentOutOfRangeException outside Minimum..Maximum, e.g.
                // 150 when Maximum is 100.
                this.UI.ProgressBar.Value = value;
            }
        }

        public void SetPreferredScreen(Screen screen)
        {
            UI.SetPreferredScreen(screen);
        }

        /// <summary>
        /// Blocks until the form raises Shown; called on the thread that will show the dialog,
        /// before ShowDialog, it never returns.
        /// </summary>
        public void WaitForDialogShow()
        {
            dialogShownEvent.WaitOne();
        }

        public void SetMessage(string message)
        {
            lock (uilock)
            {
                if (this.UI.InvokeRequired)
                {
                    this.UI.BeginInvoke((MethodInvoker) (() => { SetMessage(message); }));
                    return;
                }

                this.UI.Message = message;
            }
        }

        public void Dispose()
        {
            // Taken so disposal cannot interleave with an update running on another thread.
            lock (uilock)
            {
                this.UI?.Dispose();
            }
        }

        public DialogResult ShowDialog()
        {
            return UI.ShowDialog();
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            return UI.ShowDialog(owner);
        }

        public void Show(IWin32Window owner)
        {
            UI.Show(owner);
        }

        public void Show()
        {
            UI.Show();
        }

        public bool IsHandleCreated
        {
            get { return UI.IsHandleCreated; }
        }

        public DialogResult DialogResult
        {
            get { return UI.DialogResult; }
            set { UI.DialogResult = value; }
        }

        public bool CenterOnLoad
        {
            get { return UI.CenterOnLoad; }
            set { UI.CenterOnLoad = value; }
        }
    }
}
