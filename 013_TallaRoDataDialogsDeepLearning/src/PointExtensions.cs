/*
 * System.Drawing helpers: offset a Point by integer deltas, or convert a PointF into a
 * BravaRex.Point2D with the same coordinates.
 */
using System.Drawing;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public static class PointExtensions
    {
        public static Point Add(this Point p, int x, int y)
        {
            return new Point(p.X + x, p.Y + y);
        }

        public static BravaRex.Point2D ToPoint2D(this PointF p)
        {
            return new BravaRex.Point2D(p.X, p.Y);
        }
    }
}
