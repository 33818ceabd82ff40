/*
 * Configures object-classification training: each element carries one actual class, and after
 * inference it gets per-class confidences from which a predicted class and score are derived.
 * Labeled data comes in from rois.csv files, an export index XML or imported shape sets, and goes
 * out as per-class image folders with rois.csv plus export.index.xml, or as an XML training
 * request. Class references are turned into names before saving and resolved back to objects after
 * loading. Adding or removing a class wipes earlier inference results. Statistics build a
 * confusion matrix over TrainedClasses, with predicted classes as rows and trained classes as
 * columns, plus accuracy and mean entropy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using BravaRex;
using BravaRexKit;
using TallaRo.Data.Dialogs.DeepLearning.Config.Classification;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.Data.Dialogs.DeepLearning.Importers;
using TallaRo.Data.Dialogs.DeepLearning.Importers.Zillin;
using TallaRo.Data.Dialogs.DeepLearning.Windows.Parameters;
using Common;
using ZENLEVIO.Forms;
using Locomotive.CommunicationProtocol;
using Newtonsoft.Json;
using static TallaRo.Data.Dialogs.DeepLearning.PropertyFacade;
using static TallaRo.Data.Dialogs.DeepLearning.Config.TrainingElement;
using Path = System.IO.Path;
using Region = BravaRex.Region;
using ZENLEVIO.Common;
using Rectangle2D = BravaRex.Rectangle2D;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// Classification variant of TrainingConfig, serialized with a "Configuration" XML root
    /// element.
    /// </summary>
    [XmlRoot("Configuration")]
    public class ClassificationTrainingConfig : TrainingConfig
    {
        /// <summary>
        /// Read by both AppendSolutionRequest and GetInferenceParameters, so the two request paths
        /// always ask for the same heatmap setting.
        /// </summary>
        private const bool CreateRelevanceHeatmap = true;

        public override string EditorName => Translator.Tr("Object Classification");

        /// <summary>
        /// Written unchanged into the training request as NetworkDepth, next to DetailLevel.
        /// </summary>
        public int NetworkDepth { get; set; } = 3;
        public int DetailLevel { get; set; } = 1;

        /// <summary>
        /// The same instance is returned by GetCurrentFlavor and wrapped by GetPropertiesFacade, so
        /// edits made through the facade land in the flavor that is serialized.
        /// </summary>
        public ClassificationFlavor1 Flavor1 { get; set; } = new ClassificationFlavor1();

        public ClassificationTrainingConfig()
        {
        }

        protected override void PrepareDeploy()
        {
            // no additional preparation
        }

        /// <summary>
        /// Writes the element's cropped, preprocessed image using CustomParameters;
        /// SerializeTrainingRequest later points each sample at PreprocessedPath.
        /// </summary>
        protected override void DeployElement(TrainingElement element)
        {
            ImageHelpers.SaveCroppedPreprocessedImage(element, CustomParameters);
        }

        /// <summary>
        /// After the base export, copies the source image into a subfolder named after the
        /// element's actual class, using the exported (optionally hash-free) name.
        /// </summary>
        public override void ExportElement(string destinationDirectory, TrainingElement element, bool removeHash)
        {
            base.ExportElement(destinationDirectory, element, removeHash);

            var outPath = Path.Combine(destinationDirectory, element.ActualClass.Name);
            Directory.CreateDirectory(outPath);
            var outFileName = Path.Combine(outPath, element.GetExportedName(removeHash));

            // File.Copy without an overwrite flag throws when the target exists; several phony
            // elements share one source file, so the second and later ones return here instead.
            if (File.Exists(outFileName) && !string.IsNullOrEmpty(element.PhonyId))
            {
                // Phony elements are created from windows - which share the same rois file
                return;
            }

            File.Copy(element.FullPath, outFileName);
        }

        /// <summary>
        /// Writes one rois.csv per class folder and an export.index.xml that lists them;
        /// ImportFromIndexFile reads this layout back.
        /// </summary>
        public override void OnBeforeImagesExported(List<TrainingElement> elements, string path, bool areImageNamesUnique)
        {
            // Invariant culture keeps '.' as the decimal mark, e.g. 12.5 is written as "12.5" and
            // not "12,5", which would add a field to the comma-separated line and break the
            // six-field check in ImportFromCsv.
            string F(float value) => value.ToString(CultureInfo.InvariantCulture);

            var classes = new List<TrainingClass>();
            classes.AddRange(Classes);
            // The None class gets a folder only when at least one exported element is unlabeled.
            if (elements.Any(e => e.ActualClass == TrainingClass.None))
            {
                classes.Add(TrainingClass.None);
            }

            var index = new XmlDocument();
            var root = index.CreateNode(XmlNodeType.Element, "Export", "");

            index.AppendChild(root);

            // Every listed class gets a folder and a rois.csv, even one with no elements, in which
            // case the file is empty.
            foreach (var @class in classes)
            {
                var dirPath = Path.Combine(path, @class.Name);
                if (!Directory.Exists(dirPath))
                    Directory.CreateDirectory(dirPath);

                var roisPath = Path.Combine(dirPath, "rois.csv");
                var sb = new StringBuilder();

                foreach (var element in elements.Where(e => e.ActualClass == @class))
                {
                    Rectangle2D rectangle;
                    // Non-rectangular ROIs are exported as the whole image: origin at 0,0, angle
                    // 0, full width and height.
                    if (element.Roi.CurrentType != RoiShape.Type.Rectangle)
                        rectangle = new Rectangle2D(0, 0, 0, element.ImageSize.Width, element.ImageSize.Height);
                    else
                        rectangle = element.Roi.Rectangle;

                    // Line format: "name", x, y, angle, width, height. The spaces after the commas
                    // are accepted on import because NumberStyles.Float allows leading white
                    // space.
                    sb.AppendLine($"\"{element.GetExportedName(areImageNamesUnique)}\", {F(rectangle.X)}, {F(rectangle.Y)}, {F(rectangle.Angle)}, {F(rectangle.Width)}, {F(rectangle.Height)}");
                }

                var classNode = index.CreateNode(XmlNodeType.Element, "Class", "");
                var att1 = index.CreateAttribute("name");
                att1.Value = @class.Name;
                classNode.Attributes.Append(att1);

                var att2 = index.CreateAttribute("index");
                // The index holds a path relative to the export root, so ImportFromIndexFile can
                // combine it with the index file's own directory.
                att2.Value = Path.Combine(@class.Name, "rois.csv");
                classNode.Attributes.Append(att2);

                root.AppendChild(classNode);

                File.WriteAllText(roisPath, sb.ToString());
            }

            // The index is saved only after every class folder and rois.csv has been written.
            index.Save(Path.Combine(path, "export.index.xml"));
        }

        public override PropertyFacade GetPropertiesFacade()
        {
            return new ClassificationFlavor1Facade(this, Flavor1);
        }

        #region XML serialization (Training request)

        internal override IFlavor GetCurrentFlavor()
        {
            return Flavor1;
        }

        /// <summary>
        /// Builds the training request; Augmentations and Preprocessing are added as empty
        /// elements. Only Training-set elements become samples, each pointing at the preprocessed
        /// image written during deploy.
        /// </summary>
        protected override XmlDocument SerializeTrainingRequest()
        {
            var document = new XmlDocument();
            var root = document.CreateElement("Configuration");
            var augs = document.CreateElement("Augmentations");
            var prepro = document.CreateElement("Preprocessing");
            document.AppendChild(root);
            root.AppendChild(augs);
            root.AppendChild(prepro);

            // NetworkDepth and DetailLevel are written as the properties currently hold them, with
            // no range check here.
            root.AddNode("NetworkDepth", NetworkDepth);
            root.AddNode("DetailLevel", DetailLevel);

            root.AddNode("NetworkType", "ClassifyObject");
            root.AddNode("ImageWidth", ImageWidth);
            root.AddNode("ImageHeight", ImageHeight);
            // Class order here follows Classes, which is also the order StoreTrainedClasses sees
            // when SaveTrainingData runs.
            var classes = root.AddNode("Classes");

            foreach (var c in Classes)
            {
                var classNode = classes.AddNode("Class");
                classNode.AddNode("Name", c.Name);
            }

            root.AppendChild(classes);

            var samples = root.AddNode("Samples");
            foreach (var e in Elements.Where(i => i.TypeOfSet == TypeOfSet.Training))
            {
                var sample = samples.AddNode("Sample");
                sample.AddNode("TypeOfSet", e.TypeOfSet.ToString());
                sample.AddNode("Class", e.ActualClass.Name);
                sample.AddNode("Image", e.PreprocessedPath);
            }

            // Fixed heatmap values; HeatMapMinimum matches HeatmapMinThreshold below.
            var dd = document.CreateElement("DefaultData");
            root.AppendChild(dd);
            dd.AddNode("HeatMapMinimum", 150);
            dd.AddNode("HeatMapMiddle", 202);
            dd.AddNode("HeatMapMaximum", 255);

            return document;
        }
        #endregion

        /// <summary>
        /// Seeds two classes named from NewClassNameTemplate with the first two suggested colors,
        /// which is the minimum CheckTrainingPreconditions requires.
        /// </summary>
        public override void CreateDefaultData()
        {
            var class1 = new TrainingClass
            {
                Name = $"{NewClassNameTemplate}1",
                Color = new Pixel(TrainingClass.SuggestedColors[0])
            };

            var class2 = new TrainingClass
            {
                Name = $"{NewClassNameTemplate}2",
                Color = new Pixel(TrainingClass.SuggestedColors[1])
            };

            Classes.Add(class1);
            Classes.Add(class2);
        }

        /// <summary>
        /// Resolves stored names back to class objects after loading.
        /// </summary>
        internal override void ConvertKeysToReferences()
        {
            base.ConvertKeysToReferences();

            foreach (var element in Elements)
            {
                // If any confidence names a class missing from TrainedClasses, the whole list is
                // dropped; the break is needed because clearing the list while enumerating it
                // would make the next MoveNext throw.
                foreach (var e in element.Confidences)
                {
                    e.Class = TrainedClasses.FirstOrDefault(cl => cl.Name == e.ClassName);
                    if (e.Class == null)
                    {
                        element.Confidences.Clear();
                        break;
                    }
                }

                // The actual class is looked up among the current classes, while predicted and
                // trained classes are looked up among the classes of the last training; unresolved
                // ones become None with an empty name.
                element.ActualClass = FindClassByName(element.ActualClassName);
                if (element.ActualClass == null)
                {
                    element.ActualClass = TrainingClass.None;
                    element.ActualClassName = "";
                }

                element.Predicted = FindTrainedClassByName(element.PredictedClassName);
                if (element.Predicted == null)
                {
                    element.Predicted = TrainingClass.None;
                    element.PredictedClassName = "";
                }

                element.TrainedClass = FindTrainedClassByName(element.TrainedClassName);
                if (element.TrainedClass == null)
                {
                    element.TrainedClass = TrainingClass.None;
                    element.TrainedClassName = "";
                }
            }
        }

        /// <summary>
        /// Stores class references as strings before saving: the actual class by Key, the predicted
        /// and trained classes by Name, with null becoming "".
        /// </summary>
        protected override void ConvertReferencesToKeys()
        {
            base.ConvertReferencesToKeys();
            foreach (var element in Elements)
            {
                foreach (var e in element.Confidences)
                {
                    // Every confidence must hold a non-null Class here; ConvertKeysToReferences
                    // clears lists that could not be resolved, so this holds after a load.
                    e.ClassName = e.Class.Name;
                }

                // ActualClass is dereferenced, so it must be a class object (None for unlabeled),
                // never null.
                element.ActualClassName = element.ActualClass.Key;
                element.PredictedClassName = element.Predicted?.Name ?? "";
                element.TrainedClassName = element.TrainedClass?.Name ?? "";
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which is reported through the
        /// Controller.
        /// </summary>
        public override bool CheckTrainingPreconditions(ref TrainingElement problematicElement)
        {
            if (!base.CheckTrainingPreconditions(ref problematicElement))
                return false;

            if (Classes.Count < 2)
            {
                Controller.ReportPreconditionProblem(Translator.Tr("Not enough training classes"),
                    Translator.Tr("At least two classes are needed to perform training."));
                return false;
            }

            foreach (var configClass in Classes)
            {
                // Only Training-set elements count. Example: classes A and B with 3 and 1 training
                // samples fail on B, even if B has test samples.
                if (Elements.Where(i => i.TypeOfSet == TypeOfSet.Training).Count(c => c.ActualClass == configClass) < 2)
                {
                    Controller.ReportPreconditionProblem(Translator.Tr("Missing class samples"),
                        Translator.Tr("To perform training, class '{0}' must have at least 2 training samples.", configClass.Name));
                    return false;
                }
            }

            // Only the unlabeled-element check fills problematicElement, so the caller can point
            // at the first such training image.
            problematicElement = Elements.Where(i => i.TypeOfSet == TypeOfSet.Training).FirstOrDefault(c => c.ActualClass == TrainingClass.None);
            if (problematicElement != null)
            {
                Controller.ReportPreconditionProblem(Translator.Tr("Missing class labeling"),
                    Translator.Tr("Some training images do not have any class set."));
                return false;
            }

            return true;
        }

        /// <summary>
        /// HasHeatmap ignores the class index, so CurrentClassIndex does not change the single
        /// heatmap file that is checked.
        /// </summary>
        public override ElementStatistics GetElementStatistics(TrainingElement element)
        {
            return new ClassificationElementStatistics()
            {
                Classes = TrainedClasses.ToList(),
                Element = element,
                Entropy = element.Entropy,
                Confidences = element.Confidences,
                Computed = element.Statistics.Computed,
                HeatmapFound = HasHeatmap(element, CurrentClassIndex)
            };
        }

        public override GeneralStatistics GetGeneralStatistics()
        {
            return ComputeStatistics(Controller.FilteredElements);
        }

        /// <summary>
        /// Wraps the count and color matrices from ComputeProbabilities into confusion-matrix cells
        /// in the same row and column order as TrainedClasses.
        /// </summary>
        private ClassificationGeneralStatistics ComputeStatistics(IEnumerable<TrainingElement> elements)
        {
            ComputeProbabilities(elements, out var probabilities, out var colors, out var accuracy, out var averageEntropy);

            var cells = new List<List<ConfusionMatrixControl.Cell>>();
            for (int i = 0; i < probabilities.Count; i++)
            {
                var row = new List<ConfusionMatrixControl.Cell>();
                for (int j = 0; j < probabilities[i].Count; j++)
                {
                    var cell = new ConfusionMatrixControl.Cell(probabilities[i][j], colors[i][j]);
                    row.Add(cell);
                }

                cells.Add(row);
            }

            return new ClassificationGeneralStatistics()
            {
                Classes = TrainedClasses.Select(c => c.Name).ToList(),
                Cells = cells,
                Accuracy = accuracy,
                AverageEntropy = averageEntropy,
            };
        }

        /// <summary>
        /// Counts elements into an N×N matrix indexed [predicted row][trained column] over
        /// TrainedClasses. Only elements whose predicted and trained classes are both set and not
        /// None are counted. Accuracy is a 0–1 fraction and stays null when nothing is counted.
        /// Entropy is averaged over every element that has one, counted or not.
        /// </summary>
        internal void ComputeProbabilities(IEnumerable<TrainingElement> elements, out List<List<float>> lists, out List<List<float>> colors, out float? accuracy, out float? averageEntropy)
        {
            lists = new List<List<float>>();
            colors = new List<List<float>>();
            accuracy = null;
            averageEntropy = null;

            foreach (var predClass in TrainedClasses)
            {
                var list = TrainedClasses.Select(t2 => 0f).ToList();
                var colorList = TrainedClasses.Select(t2 => 0f).ToList();
                lists.Add(list);
                colors.Add(colorList);
            }

            // Per-row totals: how many counted elements were predicted as that class.
            var weights = new int[TrainedClasses.Count];

            var correct = 0;
            var incorrect = 0;

            foreach (var element in elements)
            {
                if (element.Predicted != TrainingClass.None && element.Predicted != null && element.TrainedClass != TrainingClass.None && element.TrainedClass != null)
                {
                    int col = TrainedClasses.IndexOf(element.TrainedClass);
                    int row = TrainedClasses.IndexOf(element.Predicted);

                    lists[row][col]++;
                    weights[row]++;

                    if (element.TrainedClass == element.Predicted)
                    {
                        correct++;
                    }
                    else
                    {
                        incorrect++;
                    }
                }
            }

            for (int i = 0; i < TrainedClasses.Count; i++)
            {
                if (weights[i] > 0)
                {
                    for (int j = 0; j < lists[i].Count; j++)
                    {
                        var val = lists[i][j];
                        // Non-zero cells get a color from 0.5 to 1.0 relative to their row total;
                        // empty cells get 0. Example: row total 4, cell counts 1 and 3 give 0.625
                        // and 0.875.
                        colors[i][j] = val > 0 ? (val * 0.5f / weights[i] + 0.5f) : 0f;
                    }
                }
            }

            if (correct + incorrect > 0)
            {
                // Example: 18 correct and 2 incorrect give 0.9; callers such as ExportResults
                // scale it to percent.
                accuracy = correct / (float)(correct + incorrect);
            }

            var entropies = elements.Where(i => i.Entropy != null).Select(j => j.Entropy.Value).ToList();
            if (entropies.Any())
            {
                averageEntropy = entropies.Average();
            }
        }

        /// <summary>
        /// Dispatches on the lowercased extension: a .csv file is imported with every row unlabeled
        /// (None), and an .xml file is read as an export index.
        /// </summary>
        internal void ImportFromFiles(string path)
        {
            var ext = Path.GetExtension(path).ToLowerInvariant();

            if (!File.Exists(path))
            {
                throw new Exception("File does not exist.");
            }

            if (ext == ".csv")
            {
                try
                {
                    var data = ImportFromCsv(path, TrainingClass.None);
                    Controller.AddImages(data, false);
                }
                catch (Exception e)
                {
                    // Parse errors are rethrown as a plain Exception whose message names the
                    // failing format.
                    throw new Exception($"Unable to parse CSV file: {e.Message}");
                }
            }
            else if (ext == ".xml")
            {
                try
                {
                    ImportFromIndexFile(path);
                }
                catch (Exception e)
                {
                    throw new Exception($"Unable to parse index XML: {e.Message}");
                }
            }
            else
            {
                throw new Exception("Invalid file format");
            }

        }

        /// <summary>
        /// Reads an export index. All Class nodes are checked first (non-empty name, existing CSV,
        /// known class), and the first failure shows an error and returns before any image is
        /// added.
        /// </summary>
        private void ImportFromIndexFile(string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            // "//Class" matches Class elements at any depth in the document.
            var classNodes = doc.SelectNodes("//Class");

            var basePath = Path.GetDirectoryName(path);

            var paths = new List<Tuple<string, TrainingClass>>();
            foreach (var node in classNodes.Cast<XmlNode>())
            {
                var name = node.Attributes["name"].Value;
                if (string.IsNullOrEmpty(name))
                {
                    Controller.ShowMessageBox(new MessageBoxParameters()
                    {
                        Icon = MessageBoxIcon.Error,
                        Header = Translator.Tr("Class name cannot be empty")
                    });
                    return;
                }

                var index = node.Attributes["index"].Value;

                var fullPath = Path.Combine(basePath, index);
                if (!File.Exists(fullPath))
                {
                    Controller.ShowMessageBox(new MessageBoxParameters()
                    {
                        Icon = MessageBoxIcon.Error,
                        Header = Translator.Tr("CSV file does not exist"),
                        Message = Translator.Tr("Please correct path for file '" + index + "' in " + path + ".")
                    });
                    return;
                }

                // None is added to the candidates, so a "None" folder written by
                // OnBeforeImagesExported for unlabeled elements can be imported back.
                var classes = Classes.ToList();
                classes.Add(TrainingClass.None);
                var trainingClass = classes.FirstOrDefault(c => c.Name == name);
                if (trainingClass == null)
                {
                    Controller.ShowMessageBox(new MessageBoxParameters()
                    {
                        Icon = MessageBoxIcon.Error,
                        Header = Translator.Tr("Cannot import data for not existing class"),
                        Message = Translator.Tr("Create class '" + name + "' before importing the data.")
                    });
                    return;
                }

                paths.Add(Tuple.Create(fullPath, trainingClass));
            }

            // CSVs are parsed only after every class node has passed validation; a parse error
            // thrown here also stops before AddImages.
            var combined = new List<IImageWithElementData>();
            foreach (var p in paths)
            {
                var data = ImportFromCsv(p.Item1, p.Item2);
                combined.AddRange(data);
            }

            Controller.AddImages(combined, false);
        }

        /// <summary>
        /// Parses a rois.csv into images with a rectangular ROI, all tagged with elementClass.
        /// Every line is parsed before any image object is built, so one bad line fails the whole
        /// file.
        /// </summary>
        private List<IImageWithElementData> ImportFromCsv(string path, TrainingClass elementClass)
        {
            var lines = File.ReadAllLines(path);

            var lineNo = 0;

            var elements = new List<Tuple<string, Rectangle2D>>();
            foreach (var line in lines)
            {
                lineNo++;
                // Exactly six comma-separated fields are required; a blank line splits into one
                // field and throws.
                var parts = line.Split(new[] { ',' });
                if (parts.Length != 6)
                    throw new Exception($"Invalid syntax in file {path} on line {lineNo}");

                var fileName = parts[0];
                // Quotes are stripped only when present at both ends, so unquoted names are
                // accepted too.
                if (fileName.StartsWith("\"") && fileName.EndsWith("\""))
                    fileName = fileName.Substring(1, fileName.Length - 2);

                // The local function captures this iteration's parts and lineNo, so its errors
                // report the correct 1-based line.
                float Parse(int index)
                {
                    float value = 0;
                    if (!float.TryParse(parts[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                        throw new Exception($"Invalid parameter {index} in file {path} on line {lineNo}");

                    return value;
                }

                var x = Parse(1);
                var y = Parse(2);
                var r = Parse(3);
                var w = Parse(4);
                var h = Parse(5);

                // Field order is x, y, angle, width, height, matching both the Rectangle2D
                // constructor and the line format OnBeforeImagesExported writes.
                elements.Add(Tuple.Create(fileName, new Rectangle2D(x, y, r, w, h)));
            }

            var result = new List<IImageWithElementData>();
            foreach (var elem in elements)
            {
                // Image names are resolved relative to the CSV's directory.
                var imageData = new ImageWithClassAndRoi(Path.Combine(Path.GetDirectoryName(path), elem.Item1));
                var shape = new RoiShape(elem.Item2);

                imageData.Roi = shape;
                imageData.Class = elementClass;

                result.Add(imageData);
            }

            return result;
        }

        /// <summary>
        /// Returns null when Statistics is not the classification type; InitTrainingElement sets it
        /// to that type for this config.
        /// </summary>
        private ClassificationElementConfigStatistics GetStats(TrainingElement e)
        {
            return e.Statistics as ClassificationElementConfigStatistics;
        }

        /// <summary>
        /// Sets the predicted class to the highest confidence and stores that value as the score.
        /// The strict &lt; keeps the first class on ties: A 0.4, B 0.6, C 0.6 gives B with score
        /// 0.6.
        /// </summary>
        private void UpdateElementClasses(TrainingElement element)
        {
            float? best = null;

            TrainingClass firstWinningClass = null;

            var stats = GetStats(element);

            foreach (var c in element.Confidences)
            {
                var value = c.Value;
                if ((best == null) || (best.Value < value))
                {
                    best = value;
                    firstWinningClass = c.Class;
                }
            }

            // With no confidences nothing changes, so any earlier Predicted and Score stay as they
            // were.
            if (firstWinningClass == null)
            {
                return;
            }

            element.Predicted = firstWinningClass;
            stats.Score = best.Value;
        }

        /// <summary>
        /// Runs after solving, once ParseSolvingResults has filled each element's confidences.
        /// </summary>
        public override void UpdateAfterSolving(List<TrainingElement> trainingElements)
        {
            foreach (var e in trainingElements)
            {
                UpdateElementClasses(e);
            }
        }

        /// <summary>
        /// Builds a tooltip body that starts with an empty line, so it reads as a block under
        /// whatever text comes before it.
        /// </summary>
        public override string GetElementTipDetails(TrainingElement element)
        {
            var sb = new StringBuilder();
            sb.AppendLine();

            var stats = GetStats(element);
            if ((stats != null) && (stats.Score != null))
            {
                sb.AppendLine(Translator.Tr("Score: {0:F3}", stats.Score.Value));
            }
            else
            {
                sb.AppendLine(Translator.Tr("Score: Not classified yet."));
            }

            if (element.Entropy != null)
            {
                sb.AppendLine(Translator.Tr("Entropy: {0:F3}", element.Entropy.Value));
            }
            else
            {
                sb.AppendLine(Translator.Tr("Entropy: Not classified yet."));
            }

            sb.AppendLine(Translator.Tr("Class: ") + element.ActualClass.Name);

            if (element.Predicted != null)
            {
                sb.AppendLine(Translator.Tr("Result: ") + element.Predicted.Name);
            }
            else
            {
                sb.AppendLine(Translator.Tr("Result: Not classified yet."));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Resets every element's inference output; it dereferences each element's statistics, so
        /// they must be the classification type.
        /// </summary>
        private void CleanProbabilities()
        {
            foreach (var element in Elements)
            {
                var stats = GetStats(element);

                element.Confidences.Clear();
                element.Predicted = null;
                stats.Score = null;
                element.Entropy = null;
            }
        }

        public override void ChangeClassColor(TrainingClass trainingClass, Pixel pixel)
        {
            base.ChangeClassColor(trainingClass, pixel);
            Controller.UpdateCurrentView();
        }

        public override void RenameClass(TrainingClass @class, string newName)
        {
            base.RenameClass(@class, newName);
            Controller.UpdateCurrentView();
        }

        /// <summary>
        /// Results are cleared before the class is removed, because existing confidences and
        /// predictions may refer to it.
        /// </summary>
        public override void RemoveClass(TrainingClass _class)
        {
            CleanProbabilities();
            base.RemoveClass(_class);
            Controller.UpdateCurrentView();
        }

        /// <summary>
        /// Results are cleared before a class is added, as with removal; renaming or recoloring
        /// keeps them.
        /// </summary>
        public override void AddClass(TrainingClass _class)
        {
            CleanProbabilities();
            base.AddClass(_class);
        }

        /// <summary>
        /// Collects confidences from two annotation forms: names like "confidence.&lt;class&gt;",
        /// with the class taken from the segment after the first dot, and plain "confidence"
        /// entries that carry a class name. Unknown classes are skipped, only the first array value
        /// is used, and the list replaces the previous one.
        /// </summary>
        [InferenceOutputContract("confidence", "DoubleArray", InferenceOutputType.PerClass)]
        [InferenceOutputContract("heatmap", "Tensor", true)]
        internal override void ParseSolvingResults(TrainingElement element, List<Image> heatmaps, ResponseInferRaw answer)
        {
            base.ParseSolvingResults(element, heatmaps, answer);

            var confidences = new List<Confidence>();
            foreach (var confidence in answer.Annotations.Where(a => a.Name.StartsWith("confidence.")))
            {
                var parts = confidence.Name.Split('.');
                var trainingClass = TrainedClasses.FirstOrDefault(c => c.Name == parts[1]);
                if (trainingClass != null)
                {
                    confidences.Add(new Confidence(trainingClass, (float)confidence.DoubleArray.DoubleArray_[0]));
                }
            }

            foreach (var confidence in answer.Annotations.Where(a => a.Name == "confidence"))
            {
                var trainingClass = TrainedClasses.FirstOrDefault(c => c.Name == confidence.ClassName.Name);
                if (trainingClass != null)
                {
                    confidences.Add(new Confidence(trainingClass, (float)confidence.DoubleArray.DoubleArray_[0]));
                }
            }

            element.Confidences = confidences;
        }

        /// <summary>
        /// The score is accuracy in percent, as ComputeScore computes it.
        /// </summary>
        public override ScoreType ScoreType => ScoreType.Accuracy;
        public override bool DifferentImageSizesAllowed => true;
        public override bool DuplicatedImagesAllowed => true;
        public override string AutomaticTrainingScore => $"{Translator.Tr("Accuracy")} [%]";
        public override string AutomaticTrainingScoreDescription => Translator.Tr("Ratio of correct classification to all cases.");

        /// <summary>
        /// Adds three filters on top of the base ones.
        /// </summary>
        public override void InitFilters()
        {
            base.InitFilters();
            // Counts only labeled, predicted elements whose class names differ; unclassified ones
            // are excluded.
            elementFilters.Add(new ElementFilter(Translator.Tr("Incorrect classification"), "incorrect", element => element.Predicted != null && element.ActualClass != TrainingClass.None && element.ActualClass.Name != element.Predicted.Name));
            // A null score makes the lifted comparison false, so elements not classified yet never
            // match the confidence filters.
            elementFilters.Add(new ElementFilter(Translator.Tr("Confidence less than 90%"), "less90", element => GetStats(element).Score < 0.9f));
            elementFilters.Add(new ElementFilter(Translator.Tr("Confidence less than 70%"), "less70", element => GetStats(element).Score < 0.7f));
        }

        #region Heatmaps

        /// <summary>
        /// One heatmap per element; the image and class index arguments below are not used to pick
        /// the file.
        /// </summary>
        public override int HeatmapsCount => 1;
        protected override int HeatmapMinThreshold => 150;

        protected override IEnumerable<string> EnumerateHeatmapLocations(TrainingElement element)
        {
            yield return HeatmapLocation(element, 0);
        }

        /// <summary>
        /// The path depends on the element and its PhonyId.
        /// </summary>
        public override string HeatmapLocation(TrainingElement element, int imageIndex)
        {
            return BuildHeatmapPath(element, element.PhonyId, true);
        }

        public override bool HasHeatmap(TrainingElement element, int classIndex)
        {
            if (element == null)
                return false;

            return File.Exists(HeatmapLocation(element, classIndex));
        }

        /// <summary>
        /// Loads the stored heatmap and colorizes it through ColorizeHeatmapIfGrayscale, passing
        /// the view state along.
        /// </summary>
        public override Image RenderHeatmap(TrainingElement element, int classIndex, ViewHeatmapState state)
        {
            if (element == null)
                return null;

            var path = HeatmapLocation(element, classIndex);
            var image = Controller.LoadImage(path);
            ColorizeHeatmapIfGrayscale(ref image, element, state);
            return image;
        }

        public override Image GetRawHeatmap(TrainingElement element, int classIndex)
        {
            var path = HeatmapLocation(element, classIndex);
            return Controller.LoadImage(path);
        }

        /// <summary>
        /// Uses the 150 lower threshold from this class and the upper threshold from the base.
        /// </summary>
        protected override Image ColorizeHeatmap(Image heatmap, Image original, Region roi, ViewHeatmapState state)
        {
            return ImageHelpers.MakeHeatmapForImage_Version1(heatmap, original, roi, HeatmapMinThreshold, HeatmapMaxThreshold);
        }
        #endregion

        /// <summary>
        /// The base handling runs first, then the returned heatmaps are queued for saving through
        /// imageSaver.
        /// </summary>
        public override void ElementSolutionFinished(ElementSolvedEventArgs args, AsyncImageSaver imageSaver)
        {
            base.ElementSolutionFinished(args, imageSaver);
            PrepareHeatmaps(args.Element, args.Heatmaps, null, imageSaver);
        }

        /// <summary>
        /// Returns false on every path. It sets the actual class only for images not already loaded
        /// that carry a non-null class, which skips shapes whose class FindClassByName could not
        /// resolve.
        /// </summary>
        public override bool ImportElementData(TrainingElement element, IImageWithElementData associatedData, bool isAlreadyLoaded, ref List<string> errors, ref List<string> warnings, ref bool anyElementChanged)
        {
            base.ImportElementData(element, associatedData, isAlreadyLoaded, ref errors, ref warnings, ref anyElementChanged);

            var aData = associatedData as ImageWithClassAndRoi;
            if (aData == null)
            {
                return false;
            }

            if (isAlreadyLoaded)
            {
                return false;
            }

            if ((element != null) && (aData.Class != null))
            {
                element.ActualClass = aData.Class;
            }

            return false;
        }

        /// <summary>
        /// A cancel from the base returns false at once. Configurations older than version 8 opened
        /// for the first time (not reopening) run the reset below and return true, ignoring the
        /// base result.
        /// </summary>
        public override bool PrepareToOpen(bool reopening, ref bool cancel)
        {
            var result = base.PrepareToOpen(reopening, ref cancel);
            if (cancel)
                return false;

            if (Version >= 8 || reopening)
            {
                return result;
            }

            HandlePreVersion8Compatibility();

            return true;
        }

        /// <summary>
        /// Resets every ROI to None, deletes heatmaps and clears inference results, tells the user,
        /// then sets Version to 8 so later version checks on this object pass.
        /// </summary>
        private void HandlePreVersion8Compatibility()
        {
            var messageBoxParams = new MessageBoxParameters();
            messageBoxParams.Header = Translator.Tr("Older configuration needs to be updated");
            messageBoxParams.Message = Translator.Tr("The following settings will be reset:");
            messageBoxParams.Message += Environment.NewLine + Translator.Tr("- User set ROI");
            messageBoxParams.Message += Environment.NewLine + Translator.Tr("- Previous training results");
            messageBoxParams.Icon = MessageBoxIcon.Warning;

            foreach (var element in Elements)
            {
                element.Roi?.Dispose();
                element.Roi = new RoiShape(RoiShape.Type.None);
                CleanHeatmaps(element);
            }

            CleanProbabilities();

            Controller.ShowMessageBox(messageBoxParams);

            Version = 8;
        }

        /// <summary>
        /// A rectangular ROI is passed on to solving; any other ROI type is replaced by an empty
        /// RoiShape.
        /// </summary>
        public override SolutionData GenerateSolutionData(TrainingElement element)
        {
            if (element.Roi.CurrentType == RoiShape.Type.Rectangle)
            {
                return new SolutionData(this, element, element.FullPath, element.Roi.Rectangle);
            }

            return new SolutionData(this, element, element.FullPath, new RoiShape());
        }

        /// <summary>
        /// Maps the heatmap back to full-image coordinates. The result is a new image owned by the
        /// caller; the temporary copy is disposed.
        /// </summary>
        public override Image PreprocessHeatMap(Image heatmap, Image original, Region roi, CommonRoi commonRoi, TrainingElement element)
        {
            if (element.Roi.CurrentType == RoiShape.Type.Rectangle)
            {
                var result = new Image();
                using (var image = new Image(heatmap))
                {
                    // For a rectangle ROI, the heatmap is first resized to the original's size and
                    // then placed into an image of the element's full size at the rectangle.
                    ImageHelpers.ResizeImageIfNeeded(image, original.Width, original.Height, ResizeMethod.Bilinear);
                    SELRIREN.DL_Preprocessing_UncropImageToRectangle(image, element.ImageSize.Width, element.ImageSize.Height, element.Roi.Rectangle, result);
                }

                return result;
            }
            else
            {
                var result = new Image(heatmap);
                ImageHelpers.ResizeImageIfNeeded(result, element.ImageSize.Width, element.ImageSize.Height, ResizeMethod.Bilinear);
                return result;
            }
        }

        /// <summary>
        /// Percentage of filtered elements whose prediction equals their trained class, e.g. 8 of
        /// 10 gives 80; null when the filter matches nothing.
        /// </summary>
        public override float? ComputeScore(Func<TrainingElement, bool> filter)
        {
            var count = Elements.Count(filter);

            if (count == 0)
            {
                return null;
            }

            var correct = 0;

            foreach (var element in Elements.Where(filter))
            {
                // Reference comparison with no None or null exclusion, unlike
                // ComputeProbabilities: an element with both classes set to None counts as
                // correct.
                if (element.Predicted == element.TrainedClass)
                {
                    correct++;
                }
            }

            return correct / (float)count * 100;
        }

        /// <summary>
        /// Snapshots the current classes as trained classes, then links each element to the trained
        /// class with the same name.
        /// </summary>
        public override void SaveTrainingData()
        {
            StoreTrainedClasses();
            foreach (var element in Elements)
            {
                if (element.ActualClass == TrainingClass.None)
                {
                    element.TrainedClass = TrainingClass.None;
                }
                else
                {
                    // First throws InvalidOperationException if no trained class has this name.
                    element.TrainedClass = TrainedClasses.First(tc => tc.Name == element.ActualClass.Name);
                }
            }
        }

        /// <summary>
        /// Accepts shapes that are raster-compatible or rectangle-compatible.
        /// </summary>
        internal override bool IsShapeCompatible(IImportedShape s)
        {
            return (s.ShapeCompatibility & ShapeCompatibility.Raster) != 0 ||
                   (s.ShapeCompatibility & ShapeCompatibility.Rectangle) != 0;
        }

        /// <summary>
        /// Copies the prediction into the actual class; elements never classified (Predicted null)
        /// are left unchanged.
        /// </summary>
        internal override void AutoMarkElement(TrainingElement selectedElement, AutoMarkingOptions options)
        {
            var predicted = selectedElement.Predicted;
            if (predicted != null)
            {
                selectedElement.ActualClass = predicted;
            }
        }

        /// <summary>
        /// Writes one annotation for the element's image, with one segmentation for each element
        /// sharing its FullPath; phony elements leave the list empty.
        /// </summary>
        internal override void ExportAnnotations(TrainingElement element, List<IAnnotation> zillinAnnotations)
        {
            zillinAnnotations.Clear();

            if (!string.IsNullOrEmpty(element.PhonyId))
            {
                // Do not export annotations for phony element.
                return;
            }

            var ann = new ZillinAnnotation();

            foreach (var trainingElement in Elements.Where(fp => fp.FullPath == element.FullPath).ToList())
            {
                var seg = new ZillinSegmentation();
                seg.ClassName = trainingElement.ActualClass.Name;
                // Default ROIs are written as the full image at origin with angle 0.
                if (trainingElement.Roi.Default)
                {
                    seg.Selection =  ShapesFactory.SerializeToString(new Rectangle2D(0,0,0,element.ImageSize.Width, element.ImageSize.Height));
                }
                else
                {
                    seg.Selection =  ShapesFactory.SerializeToString(trainingElement.Roi.Rectangle);
                }

                ann.Segmentation.Add(seg);
            }

            zillinAnnotations.Add(ann);
        }

        /// <summary>
        /// Each shape becomes its own image entry for the same file. Non-rectangles are reduced to
        /// their axis-aligned bounding box with angle 0. The class may be null when no class
        /// matches the name.
        /// </summary>
        internal override IImageWithElementData[] ImportAnnotations(List<IShapesSet> shapesSets, string fileName)
        {
            var result = new List<ImageWithClassAndRoi>();

            foreach (var shapesSet in shapesSets)
            {
                var trainingClass = FindClassByName(shapesSet.ClassName);
                foreach (var shape in shapesSet.Shapes)
                {
                    var img = new ImageWithClassAndRoi(fileName);
                    img.Class = trainingClass;

                    Rectangle2D roiR;
                    if (shape.IsCompatible(ShapeCompatibility.Rectangle))
                    {
                        roiR = shape.GetRectangle();
                    }
                    else
                    {
                        using (var p = shape.GetPath())
                        {
                            SELRIREN.PathBoundingBox(p, out var bb);
                            roiR = new Rectangle2D(bb.X, bb.Y, 0, bb.Width, bb.Height);
                        }
                    }

                    img.Roi = new RoiShape(roiR);
                    result.Add(img);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Gives each element the statistics type that GetStats expects.
        /// </summary>
        protected override void InitTrainingElement(TrainingElement element)
        {
            element.Statistics = new ClassificationElementConfigStatistics();
        }

        protected override TrainingResultsBase CreateTrainingResult()
        {
            return new ClassificationResults();
        }

        /// <summary>
        /// Fills accuracy and entropy for all elements and for the test set. Accuracy is scaled to
        /// percent and stays null when nothing was counted.
        /// </summary>
        public override TrainingResultsBase ExportResults()
        {
            var results = (ClassificationResults)base.ExportResults();

            var stats = ComputeStatistics(Elements);
            results.Accuracy = stats.Accuracy * 100;
            results.Entropy = stats.AverageEntropy;

            // The set an element belonged to at training time is used when recorded, so elements
            // moved to another set afterwards are still grouped by their training-time set.
            var testStats = ComputeStatistics(Elements.Where(e => (e.TrainedTypeOfSet ?? e.TypeOfSet) == TypeOfSet.Test));
            results.TestAccuracy = testStats.Accuracy * 100;
            results.TestEntropy = testStats.AverageEntropy;

            return results;
        }

        public override void AppendSolutionRequest(XmlElement root)
        {
            base.AppendSolutionRequest(root);
            // bool.ToString writes "True" or "False".
            root.AddNode("CreateRelevanceHeatmap", CreateRelevanceHeatmap.ToString());
        }

        /// <summary>
        /// Resets all three class links to None rather than null, so ActualClass stays safe to
        /// dereference in ConvertReferencesToKeys.
        /// </summary>
        public override void ClearAnnotations(TrainingElement image)
        {
            image.ActualClass = TrainingClass.None;
            image.TrainedClass = TrainingClass.None;
            image.Predicted = TrainingClass.None;
        }

        /// <summary>
        /// Produces a single annotation carrying the actual class name, as both the annotation
        /// class and the entry's class.
        /// </summary>
        internal override List<SerializedAnnotation> GetLocomotiveAnnotations(TrainingElement element)
        {
            var result = new List<SerializedAnnotation>();

            var sa = new SerializedAnnotation();
            var ann = new ClassNameAnnotation();
            ann.Class = element.ActualClass.Name;
            sa.Annotation = ann;
            sa.Class = ann.Class;
            result.Add(sa);

            return result;
        }

        internal override RoiShape PrepareRoiForLocomotive(TrainingElement element)
        {
            // Only a null PhonyId is skipped here, unlike the IsNullOrEmpty checks elsewhere. The
            // ROI keeps its width and height but moves to the origin with angle 0.
            if (element.PhonyId != null)
            {
                // Called for window - so new format
                var result = new RoiShape();
                var rect = new Rectangle2D(0, 0, 0, element.Roi.Rectangle.Width, element.Roi.Rectangle.Height);
                result.Set(rect);
                return result;
            }

            // A default ROI is sent as the whole image.
            if (element.Roi.Default)
            {
                var result = new RoiShape();
                var rect = new Rectangle2D(0, 0, 0, element.ImageSize.Width, element.ImageSize.Height);
                result.Set(rect);
                return result;
            }

            return base.PrepareRoiForLocomotive(element);
        }

        /// <summary>
        /// Supplies COParameters as this configuration's default parameter set.
        /// </summary>
        internal override DLBaseParameter GetDefaltParameter()
        {
            return new COParameters();
        }
        /// <summary>
        /// Adds the create_relevance_heatmap flag to the base inference parameters, using the same
        /// constant as AppendSolutionRequest.
        /// </summary>
        internal override void GetInferenceParameters(IList<InferParameter> inferParams)
        {
            base.GetInferenceParameters(inferParams);
            var heatmapParams = new InferParameter();
            heatmapParams.Name = "create_relevance_heatmap";
            heatmapParams.ParamBool = CreateRelevanceHeatmap;
            inferParams.Add(heatmapParams);
        }
    }
}
