/*
 * Data holders for unsupervised training statistics: per-set confusion counts, histograms, ROC
 * points and average scores; heatmap precision, recall and F1; and the two values T1 and T2, kept
 * both in the general statistics and in the algorithm settings. UnsupervisedGeneralStatistics
 * keeps one ConfusionMatrixStatisticsForSet each for all, test, training and validation images.
 */
using BravaRex;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised
{
    using System.Xml.Serialization;
    using System.Collections.Generic;

    
    public class ConfusionMatrixStatisticsForSet
    {
        public int GoodGoodValue { get; set; }
        public int GoodWeakValue { get; set; }
        public int GoodBadValue { get; set; }
        public int BadGoodValue { get; set; }
        public int BadWeakValue { get; set; }
        public int BadBadValue { get; set; }
        public int AllImages { get; set; }
        public int LabeledAsGood { get; set; }
        public int LabeledAsBad { get; set; }
        /// <summary>
        /// The four histograms start empty rather than null.
        /// </summary>
        public Histogram NegativeHistogram { get; set; } = new Histogram();
        public Histogram PositiveHistogram { get; set; } = new Histogram();
        public Histogram TestNegativeHistogram { get; set; } = new Histogram();
        public Histogram TestPositiveHistogram { get; set; } = new Histogram();
        public ConfusionTable ConfusionTable { get; set; }
        /// <summary>
        /// Settable only inside the assembly; ComputeStatsForSet iterates this list, so it must be
        /// filled before export.
        /// </summary>
        public List<RocPoint> RocPoints { get; internal set; }
        public float? AvgGoodScore { get; set; }
        public float? AvgBadScore { get; set; }
    }

    public class HeatmapGeneralStatistics
    {
        public float? Precision { get; set; }
        public float? Recall { get; set; }
        public float? F1 { get; set; }
    }
    public class UnsupervisedGeneralStatistics : GeneralStatistics
    {
        public ConfusionMatrixStatisticsForSet AllImagesStatistics { get; set; }
        public ConfusionMatrixStatisticsForSet TestImagesStatistics { get; set; }
        public ConfusionMatrixStatisticsForSet TrainingImagesStatistics { get; set; }
        public ConfusionMatrixStatisticsForSet ValidationImagesStatistics { get; set; }


        public HeatmapGeneralStatistics TestSetHeatmapStatistics { get; set; }
        public HeatmapGeneralStatistics AllHeatmapStatistics { get; set; }
        public float T1 { get; set; }
        public float T2 { get; set; }

        public bool HeatmapsAreEnabled { get; set; }
    }

    public class UnsupervisedAlgorithmSpecificSettings : AlgorithmSpecificSettings
    {
        public float T1 { get; set; }
        public float T2 { get; set; }

        public int HeatmapThreshold { get; set; }
    }
}
