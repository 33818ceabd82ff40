using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using BravaRex;
using BravaRexKit;
using Locomotive.CommunicationProtocol;
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;
using Region = BravaRex.Region;
using Image = BravaRex.Image;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// What the anomaly detection tools share. Every image is labelled good or bad; solving gives
    /// it a score and a heatmap. Scores below T1 count as good, above T2 as bad, between them as
    /// weak; the heatmap threshold marks the anomalous areas.
    /// </summary>
    public abstract class UnsupervisedBaseTrainingConfig : TrainingConfig
    {
        public const string HeatmapViewMode_Thresholded = "Thresholded";

        private readonly List<TrainingClass> classes = new List<TrainingClass> { TrainingClass.TrueClass, TrainingClass.FalseClass };

        [XmlIgnore]
        public override List<TrainingClass> Classes => classes;

        public float T1 { get; set; } = 0.5f;

        public float T2 { get; set; } = 0.5f;

        public int HeatmapThreshold { get; set; } = 128;

        /// <summary>
        /// Heatmap values shown from the lowest to the highest colour.
        /// </summary>
        public int HeatmapMinValue { get; set; } = 64;

        public int HeatmapMaxValue { get; set; } = 192;

        /// <summary>
        /// Threshold and spread of the heatmap values that the training found, when it gives them.
        /// </summary>
        public float? HeatmapTrainingThreshold { get; set; }

        public float? HeatmapTrainingThresholdSigma { get; set; }

        public override bool CanAddNewClass => false;

        public override int HeatmapsCount => 1;

        public virtual int HeatmapMiddleValue => 128;

        protected override void PrepareDeploy()
        {
        }

        protected override void InitTrainingElement(TrainingElement element)
        {
            element.Statistics = new UnsupervisedElementConfigStatistics();
        }

        public override TrainingElement CreateElement()
        {
            return new UnsupervisedTrainingElement();
        }

        protected override XmlDocument SerializeTrainingRequest()
        {
            var document = new XmlDocument();
            var root = document.CreateElement("Configuration");
            document.AppendChild(root);
            var samples = root.AddNode("Samples");
            foreach (var e in Elements.Where(i => i.TypeOfSet == TypeOfSet.Training && i.ActualClass == TrainingClass.TrueClass))
            {
                var sample = samples.AddNode("Sample");
                sample.AddNode("TypeOfSet", e.TypeOfSet.ToString());
                sample.AddNode("Image", e.PreprocessedPath);
            }

            return document;
        }

        /// <summary>
        /// The heatmap an inference gives; the reconstruction unless a tool computes it otherwise.
        /// </summary>
        protected virtual Image GetHeatmap(Image relevantImg, Image reconstructedImage, SerializationPostprocessingParameters postprocessingParams)
        {
            return reconstructedImage;
        }

        protected virtual float CalculateScore(Image heatmap, Region roi)
        {
            SELRIREN.DL_ScoreHeatmap2_Internal(heatmap, roi, out var score);
            return score;
        }

        /// <summary>
        /// Percent of the images whose score puts them on the side of their label (weak ones count
        /// as wrong); null when no selected image has both a label and a score.
        /// </summary>
        public override float? ComputeScore(Func<TrainingElement, bool> filter)
        {
            var scored = Elements.Where(filter).Where(e => e.Score.HasValue && e.ActualClass != TrainingClass.None).ToList();
            if (scored.Count == 0)
                return null;
            int correct = scored.Count(e => e.ActualClass == TrainingClass.TrueClass ? e.Score.Value < T1 : e.Score.Value > T2);
            return correct / (float)scored.Count * 100;
        }

        public override void ClearAnnotations(TrainingElement image)
        {
            image.ActualClass = TrainingClass.None;
        }

        internal override List<SerializedAnnotation> GetLocomotiveAnnotations(TrainingElement element)
        {
            var sa = new SerializedAnnotation();
            var ann = new ClassNameAnnotation { Class = element.ActualClass == TrainingClass.FalseClass ? "bad" : "good" };
            sa.Annotation = ann;
            sa.Class = ann.Class;
            return new List<SerializedAnnotation> { sa };
        }

        internal override void ConvertKeysToReferences()
        {
            base.ConvertKeysToReferences();
            foreach (var element in Elements)
            {
                element.ActualClass = element.ActualClassName == TrainingClass.TrueClass.Name ? TrainingClass.TrueClass
                    : element.ActualClassName == TrainingClass.FalseClass.Name ? TrainingClass.FalseClass
                    : TrainingClass.None;
            }
        }

        protected override void ConvertReferencesToKeys()
        {
            base.ConvertReferencesToKeys();
            foreach (var element in Elements)
                element.ActualClassName = element.ActualClass == TrainingClass.None ? "" : element.ActualClass.Name;
        }

        public override AlgorithmSpecificSettings GetAlgorithmSpecificSettings()
        {
            return new UnsupervisedAlgorithmSpecificSettings { T1 = T1, T2 = T2, HeatmapThreshold = HeatmapThreshold };
        }

        public override void UpdateAlgorithmSettings(AlgorithmSpecificSettings settings)
        {
            var s = (UnsupervisedAlgorithmSpecificSettings)settings;
            T1 = Math.Min(s.T1, s.T2);
            T2 = Math.Max(s.T1, s.T2);
            HeatmapThreshold = s.HeatmapThreshold;
            foreach (var element in Elements.OfType<UnsupervisedTrainingElement>())
                foreach (var area in element.HeatmapAreas)
                    area.UpdateScore(HeatmapThreshold / 255f);
        }

        /// <summary>
        /// Puts both thresholds halfway between the mean scores of the good and of the bad images
        /// (of the test set, or of all images).
        /// </summary>
        public void RestoreDefaultThreshold(bool testSetRequested)
        {
            var elements = Elements.Where(e => e.Score.HasValue && (!testSetRequested || e.TypeOfSet == TypeOfSet.Test)).ToList();
            var good = elements.Where(e => e.ActualClass == TrainingClass.TrueClass).Select(e => e.Score.Value).ToList();
            var bad = elements.Where(e => e.ActualClass == TrainingClass.FalseClass).Select(e => e.Score.Value).ToList();
            if (good.Count == 0 && bad.Count == 0)
                return;
            float threshold = good.Count == 0 ? bad.Min() : bad.Count == 0 ? good.Max() : (good.Average() + bad.Average()) / 2;
            T1 = T2 = threshold;
            HeatmapThreshold = HeatmapMiddleValue;
        }

        /// <summary>
        /// Scores every marked area of the element on the heatmap at the heatmap threshold.
        /// </summary>
        internal void ComputeAllHeatmapAreaRegionsArea(TrainingElement element, Image heatmap)
        {
            foreach (var area in element.AsUnsupervised().HeatmapAreas)
            {
                area.ResetConfusionTable();
                area.UpdateScore(HeatmapThreshold / 255f);
            }
        }

        /// <summary>
        /// Replaces the element's marked areas with the given paths.
        /// </summary>
        internal void UpdateHeatmapAreaRegion(TrainingElement element, SafeList<Path> paths)
        {
            var unsupervised = element.AsUnsupervised();
            foreach (var area in unsupervised.HeatmapAreas)
                area.Dispose();
            unsupervised.HeatmapAreas.Clear();
            foreach (var path in paths)
            {
                var area = new HeatmapAreaRegion();
                area.Area.Value = new Path(path);
                area.ResetConfusionTable();
                unsupervised.HeatmapAreas.Add(area);
            }

            var heatmap = GetRawHeatmap(element, 0);
            if (heatmap != null)
            {
                using (heatmap)
                    ComputeAllHeatmapAreaRegionsArea(element, heatmap);
            }
        }

        /// <summary>
        /// Removes one marked area of the element and scores the others again.
        /// </summary>
        internal void RemoveHeatmapAreaRegion(TrainingElement element, IHeatmapAreaRegion area)
        {
            var unsupervised = element.AsUnsupervised();
            var removed = unsupervised.HeatmapAreas.FirstOrDefault(a => ReferenceEquals(a, area));
            if (removed == null)
                return;
            unsupervised.HeatmapAreas.Remove(removed);
            removed.Dispose();
        }

        /// <summary>
        /// Puts the thresholds back to the values the scores of the test set (or of all images) give.
        /// </summary>
        public void RestoreHeatmapAreaThresholds(HeatmapAreaThresholdType type) => RestoreDefaultThreshold(type == HeatmapAreaThresholdType.Test);

        /// <summary>
        /// The region of interest the model was trained with (one for all images).
        /// </summary>
        [XmlIgnore]
        public RoiShape TrainedRoi => Elements.Select(e => e.TrainedRoi).FirstOrDefault(r => r != null);

        /// <summary>
        /// The pass/fail question of the Zillin project the images were imported with.
        /// </summary>
        public string ZillinImportedQuestion { get; set; }

        internal override void ImportAdditionalData(Importers.IProject project, string selectedQuestion)
        {
            base.ImportAdditionalData(project, selectedQuestion);
            ZillinImportedQuestion = selectedQuestion;
        }

        public override ElementStatistics GetElementStatistics(TrainingElement element)
        {
            var unsupervised = element as UnsupervisedTrainingElement;
            return new UnsupervisedElementStatistics
            {
                Score = element.Score,
                Actual = TrainingClass.ToBoolConditional(element.ActualClass),
                Predicted = element.Score.HasValue ? element.Score.Value > T2 ? false : element.Score.Value < T1 ? true : null : null,
                Areas = unsupervised?.HeatmapAreas.Cast<IHeatmapAreaRegion>().ToList() ?? new List<IHeatmapAreaRegion>(),
                HeatmapF1 = unsupervised?.HeatmapAreasF1,
                HeatmapRecall = unsupervised?.HeatmapAreasRecall,
                HeatmapPrecision = unsupervised?.HeatmapAreasPrecision,
                Computed = element.Statistics?.Computed ?? ComputedState.NotComputed,
                HeatmapFound = HasHeatmap(element, 0)
            };
        }

        public override GeneralStatistics GetGeneralStatistics()
        {
            return new UnsupervisedGeneralStatistics
            {
                AllImagesStatistics = ComputeSetStatistics(Elements),
                TrainingImagesStatistics = ComputeSetStatistics(Elements.Where(e => e.TypeOfSet == TypeOfSet.Training)),
                ValidationImagesStatistics = ComputeSetStatistics(Elements.Where(e => e.TypeOfSet == TypeOfSet.Validation)),
                TestImagesStatistics = ComputeSetStatistics(Elements.Where(e => e.TypeOfSet == TypeOfSet.Test)),
                AllHeatmapStatistics = ComputeHeatmapStatistics(Elements),
                TestSetHeatmapStatistics = ComputeHeatmapStatistics(Elements.Where(e => e.TypeOfSet == TypeOfSet.Test)),
                T1 = T1,
                T2 = T2,
                HeatmapsAreEnabled = UsesHeatmaps
            };
        }

        /// <summary>
        /// Precision, recall and F1 of the marked areas of the images' heatmaps, from the areas'
        /// confusion tables added up; none while no area is scored.
        /// </summary>
        private static HeatmapGeneralStatistics ComputeHeatmapStatistics(IEnumerable<TrainingElement> elements)
        {
            var tables = elements.OfType<UnsupervisedTrainingElement>().SelectMany(e => e.HeatmapAreas).Select(a => a.ConfusionTable?.ConfusionTable).Where(t => t != null).ToList();
            if (tables.Count == 0)
                return new HeatmapGeneralStatistics();
            using (var sum = new ConfusionTable { TruePositive = tables.Sum(t => t.TruePositive), FalsePositive = tables.Sum(t => t.FalsePositive), TrueNegative = tables.Sum(t => t.TrueNegative), FalseNegative = tables.Sum(t => t.FalseNegative) })
                return new HeatmapGeneralStatistics { Precision = sum.Precision, Recall = sum.Recall, F1 = sum.F1Score };
        }

        private ConfusionMatrixStatisticsForSet ComputeSetStatistics(IEnumerable<TrainingElement> elements)
        {
            var result = new ConfusionMatrixStatisticsForSet { RocPoints = new List<RocPoint>() };
            var goodScores = new List<float>();
            var badScores = new List<float>();
            foreach (var e in elements)
            {
                result.AllImages++;
                bool isGood = e.ActualClass == TrainingClass.TrueClass, isBad = e.ActualClass == TrainingClass.FalseClass;
                if (isGood) result.LabeledAsGood++;
                if (isBad) result.LabeledAsBad++;
                if (!e.Score.HasValue || !(isGood || isBad))
                    continue;
                float s = e.Score.Value;
                (isGood ? goodScores : badScores).Add(s);
                if (s < T1)
                {
                    if (isGood) result.GoodGoodValue++; else result.BadGoodValue++;
                }
                else if (s > T2)
                {
                    if (isGood) result.GoodBadValue++; else result.BadBadValue++;
                }
                else
                {
                    if (isGood) result.GoodWeakValue++; else result.BadWeakValue++;
                }
            }

            result.AvgGoodScore = goodScores.Count > 0 ? goodScores.Average() : null;
            result.AvgBadScore = badScores.Count > 0 ? badScores.Average() : null;
            return result;
        }
    }
}
