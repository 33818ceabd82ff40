/*
 * Shape kinds numbered explicitly from None (0) to Unknown (8), so their int values stay fixed.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Importers
{
    internal enum ShapeType
    {
        None=0,
        Box = 1,
        Polygon = 2,
        Point = 3,
        Question = 4,
        Line = 5,
        Rectangle = 6,
        MultiPolygon = 7,
        Unknown = 8
    }
}
