/*
 * Per-element supervised results that add optional F1, recall and precision to the shared
 * element-result base.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config.Supervised
{
    public class SupervisedElementResults : ElementResultsBase
    {
        public double? F1 { get; set; }
        public double? Recall { get; set; }
        public double? Precision { get; set; }
    }
}
