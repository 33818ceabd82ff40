/*
 * Carries object-detection training results: mean average precision over all images and over the
 * test set, both marked so that larger is better. The two values are returned as the all-images
 * score and the test-set score.
 */
using ZENLEVIO.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class TrainingConfigWithObjectsResults : TrainingResultsBase
    {
        [Section(Section.All)]
        [System.ComponentModel.Description("Mean Average Precision")]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        public double? MeanAveragePrecision { get; set; }

        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Section(Section.Test)]
        [System.ComponentModel.Description("Mean Average Precision")]
        public double? TestMeanAveragePrecision { get; set; }

        public override double? GetAllImagesScore()
        {
            return MeanAveragePrecision;
        }

        public override double? GetTestSetScore()
        {
            return TestMeanAveragePrecision;
        }
    }
}
