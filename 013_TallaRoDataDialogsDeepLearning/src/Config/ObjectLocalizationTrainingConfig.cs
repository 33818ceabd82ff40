/*
 * Holds the settings and per-image data for a training task that marks objects with rotated
 * rectangles, each tagged with a class. Elements, ActualObjects and PredictedObjects are read at
 * the same position for an image, while LastTrainedObjects is searched by element. Inference
 * answers, either text lines or typed score and rectangle arrays, replace an image's predictions.
 * Mean average precision then compares those predictions with the last trained annotations. The
 * rest converts rectangles to and from import, export and serialized annotations, checks data
 * before training and draws thumbnails. MarkedRegion stores a region as base64 text,
 * deflate-compressed when the text starts with '@'.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using BravaRex;
using TallaRo.Data.Dialogs.DeepLearning.Importers;
using TallaRo.Data.Dialogs.DeepLearning.Importers.Zillin;
using BravaRexKit;
using TallaRo.Data.Dialogs.DeepLearning.Windows.Parameters;
using Image = System.Drawing.Image;
using Region = BravaRex.Region;
using Path = System.IO.Path;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    [XmlRoot("Configuration")]
    public class ObjectLocalizationTrainingConfig : TrainingConfigWithObjects
    {
        public int DetailLevel { get; set; } = 3;

        /// <summary>
        /// The facade and GetCurrentFlavor hand out this same instance, so edits made through the
        /// property facade end up in the serialized configuration.
        /// </summary>
        public ObjectLocalizationFlavor1 Flavor1 { get; set; } = new ObjectLocalizationFlavor1();


        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to load this configuration.
        /// </summary>
        public ObjectLocalizationTrainingConfig()
        { }

        public override string EditorName => Translator.Tr("Locate Objects");

        public override bool DifferentImageSizesAllowed => true; //because of ROIs

        public override bool UsesHeatmaps => false;

        public override ScoreType ScoreType => ScoreType.Error;

        public override PropertyFacade GetPropertiesFacade()
        {
            return new ObjectLocalizationFlavor1Facade(this, Flavor1);
        }

        internal override IFlavor GetCurrentFlavor()
        {
            return Flavor1;
        }

        public override void ShowObjectInEditor(TrainingElement element, TrainingObject currentObject)
        { }

        public override void UpdateObject(TrainingElement element, TrainingObject @object, TrainingObjectData newData)
        {
            @object.InitFromTrainingObjectData(newData); //nothing to discard here
        }

        /// <summary>
        /// The base class calls this for new objects, so every annotation here is a
        /// RectangleObject; the Cast&lt;RectangleObject&gt;() calls below throw
        /// InvalidCastException on any other type.
        /// </summary>
        protected override TrainingObject CreateNewObject()
        {
            return new RectangleObject();
        }

        protected override void InitTrainingElement(TrainingElement element)
        {
            element.Statistics = new ObjectLocalzationElementConfigStatistics();
        }

        /// <summary>
        /// Directory.CreateDirectory does nothing if RoisDir already exists, so a repeated deploy
        /// does not fail here.
        /// </summary>
        protected override void PrepareDeploy()
        {
            Directory.CreateDirectory(RoisDir);
        }

        /// <summary>
        /// Each answer line is split on ';': tokens 0 to 4 are X, Y, angle, width and height, token
        /// 5 is the class name and token 6 the score. Coordinates are taken relative to the ROI
        /// bounding box and shifted into image coordinates.
        /// </summary>
        internal void ParseSolvingResults(TrainingElement element, SolutionRequestAnswer requestAnswer, SolutionResultData solutionResult)
        {
            int elementIndex = Elements.FindIndex(e => e == element);
            // An element that is not in Elements has no prediction slot, so it is ignored.
            if (elementIndex == -1)
                return;

            // Clearing first makes each call replace the element's predictions instead of adding
            // to them.
            PredictedObjects[elementIndex].Objects.Clear();

            Box box;
            box = default(Box);
            using (var roiShape = new Region())
            {
                // The ROI is rendered at full image size, so the bounding box gives the offset of
                // the ROI in image pixels.
                element.Roi.Render(element.ImageSize.Width, element.ImageSize.Height, roiShape);
                SELRIREN.RegionBoundingBox(roiShape, ref box);
            }

            foreach (string answer in solutionResult.Answer.Rectangles)
            {
                try
                {
                    var tokens = answer.Split(';');
                    // InvariantCulture makes '.' the decimal separator whatever the UI culture is.
                    // A line with fewer than seven tokens throws and goes to the catch below.
                    var values = tokens.Take(5).Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                    var rect = new Rectangle2D(values[0], values[1], values[2], values[3], values[4]);
                    // A class name that is not among the trained classes yields TrainingClass.None
                    // instead of failing.
                    var cls = FindTrainedClassByName(tokens[5]) ?? TrainingClass.None;
                    var score = float.Parse(tokens[6], CultureInfo.InvariantCulture);


                    Rectangle2D calculatedRect = rect;
                    // The rectangle is read back from a RectangleObject's Rectangle property, and
                    // that value is the one offset below.
                    calculatedRect = new RectangleObject
                    {
                        Score = score,
                        Class = cls,
                        Rectangle = calculatedRect
                    }.Rectangle;

                    var rectangle = calculatedRect;
                    // Only the origin moves; angle, width and height stay the same. Example:
                    // "10;20;0;30;40;A;0.9" with an ROI box at (100,50) gives origin (110,70),
                    // size 30 by 40.
                    calculatedRect = new Rectangle2D(new Point2D(rectangle.X + box.X, rectangle.Y + box.Y), rectangle.Angle, rectangle.Width, rectangle.Height);
                    PredictedObjects[elementIndex].Objects.Add(new RectangleObject
                    {
                        Score = score,
                        Class = cls,
                        Rectangle = calculatedRect
                    });
                }
                catch (Exception e)
                {
                    // In trunk builds a bad line shows a message and is rethrown, which stops the
                    // loop. Otherwise the line is skipped silently and the rest are still parsed.
                    if (VersionInformation.IsTrunk)
                    {
                        ShowMessageBox("Error", e.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the statistics shown for one image. Ground truth and predictions are read at the
        /// element's position in Elements. Trained objects and per-image precision come from the
        /// matching LastTrainedObjects entry.
        /// </summary>
        public override ElementStatistics GetElementStatistics(TrainingElement element)
        {
            var stats = new ObjectLocalizationElementStatistics();
            var elementIndex = Elements.IndexOf(element);
            // An unknown element gets empty statistics instead of an index error.
            if (elementIndex == -1)
                return stats;

            stats.Computed = element.Statistics.Computed;
            var lastTrainingObject = LastTrainedObjects.FirstOrDefault(to => to.Element == element);
            if (lastTrainingObject != null)
                stats.AveragePrecisionResults = lastTrainingObject.MeanAveragePrecision;

            stats.OverallAveragePrecisionResults = AveragePrecision;

            // ToList makes new lists, so a later Clear of PredictedObjects does not empty
            // statistics already handed out.
            stats.Masks = ActualObjects[elementIndex].Objects.ToList();
            stats.Results = PredictedObjects[elementIndex].Objects.ToList();
            stats.Classes = TrainedClasses;

            var lastTrained = LastTrainedObjects.FirstOrDefault(lto => lto.Element == element);
            if (lastTrained != null)
                stats.Trained = lastTrained.Objects.OfType<RectangleObject>().ToList();

            return stats;
        }

        protected override AveragePrecisionResults ComputeOverallMeanAveragePrecision(IEnumerable<TrainingElement> elements)
        {
            // Only trained class names are passed in, so predictions for classes added after
            // training fall outside the metric's class list.
            var statsUtils = new ObjectLocalizationStatsUtils(TrainedClasses.Select(c => c.Name).ToList());

            // Elements with no last-trained entry are left out. Ground truth is looked up by
            // element, and predictions by the element's position in Elements.
            List<ObjectDetectionStatsUtils<RectangleObject>.ImageObjects> imageObjects = elements
                .Select(el => new { Trained = LastTrainedObjects.FirstOrDefault(o => o.Element == el), PredictedIndex = Elements.IndexOf(el) })
                .Where(x => x.Trained != null && x.PredictedIndex > -1)
                .Select(x =>
                {
                    // Ground truth comes from the last trained annotations, not the current ones,
                    // so edits made since training do not affect the score.
                    var groundTruth = x.Trained.Objects.Cast<RectangleObject>().ToList();
                    var predicted = PredictedObjects[x.PredictedIndex].Objects.Cast<RectangleObject>().ToList();

                    return new ObjectDetectionStatsUtils<RectangleObject>.ImageObjects
                    {
                        GroundTruthObjects = groundTruth,
                        PredictedObjects = predicted
                    };
                }).ToList();

            return statsUtils.ComputeMeanAveragePrecision(imageObjects);
        }

        /// <summary>
        /// Computes mean average precision for a single image and stores it on that image's
        /// LastTrainedObjects entry, where GetElementStatistics reads it.
        /// </summary>
        protected override void ComputeMeanAveragePrecision(TrainingElement element)
        {
            // A null element, an element not in Elements, or one with no last-trained entry leaves
            // the stored value unchanged.
            if (element == null)
                return;

            var elementIndex = Elements.IndexOf(element);
            if (elementIndex == -1)
                return;

            // LastTrainedObjects may be shorter than Elements or in another order, so its entry
            // is looked up by element.
            var lastTrained = LastTrainedObjects.FirstOrDefault(o => o.Element == element);
            if (lastTrained == null)
                return;

            List<RectangleObject> groundTruth = lastTrained.Objects.Cast<RectangleObject>().ToList();
            List<RectangleObject> predicted = PredictedObjects[elementIndex].Objects.Cast<RectangleObject>().ToList();

            var statsUtils = new ObjectLocalizationStatsUtils(TrainedClasses.Select(c => c.Name).ToList());

            // A one-item list is passed so the same multi-image routine as the overall metric can
            // score just this image.
            List<ObjectDetectionStatsUtils<RectangleObject>.ImageObjects> imageObjects = new List<ObjectDetectionStatsUtils<RectangleObject>.ImageObjects>
            {
                new ObjectDetectionStatsUtils<RectangleObject>.ImageObjects
                {
                    GroundTruthObjects = groundTruth,
                    PredictedObjects = predicted
                },
            };

            lastTrained.MeanAveragePrecision = statsUtils.ComputeMeanAveragePrecision(imageObjects);
        }

        internal override bool IsShapeCompatible(IImportedShape s)
        {
            // Only shapes that can be read as rectangles are accepted for import.
            return s.IsCompatible(ShapeCompatibility.Rectangle);
        }

        /// <summary>
        /// Fills the caller's list with at most one annotation for the element, holding one
        /// segmentation for each rectangle with its class name and serialized rectangle.
        /// </summary>
        internal override void ExportAnnotations(TrainingElement element, List<IAnnotation> zillinAnnotations)
        {
            // The list is cleared before the lookup, so an element without objects leaves the
            // caller with an empty list.
            zillinAnnotations.Clear();

            var zillinAnnotation = new ZillinAnnotation();

            var actualObjects = ActualObjects.FirstOrDefault(o => o.Element == element);
            if (actualObjects == null)
                return;
            foreach (var actualObject in actualObjects.Objects.OfType<RectangleObject>())
            {
                ZillinSegmentation segmentation = new ZillinSegmentation();
                segmentation.ClassName = actualObject.Class.Name;
                segmentation.Selection = ShapesFactory.SerializeToString(actualObject.Rectangle);
                zillinAnnotation.Segmentation.Add(segmentation);
            }

            zillinAnnotations.Add(zillinAnnotation);
        }

        /// <summary>
        /// Puts all shapes of all sets for one file into one ImageWithRectangles, each shape tagged
        /// with its set's class.
        /// </summary>
        internal override IImageWithElementData[] ImportAnnotations(List<IShapesSet> shapesSets, string fileName)
        {
            var data = new ImageWithRectangles(fileName);

            foreach (var shapesSet in shapesSets)
            {
                var trainingClass = FindClassByName(shapesSet.ClassName);
                foreach (var shape in shapesSet.Shapes)
                {
                    var entry = new RectangleObjectData();

                    var rectangle = Rectangle2D.Default;
                    // Shapes that are not rectangle-compatible are kept as Rectangle2D.Default
                    // instead of being dropped, so the object count matches the shape count.
                    if (shape.IsCompatible(ShapeCompatibility.Rectangle))
                        rectangle = shape.GetRectangle();
                    entry.Rectangle = rectangle;
                    data.AddObject(entry, trainingClass);
                }
            }
            return new IImageWithElementData[] { data };
        }

        /// <summary>
        /// The base import always runs first and its result is ignored. This returns true only when
        /// at least one rectangle was added; data of any other type returns false.
        /// </summary>
        public override bool ImportElementData(TrainingElement element, IImageWithElementData associatedData, bool alreadyLoaded, ref List<string> errors,
            ref List<string> warnings, ref bool anyElementChanged)
        {
            base.ImportElementData(element, associatedData, alreadyLoaded, ref errors, ref warnings, ref anyElementChanged);
            var imageWithRectangles = associatedData as ImageWithRectangles;
            if (imageWithRectangles == null)
                return false;

            bool dataUpdated = false;
            foreach (var o in imageWithRectangles.ObjectsList)
            {
                AddNewObject(element, o.Class, o.Data);
                dataUpdated = true;
            }

            if (dataUpdated)
            {
                // The thumbnail is redrawn only when objects were added, since it shows the
                // rectangles.
                UpdateThumbnail(element);
            }
            return dataUpdated;
        }

        /// <summary>
        /// Returns a new image either way. When there is nothing to draw, it returns a clone of the
        /// thumbnail, so the caller can dispose the result without touching the source.
        /// </summary>
        public static Image DrawRectangles(TrainingElement element, Image thumbnail, Region roi, IEnumerable<RectangleObject> objects)
        {
            Rectangle2D rectangle = default;
            // Rectangles with zero width or height count as nothing to draw, but they are still
            // drawn when an ROI is present.
            if (objects == null || objects.All(o => o.Rectangle.Width == 0 || o.Rectangle.Height == 0))
            {
                if (roi.Empty)
                    return (Image)thumbnail.Clone();
            }

            DrawingStyle rectangleDrawingStyle = new DrawingStyle
            {
                Filled = false,
                Thickness = 1,
            };

            // The thumbnail must be a Bitmap; any other Image type makes this cast throw
            // InvalidCastException.
            using (var image = new BravaRex.Image((Bitmap)thumbnail))
            {
                if (!roi.Empty)
                {
                    using (var outsideRoi = new Region())
                    {
                        // The ROI is in image coordinates, so it is resized to the thumbnail size
                        // before shading.
                        SELRIREN.ResizeRegion(roi, thumbnail.Width, thumbnail.Height, outsideRoi);
                        SELRIREN.DrawRegion(image, outsideRoi, Pixel.Black, 0.25f);

                        using (var outlinePaths = new SafeList<BravaRex.Path>())
                        {
                            // Each exterior contour is drawn black at thickness 2 and then white
                            // at thickness 1, so the outline stands out on both light and dark
                            // images.
                            SELRIREN.RegionContours(outsideRoi, RegionContourMode.Exterior, RegionConnectivity.EightDirections, outlinePaths);
                            foreach (BravaRex.Path path in outlinePaths)
                            {
                                SELRIREN.DrawPath(image, path, Pixel.Black, new DrawingStyle { Filled = false, Thickness = 2 });
                                SELRIREN.DrawPath(image, path, Pixel.White, rectangleDrawingStyle);
                            }
                        }
                    }
                }

                if (objects != null && objects.Any())
                {
                    // The same factor, based on width only, scales both axes. Example: for a 4000
                    // px wide image and a 200 px thumbnail the factor is 0.05, so a rectangle at
                    // (1000,500) that is 400 wide becomes (50,25) and 20 wide.
                    float scale = (float)thumbnail.Width / element.ImageSize.Width;
                    foreach (var rectangleObject in objects)
                    {
                        // Scaling is about (0,0), so the origin is scaled together with the size.
                        SELRIREN.RescaleRectangle(rectangleObject.Rectangle, new Point2D(0, 0), scale, false, ref rectangle);
                        // The outline color comes from the object's class, so each class is drawn
                        // in its own color.
                        SELRIREN.DrawRectangle(image, rectangle, null, new Pixel(rectangleObject.Class.AsColor), rectangleDrawingStyle);
                    }
                }

                return image.CreateBitmap();
            }
        }

        public override Image RenderThumbnail(TrainingElement element, Region roi)
        {
            // Returns null for an element with no annotation entry, so callers must handle a
            // missing thumbnail.
            var obj = ActualObjects.FirstOrDefault(o => o.Element == element);
            if (obj == null)
                return null;

            return DrawRectangles(element, element.ThumbnailImageBase, roi, obj.Objects.OfType<RectangleObject>());
        }

        /// <summary>
        /// Stops at the first problem it finds and reports it to the controller.
        /// </summary>
        public override bool CheckTrainingPreconditions(ref TrainingElement problematicElement)
        {
            if (!base.CheckTrainingPreconditions(ref problematicElement))
                return false;

            var classList = new List<TrainingClass>();
            foreach (var p in ActualObjects)
            {
                // Distinct counts a class once per image. For example, class A marked three times
                // on one image counts 1 and fails the check below.
                var elementClasses = p.Objects.Select(o => o.Class).Distinct().ToArray();
                classList.AddRange(elementClasses);
            }

            // Every configured class is checked, so a class with no marks at all also fails.
            foreach (var @class in Classes)
            {
                var classCount = classList.Count(c => c == @class);
                if (classCount < 2)
                {
                    Controller.ReportPreconditionProblem(
                        Translator.Tr("Not enough instances of class"),
                        Translator.Tr("Class '{0}' instances must be marked on at least two images.", @class.Name));
                    return false;
                }
            }

            Rectangle2D elementRect = Rectangle2D.Default;
            Point2D center = default;

            foreach (var actualObjects in ActualObjects)
            {
                var size = actualObjects.Element.ImageSize;
                // The image bounds are an unrotated rectangle from (0,0) with the image's width
                // and height.
                elementRect = new Rectangle2D(0f, 0f, 0f, size.Width, size.Height);
                foreach (var rectangle in actualObjects.Objects.OfType<RectangleObject>())
                {
                    // Only the rectangle's center is tested, so a rectangle may extend past the
                    // image border as long as its center is inside.
                    SELRIREN.RectangleCharacteristicPoint(rectangle.Rectangle, Anchor2D.MiddleCenter, ref center);
                    SELRIREN.TestPointInRectangle(center, elementRect, out var res);
                    if (res == false)
                    {
                        Controller.ReportPreconditionProblem(
                             Translator.Tr("Rectangle center is not contained by image"),
                        Translator.Tr("Each annotated rectangle center must be contained in training image dimensions.")
                        );
                        return false;
                    }
                }
            }

            return true;
        }

        public override void ExportElement(string destinationDirectory, TrainingElement element, bool removeHash)
        {
            // Only the image file is copied; annotations are not written here. File.Copy without
            // overwrite throws if the target name already exists.
            File.Copy(element.FullPath, Path.Combine(destinationDirectory, element.GetExportedName(removeHash)));
        }

        /// <summary>
        /// Finds the first annotated object on the element with the same class name as
        /// pair.RectangleObject. It crops the image to that rectangle, extracts edges into
        /// pair.Paths and records the rectangle's size in pair.Size.
        /// </summary>
        public void GetTemplateEdges(TrainingElement element, PathsSizePair pair)
        {
            if (element == null)
                return;
            TrainingElementObjects obj = ActualObjects.FirstOrDefault(ao => ao.Element == element);
            if (obj == null)
                return;
            if (!obj.Objects.Any())
                return;

            // First throws if the element has objects but none of the requested class, so a match
            // is a precondition here.
            var rect = obj.Objects.Where(o => o.Class.Name == pair.RectangleObject.Class.Name).First() as RectangleObject;
            // This is a reference comparison: when the match is the pair's own object, the pair is
            // left unchanged.
            if (rect == pair.RectangleObject)
                return;
            if (rect == null)
                return;

            using (var img = Controller.LoadImage(element.FullPath))
            using (var croppedImg = new BravaRex.Image())
            {
                SELRIREN.CropImageToRectangle(img, rect.Rectangle, CropScaleMode.CropOnly, InterpolationMethod.Bilinear, 0.0f, Pixel.Black, croppedImg);
                SELRIREN.FindEdges_Simple_Internal(croppedImg, 1, 15, croppedImg.Width / 10, pair.Paths);
                pair.Size = new SizeF(rect.Rectangle.Width, rect.Rectangle.Height);
            }
        }

        /// <summary>
        /// Returns one annotation for each configured class in Classes order, with an empty
        /// rectangle array for classes not marked on this element.
        /// </summary>
        internal override List<SerializedAnnotation> GetLocomotiveAnnotations(TrainingElement element)
        {
            var serializedAnnotations = new List<SerializedAnnotation>();

            foreach (string className in Classes.Select(c => c.Name))
            {
                var serializedClassAnnotation = new SerializedAnnotation();
                var rectangle2DAnnotation = new Rectangle2DArrayAnnotation();
                serializedClassAnnotation.Annotation = rectangle2DAnnotation;
                serializedClassAnnotation.Class = className;
                serializedAnnotations.Add(serializedClassAnnotation);

                var actualObjects = ActualObjects.FirstOrDefault(ao => ao.Element == element);
                if (actualObjects != null && actualObjects.Objects.Any())
                {
                    foreach (var obj in actualObjects.Objects.OfType<RectangleObject>().Where(o => o.Class.Name == className))
                    {
                        rectangle2DAnnotation.Rectangles.Add(obj.Rectangle);
                    }
                }
            }


            return serializedAnnotations;
        }

        /// <summary>
        /// The attributes declare the named arrays the inference output provides. This overload
        /// reads "scores" and "rectangles" for each class group and pairs them by position.
        /// </summary>
        [InferenceOutputContractAttribute("scores", "DoubleArray", false)]
        [InferenceOutputContractAttribute("classes", "StringArray", false)]
        [InferenceOutputContractAttribute("rectangles", "StringArray", false)]
        internal override void ParseSolvingResults(TrainingElement element, List<BravaRex.Image> heatmaps, Locomotive.CommunicationProtocol.ResponseInferRaw answer)
        {
            // The base class parses the answer first; the element's predictions are then rebuilt
            // from scratch.
            base.ParseSolvingResults(element, heatmaps, answer);

            int elementIndex = Elements.FindIndex(e => e == element);
            if (elementIndex == -1)
                return;

            PredictedObjects[elementIndex].Objects.Clear();


            foreach (var group in answer.Annotations.GroupBy(a => a.ClassName.Name))
            {
                // A class group that lacks either array adds no predictions.
                var a1 = group.FirstOrDefault(a => a.Name == "scores");
                var a2 = group.FirstOrDefault(a => a.Name == "rectangles");
                if (a1 != null && a2 != null)
                {
                    // A length mismatch throws after the clear, so classes handled before it keep
                    // their predictions and the rest get none.
                    if (a1.DoubleArray.DoubleArray_.Count != a2.Rectangle2DArray.Rectangles.Count)
                        throw new Exception("Result elements count mismatch");
                    // First throws if the answer names a class that is not configured.
                    var cls = Classes.First(c => c.Name == group.Key);
                    int index = 0;
                    // Example: scores [0.9, 0.4] with two rectangles give two objects, each with
                    // the rectangle at the same index.
                    foreach (var score in a1.DoubleArray.DoubleArray_)
                    {
                        var rectangleObject = new RectangleObject();
                        rectangleObject.Score = (float)score;
                        rectangleObject.Class = cls;
                        var rect = a2.Rectangle2DArray.Rectangles[index];
                        // The values are narrowed to float because RectangleObject stores an
                        // BravaRex.Rectangle2D.
                        rectangleObject.Rectangle = new BravaRex.Rectangle2D((float)rect.Origin.X, (float)rect.Origin.Y, (float)rect.Angle, (float)rect.Width, (float)rect.Height);
                        PredictedObjects[elementIndex].Objects.Add(rectangleObject);
                        index++;
                    }
                }
            }
        }

        internal override DLBaseParameter GetDefaltParameter()
        {
            return new LRParameters();
        }
    }

    public class PropertyChangedResult
    {
        public bool ReloadFacade { get; set; }
    }

    /// <summary>
    /// Serializes a region and its class name as XML. The region object is ignored by the
    /// serializer and travels as the Value string, while Class is set by the code that uses it.
    /// Disposing the instance releases the region.
    /// </summary>
    public class MarkedRegion : IDisposable
    {
        [XmlIgnore]
        public Region Region;
        public string ClassName;
        /// <summary>
        /// string representation of region
        /// </summary>
        public string Value
        {
            get
            {
                // The text is the region's bytes compressed with deflate and base64-encoded, with
                // '@' in front to mark the compressed form.
                byte[] bytes = BravaRex.Amr.Convert.ToBytes(Region, true);
                using (var output = new MemoryStream())
                {
                    using (var deflate = new DeflateStream(output, CompressionMode.Compress))
                    {
                        deflate.Write(bytes, 0, bytes.Length);
                        // Closing the deflate stream writes its last block into output before
                        // ToArray reads it; without that the data would be cut short.
                        // MemoryStream.ToArray still works after the stream is closed.
                        deflate.Close();
                    }
                    return "@" + Convert.ToBase64String(output.ToArray());
                }
            }
            set
            {
                // Text without the '@' mark is read as uncompressed base64, so both forms load.
                if (!value.StartsWith("@"))
                {
                    Region = BravaRex.Amr.Convert.ToRegion(Convert.FromBase64String(value), true);
                    return;
                }
                using (var input = new MemoryStream(Convert.FromBase64String(value.Substring(1))))
                using (var deflate = new DeflateStream(input, CompressionMode.Decompress))
                using (var output = new MemoryStream())
                {
                    deflate.CopyTo(output);
                    Region = BravaRex.Amr.Convert.ToRegion(output.GetBuffer(), true);
                }
            }
        }

        [XmlIgnore]
        public TrainingClass Class;

        public void Dispose()
        {
            // A MarkedRegion whose Region was never set can still be disposed.
            Region?.Dispose();
        }
    }
}
