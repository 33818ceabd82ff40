/*
 * Plain data holders for object-detection statistics. One serves a single element, with its marked
 * and detected objects, precision results and contours. The other serves the whole set with its
 * precision results.
 */
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class ObjectDetectionElementStatistics : ElementStatistics
    {
        public List<TrainingClass> Classes { get; set; }

        public List<TrainingObject> Masks { get; set; }

        public TrainingObject CurrentMask { get; set; }

        public List<TrainingObject> Results { get; set; }

        public AveragePrecisionResults AveragePrecisionResults{ get; set; }

        public AveragePrecisionResults OverallAveragePrecisionResults { get; set; }

        /// <summary>
        /// Only code in the same assembly can set Contours.
        /// </summary>
        public BravaRex.SafeList<BravaRex.Path> Contours { get; internal set; }
    }

    public class ObjectDetectionGeneralStatistic : GeneralStatistics
    {
        public AveragePrecisionResults AveragePrecisionResults { get; set; }
    }
}
