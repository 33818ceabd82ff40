/*
 * Holds evaluation statistics and per-element data for unsupervised training, centred on ROC
 * points built from confusion tables. The global statistics keep four RocPoint lists and dispose
 * each point's confusion table when cleared. Element statistics and training elements own heatmap
 * objects, which they dispose themselves. RocPoint turns a confusion table at one threshold into
 * metric values, replacing some undefined precision, recall and F1 values with fixed ones.
 * ComputeAUC integrates any chosen X/Y metric pair over a list of points with the trapezoid rule.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BravaRex;
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class UnsupervisedGlobalConfigStatistics : GlobalConfigStatistics
    {
        /// <summary>
        /// The ROC lists are left out of XML serialization and have no initializer, so they stay
        /// null until assembly code assigns them; Clear checks each one for null.
        /// </summary>
        [XmlIgnore]
        public List<RocPoint> AllROCPoints { get; internal set; }
        [XmlIgnore]
        public List<RocPoint> TestROCPoints { get; internal set; }
        [XmlIgnore]
        public List<RocPoint> ValidationROCPoints { get; internal set; }
        [XmlIgnore]
        public List<RocPoint> TrainingROCPoints { get; internal set; }

        /// <summary>
        /// Runs the base clear first, then disposes every point's confusion table before emptying
        /// each list. The lists stay allocated but empty, so later code can refill them without
        /// reassigning.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            if (AllROCPoints != null)
            {
                foreach (var point in AllROCPoints)
                {
                    point.ConfusionTable.Dispose();
                }
                AllROCPoints.Clear();
            }

            if (TestROCPoints != null)
            {
                foreach (var point in TestROCPoints)
                {
                    point.ConfusionTable.Dispose();
                }
                TestROCPoints.Clear();
            }

            if (TrainingROCPoints != null)
            {
                foreach (var point in TrainingROCPoints)
                {
                    point.ConfusionTable.Dispose();
                }
                TrainingROCPoints.Clear();
            }

            if (ValidationROCPoints != null)
            {
                foreach (var point in ValidationROCPoints)
                {
                    point.ConfusionTable.Dispose();
                }
                ValidationROCPoints.Clear();
            }
        }
    }

    public class UnsupervisedElementConfigStatistics : ElementConfigStatistics
    {
        /// <summary>
        /// Starts as an empty list, so Dispose and Clear can loop over it without a null check
        /// unless a caller assigns null.
        /// </summary>
        [XmlIgnore]
        public List<HeatmapStatistics> HeatmapStatistics
        {
            get;
            set;
        } = new List<HeatmapStatistics>();

        /// <summary>
        /// Disposes each heatmap entry but leaves the list filled; Clear below also empties the
        /// list so disposed entries are not kept.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            foreach (var item in HeatmapStatistics)
            {
                item.Dispose();
            }
        }

        public override void Clear()
        {
            base.Clear();

            foreach (var item in HeatmapStatistics)
            {
                item.Dispose();
            }
            HeatmapStatistics.Clear();
        }
    }

    public class UnsupervisedTrainingElement : TrainingElement
    {
        public List<HeatmapAreaRegion> HeatmapAreas
        {
            get;
            set;
        } = new List<HeatmapAreaRegion>();

        public HistogramTextSerializer HeatmapAreasHitHistogram
        {
            get;
            set;
        }
            = new HistogramTextSerializer();

        public HistogramTextSerializer HeatmapAreasMissHistogram
        {
            get;
            set;
        }
            = new HistogramTextSerializer();

        public float? HeatmapAreasF1
        {
            get;
            set;
        }

        public float? HeatmapAreasPrecision
        {
            get;
            set;
        }

        public float? HeatmapAreasRecall
        {
            get;
            set;
        }

        public double[] HeatmapRawData
        {
            get;
            set;
        }

        /// <summary>
        /// The histograms use null-conditional calls because their public setters allow null. The
        /// heatmap area list is looped over directly.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            foreach (var item in HeatmapAreas)
            {
                item.Dispose();
            }
            HeatmapAreasHitHistogram?.Dispose();
            HeatmapAreasMissHistogram?.Dispose();
        }
    }

    public static class UnsupervisedTrainingElementExtension
    {
        /// <summary>
        /// A plain cast: it throws InvalidCastException for any other TrainingElement subtype and
        /// returns null for a null element.
        /// </summary>
        public static UnsupervisedTrainingElement AsUnsupervised(this TrainingElement element)
        {
            return (UnsupervisedTrainingElement)element;
        }
    }

    public class ZillinMetadata
    {
        public string ProjectName { get; set; }
        public string ProjectId { get; set; }
    }

    public class AssociatedRoi
    {
        public RoiShape Shape { get; set; }
        public TrainingElement Element { get; set; }
        /// <summary>
        /// Only code in this assembly can change it after construction.
        /// </summary>
        public bool IsActual { get; internal set; }

        public AssociatedRoi(TrainingElement element, RoiShape roiShape, bool isActual)
        {
            Element = element;
            Shape = roiShape;
            IsActual = isActual;
        }
    }

    public class AutoMarkingOptions
    {
        public int Open { get; set; }

        public int Threshold { get; set; } = 128;
    }

    [System.Diagnostics.DebuggerDisplay("F1 {F1} T {T} Recall {Recall} Precision {Precision}")]
    public class RocPoint
    {
        /// <summary>
        /// A computed metric passes through unchanged. A null metric becomes 1 when TP, FP and FN
        /// are all zero, and 0 when TP is non-zero and FP or FN is also non-zero. Otherwise it
        /// stays null. For example, TP=0, FP=0, FN=5 fails both tests and yields null.
        /// </summary>
        private double? HandleEdgeCases(ExtendedConfusionTable ct, double? v)
        {
            if (v != null)
            {
                return v;
            }

            if (ct.TruePositive == 0 && ct.FalsePositive == 0 && ct.FalseNegative == 0)
            {
                return 1;
            }
            if (ct.TruePositive != 0 && (ct.FalsePositive != 0 || ct.FalseNegative != 0))
            {
                return 0;
            }

            return null;
        }


        /// <summary>
        /// Selects which metric GetX returns, and so the X axis used by ComputeAUC.
        /// </summary>
        public enum ValueX
        {
            FPR, // 0
            Precision, // 1
            F1, // 2
            NFPR, // 3
            NPrecision, // 4
            Recall // 5
        }

        public enum ValueY
        {
            Recall,
            /// <summary>
            /// GetY rescales MCC from -1..1 to 0..1 for this option.
            /// </summary>
            NMCC, // 1
            Precision // 2
        }

        public ExtendedConfusionTable ConfusionTable { get; set; }

        /// <summary>
        /// The threshold at which the confusion table was taken.
        /// </summary>
        public float T { get; set; }

        public double? F1
        {
            get { return HandleEdgeCases(ConfusionTable, ConfusionTable.F1Score); }
        }

        public double? Recall
        {
            get { return HandleEdgeCases(ConfusionTable, ConfusionTable.Recall); }
        }

        /// <summary>
        /// Unlike the other properties, this skips edge-case handling, so it stays null whenever
        /// the table gives null.
        /// </summary>
        public double? FPR
        {
            get { return ConfusionTable.FalsePositiveRate; }
        }

        public double? Precision
        {
            get { return HandleEdgeCases(ConfusionTable, ConfusionTable.Precision); }
        }

        public RocPoint() { }

        public RocPoint(ExtendedConfusionTable confusionTable, float threshold)
        {
            ConfusionTable = confusionTable;
            T = threshold;
        }

        /// <summary>
        /// Returns null when there is no table. FPR and any unlisted enum value fall through to
        /// FalsePositiveRate. NFPR is returned raw, while F1, Precision, Recall and NPrecision go
        /// through HandleEdgeCases.
        /// </summary>
        public double? GetX(ValueX type)
        {
            if (ConfusionTable == null)
            {
                return null;
            }

            switch (type)
            {
                case ValueX.F1:
                    return HandleEdgeCases(ConfusionTable, ConfusionTable.F1Score);
                case ValueX.NFPR:
                    return ConfusionTable.NFPR != null
                        ? ConfusionTable.NFPR
                        : null;
                case ValueX.NPrecision:
                    return HandleEdgeCases(ConfusionTable, ConfusionTable.NPrecision != null
                        ? ConfusionTable.NPrecision
                        : null);
                case ValueX.Precision:
                    return HandleEdgeCases(ConfusionTable, ConfusionTable.Precision);
                case ValueX.Recall:
                    return HandleEdgeCases(ConfusionTable, ConfusionTable.Recall);
                case ValueX.FPR:
                default:
                    return ConfusionTable.FalsePositiveRate;
            }
        }

        public double? GetY(ValueY type)
        {
            if (ConfusionTable == null)
            {
                return null;
            }

            switch (type)
            {
                case ValueY.Recall:
                    return HandleEdgeCases(ConfusionTable, ConfusionTable.Recall);
                case ValueY.Precision:
                    return HandleEdgeCases(ConfusionTable, ConfusionTable.Precision);
                case ValueY.NMCC:
                default:
                    // Maps MCC into 0..1 as (mcc + 1) / 2. For example, 0.5 becomes 0.75 and -1
                    // becomes 0.
                    var mcc = ConfusionTable.MCC;
                    return mcc != null
                        ? (mcc + 1) / 2 
                        : null;
            }
        }

        /// <summary>
        /// Returns null only for a null or empty list. If every point has a null coordinate, the
        /// loop never runs and the result is 0.
        /// </summary>
        public static double? ComputeAUC(List<RocPoint> rocPoints, ValueX x, ValueY y)
        {
            if (rocPoints == null || rocPoints.Count == 0)
            {
                return null;
            }

            // Drops points lacking either coordinate and sorts the rest by X, so the integration
            // moves left to right. Points with equal X add no area.
            var intensities = rocPoints.Where(r => r.GetX(x) != null && r.GetY(y) != null)
                .Select(r => new { X = r.GetX(x).Value, Y = r.GetY(y).Value })
                .OrderBy(r => r.X)
                .ToList();

            // Starting from (0,0) makes the first segment run from the origin. The curve is not
            // extended past the largest X.
            double prevX = 0, prevY = 0, areaUnderCurve = 0;
            foreach (var r in intensities)
            {
                double deltaX = r.X - prevX;

                // This equals deltaX * (r.Y + prevY) / 2, the area of one trapezoid. For points
                // (0.5,1) and (1,1), the segments add 0.25 and 0.5, giving 0.75.
                areaUnderCurve += (deltaX * r.Y - 0.5 * (deltaX * (r.Y - prevY)));

                prevX = r.X;
                prevY = r.Y;
            }

            return areaUnderCurve;
        }
    }
}
