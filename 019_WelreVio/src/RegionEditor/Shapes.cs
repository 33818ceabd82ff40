using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BravaRex;
using TallaRo.Data;
using WelreVio.Data;

namespace TallaRo.Shapes
{
    /// <summary>
    /// A shape drawn over the image of a display, in image (shape space) coordinates.
    /// </summary>
    public interface IShape
    {
        bool Hidden { get; set; }
        bool Selected { get; set; }
        void Paint(PaintEventArgs e);
        bool ContainsPoint(PointF point);
        void Move(float dx, float dy);
    }

    public abstract class Shape : IShape
    {
        private bool selected;

        protected Shape(IDisplay display)
        {
            Display = display;
        }

        [Browsable(false)]
        public IDisplay Display { get; }

        [Browsable(false)]
        public bool Hidden { get; set; }

        [Browsable(false)]
        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected == value)
                {
                    return;
                }
                selected = value;
                SelectedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public Brush Brush { get; set; }

        /// <summary>
        /// A frozen shape is shown but the modifiers leave it as it is.
        /// </summary>
        [Browsable(false)]
        public bool Frozen { get; set; }

        public event EventHandler SelectedChanged;

        public virtual void Paint(PaintEventArgs e)
        {
            Paint(e, null);
        }

        public virtual void Paint(PaintEventArgs e, CoordinateSystemResource system)
        {
            Paint(e, Display.ShapePen, system);
        }

        /// <summary>
        /// Draws the outline with the given pen in view pixels, whatever transform the graphics has.
        /// </summary>
        public void Paint(PaintEventArgs e, Pen pen, CoordinateSystemResource system)
        {
            var points = GetOutline().Select(p => Display.ShapeSpaceToView(p)).ToArray();
            if (points.Length < 2)
            {
                return;
            }
            var state = e.Graphics.Save();
            e.Graphics.ResetTransform();
            if (Brush != null)
            {
                e.Graphics.FillPolygon(Brush, points);
            }
            e.Graphics.DrawPolygon(pen, points);
            e.Graphics.Restore(state);
        }

        public abstract PointF[] GetOutline();

        public abstract bool ContainsPoint(PointF point);

        public abstract void Move(float dx, float dy);
    }

    /// <summary>
    /// A rotated rectangle: origin at its top-left corner, angle in degrees about the origin.
    /// </summary>
    public class Rectangle : Shape
    {
        public Rectangle(IDisplay display) : base(display)
        {
        }

        [Browsable(false)]
        public Rectangle2D Rectangle2D { get; private set; }

        public void Import(Rectangle2D rectangle)
        {
            Rectangle2D = rectangle;
        }

        public void Import(float x, float y, float angle, float width, float height)
        {
            Rectangle2D = new Rectangle2D(x, y, angle, width, height);
        }

        public override void Move(float dx, float dy)
        {
            var r = Rectangle2D;
            Import(r.Origin.X + dx, r.Origin.Y + dy, r.Angle, r.Width, r.Height);
        }

        /// <summary>
        /// The point at (u, v) of the rectangle's own axes.
        /// </summary>
        public PointF LocalToShape(float u, float v)
        {
            var r = Rectangle2D;
            double a = r.Angle * Math.PI / 180;
            return new PointF((float)(r.Origin.X + u * Math.Cos(a) - v * Math.Sin(a)),
                              (float)(r.Origin.Y + u * Math.Sin(a) + v * Math.Cos(a)));
        }

        public PointF ShapeToLocal(PointF point)
        {
            var r = Rectangle2D;
            double a = r.Angle * Math.PI / 180;
            double dx = point.X - r.Origin.X, dy = point.Y - r.Origin.Y;
            return new PointF((float)(dx * Math.Cos(a) + dy * Math.Sin(a)),
                              (float)(-dx * Math.Sin(a) + dy * Math.Cos(a)));
        }

        /// <summary>
        /// The four corners, from the origin on.
        /// </summary>
        public PointF[] Corners => Geometry.GetRectangleCorners(Rectangle2D.Origin.X, Rectangle2D.Origin.Y, Rectangle2D.Angle, Rectangle2D.Width, Rectangle2D.Height);

        public override PointF[] GetOutline() => Corners;

        public override bool ContainsPoint(PointF point)
        {
            var local = ShapeToLocal(point);
            return local.X >= 0 && local.Y >= 0 && local.X <= Rectangle2D.Width && local.Y <= Rectangle2D.Height;
        }
    }

    /// <summary>
    /// A marked point of the image.
    /// </summary>
    public class Location : Shape
    {
        public Location(IDisplay display) : base(display)
        {
        }

        [Browsable(false)]
        public float X { get; set; }

        [Browsable(false)]
        public float Y { get; set; }

        /// <summary>
        /// Half the side, in view pixels, of the square that hit-tests and draws the point.
        /// </summary>
        protected virtual float Radius => 5;

        public void Import(BravaRex.Location location)
        {
            X = location.X;
            Y = location.Y;
        }

        public BravaRex.Location ExportAsLocation()
        {
            return new BravaRex.Location((int)Math.Round(X), (int)Math.Round(Y));
        }

        public override void Move(float dx, float dy)
        {
            X += dx;
            Y += dy;
        }

        public override PointF[] GetOutline()
        {
            var c = Display.ShapeSpaceToView(new PointF(X, Y));
            var points = new[] { new PointF(c.X - Radius, c.Y), new PointF(c.X, c.Y - Radius), new PointF(c.X + Radius, c.Y), new PointF(c.X, c.Y + Radius) };
            return points.Select(p => Display.ViewToShapeSpace(p)).ToArray();
        }

        public override bool ContainsPoint(PointF point)
        {
            var c = Display.ShapeSpaceToView(new PointF(X, Y));
            var v = Display.ShapeSpaceToView(point);
            return Math.Abs(c.X - v.X) <= Radius && Math.Abs(c.Y - v.Y) <= Radius;
        }
    }

    /// <summary>
    /// Holds the shapes of a display and which of them are selected.
    /// </summary>
    public class ShapesManager
    {
        private readonly List<IShape> shapes = new List<IShape>();
        private int shapeSetEventsSuspended;
        private int selectionEventsSuspended;
        private int undoChangesSuspended;
        private bool selectionChangedWhileSuspended;

        public ShapesManager(IDisplay display)
        {
            Display = display;
        }

        public IDisplay Display { get; }

        public IEnumerable<IShape> Shapes => shapes;

        public IEnumerable<IShape> SelectedShapes => shapes.Where(s => s.Selected);

        public bool UndoChangesSuspended => undoChangesSuspended > 0;

        public event EventHandler SelectionChanged;

        public event EventHandler ShapeSetChanged;

        public void AddShape(IShape shape)
        {
            shapes.Add(shape);
            if (shape is Shape s)
            {
                s.SelectedChanged += OnShapeSelectedChanged;
            }
            OnShapeSetChanged();
        }

        public void RemoveShape(IShape shape)
        {
            if (!shapes.Remove(shape))
            {
                return;
            }
            if (shape is Shape s)
            {
                s.SelectedChanged -= OnShapeSelectedChanged;
            }
            if (shape.Selected)
            {
                OnSelectionChanged();
            }
            OnShapeSetChanged();
        }

        public void RemoveShapes(IEnumerable<IShape> toRemove)
        {
            foreach (var shape in toRemove.ToList())
            {
                RemoveShape(shape);
            }
        }

        public void Select(IShape shape, bool addToSelection)
        {
            selectionEventsSuspended++;
            if (!addToSelection)
            {
                foreach (var other in shapes.Where(s => s != shape))
                {
                    other.Selected = false;
                }
            }
            shape.Selected = true;
            selectionEventsSuspended--;
            OnSelectionChanged();
        }

        public void ClearSelection()
        {
            if (!SelectedShapes.Any())
            {
                return;
            }
            selectionEventsSuspended++;
            foreach (var shape in shapes)
            {
                shape.Selected = false;
            }
            selectionEventsSuspended--;
            OnSelectionChanged();
        }

        public void SuspendShapeSetEvents()
        {
            shapeSetEventsSuspended++;
            selectionEventsSuspended++;
        }

        public void ResumeShapeSetEvents(bool raise)
        {
            shapeSetEventsSuspended--;
            ResumeSelectionEvents(raise);
            if (raise)
            {
                OnShapeSetChanged();
            }
        }

        public void ResumeSelectionEvents(bool raise)
        {
            selectionEventsSuspended = Math.Max(0, selectionEventsSuspended - 1);
            if (raise && selectionChangedWhileSuspended)
            {
                OnSelectionChanged();
            }
            selectionChangedWhileSuspended = false;
        }

        public void SuspendUndoChanges()
        {
            undoChangesSuspended++;
        }

        public void ResumeUndoChanges(bool keep)
        {
            undoChangesSuspended = Math.Max(0, undoChangesSuspended - 1);
        }

        private void OnShapeSelectedChanged(object sender, EventArgs e)
        {
            OnSelectionChanged();
        }

        private void OnSelectionChanged()
        {
            if (selectionEventsSuspended > 0)
            {
                selectionChangedWhileSuspended = true;
                return;
            }
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnShapeSetChanged()
        {
            if (shapeSetEventsSuspended == 0)
            {
                ShapeSetChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

namespace TallaRo.Data
{
    /// <summary>
    /// An ellipse inscribed in a rotated rectangle.
    /// </summary>
    public class EllipseRectangle : TallaRo.Shapes.Rectangle
    {
        public EllipseRectangle(IDisplay display) : base(display)
        {
        }

        public override PointF[] GetOutline()
        {
            var r = Rectangle2D;
            return Enumerable.Range(0, 48).Select(i => i * Math.PI / 24)
                .Select(a => LocalToShape((float)(r.Width / 2 * (1 + Math.Cos(a))), (float)(r.Height / 2 * (1 + Math.Sin(a)))))
                .ToArray();
        }

        public override bool ContainsPoint(PointF point)
        {
            var r = Rectangle2D;
            var local = ShapeToLocal(point);
            double u = (local.X - r.Width / 2) / (r.Width / 2), v = (local.Y - r.Height / 2) / (r.Height / 2);
            return u * u + v * v <= 1;
        }
    }
}

namespace TallaRo.Data.Dialogs
{
    /// <summary>
    /// The shapes manager under the name the editors use without the TallaRo.Shapes namespace.
    /// </summary>
    public class ShapesManager : TallaRo.Shapes.ShapesManager
    {
        public ShapesManager(IDisplay display) : base(display)
        {
        }
    }
}
