/*
 * Configures and runs the instance-segmentation workflow, where each image holds any number of
 * class-labelled mask objects. ActualObjects and PredictedObjects are lists kept parallel to
 * Elements, so code looks up an element's masks by its index in Elements. Before training,
 * CheckTrainingPreconditions validates the masks, PrepareDeploy creates per-element label folders
 * and assigns mask file paths, and SerializeTrainingRequest writes those paths into the XML
 * request. ParseSolvingResults turns the solver's per-instance heatmaps into predicted masks, and
 * the precision and statistics methods compare them with the ground truth of the last training.
 * The remaining methods link the masks to the editor, thumbnails, import and export.
 */
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Importers;
using TallaRo.Data.Dialogs.DeepLearning.Importers.Zillin;
using TallaRo.Data.Dialogs.DeepLearning.Properties;
using TallaRo.Data.Dialogs.DeepLearning.Windows.Parameters;
using BravaRex;
using BravaRexKit;
using Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using Path = System.IO.Path;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    [XmlRoot("Configuration")]
    public class InstanceSegmentationTrainingConfig : TrainingConfigWithObjects
    {
        /// <summary>
        /// Depth value passed unchanged as NetworkDepth in the training request; defaults to 3.
        /// </summary>
        public int NetworkDepth { get; set; } = 3;
        public AugmentationParameters Augmentations = new AugmentationParameters();
        public PostprocessingParameters PostProcessing = new PostprocessingParameters();

        /// <summary>
        /// Returned by GetCurrentFlavor; it stays null until something assigns it.
        /// </summary>
        public InstanceSegmentationFlavor1 Flavor1;

        public override string EditorName => Translator.Tr("Instance Segmentation");
        /// <summary>
        /// Instance masks keep full-image coordinates, so images are not cropped to the ROI when
        /// solving.
        /// </summary>
        public override bool CropImageToRoiOnSolution => false;
        public override ScoreType ScoreType => ScoreType.LogError;
        public override bool UsesHeatmaps => false;
        public override bool IsResumable => false;

        /// <summary>
        /// Fails on the first problem found and reports it through the controller; only the
        /// empty-mask case also sets problematicElement.
        /// </summary>
        public override bool CheckTrainingPreconditions(ref TrainingElement problematicElement)
        {
            if (!base.CheckTrainingPreconditions(ref problematicElement))
                return false;

            // Counts training images that contain the class, not instances: a class with five
            // masks all on one training image gives a count of 1 and fails.
            foreach (var _class in Classes)
                if (ActualObjects.Where(i => i.Element.TypeOfSet == TypeOfSet.Training)
                    .Where(m => m.Objects.Any(o => o.Class == _class))
                    .Count() < 2)
                {
                    Controller.ReportPreconditionProblem(Translator.Tr("Not enough instances of class"), Translator.Tr("Class '{0}' must be defined on at least two training images.", _class.Name));
                    return false;
                }

            // Scans every element, not just the training set, for the first mask whose region has
            // zero size.
            var emptyObject = ActualObjects.SelectMany(m => m.Objects)
                .OfType<ObjectMask>()
                .FirstOrDefault(o => o.Mask.Region.Size == 0);
            if (emptyObject != null)
            {
                problematicElement = emptyObject.Parent.Element;
                Controller.ReportPreconditionProblem(Translator.Tr("Empty instance"), Translator.Tr("Object instance of class '{0}' on '{1}' image is defined but not marked.", emptyObject.Class.Name, emptyObject.Parent.Element.FriendlyFileName));
                return false;
            }

            return true;
        }
        /// <summary>
        /// Builds the XML training request; only training-set elements become samples.
        /// </summary>
        protected override XmlDocument SerializeTrainingRequest()
        {
            var doc = new XmlDocument();
            var configuration = doc.CreateElement("Configuration");
            var augmentations = doc.CreateElement("Augmentations");
            var preprocessing = doc.CreateElement("Preprocessing");
            var samples = doc.CreateElement("Samples");
            doc.AppendChild(configuration);
            // dokladnie taka kolejnosc jest wymagana 
            configuration.AppendChild(preprocessing);
            configuration.AppendChild(augmentations);
            configuration.AppendChild(samples);

            // Scalar settings and the class list are appended after Preprocessing, Augmentations
            // and Samples, so they follow those three nodes in the document.
            configuration.AddNode("NetworkType", "SegmentInstances");
            configuration.AddNode("NetworkDepth", NetworkDepth);
            configuration.AddNode("ImageWidth", ImageWidth);
            configuration.AddNode("ImageHeight", ImageHeight);

            // Class order here defines the class list the network is trained with.
            var classesNode = configuration.AddNode("Classes");
            foreach (var _class in Classes)
            {
                var classNode = classesNode.AddNode("Class");
                classNode.AddNode("Name", _class.Name);
            }            

            foreach (var val in ActualObjects.Where(i => i.Element.TypeOfSet == TypeOfSet.Training))
            {
                var sample = samples.AddNode("Sample");
                sample.AddNode("TypeOfSet", val.Element.TypeOfSet.ToString());
                sample.AddNode("Image", val.Element.PreprocessedPath);
                // Each sample refers to its preprocessed image plus a separate ROI file name
                // produced by GenerateRoiFileName.
                sample.AddNode("Roi", GenerateRoiFileName(val.Element));

                var labels = sample.AddNode("Labels");
                foreach (var o in val.Objects.OfType<ObjectMask>())
                {
                    var label = labels.AddNode("Label");
                    // FileName comes from AssignFileNamesToMasks, which PrepareDeploy calls;
                    // before that the label paths are not set by this class.
                    label.AddNode("Image", o.FileName);
                    label.AddNode("ClassName", o.Class.Name);
                }
            }

            return doc;
        }
        /// <summary>
        /// Creates one label folder per element, named by its index in Elements with four digits
        /// (element 7 gives "0007"), then assigns mask paths inside those folders.
        /// </summary>
        protected override void PrepareDeploy()
        {
            Directory.CreateDirectory(LabelsDir);
            Directory.CreateDirectory(RoisDir);
            for (var i = 0; i < Elements.Count; i++)
                Directory.CreateDirectory(Path.Combine(LabelsDir, $"{i:D4}"));
            AssignFileNamesToMasks();
        }
        /// <summary>
        /// Writes the source image to an "images" folder and each mask as a PNG in a folder per
        /// class, "class_" plus the class name.
        /// </summary>
        public override void ExportElement(string destinationDirectory, TrainingElement element, bool removeHash)
        {
            base.ExportElement(destinationDirectory, element, removeHash);
            var exportDir = Path.Combine(destinationDirectory, "images");
            Directory.CreateDirectory(exportDir);
            // File.Copy without an overwrite flag throws if the target file already exists.
            File.Copy(element.FullPath, Path.Combine(exportDir, element.GetExportedName(removeHash)));
            // First throws if the element has no entry in ActualObjects.
            var objMasks = ActualObjects.First(m => m.Element == element).Objects.OfType<ObjectMask>().ToList();
            for(int i = 0; i < objMasks.Count; i++)
            {
                var objMask = objMasks[i];
                var exportDirObj = Path.Combine(destinationDirectory, "class_" + objMask.Class.Name);
                Directory.CreateDirectory(exportDirObj);

                string baseName = element.GetImageBaseFileName(removeHash);
                // The index counts all masks of the element, not per class: the fourth mask gets
                // "_i00003" even if it is the first of its class.
                string fileName = $"{baseName}_i{i:D5}.png";

                var fullPath = Path.Combine(exportDirObj, fileName);

                ImageHelpers.SaveSelectedRoi(objMask.Mask, element.ImageSize, 0, 1, 1, fullPath);
            }
        }
        /// <summary>
        /// Gives mask j of element i the path LabelsDir/iiii/jjjjj.png, e.g. element 2, mask 12
        /// becomes "0002/00012.png"; relies on ActualObjects being index-aligned with Elements.
        /// </summary>
        private void AssignFileNamesToMasks()
        {
            for (var i = 0; i < Elements.Count; i++)
            {
                var data = ActualObjects[i];
                for (var j = 0; j < data.Objects.Count; j++)
                {
                    var maskFile = Path.Combine(LabelsDir, $"{i:D4}", $"{j:D5}.png");
                    (data.Objects[j] as ObjectMask).FileName = maskFile;
                }
            }
        }
        public override PropertyFacade GetPropertiesFacade()
        {
            return new InstanceSegmentationConfigFacade(this);
        }
        internal override IFlavor GetCurrentFlavor()
        {
            return Flavor1;
        }
        /// <summary>
        /// Gathers the editor's statistics for one element: its ground-truth masks, predictions,
        /// precision values and contours of last-trained masks.
        /// </summary>
        public override ElementStatistics GetElementStatistics(TrainingElement element)
        {
            if (element == null)
                return null;
            ObjectDetectionElementStatistics result = new ObjectDetectionElementStatistics();
            result.Computed = element.Statistics.Computed;
            var elemIndex = Elements.IndexOf(element);
            // An element not in Elements gets only the Computed flag and none of the per-element
            // lists.
            if (elemIndex == -1)
                return result;

            result.Masks = new List<TrainingObject>(ActualObjects[elemIndex].Objects);
            

            TrainingObject currentMask = Controller.GetCurrentObject();
            // With no masks on the element, no current mask is reported even if the controller has
            // one selected.
            if (!result.Masks.Any()) 
                currentMask = null;
            result.CurrentMask = currentMask;
            result.Results = new List<TrainingObject>(PredictedObjects[elemIndex].Objects);

            result.OverallAveragePrecisionResults = AveragePrecision;
            result.Contours = new SafeList<BravaRex.Path>();

            // Contours and per-element precision come from the snapshot of the last training, not
            // from the current, possibly edited, masks.
            var lastTrainedObj = LastTrainedObjects.FirstOrDefault(to => to.Element == element);
            if (lastTrainedObj != null)
            { 
                result.AveragePrecisionResults = lastTrainedObj.MeanAveragePrecision;
                var regions = lastTrainedObj.Objects.OfType<ObjectMask>().Select(o => o.Mask.Region);
                foreach (var region in regions)
                {
                    var contours = new List<BravaRex.Path>();
                    // Each region may yield several contours (separate pieces or holes); all are
                    // appended to one flat list.
                    SELRIREN.RegionContours(region, RegionContourMode.PixelEdges, RegionConnectivity.EightDirections, contours);
                    result.Contours.AddRange(contours);
                }
            }   
           
            result.Classes = TrainedClasses;

            return result;
        }
        /// <summary>
        /// Splits a mask into its 8-connected pieces and replaces it with one object per piece,
        /// keeping the class.
        /// </summary>
        internal bool SplitObject(TrainingObject currentObject, TrainingElement currentElement, out TrainingObject newCurrent)
        {
            Region currentObjectRegion = ((ObjectMask)currentObject).Mask.Region;
            newCurrent = null;
            // An empty mask cannot be split; returns false and newCurrent stays null.
            if (currentObjectRegion.Empty) 
                return false;

            // Rozdziel obiekt na CC
            using (SafeList<Region> connectedComponents = new SafeList<Region>())
            {
                SELRIREN.SplitRegionIntoBlobs(currentObjectRegion, RegionConnectivity.EightDirections, 0, false, connectedComponents);
                // A single component means the mask is already one piece, so nothing is removed or
                // added.
                if(connectedComponents.Count == 1)
                    return false;
                var currentClass = currentObject.Class;
                // The original object is removed before the pieces are added; e.g. a mask made of
                // two separate blobs becomes two new objects, and the first one added is returned
                // as newCurrent.
                RemoveObject(currentElement, currentObject);
                foreach (var cc in connectedComponents)
                {
                    using (var data = new ObjectMaskData())
                    {
                        // Each piece is copied into a new Region before the component list is
                        // disposed at the end of the using block.
                        data.Region = new Region(cc);
                        var newObj = AddNewObject(currentElement, currentClass, data);
                        if (newCurrent == null)
                            newCurrent = newObj;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Replaces the mask's region with the one in newData; non-mask objects are ignored.
        /// </summary>
        public override void UpdateObject(TrainingElement element, TrainingObject @object, TrainingObjectData newData)
        {          
            var region = (newData as ObjectMaskData)?.Region;
            (@object as ObjectMask)?.Mask.Set(region);
        }
        protected override TrainingObject CreateNewObject()
        {
            return new ObjectMask();
        }


        /// <summary>
        /// Only clears the displayed regions when there is no element or it has no objects;
        /// otherwise it leaves the display as it is.
        /// </summary>
        public override void ShowObjectInEditor(TrainingElement element, TrainingObject currentObject)
        {
            if (element == null)
            {
                Controller.ShowMarkedRegions(new List<MarkedRegion>(), null);
                return;
            }
            var data = ActualObjects[Elements.IndexOf(element)];
            if (data.Objects.Count == 0)
                Controller.ShowMarkedRegions(new List<MarkedRegion>(), null);
        }
        /// <summary>
        /// Produces a copy of the current object's region and, for every class in Classes, one
        /// region joining all the element's other masks of that class.
        /// </summary>
        internal void CreateMarkedRegionsFromObjects(TrainingElement element, ObjectMask currentObject,out MarkedRegion current, out List<MarkedRegion> regions)
        {
            var data = ActualObjects[Elements.IndexOf(element)];

            current = new MarkedRegion();
            current.Class = currentObject.Class;
            try
            {
                // If copying the current mask's region throws, the mask is replaced by a new
                // region-type RoiShape and the program is flagged as changed, so the editor gets a
                // usable mask.
                current.Region = new Region(currentObject.Mask.Region);
            }
            catch (Exception)
            {
                currentObject.Mask?.Dispose();
                currentObject.Mask = new RoiShape(RoiShape.Type.Region);
                current.Region = currentObject.Mask.Region;
                Controller.ProgramChanged();
            }              
            Dictionary<TrainingClass, MarkedRegion> outRegions = new Dictionary<TrainingClass, MarkedRegion>();
            foreach (var _class in Classes)
                outRegions[_class] = new MarkedRegion() { Region = new Region(element.ImageSize.Width, element.ImageSize.Height), Class = _class };

            foreach (var obj in data.Objects.OfType<ObjectMask>())
                if (obj != currentObject)
                {
                    // An object whose class is not in Classes makes this dictionary lookup throw.
                    var currentMarkedRegion = outRegions[obj.Class];
                    Region regionUnion = new Region();
                    SELRIREN.RegionUnion(obj.Mask.Region, currentMarkedRegion.Region, regionUnion);
                    // The old union is disposed once the new one replaces it, so each class keeps
                    // only one live region.
                    currentMarkedRegion.Region?.Dispose();
                    currentMarkedRegion.Region = regionUnion;
                }
            regions = outRegions.Values.ToList();
        }
        /// <summary>
        /// Shows the element's first object in the editor and selects it, or clears the display
        /// when there is nothing to show.
        /// </summary>
        public override void RenderAdditionalElementViews(TrainingElement element)
        {
            var data = element == null ? null : ActualObjects[Elements.IndexOf(element)];

            if (data == null || data.Objects.Count == 0)
            {
                Controller.ShowMarkedRegions(new List<MarkedRegion>(), null);
                return;
            }
            var currentObject = data.Objects[0] as ObjectMask;
            ShowObjectInEditor(element, currentObject);

            Controller.SelectObject(currentObject, true);
        }
        /// <summary>
        /// After base setup, selects the first object of the current element, if any.
        /// </summary>
        public override void Setup()
        {
            base.Setup();
            if (Controller.CurrentElement == null) return;
            var data = ActualObjects[Controller.CurrentElementIndex];
            if(data.Objects.Count > 0) 
                Controller.SelectObject(data.Objects[0] as ObjectMask ,true);
        }
        /// <summary>
        /// Rebuilds the element's predicted masks from the solver answer, clipped to the element's
        /// ROI.
        /// </summary>
        internal void ParseSolvingResults(TrainingElement element, SolutionRequestAnswer requestAnswer, SolutionResultData solutionResult)
        {
            using (Region region = new Region())
            {
                GetRoi(element).Render(element.ImageSize.Width, element.ImageSize.Height, region);

                int elementIndex = Elements.IndexOf(element);
                // Old predictions are cleared first, so an answer with no valid instances leaves
                // the element with no predictions.
                PredictedObjects[elementIndex].Objects.Clear();

                int objCount = 0;
                foreach (var instance in solutionResult.Answer.Instances)
                {
                    // Scales from the image size sent to the solver to the configured network
                    // size: with ImageWidth 512 and a sent width of 1024, wScale is 0.5 and a box
                    // at X = 200 maps to 100.
                    float hScale = (float)ImageHeight / solutionResult.SentImage.Height;
                    float wScale = (float)ImageWidth / solutionResult.SentImage.Width;
                    ObjectMask obj = new ObjectMask();
                    // The instance is kept only when its ClassId equals the position of its
                    // ClassName in TrainedClasses; otherwise it is skipped and objCount does not
                    // advance.
                    if (TrainedClasses.FindIndex(c => c.Name == instance.ClassName) == instance.ClassId)
                    {
                        obj.Class = TrainedClasses[instance.ClassId];
                        var roi = new Rectangle2D(instance.BoundingBox.X * wScale, instance.BoundingBox.Y * hScale, 0, instance.BoundingBox.Width * wScale, instance.BoundingBox.Height * hScale);

                        // HeatMaps is indexed by objCount, which counts only instances that passed
                        // the class check above.
                        using (Image image = new Image(solutionResult.HeatMaps[objCount]))
                        {
                            using (Region newMaskRegion = new Region())
                            {
                                SELRIREN.ThresholdToRegion(image, null, +1, null, 0, newMaskRegion);
                                if (region != null)
                                {
                                    using (Region intersectedRegion = new Region())
                                    {
                                        SELRIREN.RegionIntersection(newMaskRegion, region, intersectedRegion);
                                        // The thresholded mask is replaced by its overlap with the
                                        // ROI region rendered above.
                                        newMaskRegion.Reset(intersectedRegion);
                                    }
                                }
                                // An instance whose mask has nothing left inside the ROI is
                                // dropped, but objCount still advances for it.
                                if (newMaskRegion.Size > 0)
                                {
                                    obj.BoundingRectangle = roi;
                                    obj.Mask = new RoiShape();
                                    obj.Mask.Set(newMaskRegion);
                                    obj.Score = instance.Score;
                                    PredictedObjects[elementIndex].Objects.Add(obj);
                                }
                            }
                        }
                        objCount++;
                    }
                }
            }
        }
        /// <summary>
        /// Draws the thumbnail with the element's masks, treating the first object as current; with
        /// no element data it passes null regions.
        /// </summary>
        public override System.Drawing.Image RenderThumbnail(TrainingElement element, Region roi)
        {
            List<MarkedRegion> markedRegions=null;

            try
            {
                int tempIndex = Elements.IndexOf(element);
                if (tempIndex != -1 && ActualObjects.Count > 0)
                {

                    var data = ActualObjects[tempIndex];
                    if (data.Objects.Any())
                    {
                        CreateMarkedRegionsFromObjects(element, data.Objects[0] as ObjectMask, out MarkedRegion current, out markedRegions);
                        // The current region is added to the list so the finally block disposes it
                        // along with the per-class regions.
                        markedRegions.Add(current);
                    }
                }
                return TrainingConfig.DrawThumbnailRegions(element.ThumbnailImageBase, roi, markedRegions);
            }
            finally
            {
                // zwalnianie caego bufora 
                if (markedRegions != null)
                    foreach (var m in markedRegions)
                        m.Dispose();
            }
        }

        /// <summary>
        /// Pairs ground truth from the last training with predictions at the element's position in
        /// Elements; elements that took no part in the last training are skipped.
        /// </summary>
        protected override AveragePrecisionResults ComputeOverallMeanAveragePrecision(IEnumerable<TrainingElement> elements)
        {
            // Precision is computed per trained class, identified by name in TrainedClasses order.
            InstanceSegmentationStatsUtils statsUtils = new InstanceSegmentationStatsUtils(TrainedClasses.Select(c => c.Name).ToList());
            var imageObjectsPairList = elements
                    .Select(el => LastTrainedObjects.FindIndex(o => o.Element == el))
                    .Where(index => index > -1)
                    .Select(index =>
                    {
                        // Cast throws if any object is not an ObjectMask.
                        var groundTruths = LastTrainedObjects[index].Objects.Cast<ObjectMask>().ToList();
                        var predictedBoxes = PredictedObjects[Elements.IndexOf(LastTrainedObjects[index].Element)].Objects.Cast<ObjectMask>().ToList();
                        return new ObjectDetectionStatsUtils<ObjectMask>.ImageObjects() { GroundTruthObjects = groundTruths, PredictedObjects = predictedBoxes };
                    }).ToList();     
            return statsUtils.ComputeMeanAveragePrecision(imageObjectsPairList);
        }
        /// <summary>
        /// Computes precision for one element against its last-trained ground truth and stores it
        /// on that snapshot, where GetElementStatistics reads it.
        /// </summary>
        protected override void ComputeMeanAveragePrecision(TrainingElement element)
        {
            if (element == null)
                return;
            var elementIndex = Elements.IndexOf(element);
            // Elements that are not in Elements or took no part in the last training keep no
            // per-element precision.
            if (elementIndex == -1)
                return;
            var lastTrained = LastTrainedObjects.FirstOrDefault(o => o.Element == element);
            if (lastTrained == null)
                return;
            var groundTruths = lastTrained.Objects.Cast<ObjectMask>().ToList();
            var predictedBoxes = PredictedObjects[elementIndex].Objects.Cast<ObjectMask>().ToList();
            var stats = new InstanceSegmentationStatsUtils(TrainedClasses.Select(c => c.Name).ToList());
            var imageObjectsPairList = new List<ObjectDetectionStatsUtils<ObjectMask>.ImageObjects>() { new ObjectDetectionStatsUtils<ObjectMask>.ImageObjects()
            { GroundTruthObjects = groundTruths, PredictedObjects = predictedBoxes} };
            lastTrained.MeanAveragePrecision = stats.ComputeMeanAveragePrecision(imageObjectsPairList);
        }
        /// <summary>
        /// Stored precision results are cleared before the class is added.
        /// </summary>
        public override void AddClass(TrainingClass _class)
        {
            CleanMeanAveragePrecision();
            base.AddClass(_class);
        }
        /// <summary>
        /// Selects the element's first object (with the flag set to false, unlike the true used in
        /// Setup), or clears the displayed regions when there is none.
        /// </summary>
        internal override void BeforeElementChanged(TrainingElement element)
        {
            base.BeforeElementChanged(element);
            var data = element == null ? null : ActualObjects[Elements.IndexOf(element)];
            if (data == null || data.Objects.Count == 0)
            {
                Controller.ShowMarkedRegions(new List<MarkedRegion>(), null);
                return;
            }
            var currentObject = data.Objects[0] as ObjectMask;
            Controller.SelectObject(currentObject, false);
        }

        /// <summary>
        /// Reports the largest number of objects on any one element; with no elements the value
        /// stays at its default.
        /// </summary>
        public override GeneralStatistics GetGeneralStatistics()
        {
            InstanceSegmentationGeneralConfig result = new InstanceSegmentationGeneralConfig();
            if (ActualObjects.Any())
                result.MaximalObjectsCountOnSingleImage = ActualObjects.Max(ao => ao.Objects.Count);

            return result;
        }

        /// <summary>
        /// Adds one mask object per imported region; the return value is false both when data is
        /// not ImageWithRegions and after objects are added.
        /// </summary>
        public override bool ImportElementData(TrainingElement element, IImageWithElementData associatedData, bool alreadyLoaded, ref List<string> errors, ref List<string> warnings, ref bool anyElementChanged)
        {
            base.ImportElementData(element, associatedData, alreadyLoaded, ref errors, ref warnings, ref anyElementChanged);

            ImageWithRegions data = associatedData as ImageWithRegions;
            if (data == null)
                return false;
            for (var i = 0; i < data.Classes.Count; i++)
            {
                // Regions and Classes are parallel lists: region i belongs to class name i, as
                // built by ImportAnnotations.
                var objData = new ObjectMaskData() { Region = data.Regions[i] };
                var currClass = FindClassByName(data.Classes[i]);
                this.AddNewObject(element, currClass, objData);
            }
            return false;
        }

        /// <summary>
        /// Converts every shape of every set into a region at the image's size and records its
        /// class name at the same index.
        /// </summary>
        internal override IImageWithElementData[] ImportAnnotations(List<IShapesSet> shapesSets, string fileName)
        {
            ImageWithRegions imageWithRegions = new ImageWithRegions(fileName);
            var imageSize = ImageHelpers.LoadImageSize(fileName);

            foreach (var shapeSet in shapesSets)
                foreach (var shape in shapeSet.Shapes)
                {
                    var region = shape.GetRegion(imageSize.Width, imageSize.Height);
                    imageWithRegions.Regions.Add(region);
                    imageWithRegions.Classes.Add(shapeSet.ClassName);
                }
            return new ImageWithRegions[] { imageWithRegions };
        }

        /// <summary>
        /// Accepts only shapes whose compatibility flags include Raster.
        /// </summary>
        internal override bool IsShapeCompatible(IImportedShape s)
        {
            return (s.ShapeCompatibility & ShapeCompatibility.Raster) != 0;
        }
        /// <summary>
        /// Gives each manually added element one mask object of the current class, with a region
        /// sized to the image, then refreshes the view.
        /// </summary>
        internal override void InitManualyAddedElements(List<TrainingElement> elements)
        {
            foreach (var element in elements)
                AddNewObject(element, CurrentClass, new ObjectMaskData() { Region = new Region(element.ImageSize.Width, element.ImageSize.Height) });
            Controller.UpdateCurrentView();
        }

        /// <summary>
        /// Replaces the list's contents with one annotation holding a segmentation per mask.
        /// </summary>
        internal override void ExportAnnotations(TrainingElement element, List<IAnnotation> zillinAnnotations)
        {
            zillinAnnotations.Clear();
            var zillinAnnotation = new ZillinAnnotation();
            var objectsToExport = ActualObjects.First(m => m.Element == element).Objects.OfType<ObjectMask>().ToList();
            // Grouping by class puts same-class masks next to each other in the output; the
            // per-mask content is unchanged.
            foreach (var classGroup in objectsToExport.GroupBy(o => o.Class))
                foreach (var objectMask in classGroup)
                {
                    ZillinSegmentation zillinSegmentation = new ZillinSegmentation();
                    zillinSegmentation.ClassName = classGroup.Key.Name;
                    using (var region = new Region())
                    {
                        // The mask is rendered at the element's image size before being serialised
                        // to a string.
                        objectMask.Mask.Render(element.ImageSize.Width, element.ImageSize.Height, region);
                        zillinSegmentation.Selection = ShapesFactory.SerializeToString(region);
                    }
                    zillinAnnotation.Segmentation.Add(zillinSegmentation);
                }
            zillinAnnotations.Add(zillinAnnotation);
        }
        protected override void InitTrainingElement(TrainingElement element)
        {
            element.Statistics = new InstanceSegmentationConfigStatistics();
        }

        public override void AppendSolutionRequest(XmlElement root)
        {
            base.AppendSolutionRequest(root);
        }

        /// <summary>
        /// This workflow provides no annotations here; the list returned is always empty.
        /// </summary>
        internal override List<SerializedAnnotation> GetLocomotiveAnnotations(TrainingElement element)
        {
            return new List<SerializedAnnotation>();
        }

        /// <summary>
        /// Supplies an ISParameters instance as the default parameter set.
        /// </summary>
        internal override DLBaseParameter GetDefaltParameter()
        {
            return new ISParameters();
        }
    }
}
