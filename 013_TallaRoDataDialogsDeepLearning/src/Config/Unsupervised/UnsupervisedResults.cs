/*
 * Holds one unsupervised training result as optional metrics. Each metric is tagged with a section
 * (all images, test set or general) and a comparison method saying whether larger or smaller
 * values are better. Both score methods return an F1 value, so F1 serves as the headline score for
 * all images and for the test set.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.GridSearch;
using System.ComponentModel;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised
{
    public class UnsupervisedResults: TrainingResultsBase
    {
        /// <summary>
        /// Shared tooltip text for the two distance metrics.
        /// </summary>
        private const string tooltipDistance = "Distance between highest good and lowest bad sample score.";

        /// <summary>
        /// Metrics over all images. Each one is nullable, so an unset metric is null rather than
        /// zero.
        /// </summary>
        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("Accuracy")]
        public double? Accuracy { get; set; }

        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("F1")]
        public double? F1 { get; set; }

        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("Recall")]
        public double? Recall { get; set; }

        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("Precision")]
        public double? Precision { get; set; }

        [Section(Section.All)]
        [Tooltip(tooltipDistance)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("Distance")]
        public double? Distance { get; set; }






        /// <summary>
        /// Test-set counterparts of the all-image metrics, with the same comparison direction.
        /// </summary>
        [Section(Section.Test)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("Accuracy")]
        public double? TestAccuracy { get; set; }

        [Section(Section.Test)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("F1")]
        public double? TestF1 { get; set; }

        [Section(Section.Test)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("Recall")]
        public double? TestRecall { get; set; }

        [Section(Section.Test)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("Precision")]
        public double? TestPrecision { get; set; }

        [Section(Section.Test)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Tooltip(tooltipDistance)]
        [Description("Distance")]
        public double? TestDistance { get; set; }




        /// <summary>
        /// Counts of misclassified samples, where smaller is better, unlike the score metrics.
        /// </summary>
        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.SmallestIsBetter)]
        [Description("Misclassified")]
        public long? Misclassified { get; set; }

        [Section(Section.Test)]
        [ComparisionMethod(ComparisionMethod.SmallestIsBetter)]
        [Description("Misclassified")]
        public long? TestMisclassified { get; set; }


        /// <summary>
        /// Thresholds use ComparisionMethod.None, so they describe a result without marking a
        /// better direction.
        /// </summary>
        [Section(Section.Test)]
        [ComparisionMethod(ComparisionMethod.None)]
        [Description("Threshold")]
        public float? TestThreshold { get; set; }

        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.None)]
        [Description("Threshold")]
        public float? Threshold { get; set; }








        /// <summary>
        /// Heatmap metrics are float rather than double and follow the same All/Test split.
        /// </summary>
        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("Heatmap F1")]
        public float? HeatmapF1 { get; set; }

        [Section(Section.Test)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("Heatmap F1")]
        public float? TestHeatmapF1 { get; set; }



        [Section(Section.Test)]
        [Description("Heatmap Precision")]
        public float? TestHeatmapPrecision { get; set; }

        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("Heatmap Precision")]
        public float? HeatmapPrecision { get; set; }




        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("Heatmap Recall")]
        public float? HeatmapRecall { get; set; }

        [Section(Section.Test)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("Heatmap Recall")]
        public float? TestHeatmapRecall { get; set; }



        /// <summary>
        /// The only entry in the General section, and it is not compared.
        /// </summary>
        [Section(Section.General)]
        [ComparisionMethod(ComparisionMethod.None)]
        [Description("Heatmap Threshold")]
        public float? HeatmapThreshold { get; set; }

        /// <summary>
        /// The all-image score is F1, passed through as null when F1 is unset.
        /// </summary>
        public override double? GetAllImagesScore()
        {
            return F1;
        }

        /// <summary>
        /// The test-set score is TestF1, which is null when unset.
        /// </summary>
        public override double? GetTestSetScore()
        {
            return TestF1;
        }
    }
}
