// Stand-in for the framework's chart control (System.Windows.Forms.DataVisualization, see README):
// the parts of a chart its callers set up - areas with their axes, series of data points, legends.
// Only the members the callers use; Chart.cs draws them.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Line, StepLine, Column }

    public enum AxisType { Primary, Secondary }

    public enum AxisName { X, Y, X2, Y2 }

    public enum Docking { Top, Right, Bottom, Left }

    public enum LegendStyle { Column, Row, Table }

    public enum ChartDashStyle { NotSet, Dash, Solid }

    public enum IntervalAutoMode { FixedCount, VariableCount }

    /// <summary>A rectangle in percent of its container; setting any side turns automatic layout off.</summary>
    public class ElementPosition
    {
        private float x, y, width, height;

        public bool Auto { get; set; } = true;
        public float X { get => x; set { x = value; Auto = false; } }
        public float Y { get => y; set { y = value; Auto = false; } }
        public float Width { get => width; set { width = value; Auto = false; } }
        public float Height { get => height; set { height = value; Auto = false; } }

        internal RectangleF Within(RectangleF container) => Auto ? container
            : new RectangleF(container.X + container.Width * x / 100, container.Y + container.Height * y / 100, container.Width * width / 100, container.Height * height / 100);
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public Color LineColor { get; set; } = Color.Black;
        public double Interval { get; set; }
    }

    public class TickMark
    {
        public double Interval { get; set; }
    }

    public class LabelStyle
    {
        public int Angle { get; set; }
        public Font Font { get; set; } = new Font(FontFamily.GenericSansSerif, 8f);
        public string Format { get; set; } = "";
    }

    /// <summary>An axis; a minimum or maximum left at NaN follows the data.</summary>
    public class Axis
    {
        public string Title { get; set; } = "";
        public StringAlignment TitleAlignment { get; set; } = StringAlignment.Center;
        public int LineWidth { get; set; } = 1;
        public Color LineColor { get; set; } = Color.Black;
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid { Enabled = false };
        public TickMark MajorTickMark { get; } = new TickMark();
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public bool IsMarksNextToAxis { get; set; } = true;
        public IntervalAutoMode IntervalAutoMode { get; set; }

        // The range and step of the last drawing.
        internal double From, To, Step;
    }

    public class ChartArea
    {
        public string Name { get; set; } = "";
        public ElementPosition Position { get; } = new ElementPosition();
        public ElementPosition InnerPlotPosition { get; } = new ElementPosition();
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis();
    }

    public class Legend
    {
        public string Name { get; set; } = "";
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
        public Docking Docking { get; set; } = Docking.Right;
        public LegendStyle LegendStyle { get; set; } = LegendStyle.Table;
    }

    public class DataPoint
    {
        public DataPoint()
        {
        }

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; } = { 0 };
        /// <summary>An empty point is not drawn; it still counts for the automatic axis range.</summary>
        public bool IsEmpty { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        /// <summary>Adds a point; a missing y value makes it an empty point.</summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            var y = yValue.Length > 0 ? yValue[0] : null;
            Add(new DataPoint(Convert.ToDouble(xValue), y == null ? 0 : Convert.ToDouble(y)) { IsEmpty = y == null });
            return Count - 1;
        }
    }

    public class Series
    {
        public Series()
        {
        }

        public Series(string name)
        {
            Name = name;
        }

        public string Name { get; set; } = "";
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public DataPointCollection Points { get; } = new DataPointCollection();
        public AxisType YAxisType { get; set; }
        public bool IsVisibleInLegend { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public int BorderWidth { get; set; } = 1;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public Color Color { get; set; } = Color.Empty;
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
    }

    public class LegendCollection : Collection<Legend>
    {
    }

    public class SeriesCollection : Collection<Series>
    {
        public Series Add(string name)
        {
            var series = new Series(name);
            Add(series);
            return series;
        }
    }
}
