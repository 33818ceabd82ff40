/*
 * Declares a threshold holder for class post-processing and an empty statistics type for
 * feature-detection training.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Supervised
{
    public class ClassPostProcessingData
    {
        [MapAs("threshold")]
        public int Threshold { get; set; }
    }

    public class DetectFeaturesTrainingStatistics : TrainingStatistics
    {
    }
}
