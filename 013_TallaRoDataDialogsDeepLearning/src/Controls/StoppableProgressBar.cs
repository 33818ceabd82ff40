/*
 * Owner-drawn progress bar with a determinate mode and a marquee mode. Value, Minimum and Maximum
 * are clamped into a consistent range whenever any of them is set, and the determinate bar is
 * drawn in proportion to Value. In marquee mode, a 50 ms timer moves a sliding block across the
 * bar and repaints on each tick. OnPaint picks the mode and gets the bar rectangle from the
 * matching helper. It uses visual-style rendering when available and a plain highlight fill
 * otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    internal class StoppableProgressBar : Control
    {
        private int value = 0;
        private int minimum = 0;
        private int maximum = 100;
        private int marqueePosition;
        private readonly Timer marqueeTimer;
        private bool marquee;

        [System.ComponentModel.Browsable(false)]
        public bool Marquee
        {
            get => marquee;
            set
            {
                marquee = value;
                // Turning marquee off also rewinds the position, so the next start begins from the
                // left edge.
                if (value)
                    marqueeTimer.Start();
                else
                {
                    marqueeTimer.Stop();
                    marqueePosition = 0;
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int Value
        {
            // Callers outside the class can set Value but not read it back, since the getter is
            // private.
            private get => value;
            set
            {
                this.value = value;
                UpdateValues();
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int Minimum
        {
            private get => minimum;
            set
            {
                minimum = value;
                UpdateValues();
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int Maximum
        {
            get => maximum;
            set
            {
                maximum = value;
                UpdateValues();
            }
        }

        public StoppableProgressBar()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);
            marqueeTimer = new Timer { Interval = 50 };
            marqueeTimer.Tick += (sender, args) =>
            {
                // The position cycles through 0 to 99 and then wraps to 0.
                marqueePosition = (marqueePosition + 1) % 100;
                Invalidate();
            };

            SizeChanged += (sender, args) =>
            {
                Invalidate();
                // Calling Update after Invalidate repaints at once instead of waiting for the next
                // paint message.
                Update();
            };
        }

        private void UpdateValues()
        {
            // Maximum takes priority: with minimum 50, maximum 10 and value 30, minimum drops to
            // 10, maximum stays 10, and value is clamped to 10. The next line never changes
            // maximum, since minimum is already at most maximum.
            minimum = Math.Min(minimum, maximum);
            maximum = Math.Max(minimum, maximum);
            value = Math.Max(minimum, Math.Min(maximum, value));

            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.Clear(SystemColors.Control);
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.SunkenOuter);

            bool drawNothing;
            Rectangle rect;
            if (marquee)
                drawNothing = DrawMarque(e, out rect);
            else
                drawNothing = DrawProgressBar(e, out rect);

            if (drawNothing)
                return;

            if (ProgressBarRenderer.IsSupported)
            {
                ProgressBarRenderer.DrawHorizontalBar(e.Graphics, rect);
                ProgressBarRenderer.DrawHorizontalChunks(e.Graphics, rect);
            }
            else
            {
                ControlPaint.DrawBorder3D(e.Graphics, rect);
                e.Graphics.FillRectangle(SystemBrushes.Highlight,rect);
            }
        }

        private bool DrawProgressBar(PaintEventArgs e, out Rectangle rect)
        {
            rect = default;
            // An empty range has no bar, and returning here also avoids a division by zero below.
            if (minimum == maximum) return true;

            float w = Maximum - Minimum;
            // The bar width is the fraction of the range reached times the control width: Width
            // 200, range 0 to 100 and Value 25 give 50 pixels, inset by one pixel inside the
            // border.
            int barWidth = (int)(Width / w * (Value - Minimum));
            rect = new Rectangle(1, 1, barWidth - 2, Height - 2);
            return false;

        }

        private bool DrawMarque(PaintEventArgs e, out Rectangle marqueeRect)
        {
            marqueeRect = default;
            // The width is split into 80 units while the position runs to 99, so the block of up
            // to 16 units leaves the right edge and vanishes before wrapping. With Width 160, each
            // unit is 2 pixels; at position 40 the block spans units 24 to 40, which is pixels 48
            // to 80.
            float onePixelPositionWidth = Width / 80f;
            int start = Math.Max(marqueePosition - 16, 0);
            int end = Math.Min(marqueePosition, 100);

            int marqueeAbsoluteStart = (int)(start * onePixelPositionWidth);
            if (marqueeAbsoluteStart > Width)
                marqueeAbsoluteStart = Width;

            int marqueeWidth = (int)((end - start) * onePixelPositionWidth);
            if (marqueeAbsoluteStart + marqueeWidth > Width)
                marqueeWidth = Width - marqueeAbsoluteStart;

            // At position 0 the block has no width, and near 99 it starts past the right edge and
            // is clipped to zero, so nothing is drawn.
            if (marqueeWidth <= 0)
                return true;

            marqueeRect = new Rectangle(marqueeAbsoluteStart, 1, marqueeWidth, Height - 2);
            return false;
        }
    }
}
