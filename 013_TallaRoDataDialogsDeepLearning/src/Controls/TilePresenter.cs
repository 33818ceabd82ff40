/*
 * Base class for overlays that mark a square of Size image pixels on a ViewPanel. The square is
 * drawn at a fixed screen Location, scaled by the canvas zoom. A small button in its top-left
 * corner collapses it to a 15-pixel resize icon and back. The owning panel must forward paint,
 * mouse move, mouse up, scroll and focus-loss events to the public handlers. MouseUpChain shares a
 * handled flag, so when several presenters get the same click, only the first whose button is hit
 * toggles. Subclasses change the look by overriding DrawIndicator and Bounds, and reuse
 * DrawHiddenButton for the collapsed state.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using TallaRo.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Properties;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    internal class TilePresenter : IDisposable
    {
        protected ViewPanel Canvas { get; }
        public int Size { get; set; }
        public Point Location { get; set; }
        public string Tooltip { get; set; }
        public bool Visible { get; set; } = true;
        public float Margin { get; set; }

        /// <summary>
        /// Hit area of the toggle button, two pixels inside Location: 10 pixels square normally and
        /// 15 when hidden, both DPI-scaled.
        /// </summary>
        private Rectangle ButtonRect => new Rectangle(Location.X + 2, Location.Y + 2, hidden ? HighDPIHelper.Rescale(15) : HighDPIHelper.Rescale(10), hidden ? HighDPIHelper.Rescale(15) : HighDPIHelper.Rescale(10));

        /// <summary>
        /// True when the scaled square is larger than half the canvas's shorter side. For example,
        /// Size 300 at Scale 2 gives 600, which is above 400 on an 800 by 1000 canvas. In that case
        /// the full outline is replaced by corner marks.
        /// </summary>
        protected bool IsTooBig => Rescale(Size) > Math.Min(Canvas.Width, Canvas.Height) / 2;
        /// <summary>
        /// Side in screen pixels including the margin: Size 64, Margin 0.25 and Scale 2 give 64 *
        /// 1.25 * 2 = 160.
        /// </summary>
        protected float TileSize => Rescale(Size * (1 + Margin));

        protected float Rescale(float w)
        {
            // Converts image pixels to screen pixels and caps the result at 20000, which keeps
            // drawing coordinates bounded at extreme zoom.
            return Math.Min(20000, (float)w * Canvas.Scale);
        }

        /// <summary>
        /// Area used for the hidden-button drawing and for the tooltip position check; it shrinks
        /// to the 15-pixel button when hidden.
        /// </summary>
        protected virtual RectangleF Bounds => new RectangleF(Location.X, Location.Y, hidden ? HighDPIHelper.Rescale(15) : TileSize, hidden ? HighDPIHelper.Rescale(15) : TileSize);
        protected readonly Pen forePen, hoveredForePen, shadowPen;
        protected bool hidden;

        public TilePresenter(ViewPanel canvas)
        {
            this.Canvas = canvas;
            Location = HighDPIHelper.Rescale(new Point(20, 20));

            tip = new ToolTip();

            forePen = new Pen(Color.FromArgb(120, 0xff, 0xc8, 0x0e), HighDPIHelper.Rescale(2));
            hoveredForePen = new Pen(Color.FromArgb(110, 0xff, 0xf0, 0x28), HighDPIHelper.Rescale(2));
            shadowPen = new Pen(Color.FromArgb(120, 0x00, 0x00, 0x00), HighDPIHelper.Rescale(2));

        }

        public void MouseScroll(object sender, MouseEventArgs args)
        {
            DisableTooltip();
        }
        private readonly ToolTip tip;
        private bool disableActivation = false;

        private bool tooltipVisible = false;
        public async void MouseMove(object sender, MouseEventArgs args)
        {
            if (!Visible) return;

            if (ButtonRect.Contains(args.Location))
            {
                // Repaints only when the hover state changes, not on every move over the button.
                if (!hovered)
                {
                    hovered = true;
                    Canvas.Invalidate();
                }

                if (tooltipVisible) return;

                // While this is true, DisableTooltip does nothing, so a scroll or a move off the
                // button during the wait cannot clear tooltipVisible under this pending call.
                disableActivation = true;
                string tooltip = Tooltip;
                tooltip += Environment.NewLine;
                tooltip += Translator.Tr("Click to show/hide.");

                // Set before the wait, so further moves during the 500 ms delay return early
                // instead of scheduling more tooltips.
                tooltipVisible = true;
                await Task.Delay(500);

                // The canvas may have been disposed while waiting.
                if (Canvas.IsDisposed)
                    return;

                Point loc = Canvas.PointToClient(Control.MousePosition);
                // Re-checks against the current pointer position, which may have moved during the
                // delay. If the pointer has left Bounds, tooltipVisible is cleared so the next
                // hover can try again.
                if (Bounds.Contains(loc))
                {
                    loc.Offset(0, 15);
                    tip.Show(tooltip, Canvas, loc);
                }
                else
                    tooltipVisible = false;

                disableActivation = false;
            }
            else
            {
                DisableTooltip();
                if (hovered)
                {
                    hovered = false;
                    Canvas.Invalidate();
                }
            }
        }

        public void Paint(PaintEventArgs args)
        {
            if (!Visible) return;
            var oldMatrix = args.Graphics.Transform;
            args.Graphics.ResetTransform();
            // Drawing happens with the transform reset, so Location and all sizes are in screen
            // pixels, unaffected by the canvas's pan and zoom; the previous matrix is restored
            // afterwards.
            DrawIndicator(args.Graphics);
            args.Graphics.Transform = oldMatrix;
        }

        protected bool hovered;
        protected virtual void DrawIndicator(Graphics g)
        {
            if (hidden)
            {
                DrawHiddenButton(g);
                return;
            }

            var pen = forePen;
            if (hovered)
                pen = hoveredForePen;
            using (SolidBrush brush = new SolidBrush(pen.Color))
            {
                g.DrawRectangle(pen, ButtonRect);
                g.FillRectangle(brush, ButtonRect);
            }

            // Hovering shows the full outline even when the square is too big for the canvas.
            if (IsTooBig && !hovered)
            {
                Point start = new Point(Location.X - 2, Location.Y - 2);
                int len = HighDPIHelper.Rescale(15);
                DrawCroshair(g, shadowPen, start, len);
                start = new Point(Location.X - 1, Location.Y - 1);
                DrawCroshair(g, hoveredForePen, start, len);
            }
            else
            {
                g.DrawRectangle(shadowPen, Location.X - 1, Location.Y - 1, TileSize, TileSize);
                g.DrawRectangle(forePen, Location.X, Location.Y, TileSize, TileSize);
            }

            // With no margin the inner square would match the outer one, so it is skipped.
            if (Math.Abs(Margin) < Single.Epsilon)
                return;

            float size = Rescale(this.Size);
            // Offset of the inner, margin-free square: Size 64, Margin 0.25 and Scale 1 give an
            // 80-pixel tile with a 64-pixel inner square starting 8 pixels in.
            float margin = Rescale((float)(this.Size * this.Margin) / 2);
            g.DrawRectangle(forePen, Location.X + margin, Location.Y + margin, size, size);
        }

        /// <summary>
        /// Draws two strokes of len pixels at each of the four corners of a TileSize square that
        /// starts at start, running along the square's edges.
        /// </summary>
        private void DrawCroshair(Graphics g, Pen pen, Point start, int len)
        {
            g.DrawLine(pen, start, start.Add(len, 0));
            g.DrawLine(pen, start, start.Add(0, len));

            Point start2 = new Point(start.X + (int)TileSize, start.Y);
            g.DrawLine(pen, start2, start2.Add(-len, 0));
            g.DrawLine(pen, start2, start2.Add(0, len));

            start2 = new Point(start.X + (int)TileSize, start.Y + (int)TileSize);
            g.DrawLine(pen, start2, start2.Add(-len, 0));
            g.DrawLine(pen, start2, start2.Add(0, -len));

            Point start3 = new Point(start.X - 1, start.Y + (int)TileSize);
            g.DrawLine(pen, start3, start3.Add(len, 0));
            g.DrawLine(pen, start3, start3.Add(0, -len));
        }
        protected void DrawHiddenButton(Graphics g)
        {
            var pen = forePen;
            if (hovered)
                pen = hoveredForePen;

            // The frame is inflated two pixels around the icon; the shadow pen draws it one pixel
            // up and left, and the coloured pen at the inflated rectangle.
            Rectangle rect = Rectangle.Ceiling(Bounds);
            Rectangle shadowRect = rect;
            shadowRect.Inflate(2, 2);
            Rectangle forePenRect = shadowRect;
            forePenRect.Offset(-1, -1);

            g.DrawRectangle(shadowPen, forePenRect);
            g.DrawRectangle(pen, shadowRect);
            g.DrawImage(Resources.resize, rect);
        }

        public void LostFocus(object sender, EventArgs args)
        {
            DisableTooltip();
            if (hovered)
            {
                hovered = false;
                Canvas.Invalidate();
            }
        }
        /// <summary>
        /// Releases the tooltip and the three pens created in the constructor; subclasses with
        /// their own drawing objects override this and call it.
        /// </summary>
        public virtual void Dispose()
        {
            tip?.Dispose();

            forePen?.Dispose();
            hoveredForePen?.Dispose();
            shadowPen?.Dispose();
        }

        internal virtual void MouseUpChain(object sender, MouseEventArgs e, ref bool handled)
        {
            // Only a left-button release on the toggle button counts, and only if no earlier
            // presenter in the chain has handled it; setting handled stops later presenters from
            // toggling too.
            if (e.Button != MouseButtons.Left) return;
            if (!Visible) return;
            if (handled) return;
            if (!ButtonRect.Contains(e.Location)) return;
            Hide();
            handled = true;
        }

        private void DisableTooltip()
        {
            // Ignored while MouseMove is waiting to show a tooltip.
            if (disableActivation)
                return;
            if (tip.Active)
            {
                tip.Hide(Canvas);
                tooltipVisible = false;
            }
        }

        private void Hide()
        {
            // Flips between the collapsed button and the full indicator.
            hidden = !hidden;
            Canvas.Invalidate();
        }
    }
}
