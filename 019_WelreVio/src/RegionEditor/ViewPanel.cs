using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.Tools;

namespace TallaRo.Data.Dialogs
{
    public delegate void MouseUpChainHandler(object sender, MouseEventArgs e, ref bool handled);

    /// <summary>
    /// The canvas: shows an image with zoom and pan, its region layers and shapes, and hands the
    /// mouse and keys to the current tool.
    /// </summary>
    public class ViewPanel : Control, IDisplay
    {
        private BravaRex.Image image;
        private Bitmap imageBitmap;
        private ITool currentTool;
        private readonly List<RegionShape> layers = new List<RegionShape>();
        private readonly List<BravaRex.Region> undoStates = new List<BravaRex.Region>();
        private int undoIndex = -1;
        private int undoSuspended;

        public ViewPanel()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.Selectable, true);
            BackColor = Color.DimGray;
        }

        public BravaRex.Image Image
        {
            get { return image; }
            set
            {
                image = value;
                imageBitmap?.Dispose();
                imageBitmap = image != null && image.Valid ? image.CreateBitmap() : null;
                Invalidate();
            }
        }

        /// <summary>
        /// View pixels per image pixel.
        /// </summary>
        public new float Scale { get; set; } = 1;

        /// <summary>
        /// Where the image's origin lies in the view.
        /// </summary>
        public PointF Offset { get; set; }

        public bool DrawBackgroundGrid { get; set; }
        public bool DrawRegionFrame { get; set; }
        public bool DrawBackgroundFrame { get; set; }
        public bool CoordinateSystemVisible { get; set; }
        public bool LargerEditorPointSnapSize { get; set; }

        public Pen ShapePen { get; } = new Pen(Color.White, 2);
        public Pen ShadowPen { get; } = new Pen(Color.FromArgb(160, Color.Black), 4);

        private RegionShape currentLayer;

        /// <summary>
        /// The layer the tools draw into; its present content is the base of the undo history.
        /// </summary>
        public RegionShape CurrentLayer
        {
            get { return currentLayer; }
            set
            {
                currentLayer = value;
                undoStates.ForEach(r => r.Dispose());
                undoStates.Clear();
                undoIndex = -1;
                PushUndoableChange();
            }
        }

        public IEnumerable<RegionShape> Layers => layers;

        public Size RegionFrameSize => CurrentLayer?.Size ?? Size.Empty;

        public ITool CurrentTool
        {
            get { return currentTool; }
            set
            {
                if (currentTool == value)
                {
                    return;
                }
                currentTool = value;
                Cursor = currentTool?.Cursor ?? Cursors.Default;
                CurrentToolChanged?.Invoke(this, EventArgs.Empty);
                Invalidate();
            }
        }

        public bool CanUndo => undoIndex > 0;
        public bool CanRedo => undoIndex < undoStates.Count - 1;

        public event EventHandler CurrentToolChanged;
        public event Action<CommitSource> ChangesCommitted;
        public event MouseUpChainHandler MouseUpChain;
        public event EventHandler UndoStateChanged;

        public void AddLayer(RegionShape layer, bool hiddenFromUser = false)
        {
            layers.Add(layer);
        }

        public PointF ShapeSpaceToView(PointF point)
        {
            return new PointF(point.X * Scale + Offset.X, point.Y * Scale + Offset.Y);
        }

        public PointF[] ShapeSpaceToView(PointF[] points)
        {
            return Array.ConvertAll(points, ShapeSpaceToView);
        }

        public PointF ViewToShapeSpace(PointF point)
        {
            return new PointF((point.X - Offset.X) / Scale, (point.Y - Offset.Y) / Scale);
        }

        public PointF ShapeToControl(float x, float y)
        {
            return ShapeSpaceToView(new PointF(x, y));
        }

        public PointF GetNativePoint(Point location)
        {
            return ViewToShapeSpace(location);
        }

        public PointF GetNativePoint(Point location, bool clip, bool round)
        {
            return GetNativePoint(location.X, location.Y, clip, round);
        }

        /// <summary>
        /// The image point under a view pixel; clip keeps it inside the image, round takes the
        /// pixel it falls in.
        /// </summary>
        public PointF GetNativePoint(int x, int y, bool clip, bool round)
        {
            var p = ViewToShapeSpace(new PointF(x, y));
            if (round)
            {
                p = new PointF((float)Math.Floor(p.X), (float)Math.Floor(p.Y));
            }
            if (clip && image != null && image.Valid)
            {
                p = new PointF(Math.Max(0, Math.Min(image.Width - 1, p.X)), Math.Max(0, Math.Min(image.Height - 1, p.Y)));
            }
            return p;
        }

        /// <summary>
        /// Fits the image into the view and centres it.
        /// </summary>
        public void AdjustToContent()
        {
            if (imageBitmap == null || Width <= 0 || Height <= 0)
            {
                return;
            }
            Scale = Math.Min((float)Width / imageBitmap.Width, (float)Height / imageBitmap.Height);
            Offset = new PointF((Width - imageBitmap.Width * Scale) / 2, (Height - imageBitmap.Height * Scale) / 2);
            Invalidate();
        }

        /// <summary>
        /// Multiplies the scale, keeping the image point under the view point in place.
        /// </summary>
        public void Zoom(float factor, PointF at)
        {
            var native = ViewToShapeSpace(at);
            Scale = Math.Max(0.01f, Math.Min(100, Scale * factor));
            Offset = new PointF(at.X - native.X * Scale, at.Y - native.Y * Scale);
            Invalidate();
        }

        public void Pan(float dx, float dy)
        {
            Offset = new PointF(Offset.X + dx, Offset.Y + dy);
            Invalidate();
        }

        /// <summary>
        /// Empties the current layer and the undo history.
        /// </summary>
        public void Clear()
        {
            CurrentLayer?.Clear();
            ResetUndo();
            Invalidate();
        }

        /// <summary>
        /// A tool finished an edit: it becomes an undo step and the listeners hear of it.
        /// </summary>
        public void CommitChanges(CommitSource source)
        {
            if (undoSuspended == 0)
            {
                PushUndoableChange();
            }
            ChangesCommitted?.Invoke(source);
            Invalidate();
        }

        public void SuspendUndoChanges()
        {
            undoSuspended++;
        }

        public void ResumeUndoChanges()
        {
            undoSuspended = Math.Max(0, undoSuspended - 1);
        }

        /// <summary>
        /// Records the current layer as the newest undo step, dropping the steps undone before.
        /// </summary>
        public void PushUndoableChange()
        {
            if (CurrentLayer == null)
            {
                return;
            }
            while (undoStates.Count > undoIndex + 1)
            {
                undoStates[undoStates.Count - 1].Dispose();
                undoStates.RemoveAt(undoStates.Count - 1);
            }
            undoStates.Add(CurrentLayer.ExportRegion());
            undoIndex = undoStates.Count - 1;
            UndoStateChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Forgets every step but the newest, which becomes the base nothing is undone past.
        /// </summary>
        public void ResetUndo()
        {
            while (undoStates.Count > 1 && undoIndex > 0)
            {
                undoStates[0].Dispose();
                undoStates.RemoveAt(0);
                undoIndex--;
            }
            while (undoStates.Count > undoIndex + 1)
            {
                undoStates[undoStates.Count - 1].Dispose();
                undoStates.RemoveAt(undoStates.Count - 1);
            }
            UndoStateChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Undo()
        {
            if (CanUndo)
            {
                RestoreUndoState(--undoIndex);
            }
        }

        public void Redo()
        {
            if (CanRedo)
            {
                RestoreUndoState(++undoIndex);
            }
        }

        private void RestoreUndoState(int index)
        {
            CurrentLayer.Import(undoStates[index]);
            UndoStateChanged?.Invoke(this, EventArgs.Empty);
            ChangesCommitted?.Invoke(CommitSource.Interface);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            g.TranslateTransform(Offset.X, Offset.Y);
            g.ScaleTransform(Scale, Scale);
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            if (imageBitmap != null)
            {
                g.DrawImage(imageBitmap, 0, 0, imageBitmap.Width, imageBitmap.Height);
                foreach (var layer in layers)
                {
                    layer.Paint(g);
                }
            }
            g.PixelOffsetMode = PixelOffsetMode.Default;
            base.OnPaint(e);
            currentTool?.Paint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
            currentTool?.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            currentTool?.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            bool handled = currentTool?.OnMouseUp(e) ?? false;
            MouseUpChain?.Invoke(this, e, ref handled);
            if (!handled && e.Button == MouseButtons.Right && currentTool != null)
            {
                var menu = new ContextMenuStrip();
                menu.Items.AddRange(new List<ToolStripItem>(currentTool.GetContextMenuItems(e.Location)).ToArray());
                if (menu.Items.Count > 0)
                {
                    menu.Show(this, e.Location);
                }
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            currentTool?.OnMouseDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Zoom(e.Delta > 0 ? 1.25f : 0.8f, e.Location);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            currentTool?.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            currentTool?.OnKeyUp(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                imageBitmap?.Dispose();
                ShapePen.Dispose();
                ShadowPen.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
