/*
 * Base for global configuration statistics, registered for XML serialization with its subclasses,
 * plus an extension that reads a training element's statistics as the supervised kind.
 */
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    [XmlInclude(typeof(SupervisedGlobalConfigStatistics))]
    [XmlInclude(typeof(ClassificationGlobalConfigStatistics))]
    [XmlInclude(typeof(UnsupervisedGlobalConfigStatistics))]
    [XmlInclude(typeof(Unsupervised2GlobalConfigStatistics))]
    [XmlInclude(typeof(InstanceSegmentationConfigStatistics))]
    [XmlInclude(typeof(PointLocalizationGlobalConfigStatistics))]
    public class GlobalConfigStatistics
    {
        public virtual void Clear()
        {
        }
    }

    public static class TrainingElementExtensions
    {
        public static SupervisedElementConfigStatistics DetectFeaturesStats(this TrainingElement element)
        {
            // Uses as, so this returns null rather than throwing when the statistics are null or
            // another type.
            return element.Statistics as SupervisedElementConfigStatistics;
        }
    }
}
