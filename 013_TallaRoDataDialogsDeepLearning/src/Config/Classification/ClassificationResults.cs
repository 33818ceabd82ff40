/*
 * Holds classification metrics as nullable values, each tagged with a section and a comparison
 * direction. The accuracy figures become the two scores the base class asks for, while the entropy
 * values are stored but take no part in either score.
 */
using System.ComponentModel;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Classification
{
    public class ClassificationResults : TrainingResultsBase
    {
        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]  
        [Description("Accuracy")]
        public float? Accuracy { get; set; }
        
        [Section(Section.Test)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        [Description("Accuracy")]
        public float? TestAccuracy { get; set; }

        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.SmallestIsBetter)]
        [Description("Entropy")]
        public float? Entropy { get; set; }

        [Section(Section.Test)]
        [Description("Entropy")]
        [ComparisionMethod(ComparisionMethod.SmallestIsBetter)]
        public float? TestEntropy { get; set; }

        /// <summary>
        /// Widens TestAccuracy from float to double, or returns null when no test accuracy was set.
        /// Because of the widening, 0.9f comes back as about 0.8999999762.
        /// </summary>
        public override double? GetTestSetScore()
        {
            if(TestAccuracy == null)
            {
                return null;
            }
            else
            {
                return TestAccuracy.Value;
            }
        }

        /// <summary>
        /// Works like GetTestSetScore but reads Accuracy, the figure tagged for all images.
        /// </summary>
        public override double? GetAllImagesScore()
        {
            if(Accuracy == null)
            {
                return null;
            }
            else
            {
                return Accuracy.Value;
            }
        }
    }
}
