/*
 * Base for per-element statistics kept with a configuration, giving each a nullable score, a
 * computed state and overridable Clear and Dispose hooks that do nothing here.
 */
using System;
using TallaRo.Data.Dialogs.DeepLearning;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// These attributes let XmlSerializer write and read the listed subclasses through members
    /// typed as this base; an unlisted subclass fails to serialize.
    /// </summary>
    [XmlInclude(typeof(SupervisedElementConfigStatistics))]
    [XmlInclude(typeof(ClassificationElementConfigStatistics))]
    [XmlInclude(typeof(UnsupervisedElementConfigStatistics))]
    [XmlInclude(typeof(Unsupervised2ElementConfigStatistics))]
    [XmlInclude(typeof(InstanceSegmentationConfigStatistics))]
    [XmlInclude(typeof(PointLocalizationElementConfigStatistics))]
    [XmlInclude(typeof(ObjectLocalzationElementConfigStatistics))]
    public class ElementConfigStatistics : IDisposable
    {
        public float? Score { get; set; }

        public virtual void Clear()
        {

        }

        #region Implementation of IDisposable

        public Config.ComputedState Computed { get; set; }

        public virtual void Dispose()
        {
        }

        #endregion
    }
}
