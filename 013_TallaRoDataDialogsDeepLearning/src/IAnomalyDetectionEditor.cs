/*
 * Contract for an anomaly-detection editor view. It raises labelling, threshold and
 * heatmap-optimization requests as events for a subscriber to act on. It also exposes T1, T2,
 * patch size, translation, the size-indicator flag and the indicator mode as read-write
 * properties.
 */
using System;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    interface IAnomalyDetectionEditor
    {
        event EventHandler LabelAsBadClicked;
        event EventHandler LabelAsGoodClicked;
        event Action LabelAsBadAndGoNextRequested;
        event Action LabelAsGoodAndGoNextRequested;
        event Action<bool> DefaultThresholdRequested;
        event Action AreaChangeRequested;
        event Action OptimizeHeatmapThresholdForTestRequested;
        event Action OptimizeHeatmapThresholdForAllRequested;

        float T1 { get; set; }
        float T2 { get; set; }
        bool FeatureSizeIndicatorVisible { get; set; }
        int PatchSize { get; set; }
        float MaxTranslation { get; set; }
        IndicatorMode IndicatorMode { get; set; }
    }
}
