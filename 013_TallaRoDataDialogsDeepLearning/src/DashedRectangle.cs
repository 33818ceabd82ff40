/*
 * A rectangle shape drawn as a dashed line over a solid shadow, using its own copies of the
 * display's shadow and shape pens; Dispose releases both pens.
 */
using TallaRo.Data;
using WelreVio.Data;
using System.Windows.Forms;
using System.Drawing;
using System;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal class DashedRectangle : TallaRo.Shapes.Rectangle, IDisposable
    {
        private readonly Pen shadowPen;
        private readonly Pen linePen;

        public DashedRectangle(IDisplay display) : base(display)
        {
            shadowPen = new Pen(Display.ShadowPen.Color, Display.ShadowPen.Width);
            linePen = new Pen(Display.ShapePen.Color, Display.ShapePen.Width);
            // A 4-on, 4-off dash pattern set on the copied pen rather than on Display.ShapePen, so
            // other shapes keep solid outlines.
            linePen.DashPattern = new float[] { 4, 4 };
        }

        public override void Paint(PaintEventArgs e, CoordinateSystemResource system)
        {
            // The shadow is drawn first so the dashed line lies on top of it.
            Paint(e, shadowPen, system);
            Paint(e, linePen, system);
        }

        public void Dispose()
        {
            shadowPen.Dispose();
            linePen.Dispose();
        }
    }
}
