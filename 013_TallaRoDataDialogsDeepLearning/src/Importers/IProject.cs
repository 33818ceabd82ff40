/*
 * Project contract holding its datasets and its class-definition schema.
 */
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning.Importers
{
    internal interface IProject
    {
        IList<IDataSet> DataSets { get; }
        IList<ClassDefinition> Schema { get; }
    }
}
