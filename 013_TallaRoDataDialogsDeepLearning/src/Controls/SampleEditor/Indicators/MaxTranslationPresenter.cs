/*
 * Indicator that draws two squares at the tile's Location: the tile itself and a square of side
 * MaxTranslation, both scaled by the canvas zoom. The smaller square is shifted so the two share a
 * centre. Setting MaxTranslation repaints the canvas. Bounds grows to the larger square, so the
 * tooltip position check covers it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TallaRo.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls.SampleEditor.Indicators
{
    internal class MaxTranslationPresenter : TilePresenter
    {
        private float maxTranslation;

        private readonly Pen localityPen;
        private readonly Pen localityPenActive;

        public float MaxTranslation
        {
            get => maxTranslation;
            set
            {
                maxTranslation = value;
                Canvas.Invalidate();
            }
        }

        protected override RectangleF Bounds
        {
            get
            {
                if (hidden)
                    return base.Bounds;

                // Takes the side of the larger of the two squares; when hidden, the base's
                // 15-pixel button bounds are used instead.
                float size = Math.Max(TileSize, Rescale(maxTranslation));
                return new RectangleF(Location.X, Location.Y, size, size);
            }
        }

        public MaxTranslationPresenter(ViewPanel canvas) : base(canvas)
        {
            localityPen = new Pen(Color.FromArgb(0x00, 0xa0, 0xff), 2);
            localityPenActive = new Pen(Color.FromArgb(0x50, 0xdc, 0xff), 2);
        }

        public override void Dispose()
        {
            localityPen?.Dispose();
            localityPenActive?.Dispose();
            base.Dispose();
        }

        private Rectangle Translate(Rectangle r, int x, int y)
        {
            return new Rectangle(r.X + x, r.Top + y, r.Width, r.Height);
        }

        protected override void DrawIndicator(Graphics g)
        {
            var pen = forePen;
            // The locality square switches to its lighter pen together with the tile pen while
            // hovered.
            Pen localityPen = this.localityPen;
            if (hovered)
            {
                pen = hoveredForePen;
                localityPen = localityPenActive;
            }

            if (hidden)
            {
                DrawHiddenButton(g);
                return;
            }

            float local = Rescale(MaxTranslation);

            Rectangle r1 = new Rectangle(Location.X, Location.Y, (int)TileSize, (int)TileSize);
            Rectangle r2 = new Rectangle(Location.X, Location.Y, (int)local, (int)local);

            // Centres the smaller square inside the larger one. With TileSize 40 and local 100,
            // the tile square moves by (100 / 2) - (40 / 2) = 30 pixels on each axis, so both
            // squares are centred 50 pixels from Location.
            if (local > TileSize)
            {
                int translation = (int)((local / 2) - TileSize / 2);
                r1 = Translate(r1, translation, translation);
            }
            else
            {
                int translation = (int)((TileSize / 2) - (local / 2));
                r2 = Translate(r2, translation, translation);
            }

            // Each square gets a shadow outline one pixel up and left, drawn before the coloured
            // outline so the colour stays on top.
            Rectangle r11 = Translate(r1, -1, -1);
            Rectangle r21 = Translate(r2, -1, -1);


            g.DrawRectangle(shadowPen, r11);
            g.DrawRectangle(pen, r1);

            g.DrawRectangle(shadowPen, r21);
            g.DrawRectangle(localityPen, r2);
        }
    }
}
