/*
 * Managed handle to one drawable 2D primitive shown by a VideoBoxBase control, such as a box,
 * circle, path, label or heatmap. The native pointer starts null and is reached through typed
 * getters that call GetPrimitive with the matching PrimitiveType2D and cast the result. Colour
 * changes and resets repaint the parent. ReleasePrimitive asks the parent to remove the native
 * primitive. Dispose releases it and drops the parent reference, after which repaint requests do
 * nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using VideoBoxBase.Native;

namespace VideoBoxBase
{
    public partial class VideoBoxPrimitive : IDisposable
    {
        // Fields
        private VideoBoxBase m_Parent;
        private unsafe Base2DPrimitive* m_pPrimitive;
        private Color m_Color;
        private int m_ZOrder;
        private float m_LineWidth;
        private bool m_SegmentArrows;

        /// <summary>
        /// Public, static and writable, so a change applies to every instance.
        /// </summary>
        public static int MaxArrayItems = 50000;

        private unsafe BoxPrimitive* GetBoxPrimitive()
        {
            return (BoxPrimitive*)GetPrimitive(PrimitiveType2D.Box);
        }

        private unsafe Circle2DPrimitive* GetCirclePrimitive()
        {
            return (Circle2DPrimitive*)GetPrimitive(PrimitiveType2D.Circle);
        }

        private unsafe Ellipse2DPrimitive* GetEllipsePrimitive()
        {
            return (Ellipse2DPrimitive*)GetPrimitive(PrimitiveType2D.Ellipse);
        }

        private unsafe Ring2DPrimitive* GetRingPrimitive()
        {
            return (Ring2DPrimitive*)GetPrimitive(PrimitiveType2D.Ring);
        }

        private unsafe Arc2DPrimitive* GetArcPrimitive()
        {
            return (Arc2DPrimitive*)GetPrimitive(PrimitiveType2D.Arc);
        }

        private unsafe Rectangle2DPrimitive* GetRectanglePrimitive()
        {
            return (Rectangle2DPrimitive*)GetPrimitive(PrimitiveType2D.Rectangle);
        }

        private unsafe ShapeRegion2DPrimitive* GetShapeRegionPrimitive()
        {
            return (ShapeRegion2DPrimitive*)GetPrimitive(PrimitiveType2D.ShapeRegion);
        }

        private unsafe CoordinateSystem2DPrimitive* GetCoordinateSystemPrimitive()
        {
            return (CoordinateSystem2DPrimitive*)GetPrimitive(PrimitiveType2D.CoordinateSystem);
        }

        private unsafe Segment2DPrimitive* GetSegmentPrimitive()
        {
            return (Segment2DPrimitive*)GetPrimitive(PrimitiveType2D.Segment);
        }

        private unsafe Point2DPrimitive* GetPointPrimitive()
        {
            return (Point2DPrimitive*)GetPrimitive(PrimitiveType2D.Point);
        }

        private unsafe Line2DPrimitive* GetLinePrimitive()
        {
            return (Line2DPrimitive*)GetPrimitive(PrimitiveType2D.Line);
        }

        private unsafe Region2DPrimitive* GetRegionPrimitive()
        {
            return (Region2DPrimitive*)GetPrimitive(PrimitiveType2D.Region);
        }

        private unsafe Path2DPrimitive* GetPathPrimitive()
        {
            return (Path2DPrimitive*)GetPrimitive(PrimitiveType2D.Path);
        }

        private unsafe StringLabel2DPrimitive* GetStringLabelPrimitive()
        {
            return (StringLabel2DPrimitive*)GetPrimitive(PrimitiveType2D.StringLabel);
        }

        private unsafe LabeledRectangle2DPrimitive* GetLabeledRectanglePrimitive()
        {
            return (LabeledRectangle2DPrimitive*)GetPrimitive(PrimitiveType2D.LabeledRectangle);
        }

        /// <summary>
        /// Returns the primitive requested as PrimitiveType2D.Heatmap, cast to HeatmapPrimitive.
        /// </summary>
        private unsafe HeatmapPrimitive* GetBitmapBoxPrimitive()
        {
            return (HeatmapPrimitive*)GetPrimitive(PrimitiveType2D.Heatmap);
        }

        protected void InvalidateParent()
        {
            var handle = m_Parent;
            if (handle != null)
                handle.Invalidate();
        }

        public unsafe VideoBoxPrimitive(VideoBoxBase parent, int zOrder)
        {
            // A null parent is rejected up front, because repaint and primitive removal are routed
            // through it.
            if (parent == null)
                throw new ArgumentNullException("parent");
            m_Parent = parent;
            m_pPrimitive = null;
            m_Color = Color.White;
            m_ZOrder = zOrder;
            m_LineWidth = 2f;
            m_SegmentArrows = false;
        }

        /// <summary>
        /// Passes int.MaxValue as the z-order.
        /// </summary>
        public VideoBoxPrimitive(VideoBoxBase parent) : this(parent, int.MaxValue)
        {
        }

        private void DetachFromParent()
        {
            // The primitive is released while m_Parent is still set, so the parent can remove it.
            // Clearing the parent first would only drop the pointer.
            ReleasePrimitive();
            m_Parent = null;
        }

        public unsafe void ResetPrimitive()
        {
            Base2DPrimitive* primitive = m_pPrimitive;
            // Does nothing until a native primitive exists. Otherwise it resets the native
            // primitive and repaints the parent.
            if (primitive != null)
            {
                NativeModule.ResetPrimitive(primitive);
                InvalidateParent();
            }
        }

        public unsafe void ReleasePrimitive()
        {
            Base2DPrimitive* primitive = m_pPrimitive;
            if (primitive != null)
            {
                // Without a parent the pointer is only cleared and is not passed to
                // RemovePrimitive.
                VideoBoxBase parent = m_Parent;
                if (parent != null)
                    parent.RemovePrimitive(primitive);
                m_pPrimitive = null;
            }
        }

        public unsafe void SetPath(IntPtr data, int dataSize, bool closed)
        {
            SetPath(data.ToPointer(), dataSize, closed);
        }

        public unsafe void SetHeatmap(int width, int height, int depth, ImagePixelType type, int pitch, IntPtr data, int minThreshold, int midThreshold, int maxThreshold)
        {
            SetHeatmap(width, height, depth, type, pitch, data.ToPointer(), minThreshold, midThreshold, maxThreshold);
        }

        public Color Color
        {
            get { return m_Color; }
            set
            {
                // An equal colour is a no-op, which avoids a native update and a repaint.
                if (m_Color == value) return;
                SetColor(value);
                InvalidateParent();
            }
        }

        public float LineWidth
        {
            get { return m_LineWidth; }
        }

        public bool SegmentArrows
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_SegmentArrows; }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the disposing path does work. The primitive is released before the parent is
            // cleared, for the same reason as in DetachFromParent.
            if (disposing)
            {
                ReleasePrimitive();
                m_Parent = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
