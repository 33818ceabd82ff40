/*
 * Group of imported shapes tagged with a single class name.
 */
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning.Importers
{
    internal interface IShapesSet
    {
        string ClassName { get; }
        List<IImportedShape> Shapes { get; }
    }
}
