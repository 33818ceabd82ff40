using System;
using System.Drawing;
using System.Windows.Forms;

namespace GenicamKit.UI.Tools
{
    /// <summary>
    /// A ring of dots that turns while AnimationEnabled is set and hides otherwise.
    /// </summary>
    internal class SpinWaitControl : Control
    {
        private const int Dots = 8;
        private readonly Timer timer = new Timer { Interval = 100 };
        private int step;

        public SpinWaitControl()
        {
            DoubleBuffered = true;
            Visible = false;
            timer.Tick += (s, e) => { step = (step + 1) % Dots; Invalidate(); };
        }

        public bool AnimationEnabled
        {
            get { return timer.Enabled; }
            set
            {
                timer.Enabled = value;
                Visible = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float radius = Math.Min(Width, Height) / 2f - 3;
            for (int i = 0; i < Dots; i++)
            {
                double angle = 2 * Math.PI * i / Dots;
                int alpha = 255 * ((i - step + Dots) % Dots + 1) / Dots;
                using (var brush = new SolidBrush(Color.FromArgb(alpha, ForeColor)))
                    e.Graphics.FillEllipse(brush, Width / 2f + radius * (float)Math.Cos(angle) - 2, Height / 2f + radius * (float)Math.Sin(angle) - 2, 4, 4);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
