/*
 * Shows a fixed five-step progress dialog that drives an automatic training run by polling flags
 * on a Windows Forms timer. Callers set the flags through the Report* methods. Each tick then
 * advances currentState through 0 to 4, one step at a time. On each step it raises
 * TrainingStartRequested, GenerateReportRequested or Finished and bolds the matching label. A
 * stopwatch bounds every step: 30 seconds, but 1800 seconds while training runs. An overrun or a
 * reported error raises ErrorOccurred and closes the window.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows.AutoControlWindow
{
    /// <summary>
    /// Control window for Deep Features training auto-control
    /// </summary>
    internal class AutoControlWindow : Form, IAutoControlWindow
    {
        public event Action TrainingStartRequested;
        public event Action GenerateReportRequested;
        public event Action ErrorOccurred;
        public event Action Finished;

        private System.Windows.Forms.Timer eventsTimer;
        private System.ComponentModel.IContainer components;
        private Label labelWaitingConnection;
        private Label labelStartingTraining;
        private Label label3;
        private Label labelGeneratingReport;
        private Label labelClosing;
        private Button stopButton;

        List<Label> labels;
        /// <summary>
        /// Index into labels of the current step; UpdateLabelStatus bolds the label at this index.
        /// </summary>
        int currentState = 0;
        Font boldFont = null;
        bool connected = false;
        bool trainingStarted = false;
        bool trainingFinished = false;
        bool reportGenerated = false;
        bool errorReported = false;
        private ProgressBar progressBar1;
        Stopwatch timeoutTimer;
        /// <summary>
        /// Limit for the current step in seconds; it is compared with timeoutTimer and is also used
        /// as the progress bar maximum.
        /// </summary>
        int timeoutSeconds = 30;

        private void InitializeComponent()
        {
          components = new System.ComponentModel.Container();
          eventsTimer = new System.Windows.Forms.Timer(components);
          stopButton = new Button();
          labelWaitingConnection = new Label();
          labelStartingTraining = new Label();
          label3 = new Label();
          labelGeneratingReport = new Label();
          labelClosing = new Label();
          progressBar1 = new ProgressBar();
          SuspendLayout();

          stopButton.Location = new Point(80, 183);
          stopButton.Name = "stopButton";
          stopButton.Size = new Size(75, 23);
          stopButton.TabIndex = 0;
          stopButton.Text = "Stop";
          stopButton.UseVisualStyleBackColor = true;
          stopButton.Click += new EventHandler(stopButton_Click);

          labelWaitingConnection.Location = new Point(18, 15);
          labelWaitingConnection.Name = "labelWaitingConnection";
          labelWaitingConnection.Size = new Size(203, 18);
          labelWaitingConnection.TabIndex = 1;
          labelWaitingConnection.Text = "1. Waiting for service to connect";

          labelStartingTraining.Location = new Point(18, 43);
          labelStartingTraining.Name = "labelStartingTraining";
          labelStartingTraining.Size = new Size(203, 18);
          labelStartingTraining.TabIndex = 2;
          labelStartingTraining.Text = "2. Starting training";

          label3.Location = new Point(18, 70);
          label3.Name = "label3";
          label3.Size = new Size(203, 18);
          label3.TabIndex = 3;
          label3.Text = "3. Performing training";

          labelGeneratingReport.Location = new Point(18, 98);
          labelGeneratingReport.Name = "labelGeneratingReport";
          labelGeneratingReport.Size = new Size(203, 18);
          labelGeneratingReport.TabIndex = 4;
          labelGeneratingReport.Text = "4. Generating report";

          labelClosing.Location = new Point(18, 125);
          labelClosing.Name = "labelClosing";
          labelClosing.Size = new Size(203, 18);
          labelClosing.TabIndex = 5;
          labelClosing.Text = "5. Closing window";

          progressBar1.Location = new Point(21, 154);
          progressBar1.Name = "progressBar1";
          progressBar1.Size = new Size(200, 11);
          progressBar1.TabIndex = 6;

          ClientSize = new Size(233, 218);
          Controls.Add(progressBar1);
          Controls.Add(labelClosing);
          Controls.Add(labelGeneratingReport);
          Controls.Add(label3);
          Controls.Add(labelStartingTraining);
          Controls.Add(labelWaitingConnection);
          Controls.Add(stopButton);
          FormBorderStyle = FormBorderStyle.FixedDialog;
          MaximizeBox = false;
          MinimizeBox = false;
          Name = "AutoControlWindow";
          ShowIcon = false;
          SizeGripStyle = SizeGripStyle.Hide;
          Text = "Auto Control Window";
          TopMost = true;
          ResumeLayout(false);
        }

        /// <summary>
        /// boldFont is created in the constructor and shared by the labels, so the form disposes it
        /// itself along with the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
          base.Dispose(disposing);
          boldFont?.Dispose();
          eventsTimer?.Dispose();
        }

        public AutoControlWindow()
        {
          InitializeComponent();

          labels = new List<Label>()
          {
            labelWaitingConnection,
            labelStartingTraining,
            label3,
            labelGeneratingReport,
            labelClosing
          };

          boldFont = new Font(DefaultFont, FontStyle.Bold);
          UpdateLabelStatus();

          eventsTimer.Start();
          eventsTimer.Tick += EventsTimer_Tick;

          timeoutTimer = Stopwatch.StartNew();

          Text = Translator.Tr("Auto Control Window");
          labelWaitingConnection.Text = "1." + Translator.Tr(" Waiting for service to connect");
          labelStartingTraining.Text = "2." + Translator.Tr("Starting training");
          label3.Text = "3." + Translator.Tr("Performing training");
          labelGeneratingReport.Text = "4." + Translator.Tr("Generating report");
          labelClosing.Text = "5." + Translator.Tr("Closing window");
          stopButton.Text = "Stop";
          stopButton.Text = Translator.Tr("Stop");
        }

      
        private async void EventsTimer_Tick(object sender, EventArgs e)
        {
          // A check runs before any state change. When the elapsed time passes the limit or an
          // error has been reported, it stops the timer, raises ErrorOccurred and closes the
          // window.
          if (timeoutTimer.ElapsedMilliseconds > timeoutSeconds * 1000 || errorReported)
          {
            eventsTimer.Stop();
            ErrorOccurred?.Invoke();
            Close();
            return;
          }

          progressBar1.Maximum = timeoutSeconds;
          // Because the timeout check runs first, the elapsed seconds never exceed the maximum
          // here: at a 30-second limit, 30000 ms gives Value 30 and 30001 ms has already closed
          // the window.
          progressBar1.Value = (int)(timeoutTimer.ElapsedMilliseconds / 1000);

          // Each branch requires both its flag and the previous state, so flags reported out of
          // order wait. For example, trainingFinished set before trainingStarted takes effect only
          // after state 2 is reached.
          if (connected && currentState == 0)
          {
            currentState = 1;
            // The timer is stopped during the 3-second wait so no tick runs the timeout check or
            // later branches before TrainingStartRequested is raised.
            eventsTimer.Stop();
            await Task.Delay(3000); // Giving some time for service to prepare for operation.
            eventsTimer.Start();
            TrainingStartRequested?.Invoke();
            UpdateLabelStatus();
            timeoutTimer.Restart();
            return;
          }

          if (trainingStarted && currentState == 1)
          {
            currentState = 2;
            UpdateLabelStatus();
            timeoutTimer.Restart();
            // The training step gets a 30-minute limit; the next branch sets it back to 30 seconds
            // for report generation.
            timeoutSeconds = 1800;
            return;
          }

          if (trainingFinished && currentState == 2)
          {
            timeoutSeconds = 30;
            GenerateReportRequested?.Invoke();
            currentState = 3;
            UpdateLabelStatus();
            timeoutTimer.Restart();
            return;
          }

          // State 4 is the last step. The tick keeps running, and the restarted stopwatch still
          // counts against the 30-second limit.
          if (reportGenerated && currentState == 3)
          {
            currentState = 4;
            UpdateLabelStatus();
            timeoutTimer.Restart();
            Finished?.Invoke();
          }
        }

        private void UpdateLabelStatus()
        {
          int i = 0;
          foreach (var label in labels)
          {
            if (currentState == i)
              label.Font = boldFont;
            else
              label.Font = DefaultFont;
            ++i;
          }
        }

        /// <summary>
        /// Closes without raising ErrorOccurred or Finished.
        /// </summary>
        private void stopButton_Click(object sender, EventArgs e)
        {
          timeoutTimer.Stop();
          Close();
        }

        /// <summary>
        /// Report training process finished.
        /// </summary>
        /// <param name="e"></param>
        public void ReportTrainingFinished(CloseEventArgs e)
        {
          this.trainingFinished = true;
        }

        /// <summary>
        /// Report changes in server status, new status and previous status.
        /// </summary>
        /// <param name="status"></param>
        public void ReportStatusChanged(StatusChangedEventArgs status)
        {
          // Only a change to Online matters; nothing here sets connected back to false.
          if (status == null)
            return;

          if (status.NewStatus == ServerStatus.Online)
            this.connected = true;
        }

        /// <summary>
        /// Report training was started (Started button pressed).
        /// </summary>
        public void ReportTrainingStarted()
        {
          trainingStarted = true;
        }

        public void ReportError()
        {
          errorReported = true;
        }

        public void ReportReportGenerated()
        {
          reportGenerated = true;
        }

        #region IAutoControlWindow
        void IAutoControlWindow.Show(IWin32Window parent)
        {
          Show(parent);
        }
        #endregion
    }
}
