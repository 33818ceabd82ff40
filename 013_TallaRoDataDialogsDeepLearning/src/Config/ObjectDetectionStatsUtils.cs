using System.Collections.Generic;
using System.Linq;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// Mean average precision of detected objects against the marked ones: for every matching
    /// threshold the predictions of a class are ranked by score, matched to the marked objects of
    /// their image, and the area under the precision-recall curve is taken; a class's value is the
    /// mean over the thresholds, and the overall value the mean over the classes that occur.
    /// </summary>
    public abstract class ObjectDetectionStatsUtils<T> where T : TrainingObject
    {
        /// <summary>
        /// The marked and the predicted objects of one image.
        /// </summary>
        public class ImageObjects
        {
            public List<T> GroundTruthObjects { get; set; } = new List<T>();

            public List<T> PredictedObjects { get; set; } = new List<T>();
        }

        protected List<string> ClassNames { get; }

        protected ObjectDetectionStatsUtils(List<string> classNames)
        {
            ClassNames = classNames;
        }

        protected abstract IEnumerable<double> GetThresholdRange();

        /// <summary>
        /// For each predicted object, the index of the marked object it matches at the threshold,
        /// or -1. The cached object keeps what can be reused between thresholds of one image.
        /// </summary>
        protected abstract List<int> FindMatches(List<T> gtObjects, List<T> predObjects, double threshold, ImageObjects imageObjects, ref object cachedObject);

        public AveragePrecisionResults ComputeMeanAveragePrecision(List<ImageObjects> images)
        {
            var thresholds = GetThresholdRange().ToList();
            var caches = new object[images.Count];
            var perThreshold = new Dictionary<string, List<double>>();
            foreach (var threshold in thresholds)
            {
                // (score, true positive) of every prediction, and the number of marked objects, per class
                var ranked = ClassNames.ToDictionary(c => c, c => new List<KeyValuePair<float, bool>>());
                var gtCounts = ClassNames.ToDictionary(c => c, c => 0);
                for (int i = 0; i < images.Count; i++)
                {
                    var image = images[i];
                    var matches = FindMatches(image.GroundTruthObjects, image.PredictedObjects, threshold, image, ref caches[i]);
                    var used = new HashSet<int>();
                    for (int p = 0; p < image.PredictedObjects.Count; p++)
                    {
                        var name = image.PredictedObjects[p].Class?.Name;
                        if (name == null || !ranked.ContainsKey(name))
                            continue;
                        bool hit = p < matches.Count && matches[p] >= 0 && used.Add(matches[p]);
                        ranked[name].Add(new KeyValuePair<float, bool>(image.PredictedObjects[p].Score, hit));
                    }

                    foreach (var gt in image.GroundTruthObjects)
                    {
                        if (gt.Class != null && gtCounts.ContainsKey(gt.Class.Name))
                            gtCounts[gt.Class.Name]++;
                    }
                }

                foreach (var name in ClassNames)
                {
                    if (gtCounts[name] == 0 && ranked[name].Count == 0)
                        continue;
                    if (!perThreshold.TryGetValue(name, out var values))
                        perThreshold[name] = values = new List<double>();
                    values.Add(AveragePrecision(ranked[name], gtCounts[name]));
                }
            }

            var perClass = perThreshold.Select(p => new ClassValuePair(p.Key, p.Value.Average())).ToList();
            return new AveragePrecisionResults
            {
                PerClassAveragePrecision = perClass,
                MeanAveragePrecision = perClass.Count > 0 ? perClass.Average(p => p.Value) : null
            };
        }

        /// <summary>
        /// Indices of the values from the smallest to the largest.
        /// </summary>
        protected static IEnumerable<int> ArgSort(double[] values)
        {
            return Enumerable.Range(0, values.Length).OrderBy(i => values[i]);
        }

        private static double AveragePrecision(List<KeyValuePair<float, bool>> predictions, int groundTruthCount)
        {
            if (groundTruthCount == 0)
                return predictions.Count == 0 ? 1 : 0;
            double ap = 0, previousRecall = 0;
            int tp = 0, n = 0;
            foreach (var p in predictions.OrderByDescending(p => p.Key))
            {
                n++;
                if (!p.Value)
                    continue;
                tp++;
                double recall = tp / (double)groundTruthCount;
                ap += (recall - previousRecall) * (tp / (double)n);
                previousRecall = recall;
            }

            return ap;
        }
    }
}
