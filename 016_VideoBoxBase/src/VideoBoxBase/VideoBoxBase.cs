/*
 * Windows Forms control base that shows an image through a native renderer and maps points between
 * control pixels and image pixels. Renderer setup follows the window handle: OnHandleCreated calls
 * Init, while OnHandleDestroyed and Dispose call Cleanup. Changing DisplayMode while a handle
 * exists runs Cleanup and then Init again. m_ImageWidth and m_ImageHeight hold the image size, and
 * m_ImageRectangle holds the control-space area it occupies. CalculateImageRect is called only
 * while AutoImageSize is on. Text, font, colour and background-image properties are hidden, and
 * their setters ignore new values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VideoBoxBase.Native;

namespace VideoBoxBase
{
    public abstract partial class VideoBoxBase : Control
    {
        // Fields
        private unsafe I2DRenderer* m_pRenderer;
        private string m_DirectXInitError;
        private uint m_UIThreadId;
        private int m_ImageWidth;
        private int m_ImageHeight;
        /// <summary>
        /// Control-space area the image is drawn into. The point conversions scale between this
        /// rectangle and the image size.
        /// </summary>
        private Rectangle m_ImageRectangle;
        private VideoBoxSizeMode m_SizeMode;
        private VideoBoxDisplayMode m_DisplayMode;
        private bool m_AutoImageSize;
        private bool m_HasPrimitives;

        private void DrawDesignAdorner()
        {
            Size clientSize = ClientSize;
            // Below 2 pixels in either direction the outline would collapse, so it is skipped.
            if (clientSize.Width < 2 || clientSize.Height < 2)
                return;

            using (Pen pen = new Pen(SystemColors.ControlText))
            using (Graphics graphics = CreateGraphics())
            {
                pen.DashStyle = DashStyle.Dash;
                graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }

        protected bool AutoImageSize
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_AutoImageSize; }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Turning the flag on recomputes the image rectangle at once. Turning it off
                // leaves the last rectangle unchanged.
                if (value == m_AutoImageSize) return;
                m_AutoImageSize = value;
                if (value != false)
                    CalculateImageRect();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Init runs after the base handler, so the window handle already exists when it is
            // called.
            Init();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Cleanup runs before the base handler raises HandleDestroyed, while the handle is
            // still valid.
            Cleanup();
            base.OnHandleDestroyed(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Only a right click with Shift and Ctrl held and Alt released opens the info menu.
            // The mask keeps all three modifier bits and compares them to exactly Shift plus Ctrl.
            if (e.Button == MouseButtons.Right &&
                (ModifierKeys & (Keys.Shift | Keys.Control | Keys.Alt)) == (Keys.Shift | Keys.Control))
            {
                ToolStripMenuItem infoItem = new ToolStripMenuItem("Show display info");
                infoItem.Click += ShowInfo;
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.Items.Add(infoItem);
                menu.Show(MousePosition);
            }
            base.OnMouseClick(e);
        }

        protected virtual void OnGraphicSystemTerminating()
        {
        }

        protected virtual void OnGraphicSystemInitialized()
        {
        }

        /// <summary>
        /// Overrides should call this base version, because it keeps the image rectangle in step
        /// with a new image size while AutoImageSize is on.
        /// </summary>
        protected virtual void OnImageSizeChanged()
        {
            if (m_AutoImageSize != false)
                CalculateImageRect();
        }

        protected override Size DefaultSize
        {
            get { return new Size(120, 120); }
        }

        public unsafe VideoBoxBase()
        {
            m_pRenderer = null;
            m_DirectXInitError = null;
            m_UIThreadId = 0u;
            m_ImageWidth = 0;
            m_ImageHeight = 0;
            m_ImageRectangle = Rectangle.Empty;
            m_SizeMode = VideoBoxSizeMode.Normal;
            m_DisplayMode = VideoBoxDisplayMode.Auto;
            m_AutoImageSize = true;
            m_HasPrimitives = false;

            // The native module is initialised here, before the Init call made when the handle is
            // created.
            NativeModule.Initialize();
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ContainerControl, false);
            SetStyle(ControlStyles.DoubleBuffer, false);
            // Opaque with UserPaint and AllPaintingInWmPaint means the background is never erased
            // and all drawing happens in the paint handler. Both double-buffer styles are off, and
            // ResizeRedraw repaints the whole control on every resize.
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.StandardDoubleClick, false);
        }

        private void ReleaseManaged()
        {
            Cleanup();
        }

        public Point PointToImageSpace(Point point)
        {
            // A zero-size image rectangle would cause a division by zero, so Point.Empty is
            // returned instead.
            if (m_ImageRectangle.Width == 0 || m_ImageRectangle.Height == 0)
                return Point.Empty;

            // Adding 0.5 samples the centre of the control pixel, and Math.Floor picks the image
            // pixel. Example: image width 100 drawn at X 10 with width 200, control X 12 gives
            // 100*2.5/200 = 1.25, so image X 1. Control X 9 gives -0.25, and Floor yields -1 where
            // a cast would give 0.
            double x = m_ImageWidth * (point.X - m_ImageRectangle.X + 0.5) / m_ImageRectangle.Width;
            double y = m_ImageHeight * (point.Y - m_ImageRectangle.Y + 0.5) / m_ImageRectangle.Height;
            return new Point((int)Math.Floor(x), (int)Math.Floor(y));
        }

        public PointF PointToImageSpaceF(Point point)
        {
            if (m_ImageRectangle.Width == 0 || m_ImageRectangle.Height == 0)
                return PointF.Empty;

            // Continuous variant with no half-pixel offset, so the rectangle's left edge maps to
            // exactly 0.0. In the example above, control X 12 gives 1.0.
            double x = m_ImageWidth * (double)(point.X - m_ImageRectangle.X) / m_ImageRectangle.Width;
            double y = m_ImageHeight * (double)(point.Y - m_ImageRectangle.Y) / m_ImageRectangle.Height;
            return new PointF((float)x, (float)y);
        }

        public Point PointToControlSpace(Point point)
        {
            // The guard checks the image size rather than the rectangle, because the image size is
            // the divisor here.
            if (m_ImageWidth <= 0 || m_ImageHeight <= 0)
                return Point.Empty;

            // Inverse mapping from the centre of an image pixel. In the example above, image X 1
            // maps to 10 + 1.5*200/100 = 13.
            double x = m_ImageRectangle.X + (point.X + 0.5) * m_ImageRectangle.Width / m_ImageWidth;
            double y = m_ImageRectangle.Y + (point.Y + 0.5) * m_ImageRectangle.Height / m_ImageHeight;
            return new Point((int)Math.Floor(x), (int)Math.Floor(y));
        }

        public unsafe void SetImage(int width, int height, int depth, ImagePixelType type, int pitch, IntPtr data)
        {
            SetImage(width, height, depth, type, pitch, data.ToPointer());
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("Indicates if the control is currently displaying any image.")]
        public bool HasImage
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_ImageWidth > 0 && m_ImageHeight > 0; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int ImageWidth
        {
            get { return m_ImageWidth; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ImageHeight
        {
            get { return m_ImageHeight; }
        }

        [Category("Appearance")]
        [DefaultValue(VideoBoxSizeMode.Normal)]
        [Browsable(true)]
        public VideoBoxSizeMode SizeMode
        {
            get { return m_SizeMode; }
            set
            {
                if (m_SizeMode == value) return;
                m_SizeMode = value;
                // The rectangle is recomputed only while AutoImageSize is on, but the control
                // always repaints.
                if (m_AutoImageSize)
                    CalculateImageRect();
                Invalidate();
            }
        }

        [Browsable(true)]
        [Description("Specifies the underlying technology the control should use to display its content.")]
        [DefaultValue(VideoBoxDisplayMode.Auto)]
        [Category("Behavior")]
        public VideoBoxDisplayMode DisplayMode
        {
            get { return m_DisplayMode; }
            set
            {
                if (m_DisplayMode == value) return;
                m_DisplayMode = value;
                // Without a handle only the field changes, and the next handle creation runs Init.
                // With a handle the renderer is torn down and built again immediately.
                if (IsHandleCreated)
                {
                    Cleanup();
                    Init();
                    Invalidate();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Font Font
        {
            get { return base.Font; }
            set { }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string Text
        {
            get { return base.Text; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { }
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // base.Dispose runs in finally, so the Control is disposed even if the release step
            // throws. Disposing true goes through ReleaseManaged, which calls Cleanup; false goes
            // through ReleaseUnmanaged.
            if (disposing)
            {
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    ReleaseUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
