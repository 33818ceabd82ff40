using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Shapes;

namespace TallaRo.Data.Dialogs
{
    /// <summary>
    /// Edits a kind of shape with the mouse: what it offers under a point, and the drag itself.
    /// </summary>
    public interface IShapeModifier
    {
        /// <summary>
        /// The cursor for a handle of a selected shape at the point, or null where there is none.
        /// </summary>
        Cursor GetCursorAt(PointF point);
        IShape FindShapeAt(PointF point);
        bool BeginModify(PointF point);
        void Modify(PointF point);
        void EndModify();
        IEnumerable<ToolStripItem> GetContextMenuItems(PointF point, ref bool addSeparator);
        IEnumerable<ToolStripItem> GetToolStripItems();
    }

    public abstract class ShapeModifier : IShapeModifier
    {
        protected readonly IDisplay display;
        protected readonly TallaRo.Shapes.ShapesManager shapesManager;
        protected IShape modifiedShape;
        protected PointF lastPoint;

        protected ShapeModifier(IDisplay display, TallaRo.Shapes.ShapesManager shapesManager)
        {
            this.display = display;
            this.shapesManager = shapesManager;
        }

        public event EventHandler PropertyContextMenuValueChanged;

        protected abstract bool SupportsKind(IShape shape);

        protected bool Supports(IShape shape) => SupportsKind(shape) && !(shape is Shape s && s.Frozen);

        /// <summary>
        /// Handle size in image pixels: a few view pixels at the current zoom.
        /// </summary>
        protected float HandleRange => Math.Abs(display.ViewToShapeSpace(new PointF(6, 0)).X - display.ViewToShapeSpace(PointF.Empty).X);

        public virtual Cursor GetCursorAt(PointF point)
        {
            return shapesManager.SelectedShapes.Any(s => !s.Hidden && Supports(s) && s.ContainsPoint(point)) ? Cursors.SizeAll : null;
        }

        public IShape FindShapeAt(PointF point)
        {
            return shapesManager.Shapes.LastOrDefault(s => !s.Hidden && Supports(s) && s.ContainsPoint(point));
        }

        public virtual bool BeginModify(PointF point)
        {
            modifiedShape = shapesManager.SelectedShapes.LastOrDefault(s => !s.Hidden && Supports(s) && s.ContainsPoint(point));
            lastPoint = point;
            return modifiedShape != null;
        }

        public virtual void Modify(PointF point)
        {
            modifiedShape?.Move(point.X - lastPoint.X, point.Y - lastPoint.Y);
            lastPoint = point;
        }

        public void EndModify()
        {
            modifiedShape = null;
        }

        public virtual IEnumerable<ToolStripItem> GetContextMenuItems(PointF point, ref bool addSeparator)
        {
            return Enumerable.Empty<ToolStripItem>();
        }

        public virtual IEnumerable<ToolStripItem> GetToolStripItems()
        {
            yield break;
        }

        protected void OnPropertyContextMenuValueChanged()
        {
            PropertyContextMenuValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Moves marked points.
    /// </summary>
    public class JointsModifier : ShapeModifier
    {
        public JointsModifier(IDisplay display, TallaRo.Shapes.ShapesManager shapesManager) : base(display, shapesManager)
        {
        }

        protected override bool SupportsKind(IShape shape) => shape is Location;
    }

    /// <summary>
    /// Selects shapes with the mouse and lets its modifiers move and resize the selected ones.
    /// </summary>
    public class ShapeModifierTool : Tools.ToolBase
    {
        protected readonly IDisplay display;
        protected readonly TallaRo.Shapes.ShapesManager shapesManager;
        private readonly ICollection<IShapeModifier> modifiers;
        private bool modified;

        public ShapeModifierTool(IDisplay display, TallaRo.Shapes.ShapesManager shapesManager, ICollection<IShapeModifier> supportedModifiers)
            : base(display as ViewPanel)
        {
            this.display = display;
            this.shapesManager = shapesManager;
            modifiers = supportedModifiers;
        }

        public override string Name => "Edit";
        public override string Description => "Selects and modifies shapes.";

        public virtual bool MultipleSelect => true;

        public IShapeModifier CurrentModifier { get; private set; }

        public IShapeModifier GetModifierAtLocation(PointF point)
        {
            return modifiers.FirstOrDefault(m => m.GetCursorAt(point) != null);
        }

        public IShape FindHoveredShape(PointF point)
        {
            return modifiers.Select(m => m.FindShapeAt(point)).FirstOrDefault(s => s != null);
        }

        public override bool OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return false;
            }
            var point = display.ViewToShapeSpace(e.Location);
            var modifier = GetModifierAtLocation(point);
            if (modifier == null)
            {
                var shape = FindHoveredShape(point);
                if (shape == null)
                {
                    shapesManager.ClearSelection();
                    display.Invalidate();
                    return false;
                }
                shapesManager.Select(shape, MultipleSelect && (Control.ModifierKeys & Keys.Control) != 0);
                modifier = GetModifierAtLocation(point);
            }
            CurrentModifier = modifier;
            modified = false;
            if (modifier != null && !modifier.BeginModify(point))
            {
                CurrentModifier = null;
            }
            display.Invalidate();
            return true;
        }

        public override bool OnMouseMove(MouseEventArgs e)
        {
            var point = display.ViewToShapeSpace(e.Location);
            if (CurrentModifier != null && e.Button == MouseButtons.Left)
            {
                CurrentModifier.Modify(point);
                modified = true;
                display.Invalidate();
                return true;
            }
            Cursor = GetModifierAtLocation(point)?.GetCursorAt(point) ?? DefaultCursor;
            return false;
        }

        /// <summary>
        /// Answers true when a drag changed a shape.
        /// </summary>
        public override bool OnMouseUp(MouseEventArgs e)
        {
            if (CurrentModifier == null)
            {
                return false;
            }
            CurrentModifier.EndModify();
            bool changed = modified;
            modified = false;
            if (changed)
            {
                OnChangeCommitted();
            }
            return changed;
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                shapesManager.RemoveShapes(shapesManager.SelectedShapes);
                display.Invalidate();
                e.Handled = true;
            }
        }

        public override IEnumerable<ToolStripItem> GetContextMenuItems(Point location)
        {
            bool addSeparator = false;
            return CurrentModifier?.GetContextMenuItems(display.ViewToShapeSpace(location), ref addSeparator) ?? Enumerable.Empty<ToolStripItem>();
        }

        protected virtual void OnChangeCommitted()
        {
        }

        public override void Reset()
        {
            CurrentModifier?.EndModify();
            CurrentModifier = null;
        }

        protected override void Dispose(bool disposing)
        {
        }
    }

    /// <summary>
    /// A modifier tool that reports each finished change.
    /// </summary>
    public class CommitingChangesModifierTool : ShapeModifierTool
    {
        public CommitingChangesModifierTool(IDisplay display, TallaRo.Shapes.ShapesManager shapesManager, ICollection<IShapeModifier> supportedModifiers)
            : base(display, shapesManager, supportedModifiers)
        {
        }

        public event Action ChangeCommitted;

        protected override void OnChangeCommitted()
        {
            ChangeCommitted?.Invoke();
        }
    }

    /// <summary>
    /// Edits shapes that the Delete key must not remove.
    /// </summary>
    public class NotDeletableModifierTool : CommitingChangesModifierTool
    {
        public NotDeletableModifierTool(IDisplay display, TallaRo.Shapes.ShapesManager shapesManager, IShapeModifier modifier)
            : base(display, shapesManager, new[] { modifier })
        {
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
        }
    }

    /// <summary>
    /// Draws a new shape from the factory by dragging from corner to corner, then reports it
    /// through Finished.
    /// </summary>
    public class ShapeConfiguratorTool : Tools.ToolBase
    {
        private readonly Func<IShape> createShape;
        private readonly string name;
        private readonly string description;
        private readonly int minWidth;
        private readonly int minHeight;
        private PointF? start;

        public ShapeConfiguratorTool(Func<IShape> createShape, ViewPanel viewPanel, string name, string description, int minWidth, int minHeight)
            : base(viewPanel)
        {
            this.createShape = createShape;
            this.name = name;
            this.description = description;
            this.minWidth = minWidth;
            this.minHeight = minHeight;
            defaultCursor = Cursors.Cross;
        }

        public override string Name => name;
        public override string Description => description;

        public IShape Shape { get; private set; }

        public event EventHandler Finished;

        public override bool OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return false;
            }
            start = viewPanel.GetNativePoint(e.Location);
            Shape = createShape();
            Place(start.Value);
            return true;
        }

        public override bool OnMouseMove(MouseEventArgs e)
        {
            if (start == null)
            {
                return false;
            }
            Place(viewPanel.GetNativePoint(e.Location));
            viewPanel.Invalidate();
            return true;
        }

        public override bool OnMouseUp(MouseEventArgs e)
        {
            if (start == null)
            {
                return false;
            }
            var box = Place(viewPanel.GetNativePoint(e.Location));
            start = null;
            viewPanel.Invalidate();
            if (box.Width >= minWidth && box.Height >= minHeight)
            {
                Finished?.Invoke(this, EventArgs.Empty);
            }
            return true;
        }

        private RectangleF Place(PointF end)
        {
            var box = RectangleF.FromLTRB(Math.Min(start.Value.X, end.X), Math.Min(start.Value.Y, end.Y),
                                          Math.Max(start.Value.X, end.X), Math.Max(start.Value.Y, end.Y));
            if (Shape is TallaRo.Shapes.Rectangle r)
            {
                r.Import(box.X, box.Y, 0, box.Width, box.Height);
            }
            else if (Shape is Location l)
            {
                l.X = end.X;
                l.Y = end.Y;
            }
            return box;
        }

        public override void Paint(PaintEventArgs e)
        {
            if (start != null)
            {
                Shape?.Paint(e);
            }
        }

        public override void Reset()
        {
            start = null;
        }

        protected override void Dispose(bool disposing)
        {
        }
    }
}

namespace TallaRo.Data.Dialogs.Shapes
{
    /// <summary>
    /// Moves rectangles (and ellipses in rectangles) and resizes them by their corners.
    /// </summary>
    public class BoundingBoxModifier : ShapeModifier
    {
        private int corner = -1;

        public BoundingBoxModifier(IDisplay display, TallaRo.Shapes.ShapesManager shapesManager) : base(display, shapesManager)
        {
        }

        protected override bool SupportsKind(IShape shape) => shape is TallaRo.Shapes.Rectangle;

        private int CornerAt(TallaRo.Shapes.Rectangle r, PointF point)
        {
            var corners = r.Corners;
            for (int i = 0; i < 4; i++)
            {
                if (Geometry.PointToPointDistance(corners[i], point) <= HandleRange)
                {
                    return i;
                }
            }
            return -1;
        }

        public override Cursor GetCursorAt(PointF point)
        {
            foreach (var r in shapesManager.SelectedShapes.OfType<TallaRo.Shapes.Rectangle>().Where(s => !s.Hidden && !s.Frozen))
            {
                int c = CornerAt(r, point);
                if (c >= 0)
                {
                    return c % 2 == 0 ? Cursors.SizeNWSE : Cursors.SizeNESW;
                }
            }
            return base.GetCursorAt(point);
        }

        public override bool BeginModify(PointF point)
        {
            foreach (var r in shapesManager.SelectedShapes.OfType<TallaRo.Shapes.Rectangle>().Where(s => !s.Hidden && !s.Frozen))
            {
                corner = CornerAt(r, point);
                if (corner >= 0)
                {
                    modifiedShape = r;
                    lastPoint = point;
                    return true;
                }
            }
            return base.BeginModify(point);
        }

        /// <summary>
        /// A dragged corner moves while the opposite one stays, in the rectangle's own axes.
        /// </summary>
        public override void Modify(PointF point)
        {
            var r = modifiedShape as TallaRo.Shapes.Rectangle;
            if (r == null || corner < 0)
            {
                base.Modify(point);
                return;
            }
            var rect = r.Rectangle2D;
            var opposite = r.ShapeToLocal(r.Corners[(corner + 2) % 4]);
            var moved = r.ShapeToLocal(point);
            float left = Math.Min(opposite.X, moved.X), top = Math.Min(opposite.Y, moved.Y);
            var origin = r.LocalToShape(left, top);
            r.Import(origin.X, origin.Y, rect.Angle, Math.Abs(moved.X - opposite.X), Math.Abs(moved.Y - opposite.Y));
            corner = (moved.X < opposite.X ? (moved.Y < opposite.Y ? 0 : 3) : (moved.Y < opposite.Y ? 1 : 2));
        }
    }

}

namespace TallaRo.Shapes
{
    /// <summary>
    /// The configurator tool under its TallaRo.Shapes name.
    /// </summary>
    public class ShapeConfiguratorTool : TallaRo.Data.Dialogs.ShapeConfiguratorTool
    {
        public ShapeConfiguratorTool(Func<IShape> createShape, TallaRo.Data.Dialogs.ViewPanel viewPanel, string name, string description, int minWidth, int minHeight)
            : base(createShape, viewPanel, name, description, minWidth, minHeight)
        {
        }
    }
}

namespace TallaRo.Data.Dialogs.ShapesEditor.Tools
{
    /// <summary>
    /// A bounding box modifier that puts nothing on the tool strip.
    /// </summary>
    public class BoundingBoxModifierWithoutTools : TallaRo.Data.Dialogs.Shapes.BoundingBoxModifier
    {
        public BoundingBoxModifierWithoutTools(IDisplay display, TallaRo.Shapes.ShapesManager shapesManager) : base(display, shapesManager)
        {
        }

        public override IEnumerable<ToolStripItem> GetToolStripItems()
        {
            yield break;
        }
    }
}
