/*
 * Importer kinds on an int base; the only member has value 0.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Importers
{
    internal enum ImporterType: int
    {
        Zillin = 0
    }
}
