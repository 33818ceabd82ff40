using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.Tools
{
    public enum CommitSource
    {
        Interface,
        RegionDrawing,
        SampleImport
    }

    /// <summary>
    /// What the view hands its mouse and keys to. The mouse methods answer whether they used the
    /// event.
    /// </summary>
    public interface ITool : IDisposable
    {
        string Name { get; }
        string Description { get; }
        Cursor Cursor { get; }
        event EventHandler CursorChanged;
        void Activate();
        void Deactivate();
        void Reset();
        bool OnMouseDown(MouseEventArgs e);
        bool OnMouseMove(MouseEventArgs e);
        bool OnMouseUp(MouseEventArgs e);
        bool OnMouseDoubleClick(MouseEventArgs e);
        void OnKeyDown(KeyEventArgs e);
        void OnKeyUp(KeyEventArgs e);
        void Paint(PaintEventArgs e);
        IEnumerable<ToolStripItem> GetContextMenuItems(Point location);
    }

    public abstract class ToolBase : ITool
    {
        protected readonly ViewPanel viewPanel;
        protected Cursor defaultCursor = Cursors.Default;
        private Cursor cursor;

        protected ToolBase(ViewPanel viewPanel)
        {
            this.viewPanel = viewPanel;
        }

        public abstract string Name { get; }
        public abstract string Description { get; }

        public virtual Cursor DefaultCursor => defaultCursor;

        public Cursor Cursor
        {
            get { return cursor ?? DefaultCursor; }
            set { SetCursor(value); }
        }

        public bool Active { get; private set; }

        public event EventHandler CursorChanged;

        protected void SetCursor(Cursor value)
        {
            cursor = value;
            if (Active && viewPanel != null)
            {
                viewPanel.Cursor = Cursor;
            }
            CursorChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Activate()
        {
            Active = true;
            OnActivate();
        }

        public void Deactivate()
        {
            OnDeactivate();
            Active = false;
        }

        protected virtual void OnActivate()
        {
            SetCursor(DefaultCursor);
        }

        protected virtual void OnDeactivate()
        {
            Reset();
        }

        /// <summary>
        /// Drops an edit in progress.
        /// </summary>
        public virtual void Reset()
        {
        }

        public virtual bool OnMouseDown(MouseEventArgs e) => false;
        public virtual bool OnMouseMove(MouseEventArgs e) => false;
        public virtual bool OnMouseUp(MouseEventArgs e) => false;
        public virtual bool OnMouseDoubleClick(MouseEventArgs e) => false;
        public virtual void OnKeyDown(KeyEventArgs e) { }
        public virtual void OnKeyUp(KeyEventArgs e) { }
        public virtual void Paint(PaintEventArgs e) { }
        public virtual IEnumerable<ToolStripItem> GetContextMenuItems(Point location) => Enumerable.Empty<ToolStripItem>();

        protected PointF NativePoint(MouseEventArgs e) => viewPanel.GetNativePoint(e.Location);

        public void Dispose()
        {
            Dispose(true);
        }

        protected abstract void Dispose(bool disposing);
    }

    /// <summary>
    /// A button of the tools panel; checking it makes its tool the view's current tool.
    /// </summary>
    public class ToolButton : RadioButton
    {
        public ToolButton()
        {
            Appearance = Appearance.Button;
            ImageAlign = ContentAlignment.MiddleCenter;
            TextImageRelation = TextImageRelation.Overlay;
        }

        public ITool Tool { get; set; }
    }

    /// <summary>
    /// Drags the image.
    /// </summary>
    public class PanTool : ToolBase
    {
        private Point? last;

        public PanTool(ViewPanel viewPanel) : base(viewPanel)
        {
            defaultCursor = Cursors.Hand;
        }

        public override string Name => "Pan";
        public override string Description => "Moves the image.";

        public override bool OnMouseDown(MouseEventArgs e)
        {
            last = e.Location;
            return true;
        }

        public override bool OnMouseMove(MouseEventArgs e)
        {
            if (last == null)
            {
                return false;
            }
            viewPanel.Pan(e.X - last.Value.X, e.Y - last.Value.Y);
            last = e.Location;
            return true;
        }

        public override bool OnMouseUp(MouseEventArgs e)
        {
            last = null;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
        }
    }

    /// <summary>
    /// Zooms in with the left button and out with the right one.
    /// </summary>
    public class ZoomTool : ToolBase
    {
        public ZoomTool(ViewPanel viewPanel) : base(viewPanel)
        {
            defaultCursor = Cursors.Cross;
        }

        public override string Name => "Zoom";
        public override string Description => "Zooms the image.";

        public override bool OnMouseUp(MouseEventArgs e)
        {
            viewPanel.Zoom(e.Button == MouseButtons.Right ? 0.5f : 2, e.Location);
            return true;
        }

        protected override void Dispose(bool disposing)
        {
        }
    }

    /// <summary>
    /// Paints a round brush into the view's current layer while the left button is held.
    /// </summary>
    public class RegionBrushTool : ToolBase
    {
        private bool drawing;

        public RegionBrushTool(ViewPanel viewPanel) : base(viewPanel)
        {
            defaultCursor = Cursors.Cross;
        }

        public override string Name => "Brush";
        public override string Description => "Paints the region.";

        public int BrushSize { get; set; } = 20;

        protected virtual bool Erases => false;

        public event Action BeforeEditionStart;

        public override bool OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || viewPanel.CurrentLayer == null)
            {
                return false;
            }
            BeforeEditionStart?.Invoke();
            drawing = true;
            PaintAt(e);
            return true;
        }

        public override bool OnMouseMove(MouseEventArgs e)
        {
            if (!drawing)
            {
                return false;
            }
            PaintAt(e);
            return true;
        }

        public override bool OnMouseUp(MouseEventArgs e)
        {
            if (!drawing)
            {
                return false;
            }
            drawing = false;
            viewPanel.CommitChanges(CommitSource.RegionDrawing);
            return true;
        }

        public override void Reset()
        {
            drawing = false;
        }

        private void PaintAt(MouseEventArgs e)
        {
            var p = NativePoint(e);
            float r = BrushSize / 2f;
            viewPanel.CurrentLayer.DrawShape((g, brush) => g.FillEllipse(brush, p.X - r, p.Y - r, 2 * r, 2 * r), Erases);
            viewPanel.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
        }
    }

    public class EraserTool : RegionBrushTool
    {
        public EraserTool(ViewPanel viewPanel) : base(viewPanel)
        {
        }

        public override string Name => "Eraser";
        public override string Description => "Erases the region.";

        protected override bool Erases => true;
    }

    /// <summary>
    /// Collects points with the mouse and adds the shape they outline to the current layer.
    /// </summary>
    public abstract class RegionOutlineToolBase : ToolBase
    {
        protected readonly List<PointF> points = new List<PointF>();

        protected RegionOutlineToolBase(ViewPanel viewPanel) : base(viewPanel)
        {
            defaultCursor = Cursors.Cross;
        }

        public event Action BeforeEditionStart;

        protected bool Editing => points.Count > 0;

        protected void StartEdition(PointF point)
        {
            BeforeEditionStart?.Invoke();
            points.Clear();
            points.Add(point);
        }

        /// <summary>
        /// Fills the outline into the current layer and commits it.
        /// </summary>
        protected void Finish()
        {
            var outline = Outline();
            if (outline.Length >= 3 && viewPanel.CurrentLayer != null)
            {
                OnFinishing();
                viewPanel.CurrentLayer.DrawShape((g, brush) => g.FillPolygon(brush, outline), false);
                points.Clear();
                viewPanel.CommitChanges(Source);
            }
            points.Clear();
            viewPanel.Invalidate();
        }

        protected virtual CommitSource Source => CommitSource.RegionDrawing;

        protected virtual void OnFinishing()
        {
        }

        protected abstract PointF[] Outline();

        public override void Reset()
        {
            points.Clear();
        }

        public override void Paint(PaintEventArgs e)
        {
            var outline = Outline().Select(p => viewPanel.ShapeSpaceToView(p)).ToArray();
            if (outline.Length < 2)
            {
                return;
            }
            var state = e.Graphics.Save();
            e.Graphics.ResetTransform();
            e.Graphics.DrawPolygon(viewPanel.ShadowPen, outline);
            e.Graphics.DrawPolygon(viewPanel.ShapePen, outline);
            e.Graphics.Restore(state);
        }

        protected override void Dispose(bool disposing)
        {
        }
    }

    /// <summary>
    /// A tool that adds a geometric shape (rectangle, ellipse, polygon); before the shape is
    /// filled in, it is reported as data, and the change is committed as a sample import.
    /// </summary>
    public abstract class RegionShapeCreatorBase : RegionOutlineToolBase
    {
        protected RegionShapeCreatorBase(ViewPanel viewPanel) : base(viewPanel)
        {
        }

        public event EventHandler<Amr.Data> IntermediateDataChanged;

        protected override CommitSource Source => CommitSource.SampleImport;

        protected abstract Amr.Data IntermediateData();

        protected override void OnFinishing()
        {
            IntermediateDataChanged?.Invoke(this, IntermediateData());
        }
    }

    /// <summary>
    /// Drags a box from corner to corner.
    /// </summary>
    public abstract class RegionDragCreatorBase : RegionShapeCreatorBase
    {
        protected RegionDragCreatorBase(ViewPanel viewPanel) : base(viewPanel)
        {
        }

        /// <summary>
        /// The dragged box as a rectangle; the ellipse tool's ellipse lies inscribed in it.
        /// </summary>
        protected override Amr.Data IntermediateData()
        {
            return BravaRex.Amr.Convert.ToAmr(new BravaRex.Rectangle2D(Box.X, Box.Y, 0, Box.Width, Box.Height), true);
        }

        protected RectangleF Box => points.Count < 2 ? RectangleF.Empty
            : RectangleF.FromLTRB(Math.Min(points[0].X, points[1].X), Math.Min(points[0].Y, points[1].Y),
                                  Math.Max(points[0].X, points[1].X), Math.Max(points[0].Y, points[1].Y));

        public override bool OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return false;
            }
            StartEdition(NativePoint(e));
            points.Add(points[0]);
            return true;
        }

        public override bool OnMouseMove(MouseEventArgs e)
        {
            if (!Editing)
            {
                return false;
            }
            points[1] = NativePoint(e);
            viewPanel.Invalidate();
            return true;
        }

        public override bool OnMouseUp(MouseEventArgs e)
        {
            if (!Editing)
            {
                return false;
            }
            points[1] = NativePoint(e);
            Finish();
            return true;
        }
    }

    public class RegionRectangleCreatorTool : RegionDragCreatorBase
    {
        public RegionRectangleCreatorTool(ViewPanel viewPanel) : base(viewPanel)
        {
        }

        public override string Name => "Rectangle";
        public override string Description => "Adds a rectangle to the region.";

        protected override PointF[] Outline()
        {
            var b = Box;
            return b.IsEmpty ? new PointF[0] : new[] { b.Location, new PointF(b.Right, b.Top), new PointF(b.Right, b.Bottom), new PointF(b.Left, b.Bottom) };
        }
    }

    public class RegionEllipseCreatorTool : RegionDragCreatorBase
    {
        public RegionEllipseCreatorTool(ViewPanel viewPanel) : base(viewPanel)
        {
        }

        public override string Name => "Ellipse";
        public override string Description => "Adds an ellipse to the region.";

        protected override PointF[] Outline()
        {
            var b = Box;
            return b.IsEmpty ? new PointF[0] : Enumerable.Range(0, 48).Select(i => i * Math.PI / 24)
                .Select(a => new PointF((float)(b.X + b.Width / 2 * (1 + Math.Cos(a))), (float)(b.Y + b.Height / 2 * (1 + Math.Sin(a))))).ToArray();
        }
    }

    /// <summary>
    /// Adds a vertex a click; a double click or Enter closes the polygon.
    /// </summary>
    public class RegionPolygonCreatorTool : RegionShapeCreatorBase
    {
        public RegionPolygonCreatorTool(ViewPanel viewPanel) : base(viewPanel)
        {
        }

        public override string Name => "Polygon";
        public override string Description => "Adds a polygon to the region.";

        protected override PointF[] Outline() => points.ToArray();

        protected override Amr.Data IntermediateData()
        {
            using (var path = new BravaRex.Path(points.Select(p => new BravaRex.Point2D(p.X, p.Y)), true))
            {
                return BravaRex.Amr.Convert.ToAmr(path, true);
            }
        }

        public override bool OnMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return false;
            }
            if (finishedByDoubleClick)
            {
                // The double click's own mouse-up, which comes after it, starts no new polygon.
                finishedByDoubleClick = false;
            }
            else if (!Editing)
            {
                StartEdition(NativePoint(e));
            }
            else
            {
                points.Add(NativePoint(e));
            }
            viewPanel.Invalidate();
            return true;
        }

        private bool finishedByDoubleClick;

        public override bool OnMouseDoubleClick(MouseEventArgs e)
        {
            Finish();
            finishedByDoubleClick = true;
            return true;
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Finish();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                Reset();
                viewPanel.Invalidate();
            }
        }
    }

    /// <summary>
    /// Follows the mouse while the button is held; releasing it closes the outline.
    /// </summary>
    public class RegionFreeHandPolygonTool : RegionOutlineToolBase
    {
        public RegionFreeHandPolygonTool(ViewPanel viewPanel) : base(viewPanel)
        {
        }

        public override string Name => "Free-hand polygon";
        public override string Description => "Adds a free-hand outline to the region.";

        protected override PointF[] Outline() => points.ToArray();

        public override bool OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return false;
            }
            StartEdition(NativePoint(e));
            return true;
        }

        public override bool OnMouseMove(MouseEventArgs e)
        {
            if (!Editing)
            {
                return false;
            }
            points.Add(NativePoint(e));
            viewPanel.Invalidate();
            return true;
        }

        public override bool OnMouseUp(MouseEventArgs e)
        {
            if (!Editing)
            {
                return false;
            }
            Finish();
            return true;
        }
    }
}
