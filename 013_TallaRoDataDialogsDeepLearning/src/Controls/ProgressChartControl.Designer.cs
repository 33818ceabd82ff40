namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    partial class ProgressChartControl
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            this.lastTraining?.Dispose();
            this.lastValidation?.Dispose();
            this.lastGhost?.Dispose();
            this.lastLoss?.Dispose();
            this.delayTimer?.Dispose();
            this.grayBrush?.Dispose();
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
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.scroll = new System.Windows.Forms.HScrollBar();
            this.scrollPanel = new System.Windows.Forms.Panel();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.viewGroupBox = new System.Windows.Forms.GroupBox();
            this.optionsTable = new System.Windows.Forms.TableLayoutPanel();
            this.onlyLastIterationsRadio = new System.Windows.Forms.RadioButton();
            this.previousResultRadio = new System.Windows.Forms.CheckBox();
            this.onlyDoneRadioBox = new System.Windows.Forms.RadioButton();
            this.autoYZoomCheckBox = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.visibleIterationsLabel = new System.Windows.Forms.Label();
            this.visibleIterationsNumber = new System.Windows.Forms.NumericUpDown();
            this.allIterationsRadio = new System.Windows.Forms.RadioButton();
            this.panAndZoomRadio = new System.Windows.Forms.RadioButton();
            this.linkPanel = new System.Windows.Forms.Panel();
            this.linkDetails = new WelreVio.Controls.LinkLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.scrollPanel.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.viewGroupBox.SuspendLayout();
            this.optionsTable.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.visibleIterationsNumber)).BeginInit();
            this.linkPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // chart
            // 
            chartArea1.InnerPlotPosition.Auto = false;
            chartArea1.InnerPlotPosition.Height = 80.4641F;
            chartArea1.InnerPlotPosition.Width = 85.4568F;
            chartArea1.InnerPlotPosition.X = 11.4045F;
            chartArea1.InnerPlotPosition.Y = 2.79255F;
            chartArea1.Name = "ChartArea1";
            this.chart.ChartAreas.Add(chartArea1);
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Alignment = System.Drawing.StringAlignment.Center;
            legend1.Name = "Legend1";
            this.chart.Legends.Add(legend1);
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            this.chart.Size = new System.Drawing.Size(508, 386);
            this.chart.TabIndex = 2;
            this.chart.Text = "chart1";
            this.chart.SizeChanged += new System.EventHandler(this.chart_SizeChanged);
            this.chart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chart_MouseDown);
            this.chart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chart_MouseMove);
            this.chart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chart_MouseUp);
            // 
            // scroll
            // 
            this.scroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scroll.Location = new System.Drawing.Point(0, 0);
            this.scroll.Name = "scroll";
            this.scroll.Size = new System.Drawing.Size(508, 17);
            this.scroll.TabIndex = 25;
            this.scroll.ValueChanged += new System.EventHandler(this.scroll_Scroll);
            // 
            // scrollPanel
            // 
            this.scrollPanel.Controls.Add(this.scroll);
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scrollPanel.Location = new System.Drawing.Point(0, 386);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(508, 17);
            this.scrollPanel.TabIndex = 25;
            this.scrollPanel.Visible = false;
            // 
            // rightPanel
            // 
            this.rightPanel.AutoSize = true;
            this.rightPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rightPanel.BackColor = System.Drawing.SystemColors.Control;
            this.rightPanel.Controls.Add(this.viewGroupBox);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Location = new System.Drawing.Point(478, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(206, 403);
            this.rightPanel.TabIndex = 22;
            this.rightPanel.Visible = false;
            // 
            // viewGroupBox
            // 
            this.viewGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.viewGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.viewGroupBox.Controls.Add(this.optionsTable);
            this.viewGroupBox.Location = new System.Drawing.Point(8, 1);
            this.viewGroupBox.Name = "viewGroupBox";
            this.viewGroupBox.Size = new System.Drawing.Size(191, 201);
            this.viewGroupBox.TabIndex = 19;
            this.viewGroupBox.TabStop = false;
            this.viewGroupBox.Text = "View";
            // 
            // optionsTable
            // 
            this.optionsTable.AutoSize = true;
            this.optionsTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.optionsTable.ColumnCount = 1;
            this.optionsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.optionsTable.Controls.Add(this.onlyLastIterationsRadio, 0, 1);
            this.optionsTable.Controls.Add(this.previousResultRadio, 0, 6);
            this.optionsTable.Controls.Add(this.onlyDoneRadioBox, 0, 3);
            this.optionsTable.Controls.Add(this.autoYZoomCheckBox, 0, 5);
            this.optionsTable.Controls.Add(this.panel1, 0, 2);
            this.optionsTable.Controls.Add(this.allIterationsRadio, 0, 4);
            this.optionsTable.Controls.Add(this.panAndZoomRadio, 0, 0);
            this.optionsTable.Location = new System.Drawing.Point(4, 21);
            this.optionsTable.Margin = new System.Windows.Forms.Padding(0);
            this.optionsTable.Name = "optionsTable";
            this.optionsTable.RowCount = 7;
            this.optionsTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.optionsTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.optionsTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.optionsTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.optionsTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.optionsTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.optionsTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.optionsTable.Size = new System.Drawing.Size(154, 164);
            this.optionsTable.TabIndex = 22;
            // 
            // onlyLastIterationsRadio
            // 
            this.onlyLastIterationsRadio.AutoSize = true;
            this.onlyLastIterationsRadio.Checked = true;
            this.onlyLastIterationsRadio.Location = new System.Drawing.Point(3, 26);
            this.onlyLastIterationsRadio.Name = "onlyLastIterationsRadio";
            this.onlyLastIterationsRadio.Size = new System.Drawing.Size(110, 17);
            this.onlyLastIterationsRadio.TabIndex = 15;
            this.onlyLastIterationsRadio.TabStop = true;
            this.onlyLastIterationsRadio.Text = "Only last iterations";
            this.onlyLastIterationsRadio.UseVisualStyleBackColor = true;
            this.onlyLastIterationsRadio.CheckedChanged += new System.EventHandler(this.viewParameter_Changed);
            // 
            // previousResultRadio
            // 
            this.previousResultRadio.AutoSize = true;
            this.previousResultRadio.Enabled = false;
            this.previousResultRadio.Location = new System.Drawing.Point(3, 144);
            this.previousResultRadio.Name = "previousResultRadio";
            this.previousResultRadio.Size = new System.Drawing.Size(129, 17);
            this.previousResultRadio.TabIndex = 20;
            this.previousResultRadio.Text = "Show previous results";
            this.previousResultRadio.UseVisualStyleBackColor = true;
            this.previousResultRadio.CheckedChanged += new System.EventHandler(this.previousResultRadio_CheckedChanged);
            // 
            // onlyDoneRadioBox
            // 
            this.onlyDoneRadioBox.AutoSize = true;
            this.onlyDoneRadioBox.Location = new System.Drawing.Point(3, 75);
            this.onlyDoneRadioBox.Name = "onlyDoneRadioBox";
            this.onlyDoneRadioBox.Size = new System.Drawing.Size(99, 17);
            this.onlyDoneRadioBox.TabIndex = 24;
            this.onlyDoneRadioBox.Text = "Whole progress";
            this.onlyDoneRadioBox.UseVisualStyleBackColor = true;
            this.onlyDoneRadioBox.CheckedChanged += new System.EventHandler(this.viewParameter_Changed);
            // 
            // autoYZoomCheckBox
            // 
            this.autoYZoomCheckBox.AutoSize = true;
            this.autoYZoomCheckBox.Location = new System.Drawing.Point(3, 121);
            this.autoYZoomCheckBox.Name = "autoYZoomCheckBox";
            this.autoYZoomCheckBox.Size = new System.Drawing.Size(101, 17);
            this.autoYZoomCheckBox.TabIndex = 18;
            this.autoYZoomCheckBox.Text = "Automatic zoom";
            this.autoYZoomCheckBox.UseVisualStyleBackColor = true;
            this.autoYZoomCheckBox.CheckedChanged += new System.EventHandler(this.adjustCheck_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.visibleIterationsLabel);
            this.panel1.Controls.Add(this.visibleIterationsNumber);
            this.panel1.Location = new System.Drawing.Point(0, 46);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(154, 26);
            this.panel1.TabIndex = 23;
            // 
            // visibleIterationsLabel
            // 
            this.visibleIterationsLabel.Location = new System.Drawing.Point(4, 5);
            this.visibleIterationsLabel.Name = "visibleIterationsLabel";
            this.visibleIterationsLabel.Size = new System.Drawing.Size(82, 13);
            this.visibleIterationsLabel.TabIndex = 21;
            this.visibleIterationsLabel.Text = "Count:";
            this.visibleIterationsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // visibleIterationsNumber
            // 
            this.visibleIterationsNumber.AutoSize = false;
            this.visibleIterationsNumber.Location = new System.Drawing.Point(92, 3);
            this.visibleIterationsNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.visibleIterationsNumber.Name = "visibleIterationsNumber";
            this.visibleIterationsNumber.Size = new System.Drawing.Size(59, 20);
            this.visibleIterationsNumber.TabIndex = 19;
            this.visibleIterationsNumber.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.visibleIterationsNumber.ValueChanged += new System.EventHandler(this.iterationNumber_ValueChanged);
            // 
            // allIterationsRadio
            // 
            this.allIterationsRadio.AutoSize = true;
            this.allIterationsRadio.Location = new System.Drawing.Point(3, 98);
            this.allIterationsRadio.Name = "allIterationsRadio";
            this.allIterationsRadio.Size = new System.Drawing.Size(81, 17);
            this.allIterationsRadio.TabIndex = 16;
            this.allIterationsRadio.Text = "All iterations";
            this.allIterationsRadio.UseVisualStyleBackColor = true;
            this.allIterationsRadio.CheckedChanged += new System.EventHandler(this.viewParameter_Changed);
            // 
            // panAndZoomRadio
            // 
            this.panAndZoomRadio.AutoSize = true;
            this.panAndZoomRadio.Location = new System.Drawing.Point(3, 3);
            this.panAndZoomRadio.Name = "panAndZoomRadio";
            this.panAndZoomRadio.Size = new System.Drawing.Size(83, 17);
            this.panAndZoomRadio.TabIndex = 25;
            this.panAndZoomRadio.TabStop = true;
            this.panAndZoomRadio.Text = "Pan && Zoom";
            this.panAndZoomRadio.UseVisualStyleBackColor = true;
            this.panAndZoomRadio.CheckedChanged += new System.EventHandler(this.viewParameter_Changed);
            // 
            // linkPanel
            // 
            this.linkPanel.BackColor = System.Drawing.SystemColors.Control;
            this.linkPanel.Controls.Add(this.linkDetails);
            this.linkPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.linkPanel.Location = new System.Drawing.Point(0, 403);
            this.linkPanel.Name = "linkPanel";
            this.linkPanel.Size = new System.Drawing.Size(684, 19);
            this.linkPanel.TabIndex = 23;
            // 
            // linkDetails
            // 
            this.linkDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkDetails.AutoEllipsis = true;
            this.linkDetails.Location = new System.Drawing.Point(523, 3);
            this.linkDetails.Name = "linkDetails";
            this.linkDetails.Size = new System.Drawing.Size(152, 13);
            this.linkDetails.TabIndex = 21;
            this.linkDetails.TabStop = true;
            this.linkDetails.Text = "Hide Details";
            this.linkDetails.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDetails_LinkClicked);
            // 
            // ProgressChartControl
            // 
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chart);
            this.Controls.Add(this.scrollPanel);
            this.Controls.Add(this.rightPanel);
            this.Controls.Add(this.linkPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ProgressChartControl";
            this.Size = new System.Drawing.Size(684, 422);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.scrollPanel.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            this.viewGroupBox.ResumeLayout(false);
            this.viewGroupBox.PerformLayout();
            this.optionsTable.ResumeLayout(false);
            this.optionsTable.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.visibleIterationsNumber)).EndInit();
            this.linkPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion


        private System.Windows.Forms.RadioButton onlyLastIterationsRadio;
        private System.Windows.Forms.RadioButton allIterationsRadio;
        private System.Windows.Forms.CheckBox autoYZoomCheckBox;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart;
        private System.Windows.Forms.Label visibleIterationsLabel;
        private System.Windows.Forms.NumericUpDown visibleIterationsNumber;
        private System.Windows.Forms.CheckBox previousResultRadio;
        private System.Windows.Forms.HScrollBar scroll;
        private System.Windows.Forms.Panel scrollPanel;
        private System.Windows.Forms.Panel rightPanel;
        private System.Windows.Forms.Panel linkPanel;
        private System.Windows.Forms.GroupBox viewGroupBox;
        private System.Windows.Forms.TableLayoutPanel optionsTable;
        private WelreVio.Controls.LinkLabel linkDetails;
        private System.Windows.Forms.RadioButton onlyDoneRadioBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.RadioButton panAndZoomRadio;
    }
}
