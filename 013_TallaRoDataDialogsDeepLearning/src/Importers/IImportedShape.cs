/*
 * Imported shape that reports compatibility flags and converts to region, bool, path, point or
 * rectangle.
 */
using BravaRex;

namespace TallaRo.Data.Dialogs.DeepLearning.Importers
{
    internal interface IImportedShape
    {
        ShapeCompatibility ShapeCompatibility { get; }
        Region GetRegion(int width, int height);
        bool GetBool();
        Path GetPath();
        Point2D GetPoint();
        Rectangle2D GetRectangle();
    }
}
