/*
 * Read-only pairing of a path with an optional, nullable double score.
 */
using BravaRex;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public interface IHeatmapAreaRegion
    {
        Path Path { get; }
        double? Score { get; }
    }
}
