using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using ZENLEVIO.Controls.Properties;

namespace ZENLEVIO.Controls
{
    /// <summary>
    /// A very silly button control that does not steal focus
    /// and lets you choose the background image
    /// </summary>
    public class SearchBoxButton : Control
    {
        #region Private Fields

        /// <summary>
        /// Drawn at its own size and centred. This control never disposes it.
        /// </summary>
        private Image image;

        /// <summary>
        /// Hover state
        /// </summary>
        private bool isHovered;

        /// <summary>
        /// Mouse-down state
        /// </summary>
        private bool isClicked;

        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SearchBoxButton()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Not selectable and no tab stop, so a click leaves keyboard focus where it was, such
            // as in a neighbouring text box.
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the image that is displayed on the control
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [DefaultValue(null)]
        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                Invalidate();
            }
        }
        #endregion
        #region Overridden events
        /// <summary>
        /// Called when the mouse pointer moves over the control
        /// </summary>
        /// <param name="e">See MSDN</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (Enabled)
            {
                isHovered = true;
                Invalidate();
                // Update repaints straight away instead of waiting for a queued paint, so hover
                // and press feedback shows at once.
                Update();
            }
        }

        /// <summary>
        /// Called when the mouse pointer moves off the control
        /// </summary>
        /// <param name="e">See MSDN</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Cleared even when disabled, so a button disabled while hovered still drops its hot
            // look.
            if (isHovered)
            {
                isHovered = false;
                Invalidate();
                Update();
            }
        }


        /// <summary>
        /// Called when the mouse button is released or mouse capture is lost
        /// </summary>
        /// <param name="e">See MSDN</param>
        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            base.OnMouseCaptureChanged(e);
            // When capture is lost, a MouseUp may never reach this control, so the pressed state
            // is also cleared here.
            if (!Capture && isClicked)
            {
                isClicked = false;
                Invalidate();
                Update();
            }
        }

        /// <summary>
        /// Called when the mouse button is first pressed
        /// </summary>
        /// <param name="e">See MSDN</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (Enabled && e.Button == MouseButtons.Left)
            {
                isClicked = true;
                Invalidate();
                Update();
            }
        }

        /// <summary>
        /// Called when the mouse pointer is released above the control
        /// </summary>
        /// <param name="e">See MSDN</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (isClicked && e.Button == MouseButtons.Left)
            {
                isClicked = false;
                Invalidate();
                Update();
            }
        }

        /// <summary>
        /// Called when the control is clicked; only left mouse clicks are passed on
        /// </summary>
        /// <param name="e">See MSDN</param>
        protected override void OnClick(EventArgs e)
        {
            MouseEventArgs mouseArgs = e as MouseEventArgs;
            // Clicks raised without MouseEventArgs are dropped, as are right and middle clicks.
            if (mouseArgs != null && mouseArgs.Button == MouseButtons.Left)
                base.OnClick(e);
        }

        /// <summary>
        /// Called when the control is to be drawn
        /// </summary>
        /// <param name="e">See MSDN</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The parent background is drawn first, so a button that is neither hovered nor
            // pressed shows no frame and blends in.
            ButtonRenderer.DrawParentBackground(e.Graphics, ClientRectangle, this);
            if (isClicked)
                ButtonRenderer.DrawButton(e.Graphics, ClientRectangle, PushButtonState.Pressed);
            else if (isHovered)
                ButtonRenderer.DrawButton(e.Graphics, ClientRectangle, PushButtonState.Hot);

            if (image != null)
            {
                // For example, a 16x16 image in an 18x18 button lands at (1, 1). A larger image
                // gets negative offsets and is clipped.
                int x = (Width - image.Width) / 2;
                int y = (Height - image.Height) / 2;

                if (Enabled)
                    e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
                else
                    ControlPaint.DrawImageDisabled(e.Graphics, image, x, y, BackColor);
            }
        }

        //override for painting the background correctly while
        //changing parent control backcolor
        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            Invalidate();
        }
        #endregion
    }
}
