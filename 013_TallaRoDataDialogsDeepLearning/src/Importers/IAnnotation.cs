/*
 * Annotation contract exposing only its imported shapes sets as a list.
 */
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning.Importers
{
    internal interface IAnnotation
    {
        IList<IShapesSet> ImportedShapesSets { get; }
    }
}
