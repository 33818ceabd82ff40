/*
 * A WinForms control that shows anomaly detection results: a threshold selector, two links asking
 * for an F1-optimized threshold (all images or test images), and tabs with whole-image and
 * per-region heatmap metrics. Owners push data in through UpdateResults for global statistics and
 * SetElementStatistic for a single element. The control reports back only through its events.
 * Heatmap threshold changes pass through the 75 ms delayedUpdate timer before
 * HeatmapAreasThresholdChanged is raised.
 */
using System;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using System.Drawing;
using System.Windows.Forms;
using ZENLEVIO.Common;
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal partial class AnomalyDetectionResults : Control
    {
        private bool readOnly = false;
        public event Action<bool> RestoreDefaultThreshold;
        public event Action HeatmapAreasThresholdChanged;
        public event Action OptimizeHeatmapThresholdForAllRequested;
        public event Action OptimizeHeatmapThresholdForTestRequested;
        public IHeatmapStatisticsControl HeatmapStatistics => heatmapStatisticsControl;

        public AnomalyDetectionResults()
        {
            InitializeComponent();

            this.selectThresholdLabel.Text = Translator.Tr("Select threshold level") + ":";
            this.restoreThresholdLabel.Text = Translator.Tr("Optimize F1 for all images");
            this.restoreTestThresholdLabel.Text = Translator.Tr("Optimize F1 for test images");
            toolTip1.SetToolTip(restoreThresholdLabel, Translator.Tr("Select score threshold with highest F1 score for all images."));
            toolTip1.SetToolTip(restoreTestThresholdLabel, Translator.Tr("Select score threshold with highest F1 value for the test set images."));
            statisticsTab.Text = Translator.Tr("Whole-Image Metrics");
            heatmapStatisticsPage.Text = Translator.Tr("Per-Region Metrics");
            // Threshold changes only start the timer. Starting a timer that is already running
            // leaves it running, so a quick burst of changes ends in a single tick.
            heatmapStatisticsControl.ThresholdChanged += () => delayedUpdate.Start();
            this.noticeLabel.Text = Translator.Tr("This section shows metrics based on classifying entire images as Good or Bad");

            // Re-raises the heatmap control's optimize requests as this control's own events, so
            // owners subscribe in one place.
            this.HeatmapStatistics.OptimizeHeatmapThresholdForAllRequested += () => OptimizeHeatmapThresholdForAllRequested?.Invoke();
            this.HeatmapStatistics.OptimizeHeatmapThresholdForTestRequested += () => OptimizeHeatmapThresholdForTestRequested?.Invoke();
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool ReadOnly
        {
            get => readOnly;

            set
            {
                readOnly = value;
                // Only input controls are disabled; the displayed results stay visible.
                selectThresholdLabel.Enabled = !readOnly;
                restoreThresholdLabel.Enabled = !readOnly;
                restoreTestThresholdLabel.Enabled = !readOnly;
                thresholdSelector.Enabled = !readOnly;
                heatmapStatisticsControl.Enabled = !readOnly;
            }
        }

        public void UpdateResults(UnsupervisedGeneralStatistics stats)
        {
            // Invalidate makes the panel repaint with the new values.
            resultInfoPanel.UpdateValues(stats);
            resultInfoPanel.Invalidate();

            heatmapStatisticsControl.SetGlobalStatistics(stats);
        }

        private void restoreThresholdLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Both links share this handler; the argument is true only for the test-images link.
            RestoreDefaultThreshold?.Invoke(sender == restoreTestThresholdLabel);
        }

        private void delayedUpdate_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer one-shot, so the event fires once until the next
            // threshold change starts the timer again.
            delayedUpdate.Stop();
            HeatmapAreasThresholdChanged?.Invoke();
        }

        /// <summary>
        /// Sends the element's areas and statistics to the heatmap tab and its score to the
        /// threshold selector.
        /// </summary>
        internal void SetElementStatistic(UnsupervisedElementStatistics stats)
        {
            heatmapStatisticsControl.SetAreas(stats.Areas);
            thresholdSelector.Highlighted = stats.Score;
            heatmapStatisticsControl.SetStatistics(stats);
        }
    }
}
