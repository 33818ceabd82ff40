using System;
using System.Drawing;

namespace TallaRo.Data
{
    /// <summary>
    /// A surface that shows shapes over an image: its pens and the mapping between image
    /// (shape) coordinates and view pixels.
    /// </summary>
    public interface IDisplay
    {
        Pen ShapePen { get; }
        Pen ShadowPen { get; }
        PointF ShapeSpaceToView(PointF point);
        PointF ViewToShapeSpace(PointF point);
        void Invalidate();
    }
}

namespace TallaRo
{
    public static class Geometry
    {
        public static float PointToPointDistance(PointF a, PointF b)
        {
            return (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }
    }
}

namespace TallaRo.Studio
{
    public static class Cursors
    {
        public static System.Windows.Forms.Cursor Hand => System.Windows.Forms.Cursors.Hand;
        public static System.Windows.Forms.Cursor Delete => System.Windows.Forms.Cursors.No;
    }
}
