/*
 * A WinForms panel that shows heatmap area regions, a threshold slider and precision, recall and
 * F1 tables, and reports user actions to its host through events. The host pushes data in through
 * SetAreas, SetThreshold, SetStatistics and SetGlobalStatistics. Clicks, checkbox toggles and
 * slider moves come back out as parameterless events. SetThreshold raises a shared flag so that
 * its own slider update does not fire ThresholdChanged back at the host. Metric fractions are
 * multiplied by 100 before display, since the table labels them as percentages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using ZENLEVIO.Common;
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public class HeatmapStatisticsControl : Control, IHeatmapStatisticsControl
    {
        /// <summary>
        /// Raised only from the Edit button click; it carries no data, so handlers read state from
        /// the host side.
        /// </summary>
        public event Action HeatmapAreaRegionChanged;
        public event Action ThresholdChanged;

        public event Action VisualisationChanged;

        /// <summary>
        /// Reads the slider directly, so it is 0 to 255 when the user drags it, but never below 1
        /// after SetThreshold.
        /// </summary>
        public int Threshold => thresholdBar.Value;
        public bool ShowThresholdedHeatmap => enableStatistics.Checked;

        /// <summary>
        /// Holds the caller's list reference as given to SetAreas; UpdateAreas reads it to fill the
        /// grid rows.
        /// </summary>
        private List<IHeatmapAreaRegion> areas = new List<IHeatmapAreaRegion>();
        /// <summary>
        /// True only while SetThreshold is running; thresholdBar_ValueChanged checks it to skip
        /// ThresholdChanged.
        /// </summary>
        private bool disableThresholdChangeEvent;

        /// <summary>
        /// Used for the "Current Image" heading; Dispose releases it.
        /// </summary>
        private Font boldFont = new Font(Control.DefaultFont, FontStyle.Bold);

        private IContainer components;
        private CheckBox enableStatistics;
        private DataGridView elements;
        private Button editButton;
        private TrackBar thresholdBar;
        private Label thresholdTitleLabel;
        private Label thresholdValueLabel;
        private Panel bottomPanel;
        private Panel topPanel;
        private FlowLayoutPanel mainPanel;
        private StatisticsTable statistics;
        private DataGridViewTextBoxColumn columnNameValue;
        private DataGridViewTextBoxColumn columnF1Value;
        private WelreVio.Controls.LinkLabel optimizeForTest;
        private WelreVio.Controls.LinkLabel optimizeForAll;
        private Label label1;
        private Label introLabel;

        public event Action OptimizeHeatmapThresholdForAllRequested;

        public event Action OptimizeHeatmapThresholdForTestRequested;

        /// <summary>
        /// Retranslate must follow InitializeComponent, which creates the controls it writes to.
        /// The rows added after it build the table layout: headers, three global rows, a bold title
        /// spanning all three columns, then three single-value rows for the current image.
        /// </summary>
        public HeatmapStatisticsControl()
        {
            InitializeComponent();
            elements.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

            Retranslate();

            statistics.AddHeaders();
            statistics.AddRow(Stats.Precision, Translator.TrContext("Precision", "InfoPanel") + " [%]");
            statistics.AddRow(Stats.Recall, Translator.TrContext("Recall", "InfoPanel") + " [%]");
            statistics.AddRow(Stats.F1, Translator.TrContext("F1", "InfoPanel") + " [%]");

            var emptyRowIndex = statistics.AddEmptyRow();
            var titleLabel = statistics.AddLabelXy(Translator.Tr("Current Image"), 0, emptyRowIndex,
                ContentAlignment.MiddleRight);
            titleLabel.Margin = new Padding(0, 5, 0, 5);
            titleLabel.Font = boldFont;
            statistics.SetColumnSpan(titleLabel, 3);

            statistics.AddSingleItemRow(Stats.ImagePrecision, Translator.TrContext("Precision", "InfoPanel") + " [%]");
            statistics.AddSingleItemRow(Stats.ImageRecall, Translator.TrContext("Recall", "InfoPanel") + " [%]");
            statistics.AddSingleItemRow(Stats.ImageF1, Translator.TrContext("F1", "InfoPanel") + " [%]");

            optimizeForTest.Text = Translator.Tr("Optimize F1 for Test Images");
            optimizeForAll.Text = Translator.Tr("Optimize F1 for All Images");

            introLabel.Text = Translator.Tr("This section shows metrics based on detection of anomalies in specific regions");
        }

        private void Retranslate()
        {
            enableStatistics.Text = Translator.Tr("Show heatmap after thresholding");
            editButton.Text = Translator.Tr("Edit") + "...";
            columnNameValue.HeaderText = Translator.Tr("Name");
            columnF1Value.HeaderText = Translator.Tr("F1");
            thresholdTitleLabel.Text = Translator.Tr("Threshold:");
        }

        /// <summary>
        /// The rows are rebuilt or reused before selection, so SelectAll acts on the new rows; an
        /// empty list skips selection.
        /// </summary>
        public void SetAreas(List<IHeatmapAreaRegion> newAreas)
        {
            areas = newAreas;
            UpdateAreas();
            if (newAreas.Any())
            {
                elements.SelectAll();
            }

            UpdateButtonsState();
        }

        /// <summary>
        /// The flag is cleared in finally, so it is reset even on the null early return. Values are
        /// clamped to 1..255: 0 becomes 1 and 300 becomes 255. A null leaves the slider unchanged.
        /// </summary>
        public void SetThreshold(int? threshold)
        {
            try
            {
                disableThresholdChangeEvent = true;

                if (threshold == null)
                {
                    return;
                }

                thresholdBar.Value = Math.Max(1, Math.Min(255, threshold.Value));
            }
            finally
            {
                disableThresholdChangeEvent = false;
            }
        }

        /// <summary>
        /// With no areas the per-image rows are blanked with nulls rather than showing stale
        /// numbers.
        /// </summary>
        public void SetStatistics(UnsupervisedElementStatistics stats)
        {
            if (!stats.Areas.Any())
            {
                SetStatistics(null, null, null);
                return;
            }

            SetStatistics(stats.HeatmapF1, stats.HeatmapRecall, stats.HeatmapPrecision);
        }

        /// <summary>
        /// Lifted nullable multiplication keeps null as null, while 0.873 becomes 87.3; the second
        /// column is always null for these single-item rows.
        /// </summary>
        public void SetStatistics(float? f1, float? recall, float? precision)
        {
            statistics.Set(Stats.ImageF1, f1 * 100, null);
            statistics.Set(Stats.ImageRecall, recall * 100, null);
            statistics.Set(Stats.ImagePrecision, precision * 100, null);
        }


        /// <summary>
        /// The first value fills the all-images column and the second fills the test-images column
        /// for each global metric.
        /// </summary>
        public void SetGlobalStatistics(UnsupervisedGeneralStatistics stats)
        {
            HeatmapGeneralStatistics testImagesStats = stats.TestSetHeatmapStatistics;
            HeatmapGeneralStatistics allImagesStats = stats.AllHeatmapStatistics;

            statistics.Set(Stats.F1, allImagesStats.F1 * 100, testImagesStats.F1 * 100);
            statistics.Set(Stats.Precision, allImagesStats.Precision * 100, testImagesStats.Precision * 100);
            statistics.Set(Stats.Recall, allImagesStats.Recall * 100, testImagesStats.Recall * 100);
        }

        /// <summary>
        /// The variable newAreas is true when the row count already matches, and then rows are
        /// overwritten in place. For example, 3 areas over 3 rows are reused, while 4 areas over 3
        /// rows clear the grid and add 4. Scores print with two decimals, so 0.5 becomes "50.00%",
        /// and a null score shows "-".
        /// </summary>
        private void UpdateAreas()
        {
            elements.SuspendLayout();
            bool newAreas = areas.Count == elements.RowCount;
            if (!newAreas)
            {
                elements.Rows.Clear();
            }
            for (int i = 0; i < areas.Count; i++)
            {
                IHeatmapAreaRegion area = areas[i];
                if (!newAreas)
                {
                    elements.Rows.Add();
                }

                // The grid displays the item through ToString as "Path 0", "Path 1" and so on,
                // while the item keeps the region reference.
                elements.Rows[i].Cells[0].Value = new AreaViewItem(area, $"Path {i}");
                elements.Rows[i].Cells[1].Value = area.Score == null ? "-" : (area.Score.Value * 100d).ToString("F2") + "%";
            }
            elements.ResumeLayout(true);
        }

        /// <summary>
        /// Cell wrapper pairing a region with its display name; ToString supplies the grid text.
        /// </summary>
        internal class AreaViewItem
        {
            public IHeatmapAreaRegion Area { get; set; }

            public string Name { get; set; }
            public float Score { get; set; }

            public override string ToString()
            {
                return Name;
            }

            public AreaViewItem(IHeatmapAreaRegion area, string s)
            {
                Area = area;
                Name = s;
            }
        }

        /// <summary>
        /// Keys into the statistics table; Precision, Recall and F1 take two values, and the Image
        /// entries take one.
        /// </summary>
        internal enum Stats
        {
            Precision,
            Recall,
            F1,
            ImageF1,
            ImageRecall,
            ImagePrecision
        }

        private void UpdateButtonsState()
        {
        }

        private void elements_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtonsState();
        }

        private void UpdateThresholdLabel()
        {
            thresholdValueLabel.Text = thresholdBar.Value.ToString();
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            HeatmapAreaRegionChanged?.Invoke();
        }

        /// <summary>
        /// The label is refreshed even while events are suppressed, so programmatic changes still
        /// show the number.
        /// </summary>
        private void thresholdBar_ValueChanged(object sender, EventArgs e)
        {
            if (!disableThresholdChangeEvent) ThresholdChanged?.Invoke();
            UpdateThresholdLabel();
        }

        /// <summary>
        /// Handlers can read ShowThresholdedHeatmap, which mirrors this checkbox.
        /// </summary>
        private void enableStatistics_CheckedChanged(object sender, EventArgs e)
        {
            VisualisationChanged?.Invoke();
        }

        private void optimizeForAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OptimizeHeatmapThresholdForAllRequested?.Invoke();
        }

        private void optimizeForTest_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OptimizeHeatmapThresholdForTestRequested?.Invoke();
        }

        /// <summary>
        /// boldFont is released whatever the disposing flag is.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            boldFont.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The main panel flows top-down: intro label, checkbox panel, statistics table, then the
        /// slider, optimize links and region grid. The slider starts at 128, matching the label
        /// text, and the grid is read-only with single full-row selection. Designer texts here are
        /// replaced by Retranslate and the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            enableStatistics = new CheckBox();
            elements = new DataGridView();
            columnNameValue = new DataGridViewTextBoxColumn();
            columnF1Value = new DataGridViewTextBoxColumn();
            editButton = new Button();
            thresholdBar = new TrackBar();
            thresholdTitleLabel = new Label();
            thresholdValueLabel = new Label();
            bottomPanel = new Panel();
            label1 = new Label();
            optimizeForTest = new WelreVio.Controls.LinkLabel();
            optimizeForAll = new WelreVio.Controls.LinkLabel();
            topPanel = new Panel();
            mainPanel = new FlowLayoutPanel();
            introLabel = new Label();
            statistics = new StatisticsTable();
            ((ISupportInitialize)elements).BeginInit();
            ((ISupportInitialize)thresholdBar).BeginInit();
            bottomPanel.SuspendLayout();
            topPanel.SuspendLayout();
            mainPanel.SuspendLayout();
            SuspendLayout();
            //
            // enableStatistics
            //
            enableStatistics.AutoSize = true;
            enableStatistics.Location = new Point(3, 6);
            enableStatistics.Name = "enableStatistics";
            enableStatistics.Size = new Size(102, 17);
            enableStatistics.TabIndex = 1;
            enableStatistics.Text = "Enable statistics";
            enableStatistics.UseVisualStyleBackColor = true;
            enableStatistics.CheckedChanged += enableStatistics_CheckedChanged;
            //
            // elements
            //
            elements.AllowUserToAddRows = false;
            elements.AllowUserToDeleteRows = false;
            elements.AllowUserToResizeColumns = false;
            elements.AllowUserToResizeRows = false;
            elements.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            elements.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            elements.Columns.AddRange(new DataGridViewColumn[] { columnNameValue, columnF1Value });
            elements.EditMode = DataGridViewEditMode.EditProgrammatically;
            elements.Location = new Point(3, 120);
            elements.MultiSelect = false;
            elements.Name = "elements";
            elements.ReadOnly = true;
            elements.RowHeadersVisible = false;
            elements.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            elements.ShowEditingIcon = false;
            elements.Size = new Size(225, 118);
            elements.TabIndex = 4;
            elements.SelectionChanged += elements_SelectedIndexChanged;
            //
            // columnNameValue
            //
            columnNameValue.HeaderText = "Name";
            columnNameValue.Name = "columnNameValue";
            columnNameValue.ReadOnly = true;
            columnNameValue.Resizable = DataGridViewTriState.False;
            columnNameValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // columnF1Value
            //
            columnF1Value.HeaderText = "F1";
            columnF1Value.Name = "columnF1Value";
            columnF1Value.ReadOnly = true;
            columnF1Value.Resizable = DataGridViewTriState.False;
            columnF1Value.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // editButton
            //
            editButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            editButton.Location = new Point(3, 244);
            editButton.Name = "editButton";
            editButton.Size = new Size(70, 23);
            editButton.TabIndex = 5;
            editButton.Text = "Edit...";
            editButton.UseVisualStyleBackColor = true;
            editButton.Click += editButton_Click;
            //
            // thresholdBar
            //
            thresholdBar.Location = new Point(3, 21);
            thresholdBar.Maximum = 255;
            thresholdBar.Name = "thresholdBar";
            thresholdBar.Size = new Size(227, 45);
            thresholdBar.TabIndex = 6;
            thresholdBar.Value = 128;
            thresholdBar.ValueChanged += thresholdBar_ValueChanged;
            //
            // thresholdTitleLabel
            //
            thresholdTitleLabel.AutoSize = true;
            thresholdTitleLabel.Location = new Point(5, 8);
            thresholdTitleLabel.Name = "thresholdTitleLabel";
            thresholdTitleLabel.Size = new Size(57, 13);
            thresholdTitleLabel.TabIndex = 7;
            thresholdTitleLabel.Text = "Threshold:";
            //
            // thresholdValueLabel
            //
            thresholdValueLabel.Location = new Point(176, 8);
            thresholdValueLabel.Name = "thresholdValueLabel";
            thresholdValueLabel.Size = new Size(48, 13);
            thresholdValueLabel.TabIndex = 9;
            thresholdValueLabel.Text = "128";
            thresholdValueLabel.TextAlign = ContentAlignment.MiddleRight;
            //
            // bottomPanel
            //
            bottomPanel.Controls.Add(label1);
            bottomPanel.Controls.Add(optimizeForTest);
            bottomPanel.Controls.Add(optimizeForAll);
            bottomPanel.Controls.Add(thresholdTitleLabel);
            bottomPanel.Controls.Add(thresholdValueLabel);
            bottomPanel.Controls.Add(elements);
            bottomPanel.Controls.Add(thresholdBar);
            bottomPanel.Controls.Add(editButton);
            bottomPanel.Location = new Point(0, 72);
            bottomPanel.Margin = new Padding(0);
            bottomPanel.Name = "bottomPanel";
            bottomPanel.Size = new Size(230, 267);
            bottomPanel.TabIndex = 10;
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(5, 104);
            label1.Margin = new Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new Size(120, 13);
            label1.TabIndex = 12;
            label1.Text = "Pixel precision statistics:";
            //
            // optimizeForTest
            //
            optimizeForTest.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            optimizeForTest.AutoSize = true;
            optimizeForTest.Location = new Point(85, 84);
            optimizeForTest.Margin = new Padding(2, 0, 2, 0);
            optimizeForTest.Name = "optimizeForTest";
            optimizeForTest.Size = new Size(138, 13);
            optimizeForTest.TabIndex = 11;
            optimizeForTest.TabStop = true;
            optimizeForTest.Text = "Optimize F1 for Test Images";
            optimizeForTest.LinkClicked += optimizeForTest_LinkClicked;
            //
            // optimizeForAll
            //
            optimizeForAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            optimizeForAll.AutoSize = true;
            optimizeForAll.Location = new Point(94, 67);
            optimizeForAll.Margin = new Padding(2, 0, 2, 0);
            optimizeForAll.Name = "optimizeForAll";
            optimizeForAll.Size = new Size(128, 13);
            optimizeForAll.TabIndex = 10;
            optimizeForAll.TabStop = true;
            optimizeForAll.Text = "Optimize F1 for All Images";
            optimizeForAll.LinkClicked += optimizeForAll_LinkClicked;
            //
            // topPanel
            //
            topPanel.Controls.Add(enableStatistics);
            topPanel.Location = new Point(0, 38);
            topPanel.Margin = new Padding(0);
            topPanel.MinimumSize = new Size(230, 28);
            topPanel.Name = "topPanel";
            topPanel.Size = new Size(230, 28);
            topPanel.TabIndex = 11;
            //
            // mainPanel
            //
            mainPanel.AutoSize = true;
            mainPanel.Controls.Add(introLabel);
            mainPanel.Controls.Add(topPanel);
            mainPanel.Controls.Add(statistics);
            mainPanel.Controls.Add(bottomPanel);
            mainPanel.FlowDirection = FlowDirection.TopDown;
            mainPanel.Location = new Point(0, 0);
            mainPanel.Margin = new Padding(0);
            mainPanel.Name = "mainPanel";
            mainPanel.Size = new Size(230, 339);
            mainPanel.TabIndex = 10;
            mainPanel.WrapContents = false;
            //
            // introLabel
            //
            introLabel.Location = new Point(2, 5);
            introLabel.Margin = new Padding(2, 5, 2, 0);
            introLabel.Name = "label2";
            introLabel.Size = new Size(220, 33);
            introLabel.TabIndex = 12;
            introLabel.Text = "This section shows metrics based on detection of anomalies in specific regions";
            introLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // statistics
            //
            statistics.AutoSize = true;
            statistics.ColumnCount = 3;
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            statistics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            statistics.Dock = DockStyle.Fill;
            statistics.Location = new Point(3, 69);
            statistics.Name = "statistics";
            statistics.Padding = new Padding(5, 0, 5, 0);
            statistics.RowCount = 1;
            statistics.RowStyles.Add(new RowStyle());
            statistics.RowStyles.Add(new RowStyle());
            statistics.RowStyles.Add(new RowStyle());
            statistics.RowStyles.Add(new RowStyle());
            statistics.RowStyles.Add(new RowStyle());
            statistics.RowStyles.Add(new RowStyle());
            statistics.Size = new Size(224, 0);
            statistics.TabIndex = 11;
            //
            // HeatmapStatisticsControl
            //
            AutoSize = true;
            Controls.Add(mainPanel);
            Name = "HeatmapStatisticsControl";
            Size = new Size(230, 420);
            ((ISupportInitialize)elements).EndInit();
            ((ISupportInitialize)thresholdBar).EndInit();
            bottomPanel.ResumeLayout(false);
            bottomPanel.PerformLayout();
            topPanel.ResumeLayout(false);
            topPanel.PerformLayout();
            mainPanel.ResumeLayout(false);
            mainPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
