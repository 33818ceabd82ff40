/*
 * Configures and scores supervised feature detection, where each class is marked as a pixel region
 * on images and the network returns one grayscale heatmap per class. After an element is solved,
 * ComputeScores turns its heatmaps into five pairs of positive and negative histograms, one pair
 * per tolerance level. SumHistograms adds these up across elements, and from the sums the code
 * builds confusion tables, ROC points, AUC and the best thresholds; UpdateScores then gives each
 * element a score at the current Threshold and Tolerance. Other methods write class masks for
 * deployment and export, import regions from masks and shapes, and convert between region objects
 * and class-name keys for serialization.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Supervised;
using TallaRo.Data.Dialogs.DeepLearning.Importers;
using TallaRo.Data.Dialogs.DeepLearning.Importers.Zillin;
using BravaRex;
using BravaRexKit;
using Common;
using Locomotive.CommunicationProtocol;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Bitmap = BravaRex.Image;
using Region = BravaRex.Region;
using Path = System.IO.Path;
using Histogram = BravaRex.Histogram;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// Serialized under the XML root "Configuration". Every statistics method casts Statistics to
    /// SupervisedGlobalConfigStatistics, which the constructor sets up, and indexes the per-element
    /// corrected histogram lists by Tolerance.
    /// </summary>
    [XmlRoot("Configuration")]
    public class SupervisedTrainingConfig : TrainingConfig
    {
        public SupervisedFlavor1Settings Flavor1
        {
            get;
            set;
        } = new SupervisedFlavor1Settings();

        public PostProcessingConfig PostProcessingData
        {
            get;
            set;
        } = new PostProcessingConfig();

        /// <summary>
        /// Heatmap value that splits positive from negative pixels when scores and confusion tables
        /// are computed. Defaults to 128, and UpdateAfterTraining overwrites it with a best
        /// threshold.
        /// </summary>
        public int Threshold
        {
            get;
            set;
        } = 128;

        /// <summary>
        /// Threshold with the highest F1 over all elements' ROC points, clamped to 1..255 by
        /// UpdateBestThresholds, or null when no ROC point had an F1.
        /// </summary>
        public int? BestThresholdAll
        {
            get;
            set;
        } = 128;
        /// <summary>
        /// Same as BestThresholdAll but taken from the test-set ROC points. UpdateAfterTraining
        /// prefers it over BestThresholdAll.
        /// </summary>
        public int? BestThresholdTest
        {
            get;
            set;
        } = 128;

        public SupervisedTrainingConfig()
        {
            // The casts in UpdateGlobalStatistics, UpdateRocPoints and similar methods depend on
            // this concrete statistics type.
            this.Statistics       = new SupervisedGlobalConfigStatistics();
        }

        public UnsupervisedModelFlavors Flavors
        {
            get;
            set;
        }

        /// <summary>
        /// Index into the five corrected histograms that ComputeScores stores per element (passes 0
        /// to 4). A value outside 0..4 makes the indexing in UpdateScores and SumHistograms throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int Tolerance
        {
            get;
            set;
        }
        
        protected override int HeatmapMinThreshold
        {
            get
            {
                // Clamps Threshold to 0..255. For example, -10 gives 0 and 300 gives 255.
                return Math.Min(255, Math.Max(0, this.Threshold));
            }
        }

        protected override int? HeatmapMaxThreshold
        {
            get
            {
                // Only the upper bound is clamped, so a Threshold of 300 gives 255 while a
                // negative Threshold passes through unchanged.
                return Math.Min(255, this.Threshold);
            }
        }

        public override string EditorName
        {
            get
            {
                return Translator.Tr("Feature Detection");
            }
        }

        public override bool UsesAdvancedAutoMarkOptions
        {
            get
            {
                return true;
            }
        }

        public override bool DifferentImageSizesAllowed
        {
            get
            {
                return true;
            }
        }

        public override ScoreType ScoreType
        {
            get
            {
                return ScoreType.Accuracy;
            }
        }

        public override string AutomaticTrainingScore
        {
            get
            {
                return Translator.Tr("F1 score") + " [%]";
            }
        }

        public override string AutomaticTrainingScoreDescription
        {
            get
            {
                return Translator.Tr("F1 score is a harmonic mean of Recall and Precision.");
            }
        }

        public override string NewClassNameTemplate
        {
            get
            {
                return "Feature";
            }
        }

        public override PropertyFacade GetPropertiesFacade()
        {
            var f = this.Flavors;
            // The facade is always built on Flavor1 settings, which matches GetCurrentFlavor
            // below.
            return new SupervisedFlavor1Facade(this);
        }

        internal override IFlavor GetCurrentFlavor()
        {
            return this.Flavor1;
        }

        protected override XmlDocument SerializeTrainingRequest()
        {
            // Returns an empty document, so this config adds no content of its own to a training
            // request.
            return new XmlDocument();
        }

        public override string HeatmapLocation(TrainingElement element, int imageIndex)
        {
            // The class index is turned into a string for the path. The meaning of the false flag
            // depends on BuildHeatmapPath.
            return this.BuildHeatmapPath(element, imageIndex.ToString(), false);
        }

        protected override IEnumerable<string> EnumerateHeatmapLocations(TrainingElement element)
        {
            // Yields one path per class, for indices 0 through Classes.Count - 1, in class order.
            for (var i = 0; i < this.Classes.Count; i++)
            {
                yield return this.HeatmapLocation(element, i);
            }
        }

        public override bool HasHeatmap(TrainingElement element, int classIndex)
        {
            if (element == null)
            {
                return false;
            }

            // Only checks that the file exists. It does not check whether the element is valid.
            return File.Exists(this.HeatmapLocation(element, classIndex));
        }

        public override Bitmap RenderHeatmap(TrainingElement element, int classIndex, ViewHeatmapState state)
        {
            if (element == null)
            {
                return null;
            }
            // A missing or invalid element yields null rather than an attempt to load a heatmap
            // for it.
            if (!element.Valid)
            {
                return null;
            }

            var path = this.HeatmapLocation(element, classIndex);
            var heatmap = Controller.LoadImage(path);

            // Passed by ref so that the helper can replace the loaded grayscale image with a
            // colorized one.
            this.ColorizeHeatmapIfGrayscale(ref heatmap, element, state);

            return heatmap;
        }

        public override Bitmap GetRawHeatmap(TrainingElement element, int classIndex)
        {
            // Unlike RenderHeatmap, this does no null or validity check and returns the image
            // uncolorized.
            var path = this.HeatmapLocation(element, classIndex);
            var heatmap = Controller.LoadImage(path);

            return heatmap;
        }

        protected override Bitmap ColorizeHeatmap(Bitmap heatmap, Bitmap original, Region roi, ViewHeatmapState state)
        {
            // The color band follows Threshold, but its lower end never falls below 80. With
            // Threshold 128 the band is 80..208; with Threshold 200 it is 150..255.
            var minThreshold = Math.Max(80, Math.Max(0, this.Threshold - 50));
            var maxThreshold = Math.Min(255, this.Threshold + 80);

            return ImageHelpers.MakeHeatmapForImage_Version1(heatmap, original, roi, minThreshold, maxThreshold);
        }
        public override void CreateDefaultData()
        {
            // Seeds a new config with one class named "Feature1" in the first suggested color.
            var c = new TrainingClass { Name = this.NewClassNameTemplate + "1", Color = new Pixel(TrainingClass.SuggestedColors[0]) };
            this.Classes.Add(c);
        }

        internal override void ConvertKeysToReferences()
        {
            // Restores object references from the serialized class names. First throws
            // InvalidOperationException if a region names a class that is not in the matching
            // list.
            base.ConvertKeysToReferences();

            foreach (var e in this.Elements)
            {
                foreach (var region in e.Regions)
                {
                    region.Class = this.Classes.First(c => c.Name == region.ClassName);
                }
                // Trained regions are resolved against TrainedClasses, not Classes, because they
                // belong to the class set that was trained.
                foreach (var region in e.TrainedRegions)
                {
                    region.Class = this.TrainedClasses.First(c => c.Name == region.ClassName);
                }
            }
        }

        protected override void ConvertReferencesToKeys()
        {
            base.ConvertReferencesToKeys();

            foreach (var e in this.Elements)
            {
                foreach (var region in e.Regions)
                {
                    // Inverse of ConvertKeysToReferences: copies each region's class name so it
                    // can be serialized without the object reference.
                    region.ClassName = region.Class.Name;
                }
                foreach (var region in e.TrainedRegions)
                {
                    region.ClassName = region.Class.Name;
                }
            }
        }

        public override void PostLoadingModelRestore()
        {
            base.PostLoadingModelRestore();
            // ROC points come before scores. UpdateScores then recomputes the confusion tables,
            // global statistics and ROC points again from the stored histograms.
            this.UpdateRocPoints();
            this.UpdateScores();
        }

        public override bool CheckTrainingPreconditions(ref TrainingElement problematicElement)
        {
            if (!base.CheckTrainingPreconditions(ref problematicElement))
            {
                return false;
            }

            if (this.Classes.Count == 0)
            {
                Controller.ReportPreconditionProblem(Translator.Tr("No classes defined"), Translator.Tr("At least one class is needed."));
                return false;
            }

            var anyElementsWithMarksFound = false;
            // Only elements in the training set count. A region of size zero is treated as no
            // mark.
            foreach (var e in this.Elements.Where(i => i.TypeOfSet == TypeOfSet.Training))
            {
                if (e.Regions.Any(region => region.Region.Size != 0))
                {
                    anyElementsWithMarksFound = true;
                    break;
                }
            }
            if (!anyElementsWithMarksFound)
            {
                Controller.ReportPreconditionProblem(Translator.Tr("No features marked"), Translator.Tr("No feature was marked on any training image."));
                return false;
            }

            return true;
        }

        protected override void PrepareDeploy()
        {
            // Must run before DeployElement, which writes each mask into LabelsDir/<class name>/
            // without creating that folder.
            Directory.CreateDirectory(this.LabelsDir);
            foreach(var _class in Classes)
            {
                Directory.CreateDirectory(Path.Combine(this.LabelsDir, _class.Name));
            }            
        }

        private Bitmap CreateMaskImage(TrainingElement element, TrainingClass _class)
        {
            // Single-channel Int8 image the size of the element, drawn with white where the class
            // is marked.
            Bitmap outputMask = new Bitmap(element.ImageSize.Width, element.ImageSize.Height, PlainType.Int8, 1);
            // Only the first region of the class is drawn. An element without one gets a blank
            // mask, so every class still gets a file.
            var region = element.Regions.FirstOrDefault(r => r.Class == _class);
            if(region != null)
            {
                SELRIREN.DrawRegion(outputMask, region.Region, Pixel.White, 1f);
            }
            return outputMask;
        }

        protected override void DeployElement(TrainingElement element)
        {
            // Writes one mask per class per element, at the path GenerateMaskPath gives.
            // GetLocomotiveAnnotations points to the same files.
            foreach (var _class in Classes)
            {
                var outputPath = this.GenerateMaskPath(element, _class);
                using (var outputMask = CreateMaskImage(element, _class))
                {
                    ImageHelpers.RescaleBitmap(outputMask, 0, 1f);
                    SELRIREN.SaveImage(outputMask, outputPath);                    
                }
            }
        }

        public override void ExportElement(string destinationDirectory, TrainingElement element, bool removeHash)
        {
            // Export layout: the original image goes into "images", and one PNG mask per class
            // goes into a "class_<name>" folder under the same base name.
            base.ExportElement(destinationDirectory, element, removeHash);

            var imagesDir = Path.Combine(destinationDirectory, "images");
            Directory.CreateDirectory(imagesDir);
            // File.Copy without an overwrite flag throws IOException if the exported image already
            // exists.
            File.Copy(element.FullPath, Path.Combine(imagesDir, element.GetExportedName(removeHash)));
            foreach (var _class in Classes)
            {
                var maskDir = Path.Combine(destinationDirectory, "class_" + _class.Name);
                Directory.CreateDirectory(maskDir);
                var baseName = element.GetImageBaseFileName(removeHash);
                var maskPath = Path.Combine(maskDir, baseName + ".png");
                using (var mask = CreateMaskImage(element, _class))
                {
                    SELRIREN.SaveImage(mask, maskPath);
                }
            }
        }
        
        internal string GenerateMaskPath(TrainingElement element, TrainingClass _class)
        {
            var maskSubdir = Path.Combine(this.LabelsDir, _class.Name);
            // The extension of the unique name is replaced with ".bmp". For example, "part_01.png"
            // for class "Scratch" becomes LabelsDir/Scratch/part_01.bmp.
            var baseName = Path.GetFileNameWithoutExtension(element.UniqueName);
            return Path.Combine(maskSubdir, baseName + ".bmp");
        }

        public override void RenderAdditionalElementViews(TrainingElement element)
        {
            base.RenderAdditionalElementViews(element);

            if (element == null || !element.Valid)
            {
                // An empty list clears the region overlay when there is nothing valid to show.
                Controller.ShowMarkedRegions(new List<MarkedRegion>(), null);
                return;
            }

            var currentMarkedRegion = element.CurrentMarkedRegion;
            if (currentMarkedRegion == null)
            {
                // When nothing is selected for editing, an empty placeholder region the size of
                // the image is shown for the current class.
                currentMarkedRegion = new MarkedRegion();
                currentMarkedRegion.Class = this.CurrentClass;
                currentMarkedRegion.Region = new Region(element.ImageSize.Width, element.ImageSize.Height);
            }
            Controller.ShowMarkedRegions(element.Regions, currentMarkedRegion);
        }

        public override float? ComputeScore(Func<TrainingElement, bool> filter)
        {
            // Scales F1 to a percentage. For example, an F1 of 0.85 gives 85. The score stays null
            // if F1Score is null.
            var totalScore = (float?)this.ComputeConfusionTableForElements(filter).F1Score * 100;
            return totalScore;
        }

        public ExtendedConfusionTable ComputeConfusionTableForElements(Func<TrainingElement, bool> filter)
        {
            Histogram p, n;
            // Sums the histograms of the elements that pass the filter, at the current Tolerance,
            // and then builds one table at Threshold.
            this.SumHistograms(out p, out n, filter);

            var result = new ExtendedConfusionTable();

            this.ComputeConfusionTable(p, n, this.Threshold, result);

            return result;
        }

        public override void UpdateAfterSolving(List<TrainingElement> trainingElements)
        {
            base.UpdateAfterSolving(trainingElements);
            // Rescores every element after solving, so that the new histograms from
            // ElementSolutionFinished are reflected.
            this.UpdateScores();
        }

        public override void InitFilters()
        {
            base.InitFilters();
            // Adds a filter keyed "notroi" that matches elements whose ROI is still the default.
            this.elementFilters.Add(new ElementFilter(Translator.Tr("Roi not selected"), "notroi", element => element.Roi.Default));
        }

        public override System.Drawing.Image RenderThumbnail(TrainingElement element, Region roi)
        {
            return TrainingConfig.DrawThumbnailRegions(element.ThumbnailImageBase, roi, element.Regions);
        }

        public override void ElementSolutionFinished(ElementSolvedEventArgs args, AsyncImageSaver imageSaver)
        {
            base.ElementSolutionFinished(args, imageSaver);

            // Histograms must be computed before PrepareHeatmaps runs. The heatmap list passed to
            // it is the same one scored here.
            this.ComputeScores(args.Heatmaps, args.Element);

            this.PrepareHeatmaps(args.Element, args.Heatmaps, null, imageSaver);
        }

        private void ComputeScores(List<Bitmap> heatmaps, TrainingElement element)
        {
            using (var roi = new Region())
            using (var excepclutedRegions = new SafeList<Region>())
            {
                // Renders the element's ROI at full image size, and this ROI limits the area that
                // scoring looks at.
                element.Roi.Render(element.ImageSize.Width, element.ImageSize.Height, roi);

                // Builds one region per trained class, in TrainedClasses order, matching the
                // heatmap order. A class with no mark gets an empty region of image size, so list
                // positions stay aligned.
                for (var i = 0; i < this.TrainedClasses.Count; i++)
                {
                    var mr = element.Regions.FirstOrDefault(r => r.Class.Name == this.TrainedClasses[i].Name);
                    if (mr == null)
                    {
                        excepclutedRegions.Add(new Region(element.ImageSize.Width, element.ImageSize.Height));
                    }
                    else
                    {
                        excepclutedRegions.Add(new Region(mr.Region));
                    }
                }

                SupervisedElementConfigStatistics stats = element.DetectFeaturesStats();

                Histogram posHist = new Histogram();
                Histogram negHist = new Histogram();
                ConfusionTable ct = new ConfusionTable();

                // Both lists are replaced on every solve, so after this method they always hold
                // exactly five entries, one per tolerance pass.
                stats.PositiveHistogramCorrected = new List<HistogramTextSerializer>();
                stats.NegativeHistogramCorrected = new List<HistogramTextSerializer>();

                // Runs five scoring passes, with j as the tolerance level. The list index
                // therefore equals the tolerance that Tolerance later selects.
                for (int j = 0; j < 5; ++j)
                {
                    posHist = new Histogram();
                    negHist = new Histogram();
                    ct = new ConfusionTable();
                    var dHist = new List<Histogram>();
                    // Fills the confusion table, the positive and negative histograms and the
                    // per-class histograms for this tolerance. Only the two histograms are kept;
                    // ct is discarded after each pass.
                    SELRIREN.DL_Score_DF(heatmaps, this.Threshold, excepclutedRegions, roi, j, ct, posHist, negHist, dHist);
                    HistogramTextSerializer serializedPositiveHistogram = new HistogramTextSerializer(posHist);
                    HistogramTextSerializer serializedNegativeHistogram = new HistogramTextSerializer(negHist);
                    stats.PositiveHistogramCorrected.Add(serializedPositiveHistogram);
                    stats.NegativeHistogramCorrected.Add(serializedNegativeHistogram);

                    // Per-class heatmap histograms do not depend on the tolerance level, so they
                    // are taken only from the first pass. They are paired with TrainedClasses by
                    // position, the class order the heatmaps were produced for.
                    if (j == 0)
                    {
                        
                        stats.HeatmapsHistograms.Pairs.Clear();
                        int index = 0;

                        // Assumes dHist has no more entries than TrainedClasses; otherwise the
                        // index lookup throws.
                        foreach (var h in dHist)
                        {
                            string className = this.TrainedClasses[index].Name;
                            stats.HeatmapsHistograms.Pairs.Add(Tuple.Create(className, h));
                            index++;
                        }
                    }
                }
            }
        }

        private static float? ComputeElementScore(ConfusionTable confusionTable)
        {
            if (confusionTable.TotalPopulation == 0)
            {
                // An element with no pixels counted scores a perfect 1 instead of an undefined F1.
                return 1;
            }

            return confusionTable.F1Score;
        }

        private void ComputeConfusionTable(Histogram p, Histogram n, float threshold, ExtendedConfusionTable table)
        {
            // Uses the Confusion Table wrapped in the extended table, so callers can read the
            // extended fields as well.
            SELRIREN.TableOfConfusion_Histograms(p, n, threshold, table.ConfusionTable);
        }

        private void UpdateScores()
        {
            foreach (var e in Elements)
            {
                var stats = e.DetectFeaturesStats();
                // Skips elements that have not been scored yet, because they have no corrected
                // histograms to select from.
                if (stats == null || !stats.PositiveHistogramCorrected.Any())
                {
                    continue;
                }

                // Selects the pair for the active tolerance. For example, Tolerance 2 reads the
                // third pass written by ComputeScores.
                var positiveHistogram = stats.PositiveHistogramCorrected[this.Tolerance].Value;
                var negativeHistogram = stats.NegativeHistogramCorrected[this.Tolerance].Value;
                if (positiveHistogram.BinCount != 0)
                {
                    // Records which threshold the element's table was built with.
                    stats.Threshold = this.Threshold;
                    this.ComputeConfusionTable(positiveHistogram, negativeHistogram, this.Threshold, stats.ConfusionTable);
                    e.Score = ComputeElementScore(stats.ConfusionTable.ConfusionTable);
                }
            }

            // Like the loop above, both sums skip elements whose stats are null.
            var sumOfPositives = Elements.Sum(e => e.DetectFeaturesStats()?.ConfusionTable.ConditionPositive ?? 0);
            var sumOfNegatives = Elements.Sum(e => e.DetectFeaturesStats()?.ConfusionTable.ConditionNegative ?? 0);

            foreach (var e in Elements)
            {
                var c = e.DetectFeaturesStats()?.ConfusionTable;
                if (c == null)
                {
                    continue;
                }
                // Every scored element gets the same averages, computed over all elements. The
                // divisor is Elements.Count, including unscored elements that added 0 to the sums.
                // The loop does nothing when Elements is empty, so there is no division by zero.
                c.AverageConditionalNegative = sumOfNegatives / Elements.Count;
                c.AverageConditionalPositive = sumOfPositives / Elements.Count;
            }

            // Global histograms, ROC points and tables are refreshed last, from the per-element
            // histograms just selected.
            this.UpdateGlobalStatistics();
        }

        private void UpdateGlobalStatistics()
        {
            var typedStatistics = (SupervisedGlobalConfigStatistics)this.Statistics;

            // Creates the serializer wrappers on first use, so the Value assignments below and the
            // reads in UpdateCommonConfusionTable and UpdateRocPoints have an object to use.
            if (typedStatistics.TestNegativeHistogram == null)
            {
                typedStatistics.TestNegativeHistogram = new HistogramTextSerializer();
            }
            if (typedStatistics.TestPositiveHistogram == null)
            {
                typedStatistics.TestPositiveHistogram = new HistogramTextSerializer();
            }
            if (typedStatistics.NegativeHistogram == null)
            {
                typedStatistics.NegativeHistogram = new HistogramTextSerializer();
            }
            if (typedStatistics.PositiveHistogram == null)
            {
                typedStatistics.PositiveHistogram = new HistogramTextSerializer();
            }
            if (typedStatistics.ConfusionTable == null)
            {
                typedStatistics.ConfusionTable = new ConfusionTableTextSerializer();
            }
            if (typedStatistics.TestSetConfusionTable == null)
            {
                typedStatistics.TestSetConfusionTable = new ConfusionTableTextSerializer();
            }
            Histogram positiveHistogram, negativeHistogram;
            // An element counts as test data if it was in the test set when trained. It falls back
            // to its current set only when TrainedTypeOfSet is null.
            this.SumHistograms(out positiveHistogram, out negativeHistogram, e => (e.TrainedTypeOfSet ?? e.TypeOfSet) == TypeOfSet.Test);
            typedStatistics.TestNegativeHistogram.Value = negativeHistogram;
            typedStatistics.TestPositiveHistogram.Value = positiveHistogram;

            SumHistograms(out positiveHistogram, out negativeHistogram, e => true);
            typedStatistics.NegativeHistogram.Value = negativeHistogram;
            typedStatistics.PositiveHistogram.Value = positiveHistogram;
            // With no bins there is nothing to score, so the ROC points and confusion tables are
            // left as they were.
            if(positiveHistogram.BinCount == 0)
            {
                return;
            }

            this.UpdateRocPoints();
            this.UpdateCommonConfusionTable();
        }

        private void UpdateCommonConfusionTable()
        {
            var typedStatistics = (SupervisedGlobalConfigStatistics)this.Statistics;
            var negativeHistogram = typedStatistics.NegativeHistogram.Value;
            var positiveHistogram = typedStatistics.PositiveHistogram.Value;
            var testNegativeHistogram = typedStatistics.TestNegativeHistogram.Value;
            var testPositiveHistogram = typedStatistics.TestPositiveHistogram.Value;
            if(positiveHistogram.BinCount == 0)
            {
                // The old tables are disposed before being replaced with empty ones, so that no
                // stale result stays visible.
                typedStatistics.ConfusionTable.Value?.Dispose();
                typedStatistics.ConfusionTable.Value = new ConfusionTable();

                typedStatistics.TestSetConfusionTable.Value?.Dispose();
                typedStatistics.TestSetConfusionTable.Value = new ConfusionTable();
                return;
            }
            // Builds both tables at the current Threshold, one from all elements and one from test
            // elements only.
            SELRIREN.TableOfConfusion_Histograms(positiveHistogram, negativeHistogram, this.Threshold, typedStatistics.ConfusionTable.Value);
            SELRIREN.TableOfConfusion_Histograms(testPositiveHistogram, testNegativeHistogram, this.Threshold, typedStatistics.TestSetConfusionTable.Value);
        }

        private void UpdateRocPoints()
        {
            SupervisedGlobalConfigStatistics typedStatistics = (SupervisedGlobalConfigStatistics)this.Statistics;
            Histogram negativeHistogram = typedStatistics.NegativeHistogram.Value;
            Histogram positiveHistogram = typedStatistics.PositiveHistogram.Value;

            // Both ROC lists are rebuilt in full, and the AUC that follows uses only AllROCPoints.
            typedStatistics.AllROCPoints = this.ComputeRocPoint(positiveHistogram, negativeHistogram);

            negativeHistogram = typedStatistics.TestNegativeHistogram.Value;
            positiveHistogram = typedStatistics.TestPositiveHistogram.Value;
            typedStatistics.TestROCPoints = this.ComputeRocPoint(positiveHistogram, negativeHistogram);

            ComputeAuc();
        }

        private void UpdateBestThresholds()
        {
            SupervisedGlobalConfigStatistics typedStatistics = (SupervisedGlobalConfigStatistics)this.Statistics;
            var resBest = -1.0;
            var resBestTest = -1.0;
            int? threshAll = null;
            int? threshTest = null;

            // Keeps the threshold of the highest F1. Because the comparison is strict, a tie keeps
            // the lower threshold. Because resBest starts at -1, any F1 of 0 or more is taken, and
            // a null F1 never wins since a comparison with null is false.
            foreach (var roc in typedStatistics.AllROCPoints)
            {
                if (roc.F1 > resBest)
                {
                    resBest = roc.F1.Value;
                    threshAll = (int)roc.T;
                }
            }
            foreach (var roc in typedStatistics.TestROCPoints)
            {
                if (roc.F1 > resBestTest)
                {
                    resBestTest = roc.F1.Value;
                    threshTest = (int)roc.T;
                }
            }
            if(threshTest != null)
            {
                // Clamps to 1..255. For example, a best point at T = 0 is stored as 1, and one at
                // T = 256 is stored as 255.
                this.BestThresholdTest = Math.Max(1, Math.Min(255, threshTest.Value));
            }
            else
            {
                this.BestThresholdTest = threshTest;
            }
            if(threshAll != null)
            {
                this.BestThresholdAll = Math.Max(1, Math.Min(255, threshAll.Value));
            }
            else
            {
                this.BestThresholdAll = threshAll;
            }
            
            // Refreshes the settings UI if a controller is attached.
            this.Controller?.UpdateAlgorithmSpecificSettings();
        }

        private List<RocPoint> ComputeRocPoint(Histogram p, Histogram n)
        {
            List<RocPoint> pts = new List<RocPoint>();
            // Returns an empty list when there are no bins, or when both histograms hold no counts
            // at all.
            if(p.BinCount == 0)
            {
                return pts;
            }
            if((p.ToArray().Sum() + n.ToArray().Sum()) == 0)
            {
                return pts;
            }
            // Runs i from 0 to 256 inclusive, giving 257 points. The last threshold lies above
            // every 0..255 heatmap value.
            for (int i = 0; i <= 256; ++i)
            {
                int t = i;

                var avgTable = new ExtendedConfusionTable();
                long sumOfPositives = Elements.Sum(e => e.DetectFeaturesStats().ConfusionTable.ConditionPositive);
                long sumOfNegatives = Elements.Sum(e => e.DetectFeaturesStats().ConfusionTable.ConditionNegative);
                // Only elements with at least one non-empty mark count toward the true-positive
                // average.
                var withMarkings = Elements.Where(e => e.Regions.Any(mr => !mr.Region.Empty)).ToList();
                long tpSum = withMarkings.Sum(e => e.DetectFeaturesStats().ConfusionTable.TruePositive);
                // The point's rates come from the summed histograms at threshold t. RocPoint is
                // created before the averaged fields are set.
                this.ComputeConfusionTable(p, n, t, avgTable);
                pts.Add(new RocPoint(avgTable, t));


                if (withMarkings.Count != 0)
                {
                    // Both operands are long, so the result is truncated. For example, tpSum 10
                    // over 3 marked elements gives 3, and with 5 elements in total
                    // AveragedTPForImages becomes 15.
                    long tpAvg = tpSum / withMarkings.Count;
                    avgTable.AveragedTPForImages = tpAvg * Elements.Count;
                }
                if (Elements.Any())
                {
                    avgTable.AverageConditionalNegative = sumOfNegatives / Elements.Count;
                    avgTable.AverageConditionalPositive = sumOfPositives / Elements.Count;
                }
            }
            return pts;
        }

        private void ComputeAuc()
        {
            var config = this.Statistics as SupervisedGlobalConfigStatistics;

            // Points without Recall or FPR are dropped, and the rest are sorted by FPR so the
            // curve is integrated from left to right.
            var points = config.AllROCPoints.Where(r => r.Recall != null && r.FPR != null).Select(r => new System.Drawing.PointF((float)r.FPR.Value, (float)r.Recall.Value)).OrderBy(r => r.X).ToList();

            float prevX = 0;
            float prevY = 0;
            float result = 0;
            foreach (var item in points)
            {
                var dx = item.X - prevX;
                // Trapezoid rule: dx*y - 0.5*dx*(y - prevY) equals dx*(y + prevY)/2. Starting at
                // (0,0), the point (0.5, 0.8) adds 0.5*0.8 - 0.25*0.8 = 0.2.
                result += (dx * item.Y) - (0.5f * (dx * (item.Y - prevY)));
                prevX = item.X;
                prevY = item.Y;
            }

            config.AUC = result;
        }

        private void SumHistograms(out Histogram positive, out Histogram negative, Func<TrainingElement, bool> filter)
        {
            // Each histogram has 256 bins over 0..255, which matches the Size == 256 check below.
            negative = new Histogram(0f, 255f, 256);
            positive = new Histogram(0f, 255f, 256);

            // If any element lacks corrected histograms, the zero histograms are returned as they
            // are. One unscored element therefore blocks summing for all of them.
            if (Elements.Any(e => e.DetectFeaturesStats().NegativeHistogramCorrected.Count == 0))
            {
                return;
            }

            // Only elements that pass the filter and whose histogram at the active Tolerance has
            // exactly 256 bins are added together.
            var negativeItems = Elements.Where(filter).Where(p => p.DetectFeaturesStats().NegativeHistogramCorrected[Tolerance].Value?.Size == 256).Select(p => p.DetectFeaturesStats().NegativeHistogramCorrected[Tolerance].Value).ToList();
            if (negativeItems.Any())
            {
                SELRIREN.AddHistograms_OfArray(negativeItems, negative);
            }

            var positiveItems = Elements.Where(filter).Where(p => p.DetectFeaturesStats().PositiveHistogramCorrected[Tolerance].Value?.Size == 256).Select(p => p.DetectFeaturesStats().PositiveHistogramCorrected[Tolerance].Value).ToList();
            if (positiveItems.Any())
            {
                SELRIREN.AddHistograms_OfArray(positiveItems, positive);
            }
        }

        public override bool ImportElementData(TrainingElement element, IImageWithElementData associatedData, bool isAlreadyLoaded, ref List<string> errors, ref List<string> warnings, ref bool anyElementChanged)
        {
            base.ImportElementData(element, associatedData, isAlreadyLoaded, ref errors, ref warnings, ref anyElementChanged);
            var associatedRegions = false;
            // Regions and Classes are parallel lists, and the class name at index i names the
            // class for region i.
            if (associatedData is ImageWithRegions withRegions)
            {
                for (int i = 0; i < withRegions.Regions.Count; i++)
                {
                    var region = withRegions.Regions[i];
                    var _class = withRegions.Classes[i];
                    var trClass = this.FindClassByName(_class);
                    Controller.ImportImageMask(trClass, element, region);
                    associatedRegions = true;
                    anyElementChanged = true;
                }
                if (associatedRegions)
                {
                    this.UpdateThumbnail(element);
                }
                // Returns true only if at least one region was imported. The thumbnail is redrawn
                // only in that case.
                return associatedRegions;
            }
            if (associatedData is ImageWithMaskPaths withMaskPaths)
            {
                if(withMaskPaths.MaskPaths is null)
                {
                    return false;
                }
                // Mask i belongs to Classes[i]. Paths beyond the class count are ignored, and
                // empty paths leave their class unchanged.
                for(int i = 0; i < withMaskPaths.MaskPaths.Count && i < Classes.Count;++i)
                {
                    var maskPath = withMaskPaths.MaskPaths[i];
                    if (string.IsNullOrEmpty(maskPath))
                    {
                        continue;
                    }
                    try
                    {

                        Controller.ImportImageMaskFromFile(maskPath, this.Classes[i], element);
                        associatedRegions = true;
                        anyElementChanged = true;
                    }
                    catch(Exception e)
                    {
                        // A mask that fails to import is recorded under its file name, and the
                        // loop goes on with the remaining masks.
                        errors.Add(Path.GetFileName(maskPath) + ": " + e.Message);
                    }
                }
                if (associatedRegions)
                {
                    this.UpdateThumbnail(element);
                }
                return associatedRegions;
            }

            // Any other kind of associated data imports no regions.
            return false;
        }

        public override GeneralStatistics GetGeneralStatistics()
        {
            var result = new SupervisedGeneralStatistics();
            var typedStatistics = this.Statistics as SupervisedGlobalConfigStatistics;
            result.ClassesCount = this.Classes.Count;
            result.TrainedClasses = this.TrainedClasses;
            result.ConfusionMatrix = typedStatistics.ConfusionTable.Value;
            result.TestSetConfusionMatrix = typedStatistics.TestSetConfusionTable.Value;
            result.AllROCPoints = typedStatistics.AllROCPoints;
            result.TestROCPoints = typedStatistics.TestROCPoints;
            return result;
        }

        public override ElementStatistics GetElementStatistics(TrainingElement element)
        {
            var result = new SupervisedElementStatistics();
            result.Computed = element.Statistics.Computed;
            // Reports whether a heatmap exists for the class currently selected, not for every
            // class.
            result.HeatmapFound = this.HasHeatmap(element, this.CurrentClassIndex);
            result.Contours = new List<SafeList<BravaRex.Path>>();
            // Builds one contour list per trained class, in TrainedClasses order. A class with no
            // trained region gets an empty list, so positions stay aligned.
            foreach (var tr in this.TrainedClasses)
            {
                var contour = new SafeList<BravaRex.Path>();
                var region = element.TrainedRegions.FirstOrDefault(mr => mr.Class == tr);
                if (region is not null)
                {
                    SELRIREN.RegionContours(region.Region, RegionContourMode.PixelEdges, RegionConnectivity.EightDirections, contour);
                }
                else
                {
                    contour = new SafeList<BravaRex.Path>();
                }
                result.Contours.Add(contour);
            }
            result.ConfusionTable = element.DetectFeaturesStats()?.ConfusionTable.ConfusionTable; // w przypadku starego presetu
            return result;
        }

        public override void SaveTrainingData()
        {
            // StoreTrainedClasses runs first, because the loop below looks up the new regions'
            // classes in TrainedClasses.
            this.StoreTrainedClasses();

            foreach (var e in this.Elements)
            {
                foreach(var r in e.TrainedRegions)
                {
                    // Old trained regions are disposed before the list is cleared, so that they do
                    // not stay allocated.
                    r.Dispose();
                }
                e.TrainedRegions.Clear();
                foreach (var region in e.Regions)
                {
                    // Takes a copy of each marked region, so later edits to Regions do not change
                    // the trained snapshot. FirstOrDefault leaves Class null if no trained class
                    // has the same name.
                    var newRegion = new MarkedRegion { Class = this.TrainedClasses.FirstOrDefault(c => c.Name == region.Class.Name), Region = new Region(region.Region) };
                    e.TrainedRegions.Add(newRegion);
                }
            }
        }

        internal override IImageWithElementData[] ImportAnnotations(List<IShapesSet> shapesSets, string fileName)
        {
            var data = new ImageWithRegions(fileName);
            var size = ImageHelpers.LoadImageSize(fileName);
            var intermediateMaskRegions = new List<Tuple<string, Region>>();
            foreach (var set in shapesSets)
            {
                // Combines all shapes of one set into a single region, starting from an empty
                // region the size of the image.
                Region bandMaskRegion = new Region(size.Width, size.Height);
                foreach (var currentShape in set.Shapes)
                {
                    using (var currentRegion = currentShape.GetRegion(size.Width, size.Height))
                    using(var tmp = new Region(bandMaskRegion))
                    {
                        SELRIREN.RegionUnion(tmp, currentRegion, bandMaskRegion);
                    }
                }
                intermediateMaskRegions.Add(Tuple.Create(set.ClassName, bandMaskRegion));
            }
            // Sets with the same class name are merged into one mask, so each class appears in the
            // result only once.
            foreach (var classGrouping in intermediateMaskRegions.GroupBy(l => l.Item1))
            {
                Region classMask = new Region(size.Width, size.Height);
                SELRIREN.RegionUnion_OfArray(classGrouping.Select(g => g.Item2).ToArray(), classMask);
                data.Classes.Add(classGrouping.Key);
                data.Regions.Add(classMask);
            }
            // The per-set regions are no longer needed once they are merged. The class masks in
            // data stay alive for the caller.
            foreach (var region in intermediateMaskRegions)
            {
                region.Item2.Dispose();
            }
            return new[] { data };
        }

        internal override bool IsShapeCompatible(IImportedShape s)
        {
            // Only shapes that include the Raster compatibility flag are accepted.
            return (s.ShapeCompatibility & ShapeCompatibility.Raster) != ShapeCompatibility.None;
        }

        internal override void AutoMarkElement(TrainingElement selectedElement, AutoMarkingOptions options)
        {
            if (options == null)
            {
                options = this.DefaultAutoMarkingOptions;
            }
            using (var newRegion = new Region())
            using (var tmp = new Region())
            {
                var heatmapIndex = CurrentClassIndex;
                var heatmapPath = this.HeatmapLocation(selectedElement, heatmapIndex);

                if (!File.Exists(heatmapPath))
                {
                    // With no heatmap for the current class, the element is left unchanged.
                    return;
                }
                using (var heatmap = Controller.LoadImage(heatmapPath))
                {
                    // Pixels at or above the option's threshold become the new region, which the
                    // open step then cleans with a 3x3 square kernel, options.Open times.
                    SELRIREN.ThresholdToRegion(heatmap, options.Threshold, default(float?), 0, newRegion);
                    SELRIREN.OpenRegion(newRegion, KernelShape.Square3x3, options.Open, tmp);
                    // Passes a copy, because tmp is disposed when the using block ends.
                    this.Controller.ImportImageMask(this.Classes[heatmapIndex], selectedElement, new Region(tmp));
                }
            }
        }

        internal override void ExportAnnotations(TrainingElement element, List<IAnnotation> zillinAnnotations)
        {
            // Replaces the list's contents with a single annotation that holds one segmentation
            // per non-empty marked region.
            zillinAnnotations.Clear();
            var annot = new ZillinAnnotation();
            foreach (var mr in element.Regions)
            {
                if (!mr.Region.Empty)
                {
                    var sel = new ZillinSegmentation();
                    sel.ClassName = mr.Class.Name;
                    sel.Selection = ShapesFactory.SerializeToString(mr.Region);
                    annot.Segmentation.Add(sel);
                }
            }
            zillinAnnotations.Add(annot);
        }

        public override string GetElementTipDetails(TrainingElement element)
        {
            StringBuilder localized = new StringBuilder();
            localized.AppendLine();

            SupervisedElementConfigStatistics typedStats = element.DetectFeaturesStats();
            if (typedStats != null && typedStats.Score != null)
            {
                // Shows the score to three decimals. For example, 0.8571 is displayed as 0.857.
                localized.AppendLine(Translator.Tr("Score: {0:F3}", typedStats.Score.Value));
            }
            else
            {
                localized.AppendLine(Translator.Tr("Score: Not computed yet."));
            }
            
            return localized.ToString();
        }

        public override AlgorithmSpecificSettings GetAlgorithmSpecificSettings()
        {
            return new SupervisedAlgorithmSpecificSettings()
            {
                Threshold = this.Threshold,
                Tolerance = this.Tolerance,
                BestThresholdAll = this.BestThresholdAll,
                BestThresholdTest = this.BestThresholdTest,
                AUC = (this.Statistics as SupervisedGlobalConfigStatistics).AUC
            };
        }

        public override void UpdateAlgorithmSettings(AlgorithmSpecificSettings settings)
        {
            var s = (SupervisedAlgorithmSpecificSettings)settings;
            // Threshold is always applied. Scores are recomputed whether or not anything changed.
            this.Threshold = s.Threshold;
            var filtersChanged = false;
            if (this.Tolerance != s.Tolerance)
            {
                this.Tolerance = s.Tolerance;
                filtersChanged = true;
            }

            this.UpdateScores();
            if (filtersChanged)
            {
                this.Controller.UpdateGeneralStatistics();
            }
        }

        protected override void InitTrainingElement(TrainingElement element)
        {
            element.Statistics = new SupervisedElementConfigStatistics();
        }

        public override void UpdateAfterTraining()
        {
            base.UpdateAfterTraining();

            // The order matters: global histograms and ROC points, then best thresholds from those
            // points, then the chosen Threshold, then the tables and scores that depend on it.
            this.UpdateGlobalStatistics();

            this.UpdateBestThresholds();
            // Prefers the test-set best threshold, then the all-elements one, and falls back to
            // 128 when neither exists.
            if (BestThresholdTest is not null)
            {
                this.Threshold = this.BestThresholdTest.Value;
            }
            else
            {
                this.Threshold = this.BestThresholdAll ?? 128;
            }

            this.UpdateCommonConfusionTable();
            this.UpdateScores();

            this.Controller.UpdateAlgorithmSpecificSettings();
        }

        public override void RestoreDefaultAlgorithmSpecificSettings()
        {
            this.Threshold = 128;
            // Unlike the property initializers, which default to 128, a reset leaves both best
            // thresholds unset.
            this.BestThresholdTest = null;
            this.BestThresholdAll = null;
        }

        public override void ResetAllStatistics()
        {
            foreach (var e in Elements)
            {
                // Per-element statistics are cleared first, then the global statistics, and then
                // the base class resets its own state.
                e.Statistics.Clear();
            }

            this.Statistics.Clear();

            base.ResetAllStatistics();
        }

        internal override float? GetElementTrainingScore(TrainingElement trainingElement)
        {
            return trainingElement.Score;
        }

        protected override TrainingResultsBase CreateTrainingResult()
        {
            return new SupervisedResults();
        }

        protected override ElementResultsBase CreateElementResults()
        {
            return new SupervisedElementResults();
        }

        public override TrainingResultsBase ExportResults()
        {
            var baseResults = (SupervisedResults)base.ExportResults();

            // Results are matched to Elements by position. Elements that have not been scored keep
            // their default F1, Recall and Precision.
            for (int i = 0; i < baseResults.Elements.Count; ++i)
            {
                var element = (SupervisedElementResults)baseResults.Elements[i];
                var typedStats = this.Elements[i].DetectFeaturesStats();
                if (typedStats != null)
                {
                    element.F1 = typedStats.ConfusionTable.F1Score;
                    element.Recall = typedStats.ConfusionTable.Recall;
                    element.Precision = typedStats.ConfusionTable.Precision;
                }
            }

            var typedStatistics = this.Statistics as SupervisedGlobalConfigStatistics;
            if (typedStatistics != null)
            {
                baseResults.AllRocPoints = typedStatistics.AllROCPoints;
                baseResults.TestRocPoints = typedStatistics.TestROCPoints;
                baseResults.Threshold = this.Threshold;

                baseResults.AllImagesConfusionTable.Value = typedStatistics.ConfusionTable.Value;
                baseResults.TestConfusionTable.Value = typedStatistics.TestSetConfusionTable.Value;
            }

            return baseResults;
        }

        public override int ComputePatchSize()
        {
            // The tile size is scaled by 2 raised to the downsample level. For example, TileSize
            // 256 with Downsample 1 gives a patch of 512.
            return this.Flavor1.TileSize * (int)Math.Pow(2, this.Flavor1.Downsample);
        }

        public override void AppendSolutionRequest(XmlElement root)
        {
            base.AppendSolutionRequest(root);

            // Adds an "Overlap" node set to true on top of the base request.
            root.AddNode("Overlap", true);
        }

        public override void ClearAnnotations(TrainingElement image)
        {
            foreach (var region in image.Regions)
            {
                region.Dispose();
            }
            foreach (var region in image.TrainedRegions)
            {
                region.Dispose();
            }
            image.Regions.Clear();
            image.TrainedRegions.Clear();
        }

        public override void RemoveElements(List<TrainingElement> elements)
        {
            base.RemoveElements(elements);
            this.UpdateScores();
        }

        internal override PostProcessingConfig GetPostProcessingData()
        {
            return this.PostProcessingData;
        }

        internal override void PreparePostProcessingData()
        {
            this.PostProcessingData.Clear();
            foreach (var c in Classes)
            {
                PostProcessingData.Add(c.Name, new ClassPostProcessingData());
            }
            base.PreparePostProcessingData();
        }

        internal override List<SerializedAnnotation> GetLocomotiveAnnotations(TrainingElement element)
        {
            List<SerializedAnnotation> result = new List<SerializedAnnotation>();
            foreach(var mClass in Classes)
            {
                // Produces one mask annotation per class, pointing at the file that DeployElement
                // writes for this element and class.
                SerializedAnnotation annotation = new SerializedAnnotation();
                annotation.Class = mClass.Name;
                ImageMaskAnnotation imAnnotation = new ImageMaskAnnotation();
                imAnnotation.ImageFile = new FileInfo(GenerateMaskPath(element, mClass));
                annotation.Annotation = imAnnotation;
                result.Add(annotation);
            }
            return result;
        }

        /// <summary>
        /// Declares a per-class "heatmap" tensor output. Parsing itself is left to the base class.
        /// </summary>
        [InferenceOutputContract("heatmap", "Tensor", InferenceOutputType.PerClass)]
        internal override void ParseSolvingResults(TrainingElement element, List<Bitmap> heatmaps, ResponseInferRaw answer)
        {
            base.ParseSolvingResults(element, heatmaps, answer);
        }

        public static int GetDividerFromNetworkDepth(int depth)
        {
            var divider = 16;
            // Depth 0 gives 4, depth 2 gives 8, and any other depth gives 16.
            switch (depth)
            {
                case 0: divider = 4; break;
                case 2: divider = 8; break;
            }

            return divider;
        }

        public override PropertyChangedResult PropertyChanged(string name, object value)
        {
            var result = base.PropertyChanged(name, value);

            if (name == "NetworkDepth")
            {
                int divider = GetDividerFromNetworkDepth(this.Flavor1.NetworkDepth);
                // Rounds TileSize down to a multiple of the divider, with a minimum of 32. For
                // example, TileSize 100 at depth 1 gives 96, and TileSize 20 gives 32.
                this.Flavor1.TileSize = Math.Max(32, (this.Flavor1.TileSize / divider) * divider);
                // Asks the UI to rebuild the property facade, so the adjusted tile size is shown.
                result.ReloadFacade = true;
            }

            return result;
        }

        internal override Windows.Parameters.DLBaseParameter GetDefaltParameter()
        {
            return new Windows.Parameters.DFParameters();
        }
    }
}
