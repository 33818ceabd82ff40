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
        PointF[] ShapeSpaceToView(PointF[] points);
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

        /// <summary>
        /// The corners of a rectangle with its origin at the top-left corner, turned by angle
        /// degrees about the origin, in clockwise order from the origin.
        /// </summary>
        public static PointF[] GetRectangleCorners(float x, float y, float angle, float width, float height)
        {
            double a = angle * Math.PI / 180;
            float cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
            PointF Corner(float u, float v) => new PointF(x + u * cos - v * sin, y + u * sin + v * cos);
            return new[] { Corner(0, 0), Corner(width, 0), Corner(width, height), Corner(0, height) };
        }
    }
}
