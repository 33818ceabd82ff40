/*
 * Named dataset contract exposing its images as a list.
 */
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning.Importers
{
    internal interface IDataSet
    {
        string Name { get; }
        IList<IImage> Images { get; }
    }
}
