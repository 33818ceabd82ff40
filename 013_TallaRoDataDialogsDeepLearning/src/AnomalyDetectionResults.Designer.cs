namespace TallaRo.Data.Dialogs.DeepLearning
{
    partial class AnomalyDetectionResults
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.resultTable = new System.Windows.Forms.FlowLayoutPanel();
            this.selectThresholdLabel = new System.Windows.Forms.Label();
            this.thresholdPanel = new System.Windows.Forms.Panel();
            this.thresholdSelector = new TallaRo.Data.Dialogs.DeepLearning.ThresholdSelectorControl();
            this.restoreThresholdLabel = new WelreVio.Controls.LinkLabel();
            this.restoreTestThresholdLabel = new WelreVio.Controls.LinkLabel();
            this.tabs = new System.Windows.Forms.TabControl();
            this.statisticsTab = new System.Windows.Forms.TabPage();
            this.statisticsElementFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.noticeLabel = new System.Windows.Forms.Label();
            this.resultInfoPanel = new TallaRo.Data.Dialogs.DeepLearning.ResultsWindow();
            this.rocGraph = new TallaRo.Data.Dialogs.DeepLearning.Controls.ROCGraph();
            this.heatmapStatisticsPage = new System.Windows.Forms.TabPage();
            this.heatmapStatisticsControl = new TallaRo.Data.Dialogs.DeepLearning.HeatmapStatisticsControl();
            this.delayedUpdate = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.resultTable.SuspendLayout();
            this.thresholdPanel.SuspendLayout();
            this.tabs.SuspendLayout();
            this.statisticsTab.SuspendLayout();
            this.statisticsElementFlowPanel.SuspendLayout();
            this.heatmapStatisticsPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // resultTable
            // 
            this.resultTable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.resultTable.Controls.Add(this.selectThresholdLabel);
            this.resultTable.Controls.Add(this.thresholdPanel);
            this.resultTable.Controls.Add(this.restoreThresholdLabel);
            this.resultTable.Controls.Add(this.restoreTestThresholdLabel);
            this.resultTable.Controls.Add(this.tabs);
            this.resultTable.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.resultTable.Location = new System.Drawing.Point(0, 0);
            this.resultTable.Name = "resultTable";
            this.resultTable.Size = new System.Drawing.Size(249, 885);
            this.resultTable.TabIndex = 0;
            this.resultTable.WrapContents = false;
            // 
            // selectThresholdLabel
            // 
            this.selectThresholdLabel.Location = new System.Drawing.Point(3, 0);
            this.selectThresholdLabel.Name = "selectThresholdLabel";
            this.selectThresholdLabel.Size = new System.Drawing.Size(194, 31);
            this.selectThresholdLabel.TabIndex = 0;
            this.selectThresholdLabel.Text = "Threshold level:";
            this.selectThresholdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // thresholdPanel
            // 
            this.thresholdPanel.Controls.Add(this.thresholdSelector);
            this.thresholdPanel.Location = new System.Drawing.Point(3, 34);
            this.thresholdPanel.Name = "thresholdPanel";
            this.thresholdPanel.Size = new System.Drawing.Size(243, 200);
            this.thresholdPanel.TabIndex = 1;
            // 
            // thresholdSelector
            // 
            this.thresholdSelector.Location = new System.Drawing.Point(0, 0);
            this.thresholdSelector.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.thresholdSelector.Maximum = 255F;
            this.thresholdSelector.Minimum = 0F;
            this.thresholdSelector.Name = "thresholdSelector";
            this.thresholdSelector.Size = new System.Drawing.Size(230, 198);
            this.thresholdSelector.TabIndex = 0;
            // 
            // restoreThresholdLabel
            // 
            this.restoreThresholdLabel.Location = new System.Drawing.Point(3, 237);
            this.restoreThresholdLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.restoreThresholdLabel.Name = "restoreThresholdLabel";
            this.restoreThresholdLabel.Size = new System.Drawing.Size(230, 15);
            this.restoreThresholdLabel.TabIndex = 0;
            this.restoreThresholdLabel.TabStop = true;
            this.restoreThresholdLabel.Text = "Restore values";
            this.restoreThresholdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.restoreThresholdLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.restoreThresholdLabel_LinkClicked);
            // 
            // restoreTestThresholdLabel
            // 
            this.restoreTestThresholdLabel.Location = new System.Drawing.Point(3, 255);
            this.restoreTestThresholdLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 5);
            this.restoreTestThresholdLabel.Name = "restoreTestThresholdLabel";
            this.restoreTestThresholdLabel.Size = new System.Drawing.Size(230, 15);
            this.restoreTestThresholdLabel.TabIndex = 0;
            this.restoreTestThresholdLabel.TabStop = true;
            this.restoreTestThresholdLabel.Text = "Restore values";
            this.restoreTestThresholdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.restoreTestThresholdLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.restoreThresholdLabel_LinkClicked);
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this.statisticsTab);
            this.tabs.Controls.Add(this.heatmapStatisticsPage);
            this.tabs.Location = new System.Drawing.Point(0, 275);
            this.tabs.Margin = new System.Windows.Forms.Padding(0);
            this.tabs.Name = "tabs";
            this.tabs.Padding = new System.Drawing.Point(0, 0);
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(249, 610);
            this.tabs.TabIndex = 1;
            // 
            // statisticsTab
            // 
            this.statisticsTab.Controls.Add(this.statisticsElementFlowPanel);
            this.statisticsTab.Location = new System.Drawing.Point(4, 22);
            this.statisticsTab.Margin = new System.Windows.Forms.Padding(0);
            this.statisticsTab.Name = "statisticsTab";
            this.statisticsTab.Size = new System.Drawing.Size(241, 584);
            this.statisticsTab.TabIndex = 1;
            this.statisticsTab.Text = "Statistics";
            this.statisticsTab.UseVisualStyleBackColor = true;
            // 
            // statisticsElementFlowPanel
            // 
            this.statisticsElementFlowPanel.Controls.Add(this.noticeLabel);
            this.statisticsElementFlowPanel.Controls.Add(this.resultInfoPanel);
            this.statisticsElementFlowPanel.Controls.Add(this.rocGraph);
            this.statisticsElementFlowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.statisticsElementFlowPanel.Location = new System.Drawing.Point(0, 3);
            this.statisticsElementFlowPanel.Margin = new System.Windows.Forms.Padding(0);
            this.statisticsElementFlowPanel.Name = "statisticsElementFlowPanel";
            this.statisticsElementFlowPanel.Size = new System.Drawing.Size(235, 583);
            this.statisticsElementFlowPanel.TabIndex = 4;
            this.statisticsElementFlowPanel.WrapContents = false;
            // 
            // noticeLabel
            // 
            this.noticeLabel.Location = new System.Drawing.Point(3, 0);
            this.noticeLabel.Name = "noticeLabel";
            this.noticeLabel.Size = new System.Drawing.Size(235, 39);
            this.noticeLabel.TabIndex = 3;
            this.noticeLabel.Text = "This section shows metrics based on classifying entire images as Good or Bad";
            this.noticeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // resultInfoPanel
            // 
            this.resultInfoPanel.Location = new System.Drawing.Point(0, 39);
            this.resultInfoPanel.Margin = new System.Windows.Forms.Padding(0);
            this.resultInfoPanel.Name = "resultInfoPanel";
            this.resultInfoPanel.Size = new System.Drawing.Size(230, 329);
            this.resultInfoPanel.TabIndex = 2;
            // 
            // rocGraph
            // 
            this.rocGraph.Location = new System.Drawing.Point(0, 368);
            this.rocGraph.Margin = new System.Windows.Forms.Padding(0);
            this.rocGraph.Name = "rocGraph";
            this.rocGraph.Size = new System.Drawing.Size(230, 215);
            this.rocGraph.TabIndex = 0;
            this.rocGraph.Tag = "XC";
            this.rocGraph.UseExperimentalMetrics = true;
            // 
            // heatmapStatisticsPage
            // 
            this.heatmapStatisticsPage.AutoScroll = true;
            this.heatmapStatisticsPage.Controls.Add(this.heatmapStatisticsControl);
            this.heatmapStatisticsPage.Location = new System.Drawing.Point(4, 22);
            this.heatmapStatisticsPage.Name = "heatmapStatisticsPage";
            this.heatmapStatisticsPage.Padding = new System.Windows.Forms.Padding(3);
            this.heatmapStatisticsPage.Size = new System.Drawing.Size(241, 595);
            this.heatmapStatisticsPage.TabIndex = 2;
            this.heatmapStatisticsPage.Text = "Heatmap analysis";
            this.heatmapStatisticsPage.UseVisualStyleBackColor = true;
            // 
            // heatmapStatisticsControl
            // 
            this.heatmapStatisticsControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.heatmapStatisticsControl.Location = new System.Drawing.Point(0, 0);
            this.heatmapStatisticsControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.heatmapStatisticsControl.Name = "heatmapStatisticsControl";
            this.heatmapStatisticsControl.Size = new System.Drawing.Size(247, 570);
            this.heatmapStatisticsControl.TabIndex = 1;
            // 
            // delayedUpdate
            // 
            this.delayedUpdate.Interval = 75;
            this.delayedUpdate.Tick += new System.EventHandler(this.delayedUpdate_Tick);
            // 
            // AnomalyDetectionResults
            // 
            this.Controls.Add(this.resultTable);
            this.Name = "AnomalyDetectionResults";
            this.Size = new System.Drawing.Size(249, 885);
            this.resultTable.ResumeLayout(false);
            this.thresholdPanel.ResumeLayout(false);
            this.tabs.ResumeLayout(false);
            this.statisticsTab.ResumeLayout(false);
            this.statisticsElementFlowPanel.ResumeLayout(false);
            this.heatmapStatisticsPage.ResumeLayout(false);
            this.heatmapStatisticsPage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabPage heatmapStatisticsPage;
        private HeatmapStatisticsControl heatmapStatisticsControl;
        public ThresholdSelectorControl thresholdSelector;
        private ResultsWindow resultInfoPanel;
        private System.Windows.Forms.FlowLayoutPanel resultTable;
        private System.Windows.Forms.Label selectThresholdLabel;
        private System.Windows.Forms.Panel thresholdPanel;
        public DeepLearning.Controls.ROCGraph rocGraph;
        private WelreVio.Controls.LinkLabel restoreThresholdLabel;
        private WelreVio.Controls.LinkLabel restoreTestThresholdLabel;
        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage statisticsTab;
        private System.Windows.Forms.Timer delayedUpdate;
        private System.Windows.Forms.FlowLayoutPanel statisticsElementFlowPanel;
        private System.Windows.Forms.Label noticeLabel;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
