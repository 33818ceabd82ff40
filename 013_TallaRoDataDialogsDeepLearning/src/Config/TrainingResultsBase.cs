/*
 * Defines the serializable result model for a training run. A root object holds per-element
 * results and a save time, and is read from and written to XML through one shared serializer that
 * knows the supervised, unsupervised, classification and object-training result subclasses.
 * Subclasses override the score getters and the visualizer list, which default to null here.
 * FieldVisualizer and CumulativeROCCurve describe which result fields a view should plot.
 * HeatmapStatistics holds per-heatmap values together with a histogram it disposes.
 */
using BravaRex;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BravaRexKit;
using TallaRo.Data.Dialogs.DeepLearning.Config.Supervised;
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;
using TallaRo.Data.Dialogs.DeepLearning.Config.Classification;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    [XmlInclude(typeof(SupervisedElementResults))]
    public class ElementResultsBase
    {
        public byte[] BinaryHash { get; set; }
        public string Hash { get; set; }
        public TypeOfSet TypeOfSet { get; set; }
    }
    public class FieldVisualizer
    {
        public string Name { get; }

        public string Title { get; }

        public List<string> Parameters { get; }

        public bool IsCumulative { get; set; }

        public string Group { get; set; }

        /// <summary>
        /// Parameters is a list built from the params array, so it is empty, not null, when no
        /// parameters are passed.
        /// </summary>
        public FieldVisualizer(string name, string title, params string[] parameters)
        {
            Name = name;
            Title = title;
            Parameters = parameters.ToList();
        }
    }
    public class CumulativeROCCurve : FieldVisualizer
    {
        /// <summary>
        /// Name is fixed to "cumulative_roc" and the field name becomes the single parameter, e.g.
        /// ("AUC", "ROC", "Test") gives Parameters = ["AUC"], Group "Test" and IsCumulative true.
        /// </summary>
        public CumulativeROCCurve(string fieldName, string title, string group) : base("cumulative_roc", title, fieldName)
        {
            Group = group;
            IsCumulative = true;
        }
    }

    [XmlInclude(typeof(SupervisedResults))]
    [XmlInclude(typeof(UnsupervisedResults))]
    [XmlInclude(typeof(ClassificationResults))]
    [XmlInclude(typeof(TrainingConfigWithObjectsResults))]
    public class TrainingResultsBase
    {
        /// <summary>
        /// Built once and shared, because the framework does not cache a serializer created with
        /// XmlAttributeOverrides, so building one per call would generate a new serialization
        /// assembly each time; the XmlInclude attributes above let it read and write the derived
        /// result types through the base type.
        /// </summary>
        static readonly XmlSerializer serializer = new XmlSerializer(typeof(TrainingResultsBase), new XmlAttributeOverrides());

        [Browsable(false)]
        public DateTime SaveTime { get; set; }


        [Browsable(false)]
        public List<ElementResultsBase> Elements { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public virtual List<FieldVisualizer> FieldVisualizers => null;

        public TrainingResultsBase()
        {
            Elements = new List<ElementResultsBase>();
        }

        public static TrainingResultsBase DeserializeFromString(string data)
        {
            using (var reader = new StringReader(data))
            {
                return (TrainingResultsBase)serializer.Deserialize(reader);
            }
        }
        /// <summary>
        /// FileMode.Create overwrites any existing file at path.
        /// </summary>
        public string SerializeToFile(string path)
        {
            using (var strWriter = new FileStream(path, FileMode.Create))
            {
                serializer.Serialize(strWriter, this);
                return strWriter.ToString();
            }
        }

        /// <summary>
        /// Returns null here, meaning no score; result subclasses override both score getters.
        /// </summary>
        public virtual double? GetAllImagesScore()
        {
            return null;
        }
        public virtual double? GetTestSetScore()
        {
            return null;
        }
    }

    public class TrainingStatistics
    {
        //
        // Summary:
        //     The overall time taken to train and test the network.
        public long TrainingMs { get; set; }
        
        public long LastEIteration { get; set; }
    }
    public class HeatmapStatistics : IDisposable
    {
        public float MaxValue { get; set; }
        public float MinValue { get; set; }
        public float Avg { get; set; }
        public Histogram Histogram { get; set; }
        public TrainingElement Element { get; internal set; }
        public int Index { get; internal set; }
        public float BlobsArea { get; internal set; }

        public HeatmapStatistics()
        {
            Histogram = new Histogram();
        }
        public void Dispose()
        {
            Histogram?.Dispose();
        }
    }
}
