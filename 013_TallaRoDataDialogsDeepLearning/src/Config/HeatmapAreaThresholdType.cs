/*
 * Two threshold scopes: All (0, the default) and Test (1).
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public enum HeatmapAreaThresholdType
    {
        All, Test
    }
}
