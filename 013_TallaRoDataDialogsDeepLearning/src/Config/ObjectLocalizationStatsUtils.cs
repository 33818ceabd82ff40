/*
 * Scores rectangle predictions against ground-truth rectangles by intersection over union, at the
 * thresholds it yields to the detection statistics base. FindMatches turns both rectangle lists
 * into regions on one shared canvas and maps class names to indices. It then lets
 * SELRIREN.FindMatchingRegions_IoU pair the regions and returns one index per entry, with -1 for
 * no match.
 */
using BravaRex;
using BravaRexKit;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class ObjectLocalizationStatsUtils : ObjectDetectionStatsUtils<RectangleObject>
    {
        public ObjectLocalizationStatsUtils(List<string> classNames) : base(classNames)
        { }

        protected override IEnumerable<double> GetThresholdRange()
        {
            // Yields 0.5, 0.55, 0.6 and so on while the value stays below 1.0.
            for (double threshold = 0.5; threshold < 1.0; threshold += 0.05)
                yield return threshold;
        }

        protected override List<int> FindMatches(List<RectangleObject> gtObjects, List<RectangleObject> predObjects, 
            double threshold, ImageObjects imageObjects, ref object cachedObject)
        {
            Box gtBoundingBox;
            Box predBoundingBox;

            // Maps each name to its position in ClassNames. A repeated name keeps its last index,
            // and an object whose class name is absent makes the Select below throw
            // KeyNotFoundException.
            var classes = new Dictionary<string, int>();
            var j = 0;
            foreach (var label in this.ClassNames)
            {
                classes[label] = j;
                ++j;
            }
            var matchingIndicesK2i = new List<int?>();
            var matchingUnionSizesK2i = new List<double?>();
            var matchingRegionsK2i = new List<NullableRef<Region>>();

            {
                var gtRegions = gtObjects.Select(g => g.Rectangle).ToList();
                var predRegions = predObjects.Select(g => g.Rectangle).ToList();
                {
                    // The canvas size is the furthest right and bottom box edge over both lists.
                    // For example, a ground-truth box at X 10 with width 30 and a prediction at X
                    // 50 with width 20 give a width of 70; with no objects, both dimensions stay
                    // 0.
                    var imageWidth = 0;
                    var imageHeight = 0;
                    foreach (var r in gtRegions)
                    {
                        SELRIREN.RectangleBoundingBox(r, out gtBoundingBox);
                        imageWidth = System.Math.Max(imageWidth, (gtBoundingBox.Width + gtBoundingBox.X));
                        imageHeight = System.Math.Max(imageHeight, (gtBoundingBox.Height + gtBoundingBox.Y));
                    }
                    foreach (var r in predRegions)
                    {
                        SELRIREN.RectangleBoundingBox(r, out predBoundingBox);
                        imageWidth = System.Math.Max(imageWidth, (predBoundingBox.Width + predBoundingBox.X));
                        imageHeight = System.Math.Max(imageHeight, (predBoundingBox.Height + predBoundingBox.Y));
                    }

                    // The using blocks dispose the created regions once matching is done; only the
                    // index list is kept afterwards.
                    using (var gtSafeRegions = new SafeList<Region>())
                    using (var predSafeRegions = new SafeList<Region>())
                    {
                        foreach (var r in gtRegions)
                        {
                            var tmp = new Region();
                            SELRIREN.CreateRectangleRegion(r, imageWidth, imageHeight, tmp);
                            gtSafeRegions.Add(tmp);
                        }
                        foreach (var r in predRegions)
                        {
                            var tmp = new Region();
                            SELRIREN.CreateRectangleRegion(r, imageWidth, imageHeight, tmp);
                            predSafeRegions.Add(tmp);
                        }

                        SELRIREN.FindMatchingRegions_IoU(gtSafeRegions, gtObjects.Select(g => classes[g.Class.Name]).ToList(),
                            predSafeRegions, predObjects.Select(g => classes[g.Class.Name]).ToList(), 
                            threshold, matchingIndicesK2i, matchingRegionsK2i, matchingUnionSizesK2i);
                    }
                }
            }

            // Null entries mean no match and become -1, so [2, null] becomes [2, -1].
            return (from p in matchingIndicesK2i select p ?? -1).ToList();
        }
    }
}
