/*
 * Indicator modes with fixed int values: None 0, Patch 1, MaxTranslation 2.
 */
namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal enum IndicatorMode : int
    {
        None = 0,
        Patch = 1,
        MaxTranslation = 2
    }
}
