/*
 * Plots one or more ROC-style curves of RocPoint values, with the metric pair on the two axes
 * chosen by Mode. Callers add series with SetPoints or AddSeries and then call EndUpdate, which
 * recomputes the AUC text and the axis ranges and repaints. The inner RocPanel gets a
 * back-reference in the constructor and passes the graph's shared state (series, threshold, mode,
 * ranges and minimums) to RocRenderer.Paint. Mouse moves over that panel map each point through
 * WorldToScreen and show a tooltip for the first point within a small radius. The options button
 * opens a context menu, built on its first use, for switching Mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.Properties;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Controls;
using System.Collections.Generic;
using Translator = ZENLEVIO.Common.Translator;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    public class ROCGraph : Control
    {
        /// <summary>
        /// The menu in options_Click pairs each enum name with a value by counting the items it
        /// adds, so the declared order and the explicit 0 matter.
        /// </summary>
        public enum ROCMode
        {
            Precision_Recall = 0,
            Recall_FPR,
            NMCC_F1,
            Recall_NFPR,
            TPR_NPrecision,
        }

        public ROCGraph()
        {
            // Must run first, because it creates panel2 and aucLabel, which the next lines use.
            InitializeComponent();

            panel2.SetGraph(this);
            panel2.MouseMove += PanelMouseMove;

            // The tooltip is created in the components container, so Dispose releases it together
            // with the context menu.
            toolTip = new RocTooltip(components);
            toolTip.SetToolTip(aucLabel, Translator.Tr("Area under curve for images. Higher is better."));

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = true;
            // Sets the axis metrics and labels for the default mode before the first paint.
            UpdateMode();
        }

        [DefaultValue(ROCMode.Precision_Recall)]
        public ROCMode Mode
        {
            get { return mode; }
            // Every assignment, even of the current value, reruns UpdateMode, which relabels the
            // axes, recomputes the AUC and repaints.
            set
            {
                mode = value;
                UpdateMode();
            }
        }

        private RocPoint.ValueX ValueX { get; set; }
        private RocPoint.ValueY ValueY { get; set; }
        /// <summary>
        /// Pixel margin on each side inside panel2. It is shared by WorldToScreen's plot size, the
        /// tooltip hit test and RocPanel's paint.
        /// </summary>
        private int Border { get; set; } = 20;

        /// <summary>
        /// When false, options_Click leaves Recall_NFPR and TPR_NPrecision out of the menu. The
        /// flag is read only when the menu is first built.
        /// </summary>
        [DefaultValue(false)]
        public bool UseExperimentalMetrics { get; set; } = true;

        /// <summary>
        /// Maps the mode to an x and y metric. For example, TPR_NPrecision gives x = NPrecision and
        /// y = Recall. A mode outside these branches keeps the previous metrics.
        /// </summary>
        private void UpdateMode()
        {
            if (mode == ROCMode.NMCC_F1)
            {
                ValueX = RocPoint.ValueX.F1;
                ValueY = RocPoint.ValueY.NMCC;
            }
            else if (mode == ROCMode.Recall_FPR)
            {
                ValueX = RocPoint.ValueX.FPR;
                ValueY = RocPoint.ValueY.Recall;
            }
            else if (mode == ROCMode.Precision_Recall)
            {
                ValueY = RocPoint.ValueY.Precision;
                ValueX = RocPoint.ValueX.Recall;
            }
            else if (mode == ROCMode.Recall_NFPR)
            {
                ValueX = RocPoint.ValueX.NFPR;
                ValueY = RocPoint.ValueY.Recall;
            }
            else if (mode == ROCMode.TPR_NPrecision)
            {
                ValueX = RocPoint.ValueX.NPrecision;
                ValueY = RocPoint.ValueY.Recall;
            }

            // The x label starts as "Precision" and is replaced for each other recognised x
            // metric.
            xLabel.Text = Translator.Tr("Precision");
            if (ValueX == RocPoint.ValueX.FPR)
                xLabel.Text = Translator.Tr("False Positive Rate");
            else if(ValueX == RocPoint.ValueX.F1)
                xLabel.Text = Translator.Tr("F1");
            else if (ValueX == RocPoint.ValueX.NFPR)
                xLabel.Text = Translator.Tr("NFPR");
            else if (ValueX == RocPoint.ValueX.NPrecision)
                xLabel.Text = Translator.Tr("N-Precision");
            else if (ValueX == RocPoint.ValueX.Recall)
                xLabel.Text = Translator.Tr("Recall");

            if (ValueY == RocPoint.ValueY.NMCC)
                yLabel.Text = Translator.Tr("NMCC");
            else if (ValueY == RocPoint.ValueY.Precision)
                yLabel.Text = Translator.Tr("Precision");
            else
                yLabel.Text = Translator.Tr("Recall (TPR)");
            UpdateAuc();
            UpdateArea();
            Invalidate();
        }

        /// <summary>
        /// Fills in AUC values only when exactly two series exist: series[0] is shown as "All" and
        /// series[1] as the first figure. G4 keeps four significant digits, so 0.912345 becomes
        /// 0.9123. A null AUC stays "-".
        /// </summary>
        private void UpdateAuc()
        {
            string
                images = "-",
                all = "-";
            if (series.Count == 2)
            {
                var a1 = RocPoint.ComputeAUC(this.series[0].Points, ValueX, ValueY);
                var a2 = RocPoint.ComputeAUC(this.series[1].Points, ValueX, ValueY);
                if (a2.HasValue)
                    images = $"{a2:G4}";
                if (a1.HasValue)
                    all = $"{a1:G4}";
            }

            aucLabel.Text = Translator.Tr("AUC: {0} (All: {1})", images, all);
        }

        /// <summary>
        /// Unlike Clear, this neither repaints nor refreshes the AUC label. Those happen in
        /// EndUpdate.
        /// </summary>
        public void ClearPoints()
        {
            series.Clear();
        }

        public void BeginUpdate() { }

        /// <summary>
        /// Adding series does not redraw, so callers end a batch here to refresh the AUC text, the
        /// ranges and the display together.
        /// </summary>
        public void EndUpdate() {
            UpdateAuc();
            UpdateArea();
            Invalidate();
        }

        public void SetPoints(List<RocPoint> newPoints, Color color, string name)
        {
            // ToList copies the list, so later changes to the caller's list do not reach the
            // graph. The RocPoint objects themselves are still shared.
            var serie = new RocSeries
            {
                Name = name,
                Points = newPoints.ToList(),
                Color = color
            };
            series.Add(serie);
        }

        public void AddSeries(RocSeries series)
        {
            // Stores the caller's instance as is, without copying it and without repainting.
            this.series.Add(series);
        }

        public void SelectThreshold(float? t)
        {
            // A null value is passed through as is to RocRenderer.Paint on the next paint.
            threshold = t;
            Invalidate();
        }

        private readonly List<RocSeries> series = new List<RocSeries>();
        /// <summary>
        /// WorldToScreen divides by these ranges. They start at 1 so that a point can be mapped
        /// before UpdateArea has run.
        /// </summary>
        private double rangeY = 1;
        private double rangeX = 1;
        private double maxY;
        private double minY;
        private double maxX;
        private double minX;
        private float? threshold;
        private ROCMode mode;
        private readonly RocTooltip toolTip;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// LastPoint lets PanelMouseMove skip re-showing the tooltip while the cursor stays on the
        /// same point.
        /// </summary>
        private class RocTooltip : ToolTip
        {
            public RocTooltip(System.ComponentModel.IContainer cont) : base(cont) { }
            public RocPoint LastPoint { get; set; }
        }

        /// <summary>
        /// With at least one series, both axes are fixed to the range 0..1. With none, the bounds
        /// are reset and the method returns early, so rangeX and rangeY keep their previous values.
        /// </summary>
        private void UpdateArea()
        {
            if (!series.Any())
            {
                minX = 0;
                maxX = 1;
                minY = 0;
                maxY = 0;

                return;
            }

            maxX = 1;
            minX = 0;
            maxY = 1;
            minY = 0;
            rangeX = maxX - minX;
            rangeY = maxY - minY;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            
            var size = this.xLabel.Size;
        }

        /// <summary>
        /// Tests the points in series order and uses the first one within the radius. Each plot
        /// coordinate is shifted by Border plus a 5-pixel offset: with Border 20, px 100 and py 50,
        /// the cursor is compared with (125, 65).
        /// </summary>
        private void PanelMouseMove(object o, MouseEventArgs e)
        {
            var anyNear = false;
            foreach (var serie in series)
            {
                if (serie.Points == null||serie.Points.Count==0)
                    continue;

                foreach (var tpoint in serie.Points)
                {
                    GetPointXY(tpoint, out var px, out var py);
                    var screenPoint = new Point(px + 5 + Border, py - 5 + Border);
                    var distance = Geometry.PointToPointDistance(e.Location, screenPoint);

                    if (distance <= HighDPIHelper.Rescale(4))
                    {
                        // Returning here keeps the current tooltip in place and does not flicker
                        // it while the cursor moves around the same point.
                        if (toolTip.LastPoint == tpoint)
                            return;

                        var text = BuildTooltip(serie,tpoint);
                        // Places the tooltip 24 scaled pixels below the point, so it does not
                        // cover the point.
                        var loc = new Point(screenPoint.X, screenPoint.Y + HighDPIHelper.Rescale(24));
                        toolTip.LastPoint = tpoint;
                        toolTip.Hide(Parent);
                        toolTip.Show(text, this, loc);
                        anyNear = true;
                        break;
                    }
                }
                if (anyNear)
                    break;
            }

            // Resetting LastPoint lets the same point show its tooltip again when the cursor
            // returns to it.
            if (!anyNear && toolTip.Active)
            {
                toolTip.Hide(this);
                toolTip.LastPoint = null;
            }

            // Raises the graph's own MouseMove with coordinates relative to the panel.
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Builds the tooltip lines: series name, a blank line, the threshold to two decimals, then
        /// y, x and F1. The metric values use G2, so 0.8765 is shown as 0.88.
        /// </summary>
        private string BuildTooltip(RocSeries serie, RocPoint p)
        {
            var sb = new StringBuilder();

            sb.AppendLine(serie.Name);
            sb.AppendLine();

            sb.AppendLine(Translator.Tr("Threshold") + string.Format($": {p.T:F2}"));


            string str;
            var value = string.Format($": {p.GetY(ValueY):G2}");
            // Any y metric other than Recall and Precision is labelled NMCC.
            if (ValueY == RocPoint.ValueY.Recall)
                str = Translator.Tr("Recall");
            else if (ValueY == RocPoint.ValueY.Precision)
                str = Translator.Tr("Precision");
            else
                str = Translator.Tr("NMCC");
            str += value;
            sb.AppendLine(str);

            value = string.Format($": {p.GetX(ValueX):G2}");
            // Any x metric not matched here, such as NPrecision, gets the Precision label.
            if (ValueX == RocPoint.ValueX.FPR)
                str = Translator.Tr("False Positive Rate");
            else if (ValueX == RocPoint.ValueX.Recall)
                str = Translator.Tr("Recall");
            else if (ValueX == RocPoint.ValueX.F1)
                str = Translator.Tr("F1");
            else if (ValueX == RocPoint.ValueX.NFPR)
                str = Translator.Tr("NFPR");
            else
                str = Translator.Tr("Precision");
            str += value;
            sb.AppendLine(str);

            sb.AppendLine(p.F1.HasValue ? Translator.Tr("F1") + ": " + (p.F1.Value.ToString("G2") ?? "-") + " " : Translator.Tr("F1") + ": -");

            return sb.ToString();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            try
            {
                // A disabled control is dimmed with a half-transparent ButtonFace fill. Exceptions
                // while painting are swallowed.
                if (!Enabled)
                {
                    using (var overlay = new SolidBrush(Color.FromArgb(128, SystemColors.ButtonFace)))
                        e.Graphics.FillRectangle(overlay, this.Bounds);
                }
            }
            catch { } //just in case
        }

        /// <summary>
        /// Draws its text turned 90 degrees so it reads bottom to top. After RotateTransform(-90),
        /// a rectangle starting at x = -Height covers the label's full height, 2 pixels from its
        /// left edge, and centred alignment places the text midway along it.
        /// </summary>
        private class RotatedLabel : Label
        {
            protected override void OnPaint(PaintEventArgs e)
            {
                var g = e.Graphics;
                var sf = StringFormat.GenericTypographic;
                sf.Alignment = StringAlignment.Center;
                var s = g.MeasureString(Text, DefaultFont);
                g.RotateTransform(-90);

                var v = new RectangleF(-Height, 2, Height, (int)s.Height + 2);
                var brush = SystemBrushes.ControlText;
                if (!Enabled)
                    brush = SystemBrushes.ControlDark;

                g.DrawString(Text,DefaultFont,brush, v, sf);
                // Restores the transform so that other drawing on this Graphics is not rotated.
                g.ResetTransform();
            }
        }

        private void options_Click(object sender, EventArgs e)
        {
            // The menu is built only once. Later clicks reuse the items, and contextMenu_Opening
            // updates their check marks.
            if (contextMenu.Items.Count==0)
            {
                var names = Enum.GetNames(typeof(ROCMode));
                var i = 0;
                foreach (string n in names)
                {
                    if (!UseExperimentalMetrics && (n == nameof(ROCMode.TPR_NPrecision)))
                        continue;
                    if (!UseExperimentalMetrics && (n == nameof(ROCMode.Recall_NFPR)))
                        continue;
                    var mode = (ROCMode)i;
                    // Underscores become hyphens in the item text, so Precision_Recall is shown as
                    // Precision-Recall. The Tag keeps the mode for ItemOnClick.
                    var item = new ToolStripMenuItem(n.Replace("_","-"));
                    contextMenu.Items.Add(item);
                    item.Tag = mode;
                    if (this.mode == mode)
                        item.Checked = true;
                    item.Click += ItemOnClick;
                    ++i;
                }

            }
            contextMenu.Show(Control.MousePosition);
        }

        /// <summary>
        /// Mode can change through the property as well as through the menu, so the check marks are
        /// resynced each time the menu opens.
        /// </summary>
        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            foreach (ToolStripMenuItem item in contextMenu.Items)
                item.Checked = (ROCMode)item.Tag == mode;
        }

        private void ItemOnClick(object sender, EventArgs e)
        {
            var mode = (ROCMode)((ToolStripMenuItem)sender).Tag;
            // Goes through the Mode setter, so the axes, AUC text and display are updated.
            Mode = mode;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the tooltip and the context menu.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout is a table with a 20-pixel column for the rotated y label and a 20-pixel row
        /// for the x label around the plot panel. A bottom strip holds the AUC label and the
        /// options button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.options = new System.Windows.Forms.Button();
            this.contextMenu = new WelreVio.Controls.ContextMenuStrip(this.components);
            this.xLabel = new System.Windows.Forms.Label();
            this.yLabel = new RotatedLabel();
            this.aucLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new TallaRo.Data.Dialogs.DeepLearning.Controls.ROCGraph.RocPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // options
            // 
            this.options.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.options.BackgroundImage = global::TallaRo.Data.Dialogs.Properties.Resources.draw;
            this.options.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.options.Location = new System.Drawing.Point(209, 2);
            this.options.Name = "options";
            this.options.Size = new System.Drawing.Size(23, 23);
            this.options.TabIndex = 0;
            this.options.UseVisualStyleBackColor = true;
            this.options.Click += new System.EventHandler(this.options_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(61, 4);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // xLabel
            // 
            this.xLabel.BackColor = System.Drawing.Color.Transparent;
            this.xLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xLabel.Location = new System.Drawing.Point(23, 173);
            this.xLabel.Name = "xLabel";
            this.xLabel.Size = new System.Drawing.Size(207, 20);
            this.xLabel.TabIndex = 1;
            this.xLabel.Tag = "XC";
            this.xLabel.Text = "xLabel";
            this.xLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // yLabel
            // 
            this.yLabel.BackColor = System.Drawing.Color.Transparent;
            this.yLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.yLabel.Location = new System.Drawing.Point(3, 0);
            this.yLabel.Name = "yLabel";
            this.yLabel.Size = new System.Drawing.Size(14, 173);
            this.yLabel.TabIndex = 2;
            this.yLabel.Tag = "XC";
            this.yLabel.Text = "yLabel";
            // 
            // aucLabel
            // 
            this.aucLabel.AutoSize = true;
            this.aucLabel.BackColor = System.Drawing.Color.Transparent;
            this.aucLabel.Location = new System.Drawing.Point(3, 7);
            this.aucLabel.Name = "aucLabel";
            this.aucLabel.Size = new System.Drawing.Size(38, 13);
            this.aucLabel.TabIndex = 3;
            this.aucLabel.Text = "AUC --";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.xLabel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.yLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(233, 193);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Location = new System.Drawing.Point(23, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(207, 167);
            this.panel2.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.options);
            this.panel1.Controls.Add(this.aucLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 193);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(233, 27);
            this.panel1.TabIndex = 5;
            // 
            // ROCGraph
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.Name = "ROCGraph";
            this.Size = new System.Drawing.Size(233, 220);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private Button options;
        private WelreVio.Controls.ContextMenuStrip contextMenu;
        private Label xLabel;
        private Label aucLabel;
        private RotatedLabel yLabel;

        internal void Clear()
        {
            series.Clear();
            Invalidate();
        }

        /// <summary>
        /// Returns false when either metric of the point is null. The coordinates are then left at
        /// 0.
        /// </summary>
        private bool GetPointXY(RocPoint point, out int px, out int py)
        {
            var wx = point.GetX(ValueX);
            var wy = point.GetY(ValueY);

            return WorldToScreen(wx, wy, out px, out py);
        }

        /// <summary>
        /// Normalises the values to the axis ranges and flips y, so that larger values are drawn
        /// higher. The result is relative to the plot area and does not include Border. For
        /// example, with panel2 at 207x167 and Border 20, the plot is 167x127, and (0.5, 0.25) maps
        /// to px 83, py 95.
        /// </summary>
        private bool WorldToScreen(double? wx, double? wy, out int px, out int py)
        {
            int width = this.panel2.Width - 2 * this.Border;
            int height = this.panel2.Height - 2 * this.Border;
            px = py = 0;
            double? normalizedX = (wx - this.minX) / this.rangeX;
            double? normalizedY = (wy - this.minY) / this.rangeY;
            // Lifted arithmetic turns a null input into a null result, and this check returns
            // false for it.
            if (!normalizedX.HasValue || !normalizedY.HasValue)
                return false;

            float xf = (float)(normalizedX.Value * width);
            float yf = (float)(height - normalizedY.Value * height);
            px = (int)Math.Floor(xf);
            py = (int)Math.Floor(yf);
            return true;
        }

        /// <summary>
        /// Paints nothing until SetGraph supplies the graph whose private state is drawn.
        /// </summary>
        private class RocPanel : Panel
        {
            private ROCGraph grap;
            public RocPanel() : base() { }

            protected override void OnPaint(PaintEventArgs e)
            {
                if (grap == null)
                    return;

                try
                {
                    var xBorder = grap.Border;
                    var plotWidth = Width - 2 * xBorder;
                    // The same Border is applied vertically and horizontally.
                    var plotHeight = Height - 2 * xBorder;

                    RocRenderer.Paint(e.Graphics, plotWidth, plotHeight, xBorder, grap.threshold,
                                                  grap.mode, grap.series, DefaultFont,
                                                  Enabled ? RocRenderer.ROCControlState.Normal : RocRenderer.ROCControlState.Disabled,
                                                  grap.rangeX, grap.rangeY, grap.minX, grap.minY);
                }
                catch { } //in case of GDI overload
            }

            internal void SetGraph(ROCGraph rOCGraph)
            {
                grap = rOCGraph;
                Invalidate();
            }
        }

        private TableLayoutPanel tableLayoutPanel1;
        private RocPanel panel2;
        private Panel panel1;
    }

    public class RocSeries
    {
        public string Name { get; set; }
        public Color Color { get; set; }
        /// <summary>
        /// May be null or empty. PanelMouseMove skips such series.
        /// </summary>
        public List<RocPoint> Points { get; set; }
    }

    /// <summary>
    /// Groups the same drawing inputs that ROCGraph passes to RocRenderer.Paint as separate
    /// arguments. The defaults are a 256x256 area, a 20-pixel border and unit ranges starting at 0.
    /// </summary>
    public class RocRendererParameters {
        public int? Threshold { get; set; }
        public ROCGraph.ROCMode Mode { get; set; }
        public List<RocSeries> Series { get; set; }
        public int Width { get; set; } = 256;
        public int Height { get; set; } = 256;
        public int Border { get; set; } = 20;
        public Font Font { get; set; }
        public RocRenderer.ROCControlState State { get; set; }
        public double RangeX { get; set; } = 1;
        public double RangeY { get; set; } = 1;
        public double MinX { get; set; }
        public double MinY { get; set; }
        /// <summary>
        /// Sets only the size, the series and the font. The other properties keep their initial
        /// values.
        /// </summary>
        public RocRendererParameters(int width, int height, List<RocSeries> series, Font font)
        {
            Width = width;
            Height = height;
            Series = series;
            Font = font;
        }
    }
}
