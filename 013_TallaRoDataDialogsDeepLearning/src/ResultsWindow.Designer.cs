using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using ZENLEVIO.Common;
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal class ResultsWindow : Control
    {
        #region Constants
        private enum LabelType
        {
            All, Good, Bad, F1, Accuracy, BalancedAccuracy, Recall, Precision, HeatmapPrecision, HeatmapRecall, HeatmapF1
        };
        #endregion

        #region Locals
        private Font boldFont = new Font(Control.DefaultFont, FontStyle.Bold);
        #endregion

        #region Constructor
        public ResultsWindow()
        {
            InitializeComponent();

            if (DesignMode)
            {
                Size = new Size(200, 300);
            }

            var items = new List<List<ConfusionMatrixControl.Cell>>();
            confusionMatrixControl.Values = items;

            for (var i = 0; i < 3; i++)
            {
                items.Add(new List<ConfusionMatrixControl.Cell>());

                for (var j = 0; j < 3; j++)
                {
                    items[i].Add(new ConfusionMatrixControl.Cell(0.0f, 0f));
                }
            }

            statisticsPanel.Clear();
            statisticsPanel.AddHeaders();

            statisticsPanel.AddRow(LabelType.All, Translator.TrContext("Count", "InfoPanel"));
            statisticsPanel.AddRow(LabelType.Good, Translator.TrContext("Labeled 'Good'", "InfoPanel"));
            statisticsPanel.AddRow(LabelType.Bad, Translator.TrContext("Labeled 'Bad'", "InfoPanel"));
            statisticsPanel.AddRow(LabelType.Recall, Translator.TrContext("Recall", "InfoPanel") + " [%]");
            statisticsPanel.AddRow(LabelType.Precision, Translator.TrContext("Precision", "InfoPanel") + " [%]");
            statisticsPanel.AddRow(LabelType.F1, Translator.TrContext("F1", "InfoPanel") + " [%]");
            statisticsPanel.AddRow(LabelType.BalancedAccuracy, Translator.TrContext("Balanced Acc.", "InfoPanel") + " [%]");
            statisticsPanel.AddRow(LabelType.Accuracy, Translator.TrContext("Accuracy", "InfoPanel") + " [%]");

            Retranslate();
            confusionMatrixControl.UpdateData();
            confusionMatrixControl.FitControlToData();
        }
        #endregion

        #region Public methods
        public void UpdateValues(UnsupervisedGeneralStatistics stats)
        {
            ConfusionMatrixStatisticsForSet testSet = stats.AllImagesStatistics;
            if (testSet == null)
            {
                return;
            }

            confusionMatrixControl.Values[0][0].Value = testSet.GoodGoodValue;
            confusionMatrixControl.Values[0][2].Value = testSet.BadGoodValue;
            confusionMatrixControl.Values[1][0].Value = testSet.GoodWeakValue;
            confusionMatrixControl.Values[1][2].Value = testSet.BadWeakValue;
            confusionMatrixControl.Values[2][0].Value = testSet.GoodBadValue;
            confusionMatrixControl.Values[2][2].Value = testSet.BadBadValue;
            confusionMatrixControl.UpdateData();

            ConfusionMatrixStatisticsForSet doubledMass = stats.TestImagesStatistics;
            if (doubledMass == null)
            {
                return;
            }

            statisticsPanel.Set(LabelType.All, testSet.AllImages, doubledMass.AllImages);
            statisticsPanel.Set(LabelType.Good, testSet.LabeledAsGood, doubledMass.LabeledAsGood);
            statisticsPanel.Set(LabelType.Bad, testSet.LabeledAsBad, doubledMass.LabeledAsBad);

            var ct = testSet.ConfusionTable;
            var ct2 = doubledMass.ConfusionTable;

            statisticsPanel.Set(LabelType.Accuracy, ct?.Accuracy * 100, ct2?.Accuracy * 100);
            statisticsPanel.Set(LabelType.F1, ct?.F1Score * 100, ct2?.F1Score * 100);
            statisticsPanel.Set(LabelType.Precision, ct?.Precision * 100, ct2?.Precision * 100);
            statisticsPanel.Set(LabelType.Recall, ct?.Recall * 100, ct2?.Recall * 100);
            statisticsPanel.Set(LabelType.BalancedAccuracy, ct?.BalancedAccuracy * 100, ct2?.BalancedAccuracy * 100);
        }
        #endregion

        private void Retranslate()
        {
            confusionMatrixControl.Labels = new List<string>
            {
                Translator.TrContext("Good", "InfoPanel"),
                Translator.TrContext("Weak", "InfoPanel"),
                Translator.TrContext("Bad", "InfoPanel")
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            boldFont.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.statisticsPanel = new StatisticsTable();
            this.mainPanel = new TableLayoutPanel();
            this.confusionMatrixControl = new ConfusionMatrixControl();
            this.mainPanel.SuspendLayout();
            this.statisticsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // statisticsPanel
            // 
            this.statisticsPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.statisticsPanel.ColumnCount = 3;
            this.statisticsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.statisticsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.statisticsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.statisticsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.statisticsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.statisticsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.statisticsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.statisticsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.statisticsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.statisticsPanel.Location = new System.Drawing.Point(0, 150);
            this.statisticsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.statisticsPanel.MinimumSize = new System.Drawing.Size(20, 20);
            this.statisticsPanel.Name = "statisticsPanel";
            this.statisticsPanel.RowCount = 1;
            this.statisticsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.statisticsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.statisticsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.statisticsPanel.Size = new System.Drawing.Size(224, 20);
            this.statisticsPanel.TabIndex = 0;
            // 
            // mainPanel
            // 
            this.mainPanel.ColumnCount = 1;
            this.mainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainPanel.Controls.Add(this.statisticsPanel, 0, 1);
            this.mainPanel.Controls.Add(this.confusionMatrixControl, 0, 0);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainPanel.MinimumSize = new System.Drawing.Size(200, 200);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.RowCount = 3;
            this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainPanel.Size = new System.Drawing.Size(224, 200);
            this.mainPanel.TabIndex = 2;
            // 
            // confusionMatrixControl
            // 
            this.confusionMatrixControl.DisplayMode = ConfusionMatrixControl.DisplayModeEnum.Integer;
            this.confusionMatrixControl.Location = new System.Drawing.Point(0, 0);
            this.confusionMatrixControl.Margin = new System.Windows.Forms.Padding(0);
            this.confusionMatrixControl.Name = "confusionMatrixControl";
            this.confusionMatrixControl.Size = new System.Drawing.Size(224, 150);
            this.confusionMatrixControl.TabIndex = 1;
            this.confusionMatrixControl.UseVerticalHeader = false;
            // 
            // ResultsWindow
            // 
            this.Controls.Add(this.mainPanel);
            this.Name = "ResultsWindow";
            this.Size = new System.Drawing.Size(224, 200);
            this.statisticsPanel.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows Form Designer generated code

        private IContainer components;
        private ConfusionMatrixControl confusionMatrixControl;
        private StatisticsTable statisticsPanel;
        private TableLayoutPanel mainPanel;
    }
}
