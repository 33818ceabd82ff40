/*
 * Control base that replaces the automatic image layout of VideoBoxBase with its own zoom modes.
 * The constructor turns AutoImageSize off. RecalculateManualSize runs after changes to image size,
 * client size, mode and translation. Zoom starts at 1 in OriginalSize mode, and Translation is
 * accepted only in Manual mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace VideoBoxBase
{
    public abstract partial class ZoomingVideoBoxBase : VideoBoxBase
    {
        // Fields
        private ZoomingVideoBoxMode m_Mode;
        private double m_Zoom;
        private Point m_Translation;
        private EventHandler m_SizeModeChanged;

        protected override void OnImageSizeChanged()
        {
            base.OnImageSizeChanged();
            // In Manual mode a zoom above 4 is clamped to GetMaxZoom for the new image size; a
            // zoom of 4 or less is kept as it is.
            if (m_Mode == ZoomingVideoBoxMode.Manual && m_Zoom > 4d)
            {
                double maxZoom = GetMaxZoom();
                if (m_Zoom > maxZoom)
                    m_Zoom = maxZoom;
            }
            RecalculateManualSize();
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            RecalculateManualSize();
        }

        protected virtual void OnSizeModeChanged()
        {
            if (m_SizeModeChanged != null)
                m_SizeModeChanged(this, EventArgs.Empty);
        }

        protected virtual void OnImageTransformationChanged()
        {
        }

        public ZoomingVideoBoxBase()
        {
            m_Mode = ZoomingVideoBoxMode.OriginalSize;
            m_Zoom = 1d;
            m_Translation = Point.Empty;
            AutoImageSize = false;
        }

        /// <summary>
        /// The new keyword hides VideoBoxBase.SizeMode, so code holding a VideoBoxBase reference
        /// still reaches the base property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new ZoomingVideoBoxMode SizeMode
        {
            get { return m_Mode; }
            set
            {
                if (m_Mode == value) return;
                m_Mode = value;
                RecalculateManualSize();
                Invalidate();
                // The event is raised last, after the layout has been recalculated and a repaint
                // requested for the new mode.
                OnSizeModeChanged();
            }
        }

        [Category("Property Changed")]
        public event EventHandler SizeModeChanged
        {
            add { m_SizeModeChanged = (EventHandler)Delegate.Combine(m_SizeModeChanged, value); }
            remove { m_SizeModeChanged = (EventHandler)Delegate.Remove(m_SizeModeChanged, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Point Translation
        {
            get { return m_Translation; }
            set
            {
                // Outside Manual mode the assignment is ignored without error.
                if (m_Mode == ZoomingVideoBoxMode.Manual && value != m_Translation)
                {
                    m_Translation = value;
                    RecalculateManualSize();
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Zoom
        {
            get { return m_Zoom; }
        }
    }
}
