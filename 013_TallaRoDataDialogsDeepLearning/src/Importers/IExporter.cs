/*
 * Exporter contract that writes a project through a StreamWriter and returns a bool.
 */
using System.IO;

namespace TallaRo.Data.Dialogs.DeepLearning.Importers
{
    internal interface IExporter
    {
        bool ExportProject(StreamWriter stream, IProject project);
    }
}
