/*
 * Draws training, validation, previous-run ("ghost") and loss curves on a Windows Forms chart and
 * lets the user choose how the iteration axis is framed. Callers fill the four point lists, call
 * PrepareCharts once, then ask for redraws through DelayedUpdateSeriesChart, whose 150 ms timer
 * merges a burst of requests into one UpdateSeriesChart. UpdateSeriesChart sets the X window from
 * the selected view mode, keeps only the points near that window, converts values through GetValue
 * and thins lists of 500 or more points in ReduceChart, where a per-series ReducedPath cache lets
 * the older 90 percent of a curve be reused while the axes stay put. Mouse drag, wheel, scroll bar
 * and option controls change the shared offset and zoom fields and then schedule a redraw.
 */
using TallaRo.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Cursors = TallaRo.Studio.Cursors;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    internal partial class ProgressChartControl : UserControl
    {
        /// <summary>
        /// One cache per plotted series; ReduceChart compares its stored point count and axis
        /// bounds with the current ones to decide whether to rebuild it. All four are disposed in
        /// the control's Dispose.
        /// </summary>
        private readonly ReducedPath lastTraining = new ReducedPath();
        private readonly ReducedPath lastValidation = new ReducedPath();
        private readonly ReducedPath lastGhost = new ReducedPath();
        private readonly ReducedPath lastLoss = new ReducedPath();

        /// <summary>
        /// Alpha 3 out of 255, so the shading drawn by Chart_PrePaint is barely visible and does
        /// not hide the curves.
        /// </summary>
        private readonly SolidBrush grayBrush = new SolidBrush(Color.FromArgb(3, Color.Gray));

        /// <summary>
        /// Used one-shot: its Tick handler stops it before redrawing, so each burst of requests
        /// produces a single tick.
        /// </summary>
        private readonly Timer delayTimer = new Timer();

        private Series trainingSeries;
        private Series validationSeries;
        private Series ghostSeries;
        /// <summary>
        /// Created by PrepareCharts rather than the constructor; each holds one empty point at the
        /// last iteration, one on the primary and one on the secondary Y axis.
        /// </summary>
        private Series emptySeries;
        private Series emptySeries2;
        private Series lossSeries;
        private ScoreType scoreType;

        /// <summary>
        /// Drag state: set on left mouse down, read by MouseMove and cleared on MouseUp.
        /// </summary>
        private Point startPoint;
        private bool buttonDown;

        /// <summary>
        /// Width of the free-view window in iterations; kept as a double so repeated 10 percent
        /// wheel steps accumulate, and read through Math.Ceiling.
        /// </summary>
        private double freeViewZoom = 5.0;
        /// <summary>
        /// Committed left edge of the free-view window; only changed on mouse up or by the scroll
        /// bar.
        /// </summary>
        private int freeViewOffset;
        /// <summary>
        /// Pending shift during a drag; UpdateSeriesChart adds it to freeViewOffset, and MouseUp
        /// folds it in and resets it to 0.
        /// </summary>
        private int previewOffset;

        /// <summary>
        /// Unrounded wheel zoom for the last-iterations view, so successive steps compound: 5
        /// becomes 5.5 after one notch and 6.05 after two, while the count control is read through
        /// an int cast as 5 and then 6.
        /// </summary>
        private double visibleIterationsPreciseNumber = 5.0;

        private int? totalIterations;

        internal enum ViewMode
        {
            LastIterations,
            OnlyProgress,
            AllIterations,
            FreeView
        }
        
        /// <summary>
        /// Read from the radio buttons in this order; when none of the other three is checked the
        /// last-iterations view is assumed.
        /// </summary>
        private ViewMode View
        {
            get
            {
                if (allIterationsRadio.Checked)
                    return ViewMode.AllIterations;
                if (onlyDoneRadioBox.Checked)
                    return ViewMode.OnlyProgress;
                if (panAndZoomRadio.Checked)
                    return ViewMode.FreeView;
                return ViewMode.LastIterations;
            }
        }

        /// <summary>
        /// Stands in the constant from StoppingConditions when the total is unknown, so axis,
        /// scroll and count limits always get a finite maximum.
        /// </summary>
        private int FiniteTotalIterations => totalIterations ?? StoppingConditions.LARGE_NUMBER_OF_ITERATIONS;

        public int? TotalIteration
        {
            set { totalIterations = value; }
        }

        /// <summary>
        /// UpdateSeriesChart calls Where on all four lists, so each must be assigned before the
        /// first redraw.
        /// </summary>
        public List<PointD> TrainingPoints { get; set; }
        public List<PointD> ValidationPoints { get; set; }
        public List<PointD> GhostPoints { get; set; }
        public List<PointD> LossPoints { get; set; }
        /// <summary>
        /// When set, Chart_PrePaint shades the plot from iteration 0 up to this iteration.
        /// </summary>
        public int? ResumeRange { get; set; }

        /// <summary>
        /// The setter keeps the scroll bar's LargeChange equal to the window width rounded up, e.g.
        /// a zoom of 7.2 gives 8.
        /// </summary>
        private double FreeViewZoom
        {
            get => freeViewZoom;
            set
            {
                freeViewZoom = value;
                scroll.LargeChange = (int)Math.Ceiling(value);
            }
        }

        /// <summary>
        /// Showing or hiding the settings panel also switches the link text, so the two never
        /// disagree.
        /// </summary>
        private bool RighPanelVisible
        {
            get { return rightPanel.Visible; }
            set
            {
                rightPanel.Visible = value;
                linkDetails.Text = value ? Translator.Tr("Hide Chart Settings") : Translator.Tr("Show Chart Settings");
            }
        }
        
        public ProgressChartControl()
        {
            InitializeComponent();

            // These names are only initial; InitSeriesLabel later renames the first three to
            // translated legend text.
            this.trainingSeries = this.chart.Series.Add("Training");
            this.validationSeries = this.chart.Series.Add("Validation");
            this.ghostSeries = this.chart.Series.Add("Previous");
            this.lossSeries = this.chart.Series.Add("Loss");
            // Loss is plotted against the secondary Y axis, configured below with its own title
            // and no grid.
            this.lossSeries.YAxisType = AxisType.Secondary;

            this.RighPanelVisible = false;

            // Wheel handling is attached here because the designer wires only size and button
            // events.
            this.chart.MouseWheel += chart_OnMouseWheel;
            // Set through the property so the scroll bar's LargeChange is initialised to match.
            FreeViewZoom = 5;
            delayTimer.Interval = 150;
            delayTimer.Tick += (a, b) =>
            {
                delayTimer.Stop();
                UpdateSeriesChart();
            };
            
            this.chart.PrePaint += this.Chart_PrePaint;

            var axis_y = this.chart.ChartAreas[0].AxisY;
            var axis_y2 = this.chart.ChartAreas[0].AxisY2;
            axis_y2.Title = "Loss";
            axis_y2.TitleAlignment = StringAlignment.Center;
            axis_y2.LineWidth = 0;
            axis_y2.MajorGrid.Enabled = false;
            axis_y2.MinorGrid.Enabled = false;
            axis_y2.LabelStyle.Angle = 0;
            axis_y2.LabelStyle.Font = axis_y.LabelStyle.Font;

            // Lets the chart ignore its own exceptions instead of throwing them, e.g. while axis
            // limits are briefly inconsistent.
            this.chart.SuppressExceptions = true;
            this.chart.ChartAreas[0].Position.Width = 86f;
            this.chart.ChartAreas[0].Position.Height = 87f;
            this.chart.ChartAreas[0].Position.X = 5f;
        }

        /// <summary>
        /// Converts the shaded range from axis values to relative chart positions and then to
        /// pixels; the X range is clipped to the visible axis, e.g. with an axis of 100 to 300 and
        /// ResumeRange 150 only 100 to 150 is filled.
        /// </summary>
        private void Chart_PrePaint(object sender, ChartPaintEventArgs e)
        {
            if (!this.ResumeRange.HasValue)
                return;
            var area = this.chart.ChartAreas[0];
            var x_max = (float)e.ChartGraphics.GetPositionFromAxis(area.Name, AxisName.X, Math.Min(area.AxisX.Maximum, this.ResumeRange.Value));
            var x_min = (float)e.ChartGraphics.GetPositionFromAxis(area.Name, AxisName.X, Math.Max(area.AxisX.Minimum, 0));
            // Pixel Y grows downward, so the axis minimum gives the bottom edge and the maximum
            // the top edge.
            var y_max = (float)e.ChartGraphics.GetPositionFromAxis(area.Name, AxisName.Y, area.AxisY.Minimum);
            var y_min = (float)e.ChartGraphics.GetPositionFromAxis(area.Name, AxisName.Y, area.AxisY.Maximum);
            var graphPoint1 = new PointF(x_min, y_min);
            var graphPoint2 = new PointF(x_max, y_max);
            var actualPoint1 = e.ChartGraphics.GetAbsolutePoint(graphPoint1);
            var actualPoint2 = e.ChartGraphics.GetAbsolutePoint(graphPoint2);
            e.ChartGraphics.Graphics.FillRectangle(this.grayBrush, new RectangleF(actualPoint1.X, actualPoint1.Y, actualPoint2.X - actualPoint1.X, actualPoint2.Y - actualPoint1.Y));
        }


        /// <summary>
        /// InitSeriesLabel runs first because series names are the legend text and depend on the
        /// current score type.
        /// </summary>
        public void Retranslate()
        {
            InitSeriesLabel();
            allIterationsRadio.Text = Translator.Tr("All iterations");
            onlyLastIterationsRadio.Text = Translator.Tr("Only last iterations");
            onlyDoneRadioBox.Text = Translator.Tr("Whole progress");
            panAndZoomRadio.Text = Translator.Tr("Pan && Zoom");
            viewGroupBox.Text = Translator.Tr("View");
            autoYZoomCheckBox.Text = Translator.Tr("Automatic zoom (Y axis)");
            visibleIterationsLabel.Text = Translator.Tr("Count") + ":";
            
            this.toolTip.SetToolTip(autoYZoomCheckBox, Translator.Tr("Automatic scaling view to visible values."));
            this.toolTip.SetToolTip(panAndZoomRadio, Translator.Tr("Not constrained changing charts view."));
            this.toolTip.SetToolTip(allIterationsRadio, Translator.Tr("Shows results for all iteration range."));
            this.toolTip.SetToolTip(onlyDoneRadioBox, Translator.Tr("Shows only results for current progress."));
            this.toolTip.SetToolTip(onlyLastIterationsRadio, Translator.Tr("Reduces view to selected number of last iterations."));

            previousResultRadio.Text = Translator.Tr("Show previous results");
        }

        /// <summary>
        /// Resets the X axis and empties the chart series; the point lists and the ReducedPath
        /// caches are left as they are.
        /// </summary>
        public void Clear()
        {
            int maximum;
            if (View == ViewMode.LastIterations)
                maximum = (int)visibleIterationsNumber.Value;
            else
                maximum = FiniteTotalIterations;

            this.chart.ChartAreas[0].AxisX.Maximum = maximum;
            this.chart.ChartAreas[0].AxisX.Minimum = 0;

            this.trainingSeries.Points.Clear();
            this.ghostSeries.Points.Clear();
            this.validationSeries.Points.Clear();
            this.lossSeries.Points.Clear();
        }
        /// <summary>
        /// Sets up axes, titles, formats and series styles for the current score type;
        /// UpdateSeriesChart later replaces the X range.
        /// </summary>
        public void PrepareCharts()
        {
            int total = FiniteTotalIterations;

            var maxAreaX = this.chart.ChartAreas[0];
            AdjustBarCount(total);
            this.chart.Legends[0].Docking = Docking.Bottom;
            this.chart.Legends[0].LegendStyle = LegendStyle.Row;


            // Only the all-iterations view starts at the full total; every other mode starts with
            // the width from the count control.
            int maximum;
            if (View == ViewMode.LastIterations)
                maximum = (int)visibleIterationsNumber.Value;
            else if (View == ViewMode.AllIterations)
                maximum = total;
            else
                maximum = (int)visibleIterationsNumber.Value;

            maxAreaX.AxisX.Maximum = maximum;
            maxAreaX.AxisX.Minimum = 0;
            maxAreaX.AxisX.MajorGrid.LineColor = Color.LightGray;

            if (scoreType == ScoreType.Accuracy)
                maxAreaX.AxisY.Title = Translator.Tr("Accuracy") + " [%]";
            else if (scoreType == ScoreType.Error)
                maxAreaX.AxisY.Title = Translator.Tr("Error");
            else if (scoreType == ScoreType.LogError)
                maxAreaX.AxisY.Title = Translator.Tr("Logarithmic Error");
            maxAreaX.AxisX.Title = Translator.Tr("Iteration");

            // Accuracy is shown as a percentage (GetValue multiplies by 100), so its fixed range
            // is 0 to 100 while error types use 0 to 1.
            if (scoreType == ScoreType.Error || scoreType == ScoreType.LogError)
                maxAreaX.AxisY.Maximum = 1;
            else
                maxAreaX.AxisY.Maximum = 1 * 100;
            maxAreaX.AxisY.Minimum = 0;

            if (scoreType == ScoreType.Error || scoreType == ScoreType.LogError)
                maxAreaX.AxisY.LabelStyle.Format = "F3";
            else
                maxAreaX.AxisY.LabelStyle.Format = "F1";
            maxAreaX.AxisX.LabelStyle.Format = "#";

            maxAreaX.AxisY.MajorGrid.LineColor = Color.LightGray;


            trainingSeries.ChartType = SeriesChartType.Line;
            trainingSeries.IsVisibleInLegend = true;
            trainingSeries.BorderWidth = 2.Rescale();
            validationSeries.ChartType = SeriesChartType.StepLine;
            validationSeries.IsVisibleInLegend = true;
            validationSeries.BorderWidth = 2.Rescale();
            this.lossSeries.ChartType = SeriesChartType.Line;
            this.lossSeries.IsVisibleInLegend = true;
            this.lossSeries.BorderWidth = 1.Rescale();
            this.lossSeries.Color = Color.IndianRed;
            this.ghostSeries.ChartType = SeriesChartType.StepLine;
            this.ghostSeries.Color = Color.Gray;
            this.ghostSeries.BorderWidth = 2.Rescale();
            this.ghostSeries.BorderDashStyle = ChartDashStyle.Dash;
            this.ghostSeries.IsVisibleInLegend = false;
            this.emptySeries = this.chart.Series.Add("");
            emptySeries.IsVisibleInLegend = false;
            this.emptySeries2 = this.chart.Series.Add("");
            this.emptySeries2.IsVisibleInLegend = false;
            emptySeries2.YAxisType = AxisType.Secondary;

            // Marked empty so nothing is drawn at the last iteration, total - 1.
            var dp = new DataPoint(total - 1, 1)
            {
                IsEmpty = true
            };
            emptySeries.Points.Add(dp);
            var dp2 = new DataPoint(total - 1, 1)
            {
                IsEmpty = true
            };
            emptySeries2.Points.Add(dp2);
        }

        /// <summary>
        /// Only the training, validation and ghost names change with the score type; the loss
        /// series keeps its name.
        /// </summary>
        public void InitSeriesLabel()
        {
            string valint, trint, ghost;
            if (this.scoreType == ScoreType.Accuracy)
            {
                valint = Translator.Tr("Validation accuracy");
                trint = Translator.Tr("Training accuracy");
                ghost = Translator.Tr("Previous validation accuracy");
            }
            else
            {
                valint = Translator.Tr("Validation error");
                trint = Translator.Tr("Training error");
                ghost = Translator.Tr("Previous validation error");
            }
            this.trainingSeries.Name = trint;
            this.validationSeries.Name = valint;
            this.ghostSeries.Name = ghost;

        }

        /// <summary>
        /// Fits the primary Y axis to the values already in the series, which GetValue has
        /// converted, and does nothing while the training series is empty.
        /// </summary>
        private void AdjustChartScale()
        {
            if (!this.trainingSeries.Points.Any())
                return;
            var maximum = this.trainingSeries.Points.Max(p => p.YValues[0]);
            var minimum = this.trainingSeries.Points.Min(p => p.YValues[0]);
            // For error scores on a window starting at 0, a peak inside the first 6 training
            // points (15 for LogError) is capped at their smallest value. Example: first values
            // 0.9, 0.5, 0.4, 0.35, 0.3, 0.3 give minmax 0.9 and maxmax 0.3; maximum 0.9 is not
            // above 0.9, so maximum becomes 0.3.
            if (scoreType != ScoreType.Accuracy && this.chart.ChartAreas[0].AxisX.Minimum == 0)
            {
                int sample = 6;
                if (this.scoreType == ScoreType.LogError)
                    sample = 15;
                var maxmax = this.trainingSeries.Points.Take(sample).Select(e => e.YValues[0]).Min();
                var minmax = this.trainingSeries.Points.Take(sample).Select(e => e.YValues[0]).Max();
                if (maximum <= minmax)
                    maximum = Math.Min(maximum, GetValue(maxmax));
            }
            if (this.validationSeries.Points.Any())
            {
                maximum = Math.Max(maximum, this.validationSeries.Points.Max(p => p.YValues[0]));
                minimum = Math.Min(minimum, this.validationSeries.Points.Min(p => p.YValues[0]));
            }

            if (this.ghostSeries.Points.Any() && this.previousResultRadio.Checked)
            {
                maximum = Math.Max(maximum, this.ghostSeries.Points.Max(p => p.YValues[0]));
                minimum = Math.Min(minimum, this.ghostSeries.Points.Min(p => p.YValues[0]));
            }

            // Loss values also take part in this primary-axis range.
            if (this.lossSeries.Points.Any())
            {
                maximum = Math.Max(maximum, this.lossSeries.Points.Max(p => p.YValues[0]));
                minimum = Math.Min(minimum, this.lossSeries.Points.Min(p => p.YValues[0]));
            }
            // Accuracy keeps 100 at the top and rounds 90 percent of the minimum down to one
            // decimal: minimum 87.3 gives 785.7, cast to 785, so 78.5. Error types get 0 to 110
            // percent of the maximum, e.g. 0.3 gives 0.33.
            if (scoreType == ScoreType.Accuracy)
            {
                this.chart.ChartAreas[0].AxisY.Minimum = (int)(0.9 * minimum * 10) / 10.0;
                this.chart.ChartAreas[0].AxisY.Maximum = 100;
            }
            else
            {
                this.chart.ChartAreas[0].AxisY.Maximum = 1.1 * maximum;
                this.chart.ChartAreas[0].AxisY.Minimum = 0;
            }
        }

        /// <summary>
        /// A request while the timer runs is absorbed and does not restart it, so the redraw
        /// happens 150 ms after the first request of a burst.
        /// </summary>
        public void DelayedUpdateSeriesChart()
        {
            if (!delayTimer.Enabled)
                delayTimer.Start();
        }

        /// <summary>
        /// Clears all four series up front, picks the X window, filters and thins the point lists,
        /// then refills the series and optionally refits Y.
        /// </summary>
        private void UpdateSeriesChart()
        {
            this.trainingSeries.Points.Clear();
            this.validationSeries.Points.Clear();
            this.ghostSeries.Points.Clear();
            this.lossSeries.Points.Clear();
            double minimalValueToShow = 0;
            var chartArea = this.chart.ChartAreas[0];
            if (View == ViewMode.FreeView)
            {
                // Window start is committed plus pending offset capped at total - 1, and its width
                // is the zoom rounded up, capped at the total. Example: total 100, offset 90,
                // pending 5, zoom 12.3 gives 95 to min(100, 108) = 100.
                minimalValueToShow = Math.Min(this.FiniteTotalIterations - 1, this.freeViewOffset + this.previewOffset);
                chartArea.AxisX.Minimum = minimalValueToShow;
                chartArea.AxisX.Maximum = Math.Min(this.FiniteTotalIterations, minimalValueToShow + (int)Math.Ceiling(this.FreeViewZoom));
            }
            else
            {
                // Ends the window one past the latest training point. Example: last X 37.4 and
                // count 10 give ceil 38 - 10 = 28 as minimum and 28 + 10 + 1 = 39 as maximum; the
                // start never drops below 0.
                if (View == ViewMode.LastIterations && this.TrainingPoints.Any())
                {
                    var tmpMinimalValueToShow = 0;
                    minimalValueToShow = Math.Max(tmpMinimalValueToShow, Math.Ceiling(this.TrainingPoints.Last().X) - (int)this.visibleIterationsNumber.Value);
                    chartArea.AxisX.Minimum = minimalValueToShow;
                    chartArea.AxisX.Maximum = minimalValueToShow + ((int)this.visibleIterationsNumber.Value) + 1;
                }
                else if (View == ViewMode.LastIterations && this.ValidationPoints.Any())
                {
                    var tmpMinimalValueToShow = 0;
                    minimalValueToShow = Math.Max(tmpMinimalValueToShow, Math.Ceiling(this.ValidationPoints.Last().X) - (int)this.visibleIterationsNumber.Value);
                    chartArea.AxisX.Minimum = minimalValueToShow;
                    chartArea.AxisX.Maximum = minimalValueToShow + ((int)this.visibleIterationsNumber.Value) + 1;
                }
                else
                {
                    // Reached with both lists empty in the last-iterations view (0 to count), in
                    // the whole-progress view (0 to the last training X, truncated, or the total
                    // when there is none) and in the all-iterations view (0 to the total).
                    int maximum = this.FiniteTotalIterations;

                    if (View == ViewMode.LastIterations)
                        maximum = (int)this.visibleIterationsNumber.Value;
                    else if (View == ViewMode.OnlyProgress && this.TrainingPoints.Any())
                        maximum = (int)this.TrainingPoints.Last().X;

                    chartArea.AxisX.Minimum = 0;
                    chartArea.AxisX.Maximum = maximum;
                }
            }

            // Tick spacing follows the width of the window just chosen.
            var barCount = (int)(chartArea.AxisX.Maximum - chartArea.AxisX.Minimum);
            AdjustBarCount(barCount);

            // Keeps one iteration before the window and one past its maximum so lines run through
            // the plot edges instead of stopping short.
            double maxValue = chartArea.AxisX.Maximum + 1;
            var trPoints = this.TrainingPoints.Where(t => t.X >= minimalValueToShow - 1 && t.X < maxValue).ToList();
            var valPoints = this.ValidationPoints.Where(t => t.X >= minimalValueToShow - 1 && t.X < maxValue).ToList();
            var gPoints = this.GhostPoints.Where(t => t.X >= minimalValueToShow - 1 && t.X < maxValue).ToList();
            var lossPoints = this.LossPoints.Where(t => t.X >= minimalValueToShow - 1 && t.X < maxValue).ToList();

            // ReduceChart rewrites each list in place; if any call throws, the method returns with
            // the series already cleared, leaving the chart empty until the next redraw.
            try
            {
                ReduceChart(trPoints, false, this.lastTraining);
                ReduceChart(valPoints, true, this.lastValidation);
                ReduceChart(gPoints, true, this.lastGhost);
                ReduceChart(lossPoints, true, this.lastLoss);
            }
            catch (Exception)
            {
                return;
            }
            
            foreach (var p in trPoints)
                trainingSeries.Points.AddXY(p.X, p.Y);
            foreach (var p in valPoints)
                validationSeries.Points.AddXY(p.X, p.Y);
            foreach (var p in gPoints)
                this.ghostSeries.Points.AddXY(p.X, p.Y);
            foreach (var p in lossPoints)
                this.lossSeries.Points.AddXY(p.X, p.Y);

            // Runs after the series are filled because AdjustChartScale reads the series points,
            // not the source lists.
            if (this.autoYZoomCheckBox.Checked)
            {
                AdjustChartScale();
            }
        }

        [DebuggerDisplay("PointD {X} {Y}")]
        internal struct PointD
        {
            public double X { get; set; }
            public double Y { get; set; }

            public PointD(double x, double y)
            {
                Y = y;
                X = x;
            }
        }

        /// <summary>
        /// Holds a reduced path for the older part of a series together with the point count and
        /// the four axis bounds it was built with.
        /// </summary>
        private class ReducedPath : IDisposable
        {
            public int SourcePointsCount { get; set; }
            public double MinimumX { get; set; }
            public double MaximumX { get; set; }
            public double MinimumY { get; set; }
            public double MaximumY { get; set; }
            public BravaRex.Path Path { get; set; } = new BravaRex.Path();

            public void Dispose()
            {
                Path?.Dispose();
            }
        }
        
        /// <summary>
        /// Lists under 500 points are only converted through GetValue. Larger lists are mapped to
        /// pixel coordinates, split into a cached prefix and a fresh tail, both passed to the
        /// library routine with tolerance delta, then mapped back to chart units.
        /// </summary>
        private void ReduceChart(List<PointD> points, bool stepChart, ReducedPath lastPath)
        {
            if (points.Count < 500)
            {
                var displayPoints = points.Select(p => new PointD(p.X, GetValue(p.Y))).ToList();
                points.Clear();
                points.AddRange(displayPoints);
                return;
            }
            // 90 percent rounded down to a multiple of 100: 1234 points give 1110, then 11, then
            // 1100, so the prefix length, and with it the cache key, changes only in steps of 100.
            int preCalculated = (int)(points.Count * 0.9f) / 100 * 100;

            var maxAreaX = this.chart.ChartAreas[0];
            var last = points.Last();
            var t1 = points.First();

            var toReduce = new List<PointD>();

            // Pixels per axis unit across the whole chart client area; point coordinates below are
            // measured from the axis minima in these units.
            var xScale = this.chart.ClientSize.Width / (maxAreaX.AxisX.Maximum - maxAreaX.AxisX.Minimum);
            var yScale = this.chart.ClientSize.Height / (maxAreaX.AxisY.Maximum - maxAreaX.AxisY.Minimum);

            foreach (var point in points)
            {
                var x = (point.X - maxAreaX.AxisX.Minimum) * xScale;
                var y = (GetValue(point.Y) - maxAreaX.AxisY.Minimum) * yScale;
                toReduce.Add(new PointD(x, y));
            }

            // Tolerance in pixels: 1, or 5 when an iteration spans fewer than 10 pixels, divided
            // by 10 for the step series (validation, ghost, loss), giving 0.1 or 0.5.
            var delta = 1f;
            if (xScale < 10)
                delta = 5;

            if (stepChart)
                delta /= 10;

            points.Clear();
            // The cache is rebuilt when the prefix length changed or any axis bound moved by more
            // than 0.01; otherwise the stored path is reused as is.
            if (lastPath.SourcePointsCount != preCalculated ||
                Math.Abs(lastPath.MinimumX - maxAreaX.AxisX.Minimum) > 0.01f ||
                Math.Abs(lastPath.MaximumX - maxAreaX.AxisX.Maximum) > 0.01f ||
                Math.Abs(lastPath.MinimumY - maxAreaX.AxisY.Minimum) > 0.01f ||
                Math.Abs(lastPath.MaximumY - maxAreaX.AxisY.Maximum) > 0.01f)
            {
                lastPath.Path.Clear();
                using (var toReducePart = new BravaRex.Path())
                {
                    for (var i = 0; i < preCalculated; i++)
                    {
                        var p = toReduce[i];
                        toReducePart.Add(new BravaRex.Point2D((float)p.X, (float)p.Y));
                    }
                    lastPath.SourcePointsCount = preCalculated;
                    lastPath.MinimumX = maxAreaX.AxisX.Minimum;
                    lastPath.MaximumX = maxAreaX.AxisX.Maximum;
                    lastPath.MinimumY = maxAreaX.AxisY.Minimum;
                    lastPath.MaximumY = maxAreaX.AxisY.Maximum;
                    BravaRexKit.SELRIREN.ReducePath(toReducePart, delta, lastPath.Path);
                }
            }
            // Cached prefix points are appended first, converted back to chart units.
            PathToPoints(points, xScale, yScale, maxAreaX, lastPath.Path);

            // The tail from the prefix length to the end is rebuilt on every call.
            using (var reduced = new BravaRex.Path())
            using (var toReducePart2 = new BravaRex.Path())
            {
                for (var i = preCalculated; i < toReduce.Count; i++)
                {
                    var p = toReduce[i];
                    toReducePart2.Add(new BravaRex.Point2D((float)p.X, (float)p.Y));
                }
                BravaRexKit.SELRIREN.ReducePath(toReducePart2, delta, reduced);
                PathToPoints(points, xScale, yScale, maxAreaX, toReducePart2);
            }

            // The first and last source points are re-added at both ends so the drawn curve keeps
            // its exact endpoints.
            points.Insert(0, new PointD(t1.X, GetValue(t1.Y)));
            points.Add(new PointD(last.X, GetValue(last.Y)));
        }

        /// <summary>
        /// Inverse of the pixel mapping in ReduceChart, appending each path point to the list in
        /// chart units.
        /// </summary>
        private static void PathToPoints(List<PointD> points, double xScale, double yScale, ChartArea area, BravaRex.Path reduced)
        {
            var reducedPoints = reduced.ToArray();
            foreach (var p in reducedPoints)
            {
                var x = p.X / xScale + area.AxisX.Minimum;
                var y = p.Y / yScale + area.AxisY.Minimum;
                points.Add(new PointD(x, y));
            }
        }

        /// <summary>
        /// Converts a raw score to plotted units: Accuracy 0.873 becomes 87.3, LogError 1 becomes
        /// ln 2, about 0.693, and Error is unchanged.
        /// </summary>
        private double GetValue(double rawValue)
        {
            if (scoreType == ScoreType.Accuracy)
                return rawValue * 100;
            if (scoreType == ScoreType.LogError)
                return Math.Log(rawValue + 1);
            return rawValue;
        }

        /// <summary>
        /// Picks one interval for grid, tick marks and labels from the window width: 10 gives 1, 30
        /// gives 2, 60 gives 5, 150 gives 10, 300 gives 20 and 1000 gives 100, so wide windows get
        /// about ten lines.
        /// </summary>
        private void AdjustBarCount(int barCount)
        {
            var maxAreaX = this.chart.ChartAreas[0];

            maxAreaX.AxisX.IsMarksNextToAxis = true;
            maxAreaX.AxisX.IntervalAutoMode = IntervalAutoMode.FixedCount;
            int intervar;
            if (barCount < 15)
            {
                intervar = 1;
            }
            else if (barCount <= 40)
            {
                intervar = 2;
            }
            else if (barCount <= 80)
            {
                intervar = 5;
            }
            else if (barCount <= 200)
            {
                intervar = 10;
            }
            else if (barCount <= 400)
            {
                intervar = 20;
            }
            else
            {
                intervar = barCount / 10;
            }

            maxAreaX.AxisX.MajorGrid.Interval = intervar;
            maxAreaX.AxisX.MajorTickMark.Interval = intervar;
            maxAreaX.AxisX.Interval = intervar;
        }

        /// <summary>
        /// PrepareCharts and InitSeriesLabel read scoreType, so their titles and names follow
        /// whatever was set before they run; checking the box here raises
        /// adjustCheck_CheckedChanged when it was unchecked.
        /// </summary>
        public void SetScoreType(ScoreType scoreType1)
        {
            this.scoreType = scoreType1;
            if (scoreType == ScoreType.Error || scoreType == ScoreType.LogError)
            {
                this.autoYZoomCheckBox.Checked = true;
            }
        }

        /// <summary>
        /// Checks and enables the box; its CheckedChanged handler then shows the ghost series and
        /// refits the Y axis.
        /// </summary>
        public void DisablePrevious()
        {
            this.previousResultRadio.Checked = true;
            this.previousResultRadio.Enabled = true;
        }

        public void ShowGhostSeries()
        {
            this.ghostSeries.IsVisibleInLegend = true;
        }
        
        /// <summary>
        /// Caps the count control and the scroll bar at the total; the all-iterations view can only
        /// be picked when the count is known.
        /// </summary>
        public void UpdateIterationCount(bool iterationCountHasValue)
        {
            this.visibleIterationsNumber.Maximum = this.FiniteTotalIterations;
            this.allIterationsRadio.Enabled = iterationCountHasValue;
            this.scroll.Maximum = this.FiniteTotalIterations;
        }

        /// <summary>
        /// The control value is clamped to its maximum while the precise field keeps the unclamped
        /// count; setting the value also raises ValueChanged, which schedules a second, delayed
        /// redraw.
        /// </summary>
        public void SetLastIterations(int count)
        {
            this.visibleIterationsNumber.Value = Math.Min(this.visibleIterationsNumber.Maximum, count);
            this.visibleIterationsPreciseNumber = count;
            this.onlyLastIterationsRadio.Checked = true;
            this.UpdateSeriesChart();
        }

        public void SetAlliterations()
        {
            this.allIterationsRadio.Checked = true;
            this.UpdateSeriesChart();
        }

        private void iterationNumber_ValueChanged(object sender, EventArgs e)
        {
            this.DelayedUpdateSeriesChart();
        }

        /// <summary>
        /// Reserves 60 pixels, after Rescale, for the Y labels, expressed as a percentage of chart
        /// width: at width 600 with 60 unchanged that is 10 percent, leaving 87 percent for the
        /// plot.
        /// </summary>
        private void chart_SizeChanged(object sender, EventArgs e)
        {
            var area = this.chart.ChartAreas[0];
            float left = (float)60.Rescale() / this.chart.Width * 100f;
            area.InnerPlotPosition.Height = 88;
            area.InnerPlotPosition.Width = 100 - left - 3;
            area.InnerPlotPosition.X = left;
            area.InnerPlotPosition.Y = 2.79255f;

        }

        private void chart_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            this.startPoint = e.Location;
            this.buttonDown = true;
            if (View == ViewMode.FreeView)
            {
                this.chart.Cursor = Cursors.ClosedHand;
            }
        }

        private void chart_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            if (!this.buttonDown)
                return;
            // Movements under 5 pixels are not treated as a drag.
            if (TallaRo.Geometry.PointToPointDistance(e.Location, this.startPoint) < 5)
                return;
            // The first real drag in another view switches to pan and zoom; from the
            // last-iterations view the current count is copied into the zoom so the window width
            // is kept.
            if (View != ViewMode.FreeView)
            {
                if (View == ViewMode.LastIterations)
                    this.FreeViewZoom = (double)this.visibleIterationsNumber.Value;
                this.panAndZoomRadio.Checked = true;
            }

            // Dragging left gives a positive difference and moves the window forward. Step size is
            // 20 pixels at 500 pixels of width; at width 1000 it is 40, so a 100-pixel drag gives
            // 2 steps, times max(1, 45 / 15) = 3 for zoom 45, i.e. 6 iterations.
            var xDiff = this.startPoint.X - e.X;
            var dis = 20f * (this.chart.Width / 500f);

            var tmpValue = (int)(xDiff / dis);
            this.previewOffset = (int)(tmpValue * Math.Max(1.0, this.freeViewZoom / 15.0));
            // Keeps the previewed window start from going below 0.
            if (this.previewOffset + this.freeViewOffset < 0)
                this.previewOffset = -this.freeViewOffset;

            DelayedUpdateSeriesChart();
        }

        private void chart_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            if (this.buttonDown)
            {
                if (View == ViewMode.FreeView)
                {
                    // Commits the drag; assigning scroll.Value raises ValueChanged, whose handler
                    // copies the clamped value back into freeViewOffset.
                    this.freeViewOffset = Math.Max(0, this.freeViewOffset + this.previewOffset);
                    this.scroll.Value = Math.Max(0, Math.Min(this.freeViewOffset, this.scroll.Maximum));
                    this.previewOffset = 0;
                    this.chart.Cursor = Cursors.OpenedHand;
                    DelayedUpdateSeriesChart();
                }
            }
            this.buttonDown = false;
        }

        private void chart_OnMouseWheel(object o, MouseEventArgs mouseEventArgs)
        {
            // Wheel toward the user gives a negative Delta and so positive notches, widening the
            // window by 10 percent each; e.g. Delta -120 with the usual 120 per notch gives 1
            // notch, turning 5 into 5.5.
            var notches = -mouseEventArgs.Delta / (double)SystemInformation.MouseWheelScrollDelta;
            if (View == ViewMode.LastIterations)
            {
                this.visibleIterationsPreciseNumber *= Math.Pow(1.1, notches);
                this.visibleIterationsPreciseNumber = Math.Max(1.0, Math.Min(this.FiniteTotalIterations, this.visibleIterationsPreciseNumber));
                // Setting the count raises ValueChanged, which schedules the redraw for this view.
                this.visibleIterationsNumber.Value = (decimal)this.visibleIterationsPreciseNumber;
            }
            if (View == ViewMode.FreeView)
            {
                var zoom = this.FreeViewZoom * Math.Pow(1.1, notches);
                zoom = Math.Max(1.0, Math.Min(this.FiniteTotalIterations, zoom));
                this.FreeViewZoom = zoom;
                DelayedUpdateSeriesChart();
            }
        }

        /// <summary>
        /// Only stores the offset; the next redraw request picks it up.
        /// </summary>
        private void scroll_Scroll(object sender, EventArgs e)
        {
            this.freeViewOffset = this.scroll.Value;
        }

        private void linkDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            RighPanelVisible = !RighPanelVisible;
        }

        /// <summary>
        /// Fires for the button being unchecked and the one being checked, so a switch calls this
        /// twice; the delay timer merges both into one redraw.
        /// </summary>
        private void viewParameter_Changed(object sender, EventArgs e)
        {
            DelayedUpdateSeriesChart();
            visibleIterationsLabel.Enabled = View == ViewMode.LastIterations;
            visibleIterationsNumber.Enabled = View == ViewMode.LastIterations;
            scrollPanel.Visible = View == ViewMode.FreeView;
            if (View == ViewMode.FreeView)
            {
                chart.Cursor = Cursors.OpenedHand;
            }
            else
            {
                chart.ResetCursor();
            }
            
        }

        private void previousResultRadio_CheckedChanged(object sender, EventArgs e)
        {
            this.ghostSeries.Enabled = this.previousResultRadio.Checked;
            this.AdjustChartScale();
        }

        /// <summary>
        /// Unchecking restores the fixed ranges set by PrepareCharts: 0 to 1 for error types and 0
        /// to 100 for accuracy.
        /// </summary>
        private void adjustCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (autoYZoomCheckBox.Checked)
            {
                this.AdjustChartScale();
            }
            else
            {
                if (scoreType == ScoreType.Error || scoreType == ScoreType.LogError)
                {
                    this.chart.ChartAreas[0].AxisY.Maximum = 1;
                    this.chart.ChartAreas[0].AxisY.Minimum = 0;
                }
                else
                {
                    this.chart.ChartAreas[0].AxisY.Maximum = 100;
                    this.chart.ChartAreas[0].AxisY.Minimum = 0;
                }
            }
        }

    }

}
