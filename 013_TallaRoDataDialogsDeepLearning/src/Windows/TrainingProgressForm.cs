using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Asks whether the stopping conditions of the training are met.
    /// </summary>
    public class CheckStoppingEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Shows the training as the service reports it: stage, iteration, scores and elapsed time, with
    /// a button that asks to stop it; after the end the button closes the window.
    /// </summary>
    internal class TrainingProgressForm : Form, ITrainingProgressForm
    {
        private readonly Label stageLabel = new Label { Dock = DockStyle.Top, Height = 22, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label detailsLabel = new Label { Dock = DockStyle.Top, Height = 60 };
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 20 };
        private readonly ListBox history = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly Button stopButton = new Button { Dock = DockStyle.Bottom, Height = 30 };
        private readonly Timer clock = new Timer { Interval = 1000 };
        private readonly Stopwatch elapsed = new Stopwatch();
        private readonly ScoreType scoreType;
        private readonly int? iterations;
        private bool finished;
        private string lastDetails = "";

        public TrainingProgressForm(ScoreType scoreType, int? iterations, bool resume, bool automaticTraining)
        {
            this.scoreType = scoreType;
            this.iterations = iterations;
            Text = resume ? Translator.Tr("Resuming training") : Translator.Tr("Training");
            if (automaticTraining)
                Text += " (" + Translator.Tr("automatic") + ")";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 320);
            Padding = new Padding(8);
            stopButton.Text = Translator.Tr("Stop training");
            Controls.Add(history);
            Controls.Add(progressBar);
            Controls.Add(detailsLabel);
            Controls.Add(stageLabel);
            Controls.Add(stopButton);
            stopButton.Click += (s, e) =>
            {
                if (finished)
                {
                    Close();
                    return;
                }

                stopButton.Enabled = false;
                stageLabel.Text = Translator.Tr("Stopping...");
                StopRequested?.Invoke(StopReason.UserCancelled);
            };
            clock.Tick += (s, e) => UpdateDetails();
            FormClosing += (s, e) =>
            {
                // Closing the window while training runs asks the training to stop.
                if (!finished && e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    stopButton.PerformClick();
                }
            };
        }

        public event Action<CheckStoppingEventArgs> CheckStoppingConditions;

        public event Action<StopReason> StopRequested;

        public void Clear()
        {
            history.Items.Clear();
            progressBar.Value = 0;
            lastDetails = "";
            finished = false;
            stopButton.Enabled = true;
            stopButton.Text = Translator.Tr("Stop training");
        }

        public void Start()
        {
            stageLabel.Text = Translator.Tr("Starting training...");
            elapsed.Restart();
            clock.Start();
            UpdateDetails();
        }

        public void ParsePreviousResults(List<float> answer)
        {
            for (int i = 0; i < answer.Count; i++)
                history.Items.Add(string.Format(CultureInfo.InvariantCulture, "{0}: {1:F3} ({2})", i + 1, answer[i], Translator.Tr("previous")));
        }

        public void Disconnect()
        {
            stageLabel.Text = Translator.Tr("Connection with the service was lost");
            Finish();
        }

        public void SetProgress(ProgressInfo progressInfo)
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)(() => SetProgress(progressInfo)));
                return;
            }

            stageLabel.Text = Translator.Tr(progressInfo.Stage.ToString());
            int current = progressInfo.Step?.Current ?? progressInfo.Phase.Current, total = progressInfo.Step?.Total ?? progressInfo.Phase.Total;
            if (progressInfo.Type == AdvancementType.Iteration && iterations.HasValue && iterations.Value > 0)
                total = iterations.Value;
            if (total > 0)
            {
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Value = Math.Max(0, Math.Min(100, 100 * current / total));
            }

            var parts = new List<string>();
            if (progressInfo.Type == AdvancementType.Iteration)
                parts.Add(Translator.Tr("Iteration") + ": " + current + (total > 0 ? "/" + total : ""));
            if (progressInfo.Training.HasValue)
                parts.Add(Translator.Tr("Training score") + ": " + progressInfo.Training.Value.ToString("F3", CultureInfo.InvariantCulture));
            if (progressInfo.Validation.HasValue)
                parts.Add(Translator.Tr("Validation score") + ": " + progressInfo.Validation.Value.ToString("F3", CultureInfo.InvariantCulture));
            if (progressInfo.Loss.HasValue)
                parts.Add(Translator.Tr("Loss") + ": " + progressInfo.Loss.Value.ToString("F4", CultureInfo.InvariantCulture));
            lastDetails = string.Join(Environment.NewLine, parts);
            if (progressInfo.Type == AdvancementType.Iteration && (progressInfo.Training.HasValue || progressInfo.Validation.HasValue))
            {
                history.Items.Add(string.Format(CultureInfo.InvariantCulture, "{0}: {1} {2:F3}", current, scoreType,
                    progressInfo.Validation ?? progressInfo.Training));
                history.TopIndex = history.Items.Count - 1;
            }

            UpdateDetails();
            CheckStoppingConditions?.Invoke(new CheckStoppingEventArgs());
        }

        public void SetMarque(bool value)
        {
            progressBar.Style = value ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
        }

        public void FinishWork(bool gracefulClosing)
        {
            stageLabel.Text = gracefulClosing ? Translator.Tr("Training finished") : Translator.Tr("Training stopped");
            if (gracefulClosing)
                progressBar.Value = 100;
            Finish();
        }

        public void ShowError(string message)
        {
            stageLabel.Text = Translator.Tr("Training failed");
            history.Items.Add(message);
            Finish();
        }

        private void Finish()
        {
            finished = true;
            clock.Stop();
            elapsed.Stop();
            progressBar.Style = ProgressBarStyle.Continuous;
            stopButton.Enabled = true;
            stopButton.Text = Translator.Tr("Close");
            UpdateDetails();
        }

        private void UpdateDetails()
        {
            detailsLabel.Text = lastDetails + Environment.NewLine + Translator.Tr("Elapsed time") + ": " + elapsed.Elapsed.ToString(@"hh\:mm\:ss");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                clock.Dispose();
            base.Dispose(disposing);
        }
    }
}
