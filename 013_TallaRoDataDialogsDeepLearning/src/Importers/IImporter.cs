/*
 * Importer contract that builds an IProject from a string path.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Importers
{
    internal interface IImporter
    {
        IProject ImportProject(string path);
    }
}
