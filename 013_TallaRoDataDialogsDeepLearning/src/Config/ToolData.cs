using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BravaRex;
using BravaRexKit;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using Region = BravaRex.Region;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// A size in bytes, shown in the largest unit that keeps it at least 1.
    /// </summary>
    public class FileSize
    {
        public long Bytes { get; }

        public FileSize(long bytes)
        {
            Bytes = bytes;
        }

        public long TotalMegaBytes => Bytes / (1024 * 1024);

        public string ToShortString()
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double value = Bytes;
            int unit = 0;
            while (value >= 1024 && unit < units.Length - 1)
            {
                value /= 1024;
                unit++;
            }

            return (unit == 0 ? value.ToString("0") : value.ToString("0.0")) + " " + units[unit];
        }

        public override string ToString() => ToShortString();
    }

    /// <summary>
    /// The edges found in a marked rectangle, to serve as a template, and the rectangle's size.
    /// </summary>
    public class PathsSizePair
    {
        public RectangleObject RectangleObject { get; set; }

        public SafeList<Path> Paths { get; set; }

        public SizeF Size { get; set; }
    }

    /// <summary>
    /// An image to import with the points marked on it.
    /// </summary>
    public class ImageWithPoints : CommonElementData, IImageWithElementData
    {
        public class ClassPointPair
        {
            public TrainingClass Class { get; }

            public LocationObjectData Data { get; }

            public ClassPointPair(TrainingClass trainingClass, LocationObjectData data)
            {
                Class = trainingClass;
                Data = data;
            }
        }

        public List<ClassPointPair> PointsList { get; } = new List<ClassPointPair>();

        public ImageWithPoints(string imagePath) : base(imagePath)
        {
        }
    }

    /// <summary>
    /// Settings of the point location tool shown beside its parameters.
    /// </summary>
    public class PointLocalizationSpecificSettings : AlgorithmSpecificSettings
    {
        public int FeatureSize { get; set; }

        public int Downsample { get; set; }
    }

    /// <summary>
    /// How the instance segmentation's results are cleaned up; no option is set yet.
    /// </summary>
    public class PostprocessingParameters
    {
    }

    /// <summary>
    /// What the last training and solving gave for an image of the instance segmentation.
    /// </summary>
    public class InstanceSegmentationConfigStatistics : ElementConfigStatistics
    {
    }

    /// <summary>
    /// Mean average precision of instance masks: a predicted mask matches a marked one of its
    /// class when their overlap (intersection over union) reaches the threshold.
    /// </summary>
    public class InstanceSegmentationStatsUtils : ObjectDetectionStatsUtils<ObjectMask>
    {
        public InstanceSegmentationStatsUtils(List<string> classNames) : base(classNames)
        {
        }

        protected override IEnumerable<double> GetThresholdRange()
        {
            for (double threshold = 0.5; threshold < 1.0; threshold += 0.05)
                yield return threshold;
        }

        protected override List<int> FindMatches(List<ObjectMask> gtObjects, List<ObjectMask> predObjects, double threshold, ImageObjects imageObjects, ref object cachedObject)
        {
            var classes = ClassNames.Select((name, i) => new { name, i }).ToDictionary(p => p.name, p => p.i);
            var indices = new List<int?>();
            var regions = new List<NullableRef<Region>>();
            var unionSizes = new List<double?>();
            using (var gtRegions = new SafeList<Region>(gtObjects.Select(o => new Region(o.Mask.Region))))
            using (var predRegions = new SafeList<Region>(predObjects.Select(o => new Region(o.Mask.Region))))
            {
                SELRIREN.FindMatchingRegions_IoU(gtRegions, gtObjects.Select(o => classes[o.Class.Name]).ToList(),
                    predRegions, predObjects.Select(o => classes[o.Class.Name]).ToList(), (float)threshold, indices, regions, unionSizes);
            }

            return indices.Select(i => i ?? -1).ToList();
        }
    }
}
