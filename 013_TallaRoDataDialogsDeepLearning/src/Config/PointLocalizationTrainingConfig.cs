/*
 * Manages point-localization training: the config holds each image's annotated points, checks them
 * before training, turns inference answers into predicted points and scores predictions with mean
 * average precision. Points can be moved in and out as semicolon-separated CSV rows, imported
 * shape sets, exported annotations and per-class request annotations. Most methods find an
 * element's data by its position in Elements and read ActualObjects and PredictedObjects at that
 * same position. Precision scoring reads LastTrainedObjects and the predictions that the
 * ParseSolvingResults overloads write for the same element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config.PointLocalization;
using TallaRo.Data.Dialogs.DeepLearning.Importers;
using TallaRo.Data.Dialogs.DeepLearning.Importers.Zillin;
using TallaRo.Data.Dialogs.DeepLearning.Windows.Parameters;
using BravaRex;
using Common;
using ZENLEVIO.Forms;
using Locomotive.CommunicationProtocol;
using SelrirenImage = BravaRex.Image;
using Image = System.Drawing.Image;
using Region = BravaRex.Region;
using SELRIREN = BravaRexKit.SELRIREN;
using ZENLEVIO.Common;
using Path = System.IO.Path;
using Point2D = BravaRex.Point2D;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// Serialized under an XML root named Configuration; Flavor1 is a public read/write property,
    /// so XmlSerializer writes it with the rest of the public state.
    /// </summary>
    [XmlRoot("Configuration")]
    public class PointLocalizationTrainingConfig : TrainingConfigWithObjects
    {
        /// <summary>
        /// Initialized inline so a newly built config has flavor settings; its FeatureSize and
        /// Downsample set the matching tolerance and the algorithm settings.
        /// </summary>
        public PointLocalizationFlavor1 Flavor1 { get; set; } = new PointLocalizationFlavor1();

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the config when
        /// loading.
        /// </summary>
        public PointLocalizationTrainingConfig()
        {
        }

        public override string EditorName => Translator.Tr("Point Location");

        public override ScoreType ScoreType => ScoreType.Accuracy;

        public override bool UsesHeatmaps => false;

        public override bool DifferentImageSizesAllowed => true;

        /// <summary>
        /// Directory.CreateDirectory does nothing when RoisDir already exists, so repeated deploys
        /// do not fail here.
        /// </summary>
        protected override void PrepareDeploy() => Directory.CreateDirectory(RoisDir);

        /// <summary>
        /// Replaces an element's predictions with the points of a solution answer: each point is
        /// moved from ROI-relative to full-image coordinates, and it is kept only if it lies inside
        /// the element's rendered ROI and its class name matches a trained class.
        /// </summary>
        internal void ParseSolvingResults(TrainingElement element, SolutionRequestAnswer requestAnswer, SolutionResultData solutionResult)
        {
            int index = Elements.IndexOf(element);
            PredictedObjects[index].Objects.Clear();
            // The answer's points are relative to the ROI bounding box, so its top-left corner is
            // added back.
            double roiOffsetX = requestAnswer.RoiBoundingBox.X;
            double roiOffsetY = requestAnswer.RoiBoundingBox.Y;

            // With downsample fixed at 0 the coefficient is 2^0 = 1. A point at (12.7, 5.2) with
            // ROI offset (100, 40) therefore maps to (112, 45) once the int casts truncate.
            const int downsample = 0;
            double downsampleCoeff = Math.Pow(2, downsample);

            RoiShape roiShape = element.Roi;
            using (var region = new Region())
            {
                // Rasterizes the ROI at full image size so the containment test runs in the same
                // coordinates as fullX and fullY.
                roiShape.Render(element.ImageSize.Width, element.ImageSize.Height, region);
                foreach (ResultPoint point in solutionResult.Answer.Points)
                {
                    int fullX = (int)(roiOffsetX + point.X * downsampleCoeff);
                    int fullY = (int)(roiOffsetY + point.Y * downsampleCoeff);
                    SELRIREN.TestPointInRegion(new Point2D(fullX, fullY), region, out bool pointIsInRegion);
                    if (!pointIsInRegion)
                    {
                        continue;
                    }

                    var predictedObject = new LocationObject
                    {
                        Point = new Location(fullX, fullY),
                        Score = point.Score,
                        Class = TrainedClasses.FirstOrDefault(tc => tc.Name == point.ClassName)
                    };

                    // A point whose class name matches no trained class is dropped rather than
                    // stored with a null class.
                    if (predictedObject.Class == null)
                    {
                        continue;
                    }

                    PredictedObjects[index].Objects.Add(predictedObject);
                }
            }
        }

        /// <summary>
        /// Reads the per-class points outputs of a raw inference response after the base parse.
        /// Unlike the other overload, coordinates are used as they come, with no ROI offset, before
        /// the same ROI and trained-class filtering.
        /// </summary>
        [InferenceOutputContract("points", "ScorePoint2DArray", InferenceOutputType.PerClass)]
        internal override void ParseSolvingResults(TrainingElement element, List<SelrirenImage> heatmaps, ResponseInferRaw answer)
        {
            base.ParseSolvingResults(element, heatmaps, answer);

            // Points and scores go into two lists, paired by class name and by position within
            // each class.
            List<(string classname, List<double> scores)> classScores = new List<(string, List<double>)>();
            List<(string classname, List<Point2D> points)> classPoints = new List<(string, List<Point2D>)>();

            // Every annotation whose name starts with "points" is read; annotations of unknown
            // classes or with no points array are ignored.
            foreach (var r in answer.Annotations.Where(a => a.Name.StartsWith("points")))
            {
                var className = r.ClassName.Name;
                var desiredClass = TrainedClasses.FirstOrDefault(c => c.Name == className);
                if (desiredClass != null && r.ScorePoint2DArray != null)
                {
                    var points = r.ScorePoint2DArray.Points.Select(p => new Point2D((float)p.X, (float)p.Y)).ToList();
                    classPoints.Add((desiredClass.Name, points));

                    var scores = r.ScorePoint2DArray.Points.Select(p => p.Score).ToList();
                    classScores.Add((desiredClass.Name, scores));
                }
            }
            if (classScores.Count != classPoints.Count)
            {
                throw new Exception("Invalid points and scores in answer");
            }

            // Both lists are sorted by the same key, so entry i of each refers to the same class,
            // and scores[k] stays paired with points[k].
            classScores = classScores.OrderBy(s => s.classname).ToList();
            classPoints = classPoints.OrderBy(s => s.classname).ToList();

            int index = Elements.IndexOf(element);
            PredictedObjects[index].Objects.Clear();
            RoiShape roiShape = element.Roi;

            using (var region = new Region())
            {
                roiShape.Render(element.ImageSize.Width, element.ImageSize.Height, region);
                for (int i = 0; i < classScores.Count; i++)
                {
                    var classname = classScores[i].classname;
                    var scores = classScores[i].scores;
                    var points = classPoints[i].points;

                    for (int ptIndex = 0; ptIndex < points.Count; ptIndex++)
                    {
                        Point2D p = points[ptIndex];
                        // A point at (40.9, 17.3) with score 0.82 becomes Location (40, 17) with
                        // Score 0.82f, because the casts truncate.
                        double score = scores[ptIndex];

                        SELRIREN.TestPointInRegion(new Point2D(p.X, p.Y), region, out bool pointIsInRegion);
                        if (!pointIsInRegion)
                        {
                            continue;
                        }

                        var predictedObject = new LocationObject
                        {
                            Point = new Location((int)p.X, (int)p.Y),
                            Score = (float)score,
                            Class = TrainedClasses.FirstOrDefault(tc => tc.Name == classname)
                        };

                        if (predictedObject.Class == null)
                        {
                            continue;
                        }

                        PredictedObjects[index].Objects.Add(predictedObject);
                    }
                }
            }
        }

        public override PropertyFacade GetPropertiesFacade() => new PointLocalizationFlavor1Facade(this, Flavor1);

        internal override IFlavor GetCurrentFlavor() => Flavor1;

        /// <summary>
        /// Scores one element by comparing its last-trained ground truth with its current
        /// predictions and stores the result on the matching LastTrainedObjects entry. Elements
        /// absent from that list are left unscored.
        /// </summary>
        protected override void ComputeMeanAveragePrecision(TrainingElement element)
        {
            if (!LastTrainedObjects.Any())
            {
                return;
            }
            // Predictions are read at the element's position in Elements.
            var index = LastTrainedObjects.FindIndex(o => o.Element == element);
            if (index == -1)
            {
                return;
            }

            var actualPoints = LastTrainedObjects[index].Objects.Cast<LocationObject>().ToList();
            var predictedPoints = PredictedObjects[Elements.IndexOf(element)].Objects.Cast<LocationObject>().ToList();

            var classNames = Classes.Select(c => c.Name).ToList();
            // A prediction may lie up to FeatureSize * 2^Downsample pixels from a ground-truth
            // point; FeatureSize 16 with Downsample 2 gives 16 * 4 = 64.
            var acceptableDistance = Flavor1.FeatureSize * Math.Pow(2, Flavor1.Downsample);
            var stats = new PointLocationStatsUtils(classNames, acceptableDistance, Flavor1.Downsample);
            // A one-entry list lets the routine that scores many images score just this one.
            var list = new List<ObjectDetectionStatsUtils<LocationObject>.ImageObjects>()
            {
                new ObjectDetectionStatsUtils<LocationObject>.ImageObjects
                {
                    GroundTruthObjects = actualPoints,
                    PredictedObjects = predictedPoints
                }
            };

            LastTrainedObjects[index].MeanAveragePrecision = stats.ComputeMeanAveragePrecision(list);
        }

        /// <summary>
        /// Pools ground truth and predictions of every given element found in LastTrainedObjects
        /// and scores them together with the same tolerance as the per-element method; elements not
        /// found there add nothing.
        /// </summary>
        protected override AveragePrecisionResults ComputeOverallMeanAveragePrecision(IEnumerable<TrainingElement> elements)
        {
            var classNames = Classes.Select(c => c.Name).ToList();
            var acceptableDistance = Flavor1.FeatureSize * Math.Pow(2, Flavor1.Downsample);
            var stats = new PointLocationStatsUtils(classNames, acceptableDistance, Flavor1.Downsample);

            var list = elements.Select(el => LastTrainedObjects.FindIndex(o => o.Element == el)).Where(index => index > -1).Select(index =>
            {
                var actualPoints = LastTrainedObjects[index].Objects.Cast<LocationObject>().ToList();
                var predictedPoints = PredictedObjects[Elements.IndexOf(LastTrainedObjects[index].Element)].Objects.Cast<LocationObject>().ToList();

                return new ObjectDetectionStatsUtils<LocationObject>.ImageObjects
                {
                    GroundTruthObjects = actualPoints,
                    PredictedObjects = predictedPoints
                };
            }).ToList();

            return stats.ComputeMeanAveragePrecision(list);
        }

        /// <summary>
        /// Gathers an element's annotated points, predictions, its own and the overall precision
        /// results and the trained classes for display. An element with no ActualObjects entry
        /// yields statistics with nothing filled in.
        /// </summary>
        public override ElementStatistics GetElementStatistics(TrainingElement element)
        {
            var stats = new ObjectDetectionElementStatistics();
            int index = ActualObjects.FindIndex(o => o.Element == element);
            if (index == -1)
            {
                return stats;
            }

            stats.Computed = element.Statistics.Computed;
            stats.Masks = ActualObjects[index].Objects;
            // PredictedObjects is read at the ActualObjects position, so the two lists are
            // expected to hold elements in the same order.
            stats.Results = PredictedObjects[index].Objects;

            var lastTrained = LastTrainedObjects.FirstOrDefault(to => to.Element == element);
            if (lastTrained != null)
            {
                stats.AveragePrecisionResults = lastTrained.MeanAveragePrecision;
            }

            stats.OverallAveragePrecisionResults = AveragePrecision;
            stats.Classes = TrainedClasses;

            return stats;
        }

        public override void ShowObjectInEditor(TrainingElement element, TrainingObject currentObject) { }

        /// <summary>
        /// Only a LocationObjectData carrying a location moves the point; any other data, or a null
        /// location, leaves the object as it was.
        /// </summary>
        public override void UpdateObject(TrainingElement element, TrainingObject @object, TrainingObjectData newData)
        {
            var point = (newData as LocationObjectData)?.Location;
            if (point != null)
            {
                ((LocationObject)@object).Point = point.Value;
            }
        }

        protected override TrainingObject CreateNewObject() => new LocationObject();

        /// <summary>
        /// Hands the algorithm the same FeatureSize and Downsample that set the matching tolerance.
        /// </summary>
        public override AlgorithmSpecificSettings GetAlgorithmSpecificSettings() => new PointLocalizationSpecificSettings
        {
            FeatureSize = Flavor1.FeatureSize,
            Downsample = Flavor1.Downsample
        };

        public override Image RenderThumbnail(TrainingElement element, Region roi)
        {
            var image = base.RenderThumbnail(element, roi);

            // Maps image to thumbnail coordinates: a 1000-pixel-wide image drawn 200 wide gives
            // widthCoeff 0.2, so X 500 becomes 100, and the -2 offsets centre the 4x4 dot there.
            var widthCoeff = (float)image.Width / element.ImageSize.Width;
            var heightCoeff = (float)image.Height / element.ImageSize.Height;
            using (var gr = Graphics.FromImage(image))
            {
                var index = Elements.IndexOf(element);
                foreach (var actual in ActualObjects[index].Objects.OfType<LocationObject>())
                {
                    // A brush is made and disposed for each point because each point can have a
                    // different class colour.
                    using (var redBrush = new SolidBrush(actual.Class.AsColor))
                    {
                        var x = actual.Point.X * widthCoeff;
                        var y = actual.Point.Y * heightCoeff;
                        gr.FillEllipse(redBrush, x-2, y-2 , 4, 4);
                    }
                }
            }

            return image;
        }

        /// <summary>
        /// Refuses training after the base checks when an annotated point lies outside its image's
        /// ROI, when points of one image are treated as duplicates, or when the user cancels the
        /// warning about a FeatureSize above 64.
        /// </summary>
        public override bool CheckTrainingPreconditions(ref TrainingElement problematicElement)
        {
            if (!base.CheckTrainingPreconditions(ref problematicElement))
            {
                return false;
            }

            foreach (var oe in ActualObjects)
            {
                var points = oe.Objects.OfType<LocationObject>().Select(i => new { point = new Point2D(i.Point.X, i.Point.Y), i }).ToList();
                var element = oe.Element;

                using (var region = new Region())
                {
                    RoiShape roiShape = element.Roi;
                    roiShape.Render(element.ImageSize.Width, element.ImageSize.Height, region);
                    foreach (var point in points)
                    {
                        SELRIREN.TestPointInRegion(point.point, region, out bool pointIsInRegion);
                        if (!pointIsInRegion)
                        {
                            problematicElement = element;
                            Controller.ReportPreconditionProblem(Translator.Tr("Points outside ROI"),
                                Translator.Tr("Some points on image {0} are located outside the ROI. " +
                                              "Training cannot be started.", element.FriendlyFileName));
                            return false;
                        }
                    }

                    var edges = new List<List<int>>();
                    var distances = new List<List<float>>();
                    // Each point's distance list is checked; a smallest distance below 2 counts as
                    // duplicated points, and empty lists are skipped through Any().
                    SELRIREN.CreatePointGraph(points.Select(p => p.point).ToList(), 1, 0, edges, distances);
                    for (int i = 0; i < distances.Count; i++)
                    {
                        if (distances[i].Any() && distances[i].Min() < 2)
                        {
                            Controller.ReportPreconditionProblem(Translator.Tr("Duplicated points"),
                                Translator.Tr("Some points on image {0} are duplicated. Training cannot be started.",
                                    element.FriendlyFileName));
                            return false;
                        }
                    }
                }
            }

            // The confirmation is asked only in interactive training; with automatic training
            // enabled, a large FeatureSize passes without a prompt.
            if (Flavor1.FeatureSize > 64 && !Controller.IsAutomaticTrainingEnabled &&
                Controller.ShowMessageBox(Translator.Tr("Are you sure to use large Feature Size?"),
                    Translator.Tr("It will result in very long training and long inference."),
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies only the image file; its points go into points.csv through
        /// OnBeforeImagesExported. File.Copy without overwrite throws when the target file already
        /// exists.
        /// </summary>
        public override void ExportElement(string destinationDirectory, TrainingElement element, bool removeHash)
        {
            File.Copy(element.FullPath, Path.Combine(destinationDirectory, element.GetExportedName(removeHash)));
        }

        /// <summary>
        /// File.WriteAllText replaces any existing file at path.
        /// </summary>
        internal void ExportElementPointsToCSVFile(TrainingElement element, string path, Func<TrainingClass, bool> classSelector, bool areImageNamesUnique)
        {
            var csvString = ExportPointsToCSVString(element, classSelector, areImageNamesUnique);
            File.WriteAllText(path, csvString);
        }

        /// <summary>
        /// Builds one CSV line per annotated point whose class passes classSelector, named with the
        /// exported image name so rows match the exported files. An element with no matching points
        /// yields an empty string.
        /// </summary>
        private string ExportPointsToCSVString(TrainingElement element, Func<TrainingClass, bool> classSelector, bool areImageNamesUnique)
        {
            var stringBuilder = new StringBuilder();

            var index = Elements.IndexOf(element);
            foreach (var o in ActualObjects[index].Objects.OfType<LocationObject>())
            {
                if (!classSelector(o.Class))
                {
                    continue;
                }

                var entry = new CSVEntry(element.GetExportedName(areImageNamesUnique), o.Class.Name, o.Point.X, o.Point.Y);
                stringBuilder.AppendLine(entry.Serialize());
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Imports images and their points from a CSV file whose FileName column is resolved
        /// against the CSV's own folder. The whole file is parsed first: any unknown class aborts
        /// with a message before anything is added, and missing images can be skipped after the
        /// user confirms.
        /// </summary>
        public void ImportImagesAndPoints(string path)
        {
            var lines = File.ReadAllLines(path);
            var csvEntries = new List<CSVEntry>();
            var skippedCounter = 0;

            var basePath = Path.GetDirectoryName(path);
            foreach (var line in lines)
            {
                // skippedCounter only counts lines, so parse errors can report the zero-based line
                // index; a malformed line throws and stops the import.
                CSVEntry entry = CSVEntry.Deserialize(line.Trim(), skippedCounter);
                csvEntries.Add(entry);
                skippedCounter++;
            }

            var existingClasses = Classes.Select(n => n.Name);
            // Distinct class names from the file minus the configured ones: file classes {A, C}
            // against configured {A, B} leave C, and the import aborts.
            var notExistingItems = csvEntries.Select(l => l.ClassName).Distinct().Except(existingClasses).ToList();
            if (notExistingItems.Any())
            {
                var messageBoxParameters = new MessageBoxParameters
                {
                    Header = Translator.Tr("Could not import data"),
                    Message = Translator.Tr("The following classes do not exist:") + Environment.NewLine +
                              string.Join(Environment.NewLine, notExistingItems),
                    Icon = MessageBoxIcon.Hand,
                    Buttons = MessageBoxButtons.OK
                };
                Controller.ShowMessageBox(messageBoxParameters);
                return;
            }

            // Each distinct resolved path is checked once, so many rows for one image cost a
            // single File.Exists.
            var existingFiles = csvEntries.Select(l => Path.Combine(basePath, l.FileName)).Distinct()
                .Select(k => new
                {
                    fullPath = k,
                    exists = File.Exists(k)
                }).ToList();
            if (existingFiles.Any(e => !e.exists))
            {
                var notFoundMessageBoxParameters = new MessageBoxParameters
                {
                    Header = Translator.Tr("Do you want to continue without missing images?"),
                    Message = Translator.Tr("The following images were not found:") + Environment.NewLine +
                              string.Join(Environment.NewLine, existingFiles.Where(e => !e.exists).Select(i => Path.GetFileName(i.fullPath))),
                    Icon = MessageBoxIcon.Exclamation,
                    Buttons = MessageBoxButtons.OKCancel,
                    CustomOKText = Translator.Tr("C&ontinue")
                };
                if (Controller.ShowMessageBox(notFoundMessageBoxParameters) == DialogResult.Cancel)
                {
                    return;
                }
            }

            var imagesWithPoints = new List<ImageWithPoints>();
            foreach (var f in existingFiles.Where(f => f.exists))
            {
                var imageWithPoints = new ImageWithPoints(f.fullPath);
                // Entries are matched to an image by their path resolved against the CSV's folder,
                // so rows naming the file through a subfolder still land on that image.
                foreach (var csvEntry in csvEntries.Where(l => Path.Combine(basePath, l.FileName) == f.fullPath))
                {
                    imageWithPoints.PointsList.Add(new ImageWithPoints.ClassPointPair(FindClassByName(csvEntry.ClassName), new LocationObjectData(csvEntry.X, csvEntry.Y)));
                }
                imagesWithPoints.Add(imageWithPoints);
            }

            // All found images are added in one call, then every thumbnail is refreshed so the
            // newly attached points are drawn.
            Controller.AddImages(imagesWithPoints.Cast<IImageWithElementData>().ToList(), false);
            UpdateAllThumbnails();
        }

        /// <summary>
        /// Adds CSV points to one existing element and ignores the FileName column. Every line is
        /// parsed and its class checked before any point is added, so a bad line or unknown class
        /// throws and leaves the element unchanged.
        /// </summary>
        internal void ImportElementPointsFromCSVFile(TrainingElement element, string path)
        {
            var lines = File.ReadAllLines(path);
            var csvEntries = new List<CSVEntry>();
            var count = 0;
            foreach (var line in lines)
            {
                var l = line.Trim();
                CSVEntry entry = CSVEntry.Deserialize(l, count);

                if (Classes.All(c => c.Name != entry.ClassName))
                {
                    throw new Exception(Translator.Tr("Unknown points class '{0}'.", entry.ClassName));
                }

                csvEntries.Add(entry);
                count++;
            }

            var index = Elements.IndexOf(element);
            var listOfPoints = ActualObjects[index];
            foreach (var csvEntry in csvEntries)
            {
                var newLocation = new Location(csvEntry.X, csvEntry.Y);
                // Only exact coordinate equality counts as a duplicate here. Each added point
                // joins the list, so a repeated row later in the same file is skipped as well.
                var foundPoint = listOfPoints.Objects.OfType<LocationObject>().Any(p => p.Point == newLocation);
                if (foundPoint)
                {
                    continue;
                }

                var newPoint = new LocationObject
                {
                    Point = newLocation,
                    Class = FindClassByName(csvEntry.ClassName)
                };

                listOfPoints.Objects.Add(newPoint);
            }
        }

        /// <summary>
        /// Attaches the points of an ImageWithPoints to the element and skips any point that
        /// IsTooNear reports against an existing point, adding one warning per element when any
        /// were skipped. Returns true only when a point was added, and only then refreshes the
        /// thumbnail; other data types return false.
        /// </summary>
        public override bool ImportElementData(TrainingElement element, IImageWithElementData associatedData,
            bool alreadyLoaded, ref List<string> errors, ref List<string> warnings, ref bool anyElementChanged)
        {
            base.ImportElementData(element, associatedData, alreadyLoaded, ref errors, ref warnings, ref anyElementChanged);

            var pointsToImport = associatedData as ImageWithPoints;
            if (pointsToImport == null)
            {
                return false;
            }

            var skippedBecauseNear = false;
            var anyAdded = false;
            foreach (var tuple in pointsToImport.PointsList)
            {
                var index = Elements.IndexOf(element);
                if (ActualObjects[index].Objects.OfType<LocationObject>().Any(p => p.IsTooNear(tuple.Data.Location)))
                {
                    skippedBecauseNear = true;
                    continue;
                }

                AddNewObject(element, tuple.Class, tuple.Data);
                anyAdded = true;
            }

            if (skippedBecauseNear)
            {
                warnings.Add(element.FriendlyFileName + ": " + Translator.Tr("Some points were skipped because were located too near to already added points."));
            }

            if (anyAdded)
            {
                UpdateThumbnail(element);
            }

            return anyAdded;
        }

        /// <summary>
        /// Gathers the points of all exported images into one points.csv in the target folder,
        /// overwriting any earlier one and using the same naming flag as the image files.
        /// </summary>
        public override void OnBeforeImagesExported(List<TrainingElement> elements, string path, bool areImageNamesUnique)
        {
            var stringBuilder = new StringBuilder();
            foreach (var e in elements)
            {
                stringBuilder.Append(ExportPointsToCSVString(e, t => true, areImageNamesUnique));
            }

            File.WriteAllText(Path.Combine(path, "points.csv"), stringBuilder.ToString());
        }

        /// <summary>
        /// Turns imported shape sets into one ImageWithPoints with one point per shape, taken from
        /// GetPoint and truncated to integers, and a class looked up by the set's class name.
        /// </summary>
        internal override IImageWithElementData[] ImportAnnotations(List<IShapesSet> shapesSets, string fileName)
        {
            var image = new ImageWithPoints(fileName);
            foreach (var set in shapesSets)
            {
                var existingClass = FindClassByName(set.ClassName);
                foreach (var k in set.Shapes)
                {
                    var centroid = k.GetPoint();
                    var locObj = new LocationObjectData((int)centroid.X, (int)centroid.Y);
                    var pair = new ImageWithPoints.ClassPointPair(existingClass, locObj);
                    image.PointsList.Add(pair);
                }
            }

            return new ImageWithPoints[] { image };
        }

        /// <summary>
        /// Only shapes flagged as point-compatible are offered for import.
        /// </summary>
        internal override bool IsShapeCompatible(IImportedShape s) =>
            s.ShapeCompatibility.HasFlag(ShapeCompatibility.Point);

        /// <summary>
        /// Rebuilds the list as a single annotation with one segmentation per point, grouped by
        /// walking Classes in order. Points whose class name matches no entry in Classes are not
        /// exported, and an element with no ActualObjects entry leaves the list empty.
        /// </summary>
        internal override void ExportAnnotations(TrainingElement element, List<IAnnotation> zillinAnnotations)
        {
            zillinAnnotations.Clear();

            var index = ActualObjects.FindIndex(o => o.Element == element);
            if (index == -1)
            {
                return;
            }
            var zillinAnnotation = new ZillinAnnotation();

            foreach (var @class in Classes)
            {
                foreach (var point in ActualObjects[index].Objects.OfType<LocationObject>()
                    .Where(l => l.Class.Name == @class.Name)
                    .Select(l => l.Point)
                    .ToList())
                {
                    var zillinSegmentation = new ZillinSegmentation();
                    zillinSegmentation.ClassName = @class.Name;
                    zillinSegmentation.Selection = ShapesFactory.SerializeToString(point);
                    zillinAnnotation.Segmentation.Add(zillinSegmentation);
                }
            }

            zillinAnnotations.Add(zillinAnnotation);
        }

        /// <summary>
        /// Adds fixed Overlap and MinDetectionScore entries after the base request content.
        /// </summary>
        public override void AppendSolutionRequest(System.Xml.XmlElement root)
        {
            base.AppendSolutionRequest(root);
            root.AddNode("Overlap", "true");
            root.AddNode("MinDetectionScore", "0.5");
        }

        protected override void InitTrainingElement(TrainingElement element)
        {
            element.Statistics = new PointLocalizationElementConfigStatistics();
        }

        /// <summary>
        /// Produces one annotation per class that has points on the element, each naming the image
        /// file; classes without points produce none, and an element without points yields an empty
        /// list.
        /// </summary>
        internal override List<SerializedAnnotation> GetLocomotiveAnnotations(TrainingElement element)
        {
            var result = new List<SerializedAnnotation>();
            var elementIndex = Elements.IndexOf(element);
            var points = ActualObjects[elementIndex].Objects.OfType<LocationObject>().ToList();
            var groupedPoints = points.GroupBy(p => p.Class);
            foreach (var @class in groupedPoints)
            {
                var annotation = new SerializedAnnotation();
                var pointsAnnotation = new PointsAnnotation();
                pointsAnnotation.Points = @class.Select(c => c.Point).ToList();

                annotation.ImageFile = new FileInfo(element.FullPath);
                annotation.Class = @class.Key.Name;
                annotation.Annotation = pointsAnnotation;
                result.Add(annotation);
            }

            return result;
        }

        internal override DLBaseParameter GetDefaltParameter() => new PLParameters();

        internal override void GetInferenceParameters(IList<InferParameter> inferParams)
        {
            base.GetInferenceParameters(inferParams);

            InferParameter parameter = new InferParameter();
            parameter.ParamFloat = 0.5f;
            inferParams.Add(parameter);
        }

        /// <summary>
        /// One CSV row holds the image file name, the class name and integer X and Y, written and
        /// read as four semicolon-separated fields.
        /// </summary>
        internal class CSVEntry
        {
            public string FileName { get; set; }
            public string ClassName { get; private set; }

            public int X { get; private set; }
            public int Y { get; private set; }

            public CSVEntry()
            {
            }

            public CSVEntry(string fileName, string className, int x, int y)
            {
                FileName = fileName;
                ClassName = className;
                X = x;
                Y = y;
            }

            /// <summary>
            /// Quotes the two names but not the coordinates, giving a row such as
            /// "img1.png";"dog";10;20, which Deserialize reads back.
            /// </summary>
            public string Serialize() => $"\"{FileName}\";\"{ClassName}\";{X};{Y}";

            /// <summary>
            /// Strips surrounding whitespace and at most one leading and one trailing double quote;
            /// quotes inside the text are kept.
            /// </summary>
            private static string UnescapeString(string s)
            {
                var result = s.Trim();
                if (result.StartsWith("\""))
                {
                    result = result.Substring(1);
                }

                if (result.EndsWith("\""))
                {
                    result = result.Substring(0, result.Length - 1);
                }

                return result;
            }

            /// <summary>
            /// Splitting on ';' happens before quotes are removed, so a field containing a
            /// semicolon gives more than four parts and the line is rejected, and an empty line
            /// fails with one part. Coordinates must be plain integers: 10 passes, but 10.5 throws.
            /// </summary>
            public static CSVEntry Deserialize(string line, int lineNo)
            {
                var result = new CSVEntry();
                var parsedValues = line.Trim().Split(';');
                if (parsedValues.Length != 4)
                {
                    throw new Exception(Translator.Tr(string.Format("Unable to parse line: {0}", lineNo)));
                }
                if (!int.TryParse(parsedValues[2].Trim(), out int x))
                {
                    throw new Exception(Translator.Tr("Invalid X value. Line: {0}", lineNo));
                }
                if (!int.TryParse(parsedValues[3].Trim(), out int y))
                {
                    throw new Exception(Translator.Tr("Invalid Y value. Line: {0}", lineNo));
                }

                result.FileName = UnescapeString(parsedValues[0]);
                result.ClassName = UnescapeString(parsedValues[1]);
                result.X = x;
                result.Y = y;

                return result;
            }
        }
    }
}
