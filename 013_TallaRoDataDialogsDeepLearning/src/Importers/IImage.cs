/*
 * Image with a settable name and set label, plus its annotations.
 */
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning.Importers
{
    internal interface IImage
    {
        string Name { get; set; }
        string Set { get; set; }
        IList<IAnnotation> Annotations { get; }
    }
}
