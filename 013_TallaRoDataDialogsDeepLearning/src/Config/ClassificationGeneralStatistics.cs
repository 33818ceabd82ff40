/*
 * Holds dataset-wide classification results: class names, confusion-matrix cells in nested lists,
 * and optional accuracy and average entropy.
 */
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    internal class ClassificationGeneralStatistics : GeneralStatistics
    {
        public List<string> Classes { get; set; }
        public List<List<ConfusionMatrixControl.Cell>> Cells {get; set; }
        public float? Accuracy {get; set;}
        public float? AverageEntropy {get; set;}
    }
}
