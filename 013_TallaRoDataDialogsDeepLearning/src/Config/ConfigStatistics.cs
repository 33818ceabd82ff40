using BravaRex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Per-element statistics for supervised training: a confusion table, corrected histograms for
    /// positive and negative images, a threshold and heatmap histograms.
    /// </summary>
    public class SupervisedElementConfigStatistics : ElementConfigStatistics
    {
        /// <summary>
        /// Kept out of XML serialization, so it holds a fresh empty table after deserialization
        /// until it is computed again.
        /// </summary>
        [XmlIgnore]
        public ExtendedConfusionTable ConfusionTable { get; set; } = new ExtendedConfusionTable();


        //
        // Summary:
        //     A histograms for all positive images after corrections
        public List<HistogramTextSerializer> PositiveHistogramCorrected { get; set; } = new List<HistogramTextSerializer>();


        //
        // Summary:
        //     A histograms for all negative images after corrections
        public List<HistogramTextSerializer> NegativeHistogramCorrected { get; set; } = new List<HistogramTextSerializer>();

        public float Threshold { get; set; }

        public HistogramStringPairTextSerializer HeatmapsHistograms { get; set; } = new HistogramStringPairTextSerializer();

        /// <summary>
        /// Disposes every native-backed member before replacing it, so calling Clear repeatedly
        /// does not leak the old objects.
        /// </summary>
        public override void Clear()
        {
            // The old table is disposed before the new one is assigned, so no reference to a
            // disposed table remains.
            ConfusionTable?.Dispose();
            ConfusionTable = new ExtendedConfusionTable();
            // Items may be null. Each one is disposed before the list is emptied, because
            // List.Clear alone would not free them.
            foreach (HistogramTextSerializer histogram in PositiveHistogramCorrected)
            {
                histogram?.Dispose();
            }

            PositiveHistogramCorrected.Clear();
            foreach (HistogramTextSerializer histogram in NegativeHistogramCorrected)
            {
                histogram?.Dispose();
            }

            NegativeHistogramCorrected.Clear();
            HeatmapsHistograms?.Dispose();
            HeatmapsHistograms = new HistogramStringPairTextSerializer();
            // After a reset the threshold goes back to 128, the same value used elsewhere as the
            // default middle of the 0..255 heatmap range.
            Threshold = 128;
        }
    }
    public class SupervisedGlobalConfigStatistics : GlobalConfigStatistics
    {
        // Summary:
        //     An object containing statistics about the positive (ok) images taken as whole, not splithed to testing and traingind sets
        public HistogramTextSerializer PositiveHistogram { get; set; } = new HistogramTextSerializer();


        // Summary:
        //     An object containing statistics about the negative (ng) images taken as whole,
        //     not splithed to testing and traingind sets
        public HistogramTextSerializer NegativeHistogram { get; set; } = new HistogramTextSerializer();


        // Summary:
        //     Confusion table based on PositiveHistogram and NegativeHistogram. Equivalent
        //     of the result of mixing results from training Histograms and Testing Histograms.
        public ConfusionTableTextSerializer ConfusionTable { get; set; } = new ConfusionTableTextSerializer();


        //
        // Summary:
        //     A positive (ok) images histogram for images selected for the testing set. Contains
        //     results on images that were visible only during the evaluation stage. May be
        //     empty if testing set parameters were not defined.
        //
        // Remarks:
        //     In earlier versions, it was the only place where positive (ok) results were stored.
        public HistogramTextSerializer TestPositiveHistogram { get; set; } = new HistogramTextSerializer();


        //
        // Summary:
        //     A negative (ng) images histogram for images selected for the testing set. Contains
        //     results on images that were visible only during the evaluation stage. May be
        //     empty if testing set paramters were not defined.
        //
        // Remarks:
        //     In earlier versions, it was the only place where positive (ng) results were stored.
        public HistogramTextSerializer TestNegativeHistogram { get; set; } = new HistogramTextSerializer();


        //
        // Summary:
        //     Confusion table based on TestPositivHistogram and TestNegativeHistogram. May
        //     be empty if testing set paramters were not defined.
        //
        // Remarks:
        //     In earlier versions, it was the only place where convusion table was stored.
        public ConfusionTableTextSerializer TestSetConfusionTable { get; set; } = new ConfusionTableTextSerializer();



        /// <summary>
        /// AUC and the ROC point lists are not serialized, so they are empty or null after loading
        /// and have to be recomputed.
        /// </summary>
        [XmlIgnore]
        public float? AUC { get; set; }

        [XmlIgnore]
        public List<RocPoint> AllROCPoints { get; set; } = new List<RocPoint>();

        [XmlIgnore]
        public List<RocPoint> TestROCPoints { get; set; } = new List<RocPoint>();

        /// <summary>
        /// The base state is reset first, then the ROC lists, then each serializer is disposed and
        /// replaced so that none stays null.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            AllROCPoints.Clear();
            TestROCPoints.Clear();
            PositiveHistogram?.Dispose();
            PositiveHistogram = new HistogramTextSerializer();
            NegativeHistogram?.Dispose();
            NegativeHistogram = new HistogramTextSerializer();
            ConfusionTable?.Dispose();
            ConfusionTable = new ConfusionTableTextSerializer();
            TestPositiveHistogram?.Dispose();
            TestPositiveHistogram = new HistogramTextSerializer();
            TestNegativeHistogram?.Dispose();
            TestNegativeHistogram = new HistogramTextSerializer();
            TestSetConfusionTable?.Dispose();
            TestSetConfusionTable = new ConfusionTableTextSerializer();
        }
    }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class SectionAttribute : Attribute
    {
        public Section Value { get; set; }

        /// <summary>
        /// An unrecognised Section value falls through to "General", the same as Section.General.
        /// </summary>
        public string TranslatedName
        {
            get
            {
                switch (Value)
                {
                    case Section.All:
                        return Translator.Tr("All Images");
                    default:
                    case Section.General:
                        return Translator.Tr("General");
                    case Section.Test:
                        return Translator.Tr("Test Images");
                }
            }
        }

        public SectionAttribute(Section value)
        {
            Value = value;
        }
    }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class ComparisionMethodAttribute : Attribute
    {
        public ComparisionMethod Value { get; set; }
        public ComparisionMethodAttribute(ComparisionMethod value)
        {
            Value = value;
        }
    }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class TooltipAttribute : Attribute
    {
        public string Value { get; set; }
        public TooltipAttribute(string value)
        {
            Value = value;
        }
    }
}
