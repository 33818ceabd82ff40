/*
 * Holds one extra training setting: which image set threshold optimization uses, All by default.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config.Common
{
    public class AdditionalTrainingOptions
    {
        public OptimizationSet ThresholdOptimizationSet { get; set; } = OptimizationSet.All;

        public enum OptimizationSet
        {
            All,
            Test
        }
    }
}
