using System.Drawing;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public static class PointExtensions
    {
        /// <summary>
        /// Returns a new point moved by x and y; the original is unchanged.
        /// </summary>
        public static Point Add(this Point p, int x, int y)
        {
            return new Point(p.X + x, p.Y + y);
        }
    }
}
