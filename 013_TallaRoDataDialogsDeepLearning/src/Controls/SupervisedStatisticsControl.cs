using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BravaRex;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    /// <summary>
    /// The results panel of feature detection: precision, recall and F1 over all images and the
    /// test set, the current image's values, the ROC curves, and the threshold and tolerance the
    /// user sets.
    /// </summary>
    class SupervisedStatisticsControl : UserControl
    {
        private readonly StatisticsTable table = new StatisticsTable { Dock = DockStyle.Top };
        private readonly Label currentLabel = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly Label bestLabel = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly NumericUpDown threshold = new NumericUpDown { Minimum = 0, Maximum = 255, Dock = DockStyle.Top };
        private readonly NumericUpDown tolerance = new NumericUpDown { Minimum = 0, Maximum = 100, Dock = DockStyle.Top };
        private readonly ROCGraph rocGraph = new ROCGraph { Dock = DockStyle.Fill };
        private bool settingValues;

        public SupervisedStatisticsControl()
        {
            table.AddHeaders();
            table.AddRow("precision", Translator.Tr("Precision"));
            table.AddRow("recall", Translator.Tr("Recall"));
            table.AddRow("f1", Translator.Tr("F1 score"));
            Controls.Add(rocGraph);
            Controls.Add(bestLabel);
            Controls.Add(tolerance);
            Controls.Add(new Label { Text = Translator.Tr("Tolerance") + ":", Dock = DockStyle.Top, AutoSize = true });
            Controls.Add(threshold);
            Controls.Add(new Label { Text = Translator.Tr("Threshold") + ":", Dock = DockStyle.Top, AutoSize = true });
            Controls.Add(currentLabel);
            Controls.Add(table);
            threshold.ValueChanged += (s, e) => { if (!settingValues) ThresholdChanged?.Invoke((int)threshold.Value); rocGraph.SelectThreshold((float)threshold.Value); };
            tolerance.ValueChanged += (s, e) => { if (!settingValues) ToleranceChanged?.Invoke((int)tolerance.Value); };
        }

        public event Action<int> ThresholdChanged;

        public event Action<int> ToleranceChanged;

        private float?[] wholeSet = new float?[3], testSet = new float?[3];

        public void SetWholeSet(ConfusionTable table) { wholeSet = Rates(table); UpdateTable(); }

        public void SetTraining(ConfusionTable table) { testSet = Rates(table); UpdateTable(); }

        /// <summary>
        /// Precision, recall and F1 in percent, read when the table is handed over: the config
        /// disposes a table when it replaces it.
        /// </summary>
        private static float?[] Rates(ConfusionTable table) => new[] { table?.Precision * 100, table?.Recall * 100, table?.F1Score * 100 };

        private void UpdateTable()
        {
            table.Set("precision", wholeSet[0], testSet[0]);
            table.Set("recall", wholeSet[1], testSet[1]);
            table.Set("f1", wholeSet[2], testSet[2]);
        }

        public void SetCurrent(ConfusionTable current)
        {
            string P(double? v) => v == null ? "-" : (v.Value * 100).ToString("F1");
            currentLabel.Text = string.Format("{0}: {1} {2}, {3} {4}, {5} {6}", Translator.Tr("Current image"),
                Translator.Tr("Precision"), P(current.Precision), Translator.Tr("Recall"), P(current.Recall), Translator.Tr("F1 score"), P(current.F1Score));
        }

        public void SetRocPoints(List<RocPoint> all, List<RocPoint> test)
        {
            rocGraph.BeginUpdate();
            rocGraph.ClearPoints();
            if (all != null) rocGraph.SetPoints(all, Color.Blue, Translator.Tr("All"));
            if (test != null) rocGraph.SetPoints(test, Color.Green, Translator.Tr("Test"));
            rocGraph.EndUpdate();
        }

        public void SetThreshold(int value) { settingValues = true; threshold.Value = Math.Max(threshold.Minimum, Math.Min(threshold.Maximum, value)); settingValues = false; }

        public void SetTolerance(int value) { settingValues = true; tolerance.Value = Math.Max(tolerance.Minimum, Math.Min(tolerance.Maximum, value)); settingValues = false; }

        public void SetBestThreshold(int? all, int? test)
        {
            bestLabel.Text = string.Format("{0}: {1} / {2}", Translator.Tr("Best threshold (all / test)"), all?.ToString() ?? "-", test?.ToString() ?? "-");
        }
    }
}
