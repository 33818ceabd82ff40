/*
 * Rectangle shape drawn with an outline effect. The inherited Paint overload is called twice:
 * first with a 4-pixel ShadowColor pen, then with a 2-pixel Color pen over it, so the shadow shows
 * about one pixel on each side. Both widths scale with the display's relative DPI, and each pen is
 * disposed right after its pass.
 */
using System.Drawing;
using System.Windows.Forms;
using TallaRo.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Controls.SampleEditor;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls.Shapes
{
    public class ColorRectangle : TallaRo.Shapes.Rectangle
    {
        public Color Color { get; set; }
        public Color ShadowColor { get; set; }


        public ColorRectangle(IDisplay display, Color color, Color shadowColor) : base(display)
        {
            Color = color;
            ShadowColor = shadowColor;
        }
        public override void Paint(PaintEventArgs e, WelreVio.Data.CoordinateSystemResource system)
        {
            using (Pen shadow = new Pen(ShadowColor, 4.0f * HighDPIHelper.RelativeDPI))
            {
                Paint(e, shadow, system);
            }
            using (Pen pen = new Pen(Color, 2.0f * HighDPIHelper.RelativeDPI))
            {
                Paint(e, pen, system);
            }
        }
    }
}
