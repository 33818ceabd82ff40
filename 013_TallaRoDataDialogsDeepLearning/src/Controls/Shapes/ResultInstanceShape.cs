using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BravaRex;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// One instance the model found: its contours filled in its class colour, its bounding
    /// rectangle and its score.
    /// </summary>
    internal class ResultInstanceShape : TallaRo.Shapes.Rectangle, System.IDisposable
    {
        private readonly float score;
        private readonly Color color;
        private readonly SafeList<Path> contours;

        public ResultInstanceShape(IDisplay display, float score, Color color, SafeList<Path> contours) : base(display)
        {
            this.score = score;
            this.color = color;
            this.contours = contours;
        }

        public TrainingObjectWrapper Wrapper { get; set; }

        public void Dispose()
        {
            contours.Dispose();
        }

        public override void Paint(PaintEventArgs e, WelreVio.Data.CoordinateSystemResource system)
        {
            var state = e.Graphics.Save();
            e.Graphics.ResetTransform();
            using (var fill = new SolidBrush(Color.FromArgb(Selected ? 140 : 90, color)))
            using (var pen = new Pen(color, Selected ? 3 : 1))
            {
                foreach (var path in contours.Where(p => !p.Empty && p.Size > 2))
                {
                    var points = Enumerable.Range(0, path.Size).Select(i => Display.ShapeSpaceToView(path[i].ToPointF())).ToArray();
                    e.Graphics.FillPolygon(fill, points);
                    e.Graphics.DrawPolygon(pen, points);
                }
                Paint(e, pen, system);
                var corner = Display.ShapeSpaceToView(Corners[0]);
                using (var text = new SolidBrush(color))
                {
                    e.Graphics.DrawString(score.ToString("F2", CultureInfo.InvariantCulture), SystemFonts.DefaultFont, text, corner);
                }
            }
            e.Graphics.Restore(state);
        }
    }
}
