/*
 * Flags enum of single-bit values, so compatibilities combine with bitwise OR; for example
 * Path|Box is 17.
 */
using System;

namespace TallaRo.Data.Dialogs.DeepLearning.Importers
{
    [Flags]
    internal enum ShapeCompatibility: int
    {
        None = 0,
        Path = 1,
        Raster = 2,
        Boolean = 4,
        Point = 8,
        Box = 16,
        Rectangle = 32,
        MultiPolygon = 64,
    }
}
