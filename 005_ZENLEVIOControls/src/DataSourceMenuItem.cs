/*
 * Owner-draws a context menu item whose text may appear inside a colored label shape. The
 * constructor takes the text and color from a tuple, and an empty color means no label. Mouse
 * enter and leave toggle a hover flag and repaint. OnPaint then uses the owning strip's renderer
 * to draw, in order, the background, the image, the label shapes, the text, a hover frame and a
 * submenu arrow.
 */
using TallaRo.Controls;
using ZENLEVIO.Controls.PropertyType;
using System;
using System.Drawing;
using System.Windows.Forms;


namespace ZENLEVIO.Controls
{
    class DataSourceMenuItem : ToolStripMenuItem
    {
        bool isHovered = false;
        readonly string text;
        readonly Color color;
        readonly bool isLabeled;

        public DataSourceMenuItem(Tuple<string, Color> segment) : base()
        {
            Text = segment.Item1;

            text = segment.Item1;
            color = segment.Item2;
            // Color.Empty turns off all label drawing in OnPaint, including the split at the dot.
            isLabeled = !color.IsEmpty;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // The flag is set before the repaint so that OnPaint sees the new hover state.
            isHovered = true;
            base.OnMouseEnter(e);
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            isHovered = false;
            base.OnMouseLeave(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Parent is the owning ToolStrip, and painting depends on it being set and on its
            // renderer.
            Parent.Renderer.DrawItemBackground(new ToolStripItemRenderEventArgs(e.Graphics, this));
            if (isHovered)
                Parent.Renderer.DrawImageMargin(new ToolStripRenderEventArgs(e.Graphics, Parent));

            if (Image != null)
            {
                var bounds = new Rectangle(ContentRectangle.Location, Parent.ImageScalingSize);
                // Centers the image in a square as wide as the row is high. For a 24-pixel row and
                // 16-pixel images, the image moves 4 pixels right and 4 pixels down.
                bounds.X += (ContentRectangle.Height - Parent.ImageScalingSize.Height) / 2;
                bounds.Y += (ContentRectangle.Height - Parent.ImageScalingSize.Height) / 2;
                Parent.Renderer.DrawItemImage(new ToolStripItemImageRenderEventArgs(e.Graphics, this, bounds));
            }

            var textRect = new Rectangle(
                Parent.Padding.Left,
                Parent.Padding.Top,
                Bounds.Width - Parent.Padding.Horizontal,
                Bounds.Height - Parent.Padding.Vertical);

            string firstPart = this.text;
            bool hasDot = false;
            var dotId = firstPart.IndexOf('.');
            var secondPart = this.text;
            if (dotId != -1 && isLabeled)
            {
                hasDot = true;
                // The first part is the text before the dot with a trailing space; a dot at
                // index 0 leaves just the space.
                firstPart = firstPart.Substring(0, dotId) + " ";
                secondPart = secondPart.Insert(dotId, " ");
            }

            var partRect = textRect;
            // The label size comes from measuring firstPart only. The vertical position centers
            // one line of the font within the item's height.
            partRect.Size = TextRenderer.MeasureText(e.Graphics, firstPart, Font, textRect.Size, TextFormatFlags.WordEllipsis);
            partRect.Y = (int)((Bounds.Height - (this.Font.GetHeight(e.Graphics))) / 2) + this.Padding.Top;

            if (isLabeled)
            {
                // The label fill is the label color mixed with the item background using factor
                // 0.8.
                var lblColor = ColorHelpers.Blend(color, BackColor, 0.8f);
                var rect = partRect;
                rect.Inflate(-1, -1);
                using (var brush = new SolidBrush(lblColor))
                {
                    e.Graphics.FillPolygon(brush, RowPresenter.MakeLabelPolygon(partRect));
                }

                // When there is a dot, the first part gets a filled label, and the whole text gets
                // an outlined label in the same color, sized by measuring secondPart.
                if (hasDot)
                {
                    partRect = textRect;
                    partRect.Size = TextRenderer.MeasureText(e.Graphics, secondPart, Font, textRect.Size, TextFormatFlags.WordEllipsis);
                    partRect.Y = (int)((Bounds.Height - (this.Font.GetHeight(e.Graphics))) / 2) + this.Padding.Top;

                    using (var pen = new Pen(lblColor, HighDPIHelper.Rescale(1)))
                    {
                        e.Graphics.DrawPolygon(pen, RowPresenter.MakeLabelPolygon(partRect));
                    }
                }
            }

            TextFormatFlags flags = TextFormatFlags.VerticalCenter;
            // The text drawn is always secondPart. This equals the original text unless a dot
            // split inserted a space, and it is placed in whichever rectangle was measured last.
            var args = new ToolStripItemTextRenderEventArgs(e.Graphics, this, secondPart, partRect, ForeColor, Font, flags);
            Parent.Renderer.DrawItemText(args);

            partRect.X += partRect.Width;


            if (isHovered)
            {
                e.Graphics.DrawRectangle(SystemPens.MenuHighlight, ContentRectangle);
            }

            // Draw arrow on items containing drop-down menu
            if (DropDownItems.Count > 0)
            {
                int arrowSize = HighDPIHelper.Rescale(10);
                // The arrow takes the rightmost 10 pixels of the content area, scaled for DPI,
                // over its full height.
                var arrowRect = new Rectangle(ContentRectangle.Width - arrowSize, 0, arrowSize, ContentRectangle.Height);
                Parent.Renderer.DrawArrow(new ToolStripArrowRenderEventArgs(e.Graphics, this, arrowRect, Color.Black, ArrowDirection.Right));
            }
        }
    }
}
