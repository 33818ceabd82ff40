// Stand-in for the framework's chart control (System.Windows.Forms.DataVisualization, see README):
// the Chart draws its first area plainly with System.Drawing - grid, axes with their labels,
// minimum, maximum and titles, the series as lines, step lines or columns - and the legend.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartPaintEventArgs : EventArgs
    {
        public ChartPaintEventArgs(ChartGraphics chartGraphics)
        {
            ChartGraphics = chartGraphics;
        }

        public ChartGraphics ChartGraphics { get; }
    }

    /// <summary>The graphics a chart draws with and its coordinates: relative ones are percent of the chart.</summary>
    public class ChartGraphics
    {
        private readonly Chart chart;

        internal ChartGraphics(Chart chart, Graphics graphics)
        {
            this.chart = chart;
            Graphics = graphics;
        }

        public Graphics Graphics { get; }

        public double GetPositionFromAxis(string chartAreaName, AxisName axis, double axisValue)
        {
            return axis == AxisName.X || axis == AxisName.X2
                ? 100.0 * chart.PixelX(axisValue) / Math.Max(1, chart.Width)
                : 100.0 * chart.PixelY(chart.AreaOf(chartAreaName).AxisY, axisValue) / Math.Max(1, chart.Height);
        }

        public PointF GetAbsolutePoint(PointF point)
        {
            return new PointF(point.X * chart.Width / 100f, point.Y * chart.Height / 100f);
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] Palette = { Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105) };
        // The elements carry no change notices: the chart is redrawn a few times a second instead.
        private readonly Timer redraw = new Timer { Interval = 250 };
        private RectangleF plot;

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            redraw.Tick += (s, e) => { if (Visible) Invalidate(); };
            redraw.Start();
        }

        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public LegendCollection Legends { get; } = new LegendCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public bool SuppressExceptions { get; set; }

        /// <summary>Raised after the grid and axes are drawn, before the series.</summary>
        public event EventHandler<ChartPaintEventArgs> PrePaint;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal ChartArea AreaOf(string name) => ChartAreas.FirstOrDefault(a => a.Name == name) ?? ChartAreas[0];

        internal float PixelX(double value)
        {
            var axis = ChartAreas[0].AxisX;
            return plot.Left + (float)((value - axis.From) / (axis.To - axis.From) * plot.Width);
        }

        internal float PixelY(Axis axis, double value)
        {
            return plot.Bottom - (float)((value - axis.From) / (axis.To - axis.From) * plot.Height);
        }

        private Color ColorOf(Series series) => series.Color.IsEmpty ? Palette[Series.IndexOf(series) % Palette.Length] : series.Color;

        private IEnumerable<Series> Drawn => Series.Where(s => s.Enabled);

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            if (ChartAreas.Count > 0)
            {
                var area = ChartAreas[0];
                var bounds = new RectangleF(0, 0, Width, Height);
                if (Legends.Count > 0)
                    bounds = DrawLegend(g, Legends[0], bounds);
                bool secondary = Drawn.Any(s => s.YAxisType == AxisType.Secondary);
                var outer = area.Position.Within(bounds);
                var margins = new RectangleF(outer.X + 45 + (area.AxisY.Title != "" ? 18 : 0), outer.Y + 8, 0, 0);
                float right = secondary ? 45 + (area.AxisY2.Title != "" ? 18 : 0) : 12, bottom = 22 + (area.AxisX.Title != "" ? 18 : 0);
                plot = area.InnerPlotPosition.Auto
                    ? new RectangleF(margins.X, margins.Y, Math.Max(1, outer.Right - right - margins.X), Math.Max(1, outer.Bottom - bottom - margins.Y))
                    : area.InnerPlotPosition.Within(outer);

                bool columns = Drawn.Any(s => s.ChartType == SeriesChartType.Column && s.Points.Count > 0);
                var xs = Drawn.SelectMany(s => s.Points).Select(p => p.XValue).ToList();
                Range(area.AxisX, xs, columns ? 1 : 0, false);
                Range(area.AxisY, Drawn.Where(s => s.YAxisType == AxisType.Primary).SelectMany(s => s.Points).Select(p => p.YValues[0]).ToList(), 0, true);
                Range(area.AxisY2, Drawn.Where(s => s.YAxisType == AxisType.Secondary).SelectMany(s => s.Points).Select(p => p.YValues[0]).ToList(), 0, true);
                DrawAxis(g, area.AxisX, AxisName.X);
                DrawAxis(g, area.AxisY, AxisName.Y);
                if (secondary)
                    DrawAxis(g, area.AxisY2, AxisName.Y2);

                PrePaint?.Invoke(this, new ChartPaintEventArgs(new ChartGraphics(this, g)));
                var clip = g.Clip;
                g.SetClip(plot);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                var columnSeries = Drawn.Where(s => s.ChartType == SeriesChartType.Column).ToList();
                foreach (var series in Drawn)
                {
                    var axisY = series.YAxisType == AxisType.Secondary ? area.AxisY2 : area.AxisY;
                    if (series.ChartType == SeriesChartType.Column)
                        DrawColumns(g, series, axisY, columnSeries.IndexOf(series), columnSeries.Count, xs);
                    else
                        DrawLine(g, series, axisY);
                }
                g.SmoothingMode = SmoothingMode.Default;
                g.Clip = clip;
            }
            base.OnPaint(e);
        }

        /// <summary>The range drawn: the axis's own minimum and maximum, else the data's (a value axis from zero), and a round step.</summary>
        private static void Range(Axis axis, List<double> values, double pad, bool fromZero)
        {
            double min = values.Count > 0 ? values.Min() - pad : 0, max = values.Count > 0 ? values.Max() + pad : 1;
            if (fromZero)
                min = Math.Min(0, min);
            axis.From = double.IsNaN(axis.Minimum) ? min : axis.Minimum;
            axis.To = double.IsNaN(axis.Maximum) ? max : axis.Maximum;
            double raw = (axis.To - axis.From) / 5;
            if (!(raw > 0))
            {
                axis.To = axis.From + 1;
                raw = 0.2;
            }
            double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double step = raw <= power ? power : raw <= 2 * power ? 2 * power : raw <= 5 * power ? 5 * power : 10 * power;
            if (double.IsNaN(axis.Maximum) && !double.IsNaN(step))
                axis.To = axis.From + Math.Ceiling((axis.To - axis.From) / step) * step;
            axis.Step = axis.Interval > 0 ? axis.Interval : step;
        }

        private void DrawAxis(Graphics g, Axis axis, AxisName name)
        {
            var font = axis.LabelStyle.Font;
            var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            double first = Math.Ceiling(axis.From / axis.Step - 1e-9) * axis.Step;
            using (var grid = new Pen(axis.MajorGrid.LineColor))
            {
                for (int i = 0; i <= 200 && first + i * axis.Step <= axis.To + 1e-9; i++)
                {
                    double value = first + i * axis.Step;
                    string text = value.ToString(axis.LabelStyle.Format, CultureInfo.CurrentCulture);
                    var size = g.MeasureString(text, font);
                    if (name == AxisName.X)
                    {
                        float x = PixelX(value);
                        if (axis.MajorGrid.Enabled)
                            g.DrawLine(grid, x, plot.Top, x, plot.Bottom);
                        g.DrawString(text, font, Brushes.Black, new RectangleF(x - 40, plot.Bottom + 2, 80, size.Height), format);
                    }
                    else
                    {
                        float y = PixelY(axis, value);
                        if (axis.MajorGrid.Enabled)
                            g.DrawLine(grid, plot.Left, y, plot.Right, y);
                        float x = name == AxisName.Y ? plot.Left - 3 - size.Width : plot.Right + 3;
                        g.DrawString(text, font, Brushes.Black, x, y - size.Height / 2);
                    }
                }
            }
            if (axis.LineWidth > 0)
                using (var line = new Pen(axis.LineColor, axis.LineWidth))
                    if (name == AxisName.X)
                        g.DrawLine(line, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                    else
                        g.DrawLine(line, name == AxisName.Y ? plot.Left : plot.Right, plot.Top, name == AxisName.Y ? plot.Left : plot.Right, plot.Bottom);
            if (string.IsNullOrEmpty(axis.Title))
                return;
            format.Alignment = axis.TitleAlignment;
            if (name == AxisName.X)
            {
                g.DrawString(axis.Title, Font, Brushes.Black, new RectangleF(plot.Left, plot.Bottom + 20, plot.Width, 18), format);
                return;
            }
            var state = g.Save();
            g.TranslateTransform(name == AxisName.Y ? plot.Left - 52 : plot.Right + 52, plot.Top + plot.Height / 2);
            g.RotateTransform(name == AxisName.Y ? -90 : 90);
            g.DrawString(axis.Title, Font, Brushes.Black, new RectangleF(-plot.Height / 2, -9, plot.Height, 18), format);
            g.Restore(state);
        }

        private void DrawLine(Graphics g, Series series, Axis axisY)
        {
            using (var pen = new Pen(ColorOf(series), Math.Max(1, series.BorderWidth)))
            {
                if (series.BorderDashStyle == ChartDashStyle.Dash)
                    pen.DashStyle = DashStyle.Dash;
                var line = new List<PointF>();
                foreach (var point in series.Points.Append(null))
                {
                    if (point == null || point.IsEmpty)
                    {
                        if (line.Count > 1)
                            g.DrawLines(pen, line.ToArray());
                        line.Clear();
                        continue;
                    }
                    var p = new PointF(PixelX(point.XValue), PixelY(axisY, point.YValues[0]));
                    if (series.ChartType == SeriesChartType.StepLine && line.Count > 0)
                        line.Add(new PointF(p.X, line[line.Count - 1].Y));
                    line.Add(p);
                }
            }
        }

        /// <summary>Columns of several series stand side by side within 0.8 of the smallest step between x values.</summary>
        private void DrawColumns(Graphics g, Series series, Axis axisY, int index, int count, List<double> xs)
        {
            var distinct = xs.Distinct().OrderBy(x => x).ToList();
            double spacing = distinct.Count > 1 ? distinct.Zip(distinct.Skip(1), (a, b) => b - a).Min() : 1;
            float group = (float)(0.8 * spacing * plot.Width / (ChartAreas[0].AxisX.To - ChartAreas[0].AxisX.From)), width = group / count;
            float zero = PixelY(axisY, Math.Max(axisY.From, 0));
            using (var brush = new SolidBrush(ColorOf(series)))
                foreach (var point in series.Points.Where(p => !p.IsEmpty))
                {
                    float x = PixelX(point.XValue) - group / 2 + index * width, y = PixelY(axisY, point.YValues[0]);
                    g.FillRectangle(brush, x, Math.Min(y, zero), width, Math.Abs(zero - y));
                }
        }

        /// <summary>Draws the legend at its docking side and returns the room left for the area.</summary>
        private RectangleF DrawLegend(Graphics g, Legend legend, RectangleF bounds)
        {
            var entries = Series.Where(s => s.IsVisibleInLegend && s.Enabled && !string.IsNullOrEmpty(s.Name)).ToList();
            if (entries.Count == 0)
                return bounds;
            var sizes = entries.Select(s => g.MeasureString(s.Name, Font) + new SizeF(26, 0)).ToList();
            float height = sizes.Max(s => s.Height) + 4;
            bool row = legend.Docking == Docking.Top || legend.Docking == Docking.Bottom;
            float total = row ? sizes.Sum(s => s.Width) : sizes.Max(s => s.Width);
            float x = row ? bounds.X + (bounds.Width - total) * (int)legend.Alignment / 2f : legend.Docking == Docking.Left ? bounds.X : bounds.Right - total;
            float y = legend.Docking == Docking.Top ? bounds.Y : legend.Docking == Docking.Bottom ? bounds.Bottom - height : bounds.Y + (bounds.Height - height * entries.Count) * (int)legend.Alignment / 2f;
            for (int i = 0; i < entries.Count; i++)
            {
                var series = entries[i];
                using (var brush = new SolidBrush(ColorOf(series)))
                    if (series.ChartType == SeriesChartType.Column)
                        g.FillRectangle(brush, x + 4, y + height / 2 - 5, 16, 10);
                    else
                        g.FillRectangle(brush, x + 2, y + height / 2 - 1, 20, Math.Max(2, series.BorderWidth));
                g.DrawString(series.Name, Font, Brushes.Black, x + 24, y + 2);
                if (row)
                    x += sizes[i].Width;
                else
                    y += height;
            }
            return legend.Docking == Docking.Top ? new RectangleF(bounds.X, bounds.Y + height, bounds.Width, bounds.Height - height)
                : legend.Docking == Docking.Bottom ? new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height - height)
                : legend.Docking == Docking.Left ? new RectangleF(bounds.X + total, bounds.Y, bounds.Width - total, bounds.Height)
                : new RectangleF(bounds.X, bounds.Y, bounds.Width - total, bounds.Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                redraw.Dispose();
            base.Dispose(disposing);
        }
    }
}
