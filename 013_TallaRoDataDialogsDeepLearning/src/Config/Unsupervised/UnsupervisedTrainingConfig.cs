/*
 * Configures the first anomaly-detection flavor and adds heatmap-based behaviour on top of the
 * unsupervised base config when NetworkApproach is HeatmapBased. In that mode the trained
 * threshold and sigma, read from post-training XML, drive the heatmap min, max and middle values
 * and the per-image scoring; otherwise each override falls back to the base. Solving results
 * supply each element's score and heatmap areas. PrepareExportStatistics turns the general
 * statistics of four image sets into export dictionaries through ComputeStatsForSet.
 */
using BravaRex;
using BravaRexKit;
using Locomotive.CommunicationProtocol;
using Locomotive.CommunicationProtocol.Extensions;
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using TallaRo.Data.Dialogs.DeepLearning.Windows.Parameters;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised
{
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Xml;
    using System.Drawing.Design;
    using Locomotive.CommunicationProtocol;
    using BravaRex;
    using Region = BravaRex.Region;


    [XmlRoot("Configuration")]
    public class UnsupervisedTrainingConfig : UnsupervisedBaseTrainingConfig
    {
        public UnsupervisedFlavor1 Flavor1 { get; set; } = new UnsupervisedFlavor1();
        public LocalNetworkApproach NetworkApproach { get; set; }


        public override PropertyFacade GetPropertiesFacade()
        {
            return new UnsupervisedFlavor1Facade(this, Flavor1);
        }

        internal override IFlavor GetCurrentFlavor()
        {
            return Flavor1;
        }

        public override string EditorName => Translator.Tr("Anomaly Detection 1");
        public override bool CropImageToRoiOnSolution => false;
        public override bool ClearImageOutsideRoi => false;
        public override ScoreType ScoreType => ScoreType.Error;
        public override string AutomaticTrainingScore => Translator.Tr("Accuracy") + " [%]";
        public override string AutomaticTrainingScoreDescription => Translator.Tr("Ratio of correct classification to all cases.");

        public override bool UsesCommonRoi => true;


        public override int HeatmapMiddleValue
        {
            get
            {
                // With no trained threshold the middle value falls back to 128; a threshold of
                // 100.7 gives 100.
                return NetworkApproach == LocalNetworkApproach.HeatmapBased ? (int)(HeatmapTrainingThreshold ?? 128) : base.HeatmapMiddleValue;
            }
        }

        public override void UpdateHeatmapValues()
        {
            if (NetworkApproach == LocalNetworkApproach.HeatmapBased)
            {
                if (!HeatmapTrainingThreshold.HasValue)
                {
                    // Without a trained threshold a fixed 64..192 band is used.
                    HeatmapMinValue = 64;
                    HeatmapMaxValue = 192;
                    return;
                }
                // The band spans 90% to 130% of the threshold, capped at 255: a threshold of 100
                // gives 90..130, and 220 gives 198..255 because 286 is capped.
                HeatmapMinValue = (int)(0.9f * HeatmapTrainingThreshold.Value);
                HeatmapMaxValue = Math.Min(255, (int)(1.3f * HeatmapTrainingThreshold.Value));
                return;
            }
            base.UpdateHeatmapValues();
        }
        protected override float CalculateScore(Image heatmap, Region roi)
        {
            if (NetworkApproach == LocalNetworkApproach.HeatmapBased)
            {
                // Passes the threshold and sigma as last set by ParseAdditionalPostTrainingData.
                BravaRexKit.SELRIREN.DL_ScoreHeatmap3_Internal(heatmap, roi, HeatmapTrainingThreshold, HeatmapTrainingThresholdSigma, out var score);
                return score;
            }
            return base.CalculateScore(heatmap, roi);
        }


        public override void ParseAdditionalPostTrainingData(XmlNode node)
        {
            if (NetworkApproach != LocalNetworkApproach.HeatmapBased)
            {
                return;
            }
            // Sigma is read only when a threshold node exists; a threshold that fails to parse
            // keeps the old value, but sigma is still read.
            var thresholdNode = node["threshold"];
            if (thresholdNode == null)
            {
                return;
            }
            // The invariant culture keeps "0.5" parsing the same way on machines whose culture
            // uses a comma as the decimal separator.
            if (float.TryParse(thresholdNode.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out var threshold))
            {
                HeatmapTrainingThreshold = threshold;
            }
            var heatmapSigmaNode = node["sigma_val"];
            if (heatmapSigmaNode != null)
            {
                if (float.TryParse(heatmapSigmaNode.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out var sigmaVal))
                {
                    HeatmapTrainingThresholdSigma = sigmaVal;
                }
            }
        }

        [InferenceOutputContract("score", "DoubleArray", false)]
        [InferenceOutputContract("reconstrution", "Tensor", false)]
        [InferenceOutputContract("heatmap", "Tensor", false)]
        internal override void ParseSolvingResults(TrainingElement element,List<Image> heatmaps, ResponseInferRaw answer)
        {
            // Only the first value of the score array becomes the element's score, and only the
            // first heatmap is used for the area regions.
            base.ParseSolvingResults(element, heatmaps, answer);
            var score = answer.GetByName("score");
            element.Score = (float)score.DoubleArray.DoubleArray_[0];

            if (heatmaps != null && heatmaps.Count > 0)
            {
                ComputeAllHeatmapAreaRegionsArea(element, heatmaps[0]);
            }
        }

        public override int ComputePatchSize()
        {
            // Patch size is FeatureSize times 2 to the power of Downsample, e.g. 16 and 3 give
            // 128.
            return Flavor1.FeatureSize * (int)Math.Pow(2, Flavor1.Downsample);
        }

        internal override DLBaseParameter GetDefaltParameter()
        {
            return new DA1Parameters();
        }

        internal void ComputeStatsForSet(ConfusionMatrixStatisticsForSet data, Dictionary<string, object> dict)
        {
            List<double?> points = new List<double?>();

            if (data == null)
            {
                return;
            }

            foreach (RocPoint roc in data.RocPoints)
            {
                points.Add(roc.GetX(RocPoint.ValueX.Precision));
                points.Add(roc.GetY(RocPoint.ValueY.Recall));
            }
            // The curve is a flat array that alternates precision and recall for each ROC point,
            // so three points give six entries.
            dict["precision-recall-curve"] = points.ToArray();
            dict["precision-recall-auc"] = RocPoint.ComputeAUC(data.RocPoints, RocPoint.ValueX.Precision, RocPoint.ValueY.Recall);
            // These stay null when the set has no confusion table.
            dict["f1"] = data.ConfusionTable?.F1Score;
            dict["recall"] = data.ConfusionTable?.Recall;
            dict["precision"] = data.ConfusionTable?.Precision;
            dict["count"] = data.LabeledAsBad + data.LabeledAsGood;

            // Rows follow the Good, Weak and Bad values; the first column comes from the Good*
            // counts, the third from the Bad* counts, and the middle one is always 0.
            List<int[]> table = new List<int[]>();
            table.Add(new int[] { data.GoodGoodValue, 0, data.BadGoodValue });
            table.Add(new int[] { data.GoodWeakValue, 0, data.BadWeakValue });
            table.Add(new int[] { data.GoodBadValue, 0, data.BadBadValue });

            dict["confusion-matrix"] = table.ToArray();
        }
        internal override void PrepareExportStatistics(ExportConfig.TrainingMetrics metrics)
        {
            // Each of the four sets is written into its own result dictionary; a null set leaves
            // its dictionary untouched.
            base.PrepareExportStatistics(metrics);
            var general = GetGeneralStatistics() as UnsupervisedGeneralStatistics;
            ComputeStatsForSet(general.TrainingImagesStatistics, metrics.Results.Training);
            ComputeStatsForSet(general.TestImagesStatistics, metrics.Results.Test);
            ComputeStatsForSet(general.ValidationImagesStatistics, metrics.Results.Validation);
            ComputeStatsForSet(general.AllImagesStatistics, metrics.Results.All);
        }
    }
}
