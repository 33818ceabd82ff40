using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// The thumbnail list of the images (the elements presenter).
/// </summary>
public class ElementsPresenterControl : UserControl
{
    /// <summary>
    /// A three-state mark drawn as a picture: a tick (true), a cross (false) or an empty circle
    /// (null). Clicking leaves the state to the owner.
    /// </summary>
    public class ImageCheckBox : Control
    {
        private bool? isChecked;

        public ImageCheckBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        public bool? Checked
        {
            get { return isChecked; }
            set { isChecked = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            float side = System.Math.Min(Width, Height) - 4;
            var box = new RectangleF((Width - side) / 2, (Height - side) / 2, side, side);
            var color = isChecked == null ? Color.Gray : isChecked.Value ? Color.Green : Color.Red;
            using (var fill = new SolidBrush(Color.FromArgb(200, Color.White)))
            using (var pen = new Pen(color, System.Math.Max(2, side / 10)))
            {
                g.FillEllipse(fill, box);
                g.DrawEllipse(pen, box);
                float l = box.Left + side * 0.3f, r = box.Right - side * 0.3f, t = box.Top + side * 0.3f, b = box.Bottom - side * 0.3f;
                if (isChecked == true)
                {
                    g.DrawLines(pen, new[] { new PointF(l, box.Top + side / 2), new PointF(box.Left + side * 0.45f, b), new PointF(r, t) });
                }
                else if (isChecked == false)
                {
                    g.DrawLine(pen, l, t, r, b);
                    g.DrawLine(pen, l, b, r, t);
                }
            }
        }
    }
}
