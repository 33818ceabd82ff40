// Stands in for the window of the maker's Designers.dll dialogs: the value drawn over the
// background image with 019's region-editor tools, or shown as text where no tool draws its type.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BravaRex;
using TallaRo.Data.Dialogs.RegionEditor;
using TallaRo.Data.Dialogs.Tools;
using Convert = BravaRex.Amr.Convert;
using Image = BravaRex.Image;
using Size = System.Drawing.Size;

namespace TallaRo.Data.Dialogs.Designers
{
    /// <summary>
    /// The dialog's window: the shape editor for a type a tool draws, otherwise the value's text
    /// (the plain form, which hands the value back as it came); OK and Cancel below.
    /// </summary>
    class GeometryWindow : Form
    {
        private readonly ShapeEditor editor;
        private readonly global::Amr.Data value;

        public GeometryWindow(global::Amr.Data value, global::Amr.Data image, bool closedPaths)
        {
            this.value = value;
            ClientSize = new Size(800, 600);
            StartPosition = FormStartPosition.CenterScreen;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            if (ShapeEditor.Draws(value.Type))
            {
                editor = new ShapeEditor(value, image, closedPaths) { Dock = DockStyle.Fill };
                Controls.Add(editor);
            }
            else
            {
                Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = value.ToString() });
            }
            Controls.Add(buttons);
        }

        public global::Amr.Data Value => editor?.Value ?? value;
    }

    /// <summary>
    /// The region editor with the tool that draws the value's type: a polygon a Path, a rectangle a
    /// Rectangle2D or Box, an ellipse a Circle2D, a click a Point2D or Location; a Region is the
    /// layer every region tool paints. A shape drawn replaces a single value and is added to an
    /// array; Clear empties the value.
    /// </summary>
    class ShapeEditor : RegionEditorControl
    {
        private static readonly string[] DrawnTypes = { "Path", "Rectangle2D", "Box", "Circle2D", "Point2D", "Location", "Region" };
        private readonly global::Amr.Type type;
        private readonly string element;
        private readonly bool closedPaths;
        private readonly List<global::Amr.Data> shapes = new List<global::Amr.Data>();
        private readonly RegionShape layer;

        public ShapeEditor(global::Amr.Data value, global::Amr.Data image, bool closedPaths)
        {
            type = value.Type;
            element = ElementType(type).Name;
            this.closedPaths = closedPaths;
            var background = image != null ? Convert.ToImage(image, true) : new Image(640, 480, PlainType.UInt8, 1);
            layer = new RegionShape(background.Width, background.Height);
            if (element == "Region")
            {
                using (var region = Convert.ToRegion(value, true))
                    layer.Import(region);
            }
            else
            {
                shapes.AddRange(type.GetRootType().Kind == global::Amr.TypeKind.List ? value.asList() : new[] { value });
            }
            AddPrimaryLayer(layer);
            InitializeTools();
            SetBackground(background, false, false);

            var drawing = element == "Region" ? brushToolButton : element == "Path" ? polygonToolButton : element == "Circle2D" ? ellipseToolButton
                : element == "Point2D" || element == "Location" ? editToolButton : rectToolButton;
            if (drawing == editToolButton)
            {
                editToolButton.Tool = new PointTool(canvas, AddPoint);
                InitTool(editToolButton.Tool);
            }
            var tips = new ToolTip();
            foreach (var button in toolsPanel.Controls.OfType<ToolButton>())
            {
                button.Visible = button == drawing || button == panToolButton || button == zoomToolButton || element == "Region" && button.Tool != null;
                button.Text = button.Tool?.Name.Substring(0, 2);
                tips.SetToolTip(button, button.Tool?.Name);
            }
            undoButton.Visible = redoButton.Visible = toolStripSeparatorAfterUndoTools.Visible = element == "Region";
            SetDefaultTool(drawing.Tool);
            ResetToolToDefault();

            if (element != "Region")
            {
                foreach (var tool in ToolsManager.Tools.OfType<RegionShapeCreatorBase>())
                {
                    tool.IntermediateDataChanged += (s, data) => AddShape(FromTool(data));
                }
                canvas.ChangesCommitted += source =>
                {
                    if (source == CommitSource.Interface)
                    {
                        shapes.Clear();
                    }
                    PaintShapes();
                };
                PaintShapes();
            }
            Load += (s, e) => AdjustCanvas();
        }

        public static bool Draws(global::Amr.Type type) => DrawnTypes.Contains(ElementType(type).Name);

        private static global::Amr.Type ElementType(global::Amr.Type type) =>
            type.GetRootType().Kind == global::Amr.TypeKind.List ? type.asListType().ItemType : type;

        /// <summary>
        /// The value as drawn: the layer's region, the shape (a new value when it was cleared) or
        /// the array of shapes.
        /// </summary>
        public global::Amr.Data Value
        {
            get
            {
                if (element == "Region")
                {
                    using (var region = ExportPrimaryLayer())
                        return Convert.ToAmr(region, true);
                }
                if (type.GetRootType().Kind != global::Amr.TypeKind.List)
                {
                    return shapes.LastOrDefault() ?? type.NewData();
                }
                var list = type.NewData().asList();
                shapes.ForEach(list.Add);
                return list;
            }
        }

        private void AddShape(global::Amr.Data shape)
        {
            if (type.GetRootType().Kind != global::Amr.TypeKind.List)
            {
                shapes.Clear();
            }
            shapes.Add(shape);
        }

        /// <summary>
        /// The polygon tool's closed path (opened unless closed paths are required), or the box the
        /// rectangle and ellipse tools dragged.
        /// </summary>
        private global::Amr.Data FromTool(global::Amr.Data data)
        {
            if (element == "Path")
            {
                using (var path = Convert.ToPath(data, true))
                {
                    path.Closed = closedPaths;
                    return Convert.ToAmr(path, true);
                }
            }
            var box = Convert.ToRectangle2D(data, true);
            if (element == "Box")
            {
                return Convert.ToAmr(new Box((int)Math.Round(box.Origin.X), (int)Math.Round(box.Origin.Y), (int)Math.Round(box.Width), (int)Math.Round(box.Height)), true);
            }
            if (element == "Circle2D")
            {
                return Convert.ToAmr(new Circle2D { Center = new Point2D(box.Origin.X + box.Width / 2, box.Origin.Y + box.Height / 2), Radius = Math.Min(box.Width, box.Height) / 2 }, true);
            }
            return data;
        }

        private void AddPoint(PointF point)
        {
            AddShape(element == "Location" ? Convert.ToAmr(new Location((int)Math.Floor(point.X), (int)Math.Floor(point.Y)), true) : Convert.ToAmr(new Point2D(point.X, point.Y), true));
            canvas.CommitChanges(CommitSource.SampleImport);
        }

        /// <summary>
        /// Shows the value: the layer holds the shapes as they are, not as the tools outlined them.
        /// </summary>
        private void PaintShapes()
        {
            layer.Clear();
            foreach (var shape in shapes)
            {
                layer.DrawShape((g, brush) => Draw(g, brush, shape), false);
            }
            canvas.Invalidate();
        }

        private void Draw(Graphics g, Brush brush, global::Amr.Data shape)
        {
            switch (element)
            {
                case "Path":
                    using (var path = Convert.ToPath(shape, true))
                    using (var pen = new Pen(brush, 3))
                    {
                        var points = path.ToArray().Select(p => new PointF(p.X, p.Y)).ToArray();
                        if (path.Closed && points.Length > 2)
                            g.FillPolygon(brush, points);
                        else if (points.Length > 1)
                            g.DrawLines(pen, points);
                    }
                    break;
                case "Rectangle2D":
                    var rectangle = Convert.ToRectangle2D(shape, true);
                    g.FillPolygon(brush, Geometry.GetRectangleCorners(rectangle.Origin.X, rectangle.Origin.Y, rectangle.Angle, rectangle.Width, rectangle.Height));
                    break;
                case "Box":
                    var box = Convert.ToBox(shape, true);
                    g.FillRectangle(brush, box.X, box.Y, box.Width, box.Height);
                    break;
                case "Circle2D":
                    var circle = Convert.ToCircle2D(shape, true);
                    g.FillEllipse(brush, circle.Center.X - circle.Radius, circle.Center.Y - circle.Radius, 2 * circle.Radius, 2 * circle.Radius);
                    break;
                case "Point2D":
                    var point = Convert.ToPoint2D(shape, true);
                    g.FillEllipse(brush, point.X - 3, point.Y - 3, 6, 6);
                    break;
                case "Location":
                    var location = Convert.ToLocation(shape, true);
                    g.FillEllipse(brush, location.X - 3, location.Y - 3, 6, 6);
                    break;
            }
        }
    }

    /// <summary>
    /// A click places a point.
    /// </summary>
    class PointTool : ToolBase
    {
        private readonly Action<PointF> placed;

        public PointTool(ViewPanel viewPanel, Action<PointF> placed) : base(viewPanel)
        {
            this.placed = placed;
            defaultCursor = Cursors.Cross;
        }

        public override string Name => "Point";
        public override string Description => "Places a point.";

        public override bool OnMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return false;
            }
            placed(NativePoint(e));
            return true;
        }

        protected override void Dispose(bool disposing)
        {
        }
    }
}
