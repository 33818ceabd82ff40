/*
 * Heatmap statistics panel. It reports area, visualisation and threshold-optimization changes
 * through events, and exposes the chosen threshold and display flag. It takes areas, a nullable
 * threshold, and nullable F1, recall and precision values to show.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using System;
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public interface IHeatmapStatisticsControl
    {
        event Action HeatmapAreaRegionChanged;
        event Action VisualisationChanged;
        event Action OptimizeHeatmapThresholdForAllRequested;
        event Action OptimizeHeatmapThresholdForTestRequested;

        int Threshold { get; }
        bool ShowThresholdedHeatmap { get; }

        void SetAreas(List<IHeatmapAreaRegion> newAreas);
        void SetThreshold(int? threshold);
        void SetStatistics(float? f1, float? recall, float? precision);
    }
}
