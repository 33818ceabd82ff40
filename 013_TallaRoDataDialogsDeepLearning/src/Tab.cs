/*
 * Flags enum of tabs whose values are powers of two, so Roi|Results equals 6.
 */
using System;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    [Flags]
    public enum Tab : int
    {
        None = 0,
        Roi = 2,
        Results = 4,
        MaskingFeatures = 8,
        LabelingAnomalies = 16,
        InstanceLabeling = 64,
        Work = 128
    }
}
