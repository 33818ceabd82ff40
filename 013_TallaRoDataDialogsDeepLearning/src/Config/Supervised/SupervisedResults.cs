/*
 * Holds the results of a supervised training run: confusion tables and ROC point lists for the
 * test set and for all images, plus a threshold. The percentage metrics are computed from those
 * stored values on each read and are not serialized, and F1 for each set is what the two score
 * overrides report.
 */
using TallaRo.Controls;
using BravaRex.Amr;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Supervised
{
    public class SupervisedResults : TrainingResultsBase
    {
        [Browsable(false)]
        public ConfusionTableTextSerializer TestConfusionTable { get; set; }

        [Browsable(false)]
        public ConfusionTableTextSerializer AllImagesConfusionTable { get; set; }

        /// <summary>
        /// Each table metric is a fraction scaled to a percentage, so an F1 of 0.85 becomes 85; a
        /// null Value, or a table set to null, yields null rather than 0.
        /// </summary>
        [XmlIgnore]
        [Description("F1")]
        [Section(Section.Test)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        public double? TestF1 => TestConfusionTable?.Value?.F1Score * 100;

        [XmlIgnore]
        [Description("Precision")]
        [Section(Section.Test)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        public double? TestPrecision => TestConfusionTable?.Value?.Precision * 100;

        [XmlIgnore]
        [Description("Recall")]
        [Section(Section.Test)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        public double? TestRecall => TestConfusionTable?.Value?.Recall * 100;

        [Description("Threshold")]
        [Category("General")]
        public int? Threshold { get; set; }

        [XmlIgnore]
        [Description("F1")]
        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        public double? AllF1 => AllImagesConfusionTable?.Value?.F1Score * 100;

        [XmlIgnore]
        [Description("Precision")]
        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        public double? AllPrecision => AllImagesConfusionTable?.Value?.Precision * 100;

        [XmlIgnore]
        [Description("Recall")]
        [Section(Section.All)]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        public double? AllRecall => AllImagesConfusionTable?.Value?.Recall * 100;

        /// <summary>
        /// A new list is built on every read; each visualizer refers to its point list through
        /// nameof, so renaming AllRocPoints or TestRocPoints keeps that link intact.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public override List<FieldVisualizer> FieldVisualizers => new List<FieldVisualizer>
        {
            new CumulativeROCCurve(nameof(AllRocPoints), Translator.Tr("Diagram All Images"), "All Images"),
            new CumulativeROCCurve(nameof(TestRocPoints), Translator.Tr("Diagram Test Images"), "Test Images")
        };

        /// <summary>
        /// Area under the precision-recall curve computed from the stored ROC points, scaled by 100
        /// like the table metrics.
        /// </summary>
        [XmlIgnore]
        [Section(Section.Test)]
        [Description("AUC Precision-Recall")]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        public double? TestAuc => RocPoint.ComputeAUC(TestRocPoints, RocPoint.ValueX.Precision, RocPoint.ValueY.Recall) * 100;

        [XmlIgnore]
        [Section(Section.All)]
        [Description("AUC Precision-Recall")]
        [ComparisionMethod(ComparisionMethod.LargestIsBetter)]
        public double? AllAuc => RocPoint.ComputeAUC(AllRocPoints, RocPoint.ValueX.Precision, RocPoint.ValueY.Recall) * 100;

        [Browsable(false)]
        public List<RocPoint> AllRocPoints { get; set; } = new List<RocPoint>();

        [Browsable(false)]
        public List<RocPoint> TestRocPoints { get; set; } = new List<RocPoint>();

        /// <summary>
        /// Creates both tables empty, so the ?. on a table only yields null if that table is later
        /// set to null; the ROC lists are likewise created empty.
        /// </summary>
        public SupervisedResults()
        {
            TestConfusionTable = new ConfusionTableTextSerializer();
            AllImagesConfusionTable = new ConfusionTableTextSerializer();
        }

        /// <summary>
        /// F1 is the score reported for both sets, as a percentage or null.
        /// </summary>
        public override double? GetAllImagesScore() => AllF1;

        public override double? GetTestSetScore() => TestF1;
    }
}
