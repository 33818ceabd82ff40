/*
 * Tile indicator that fills the tile area with a translucent diagonal hatch before the base class
 * draws its outline, button and margin square.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TallaRo.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls.SampleEditor
{
    internal class PatchPresenter : TilePresenter
    {
        private readonly Brush hatchBrush;

        public PatchPresenter(ViewPanel canvas) : base(canvas)
        {
            hatchBrush = new HatchBrush(HatchStyle.ForwardDiagonal, Color.FromArgb(70, 0xff, 200, 14), Color.Transparent);

        }

        protected override void DrawIndicator(Graphics g)
        {
            // The hatch is skipped when hidden or IsTooBig, the cases where the base draws only a
            // button or corner marks rather than the full square.
            if (!hidden && !IsTooBig)
                g.FillRectangle(hatchBrush,Location.X,Location.Y, TileSize, TileSize);

            base.DrawIndicator(g);
        }

        public override void Dispose()
        {
            base.Dispose();
            hatchBrush?.Dispose();
        }


    }
}
