/*
 * Per-image results of an unsupervised model: a nullable score, actual and predicted flags, the
 * heatmap areas found for the image, and heatmap F1, recall and precision, each null until set.
 */
using BravaRex;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised
{
    using System.Xml.Serialization;
    using System.Collections.Generic;

    public class UnsupervisedElementStatistics : ElementStatistics
    {
        public float? Score { get; set; }
        public bool? Actual { get; set; }
        public bool? Predicted { get; set; }


        public List<IHeatmapAreaRegion> Areas { get; set; }

        public float? HeatmapF1 { get; set; }

        public float? HeatmapRecall { get; set; }
        public float? HeatmapPrecision { get; set; }
    }
}
