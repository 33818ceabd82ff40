using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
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
    /// Shows the training as the service reports it: stage, iteration, scores and elapsed time, the
    /// scores and the loss of each iteration in the progress chart, with a button that asks to stop
    /// it; after the end the button closes the window.
    /// </summary>
    internal class TrainingProgressForm : Form, ITrainingProgressForm
    {
        private readonly Label stageLabel = new Label { Dock = DockStyle.Top, Height = 22, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label detailsLabel = new Label { Dock = DockStyle.Top, Height = 60 };
        private readonly StoppableProgressBar progressBar = new StoppableProgressBar { Dock = DockStyle.Top, Height = 20 };
        private readonly ProgressChartControl chart = new ProgressChartControl { Dock = DockStyle.Fill, AutoSize = false };
        private readonly Button stopButton = new Button { Dock = DockStyle.Bottom, Height = 30 };
        private readonly Timer clock = new Timer { Interval = 1000 };
        private readonly Stopwatch elapsed = new Stopwatch();
        private readonly int? iterations;
        private bool finished, stopping;
        private string lastDetails = "";

        public TrainingProgressForm(ScoreType scoreType, int? iterations, bool resume, bool automaticTraining)
        {
            this.iterations = iterations;
            Text = resume ? Translator.Tr("Resuming training") : Translator.Tr("Training");
            if (automaticTraining)
                Text += " (" + Translator.Tr("automatic") + ")";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(720, 560);
            Padding = new Padding(8);
            stopButton.Text = Translator.Tr("Stop training");
            chart.SetScoreType(scoreType);
            chart.TotalIteration = iterations;
            chart.UpdateIterationCount(iterations.HasValue);
            chart.TrainingPoints = new List<ProgressChartControl.PointD>();
            chart.ValidationPoints = new List<ProgressChartControl.PointD>();
            chart.GhostPoints = new List<ProgressChartControl.PointD>();
            chart.LossPoints = new List<ProgressChartControl.PointD>();
            chart.Retranslate();
            chart.PrepareCharts();
            Controls.Add(chart);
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
                stopping = true;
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
            chart.TrainingPoints.Clear();
            chart.ValidationPoints.Clear();
            chart.GhostPoints.Clear();
            chart.LossPoints.Clear();
            chart.Clear();
            progressBar.Value = 0;
            lastDetails = "";
            finished = stopping = false;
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
            if (answer.Count == 0)
                return;
            for (int i = 0; i < answer.Count; i++)
                chart.GhostPoints.Add(new ProgressChartControl.PointD(i + 1, answer[i]));
            chart.DisablePrevious();
            chart.ShowGhostSeries();
            chart.DelayedUpdateSeriesChart();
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
                BeginInvoke(() => SetProgress(progressInfo));
                return;
            }

            stageLabel.Text = stopping ? Translator.Tr("Stopping...") : Translator.Tr(progressInfo.Stage.ToString());
            int current = progressInfo.Step?.Current ?? progressInfo.Phase.Current, total = progressInfo.Step?.Total ?? progressInfo.Phase.Total;
            // An iteration carries its scores; finalization and the inference after training come
            // as steps of their own, and batches count within their iteration.
            bool iteration = progressInfo.Type == AdvancementType.Iteration && (progressInfo.Training.HasValue || progressInfo.Validation.HasValue);
            if (iteration && iterations.HasValue && iterations.Value > 0)
                total = iterations.Value;
            if (total > 0 && progressInfo.Type != AdvancementType.Batch)
            {
                progressBar.Marquee = false;
                progressBar.Value = Math.Max(0, Math.Min(100, 100 * current / total));
            }

            var parts = new List<string>();
            if (iteration)
                parts.Add(Translator.Tr("Iteration") + ": " + current + (total > 0 ? "/" + total : ""));
            else if (progressInfo.Type == AdvancementType.Batch)
                parts.Add(Translator.Tr("Iteration") + ": " + progressInfo.CurrentIteration + ", " + Translator.Tr("batch") + ": " + current + "/" + total);
            else if (total > 0)
                parts.Add(Translator.Tr("Step") + ": " + current + "/" + total);
            if (progressInfo.Training.HasValue)
                parts.Add(Translator.Tr("Training score") + ": " + progressInfo.Training.Value.ToString("F3", CultureInfo.InvariantCulture));
            if (progressInfo.Validation.HasValue)
                parts.Add(Translator.Tr("Validation score") + ": " + progressInfo.Validation.Value.ToString("F3", CultureInfo.InvariantCulture));
            if (progressInfo.Loss.HasValue)
                parts.Add(Translator.Tr("Loss") + ": " + progressInfo.Loss.Value.ToString("F4", CultureInfo.InvariantCulture));
            lastDetails = string.Join(Environment.NewLine, parts);
            if (iteration)
            {
                if (progressInfo.Training.HasValue)
                    chart.TrainingPoints.Add(new ProgressChartControl.PointD(current, progressInfo.Training.Value));
                if (progressInfo.Validation.HasValue)
                    chart.ValidationPoints.Add(new ProgressChartControl.PointD(current, progressInfo.Validation.Value));
                chart.DelayedUpdateSeriesChart();
            }
            else if (progressInfo.Type == AdvancementType.Batch && progressInfo.Loss.HasValue && total > 0)
            {
                chart.LossPoints.Add(new ProgressChartControl.PointD(progressInfo.CurrentIteration - 1 + current / (double)total, progressInfo.Loss.Value));
                chart.DelayedUpdateSeriesChart();
            }

            UpdateDetails();
            CheckStoppingConditions?.Invoke(new CheckStoppingEventArgs());
        }

        public void SetMarque(bool value)
        {
            progressBar.Marquee = value;
        }

        /// <summary>
        /// The controller passes whether an error ended the training; a training the user stopped
        /// says so.
        /// </summary>
        public void FinishWork(bool errorOccurred)
        {
            stageLabel.Text = errorOccurred ? Translator.Tr("Training failed") : stopping ? Translator.Tr("Training stopped") : Translator.Tr("Training finished");
            if (!errorOccurred && !stopping)
                progressBar.Value = 100;
            Finish();
        }

        public void ShowError(string message)
        {
            stageLabel.Text = Translator.Tr("Training failed");
            lastDetails = message;
            Finish();
        }

        private void Finish()
        {
            finished = true;
            clock.Stop();
            elapsed.Stop();
            progressBar.Marquee = false;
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
