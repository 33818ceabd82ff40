/*
 * Tile indicator that outlines the tile area as a circle of TileSize diameter, with a shadow
 * circle one pixel up and left. When hidden it draws only the collapsed resize button. Unlike the
 * base class, it draws no toggle button or margin square.
 */
using System.Drawing;
using System.Windows.Forms;
using TallaRo.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls.SampleEditor.Indicators
{
    internal class CircleIndicator : TilePresenter
    {
        public CircleIndicator(ViewPanel canvas) : base(canvas)
        {
        }

        protected override void DrawIndicator(Graphics g)
        {
            var pen = forePen;
            if (hovered)
                pen = hoveredForePen;

            if (hidden)
            {
                DrawHiddenButton(g);
                return;
            }

            g.DrawEllipse(shadowPen, Location.X - 1, Location.Y - 1, TileSize, TileSize);
            g.DrawEllipse(pen, Location.X, Location.Y, TileSize, TileSize);
        }

    }
}
