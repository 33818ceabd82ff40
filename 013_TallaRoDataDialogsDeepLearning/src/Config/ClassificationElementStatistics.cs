/*
 * Holds per-element classification results (confidences, classes and the training element) with an
 * optional entropy value.
 */
using TallaRo.Data.Dialogs.DeepLearning;
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class ClassificationElementStatistics : ElementStatistics
    {
        public List<Confidence> Confidences { get; set; }
        public List<TrainingClass> Classes { get; set; }
        public TrainingElement Element { get; set; }
        /// <summary>
        /// Nullable, so a missing entropy stays distinct from zero.
        /// </summary>
        public float? Entropy { get; set; }
    }
}
