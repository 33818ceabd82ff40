/*
 * Holds a deep-learning training configuration: the training images (elements), their classes,
 * ROIs and results, and the folder layout under FullLocationDir for source images, working files,
 * heatmaps and versioned models. Concrete subclasses, picked per TrainingMode by
 * ConfigurationFactory, fill in the abstract and virtual hooks (element setup, heatmap paths,
 * scoring, per-element deploy), while this base runs the shared flows: importing and
 * de-duplicating images, removing elements and classes, parallel deploy behind a progress dialog,
 * thumbnail and heatmap rendering, and project, data and result export. Loading goes through
 * DeserializeConfig, which upgrades the raw XML step by step to VERSION before deserializing, and
 * Initialize must then attach the controller, folders, parent links and ThumbsManager. Saving
 * marks every element as stored and converts references to keys before XmlSerializer writes the
 * file.
 */
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.Data.Dialogs.DeepLearning.Importers;
using TallaRo.Data.Dialogs.DeepLearning.Importers.Zillin;
using TallaRo.Data.Dialogs.DeepLearning.Windows;
using TallaRo.Data.Dialogs.DeepLearning.Windows.Parameters;
using TallaRo.DeepLearning.Communication.Requests;
using TallaRo.GridSearch;
using BravaRex;
using BravaRexKit;
using Common;
using ZENLEVIO.Common;
using ZENLEVIO.Forms;
using Google.Protobuf;
using Locomotive.CommunicationProtocol;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Image = BravaRex.Image;
using Region = BravaRex.Region;
using Size = System.Drawing.Size;
using Path = System.IO.Path;
using Rectangle2D = BravaRex.Rectangle2D;
using IOException = System.IO.IOException;

namespace TallaRo.Data.Dialogs.DeepLearning.Config {
    /// <summary>
    /// The root element is named Configuration, which is what every XPath in
    /// ApplyBackwardCompatibilityTool starts from ('/Configuration/...'). Members not marked
    /// XmlIgnore can be written by XmlSerializer into this file.
    /// </summary>
    [XmlRoot("Configuration")]
    public abstract class TrainingConfig: DirectoryBasedConfig, IElementsProvider, IDisposable {
        /// <summary>
        /// Current configuration format number. The constructor stamps it on new configs; on load,
        /// files with a lower Version run the upgrade blocks in ApplyBackwardCompatibilityTool and
        /// files with a higher one are rejected.
        /// </summary>
        protected static readonly int VERSION = 1000;

        /// <summary>
        /// XmlIgnore keeps this fixed 140x120 size out of the saved configuration; being readonly
        /// it is the same for every instance.
        /// </summary>
        [XmlIgnore]
        public readonly Size ThumbnailSize = new Size(140, 120);

        /// <summary>
        /// All training images in display order. Several entries may point at one image file:
        /// CreatePhonyElement adds copies sharing FileName and FileHash. Parent links are set by
        /// ConvertKeysToReferences, ImportImage and CreatePhonyElement.
        /// </summary>
        public List<TrainingElement> Elements = new List<TrainingElement>();

        /// <summary>
        /// Classes as currently edited; RemoveClass, AddClass and ImportClassesFromZillin change
        /// this list, while the trained snapshot lives in TrainedClasses.
        /// </summary>
        public virtual List<TrainingClass> Classes { get; } = new List<TrainingClass>();

        /// <summary>
        /// Name and colour copies made by StoreTrainedClasses, cleared and rebuilt on each call and
        /// searched by FindTrainedClassByName, so later edits to Classes do not alter it.
        /// </summary>
        public List<TrainingClass> TrainedClasses { get; } = new List<TrainingClass>();

        public AutoMarkingOptions DefaultAutoMarkingOptions;

        /// <summary>
        /// Named element filters; GetFilterStubs joins the Stub of each filter that matches an
        /// element. Exposed to the assembly through Filters.
        /// </summary>
        protected List<ElementFilter> elementFilters = new List<ElementFilter>();
        private TrainingMode mode;
        public string AutomaticTrainingConfig = null;

        /// <summary>
        /// Backing field for CurrentClass; writing it directly would skip the SelectedClassChanged
        /// event.
        /// </summary>
        private TrainingClass currentClass;

        /// <summary>
        /// Set to VERSION by the constructor; on load the XML value has already been rewritten to
        /// VERSION by ApplyBackwardCompatibilityTool before deserialization assigns it.
        /// </summary>
        public int? Version { get; set;  }

        /// <summary>
        /// Passed to ImageHelpers.MakeHeatmapForImage by ColorizeHeatmap; null when never set.
        /// </summary>
        public int? HeatmapVersion { get; set; }

        /// <summary>
        /// Raised once per RemoveElements call, with the list that was passed in, after image files
        /// and heatmaps were handled.
        /// </summary>
        public event Action<List<TrainingElement>> ElementsRemoved;

        /// <summary>
        /// Raised by the CurrentClass setter only when the value is a different object reference;
        /// assigning the same class again raises nothing.
        /// </summary>
        public event Action<TrainingClass> SelectedClassChanged;
        public event Action<TrainingClass> ClassAdded;
        /// <summary>
        /// Prefers TrainedTypeOfSet so test membership reflects the split recorded by
        /// StoreTrainedClasses at the last training; elements never trained fall back to their
        /// current TypeOfSet.
        /// </summary>
        [XmlIgnore]
        internal IEnumerable<TrainingElement> TestElements => Elements.Where(e => (e.TrainedTypeOfSet ?? e.TypeOfSet) == TypeOfSet.Test);

        /// <summary>
        /// Builds a new list on each call, so callers can change it without touching Elements.
        /// </summary>
        public List<IElement> GetElements() {
            return Elements.OfType<IElement>().ToList();
        }

        [XmlIgnore]
        internal List<ElementFilter> Filters => elementFilters;

        /// <summary>
        /// DefaultValue("") lets XmlSerializer leave the node out when the text is empty.
        /// CreatePreprocessedPreview applies it through ImageHelpers.CustomParameters_Preprocess,
        /// and PropertyChanged refreshes the view when it changes.
        /// </summary>
        [DefaultValue("")]
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public string CustomParameters { get; set; } = "";
        /// <summary>
        /// File name of the configuration copy kept in each model version folder; used by
        /// VersionedConfigFile, GetModelsList and the whitelist.
        /// </summary>
        public const string VersionedPluginConfigurationFileName = "trained_config.xml";

        /// <summary>
        /// Stamps the current format so a new config is saved as VERSION, and registers the default
        /// set filters through the virtual InitFilters.
        /// </summary>
        protected TrainingConfig() {
            Version = VERSION;
            UpdateModificationTimeWhenRestoring = true;
            InitFilters();
        }

        public abstract string EditorName { get; }

        protected abstract void PrepareDeploy();

        protected abstract void InitTrainingElement(TrainingElement element);

        protected abstract XmlDocument SerializeTrainingRequest();

        public abstract PropertyFacade GetPropertiesFacade();

        public abstract float? ComputeScore(Func<TrainingElement, bool> filter);

        public abstract void ClearAnnotations(TrainingElement image);

        internal abstract IFlavor GetCurrentFlavor();

        internal abstract List<SerializedAnnotation> GetLocomotiveAnnotations(TrainingElement element);

        internal abstract DLBaseParameter GetDefaltParameter();

        [XmlIgnore]
        internal DeepLearningController Controller { get; set; }

        /// <summary>
        /// Read through IsNewlyCreated; it stays false unless assigned elsewhere in the assembly.
        /// </summary>
        internal bool newlyCreated = false;

        /// <summary>
        /// Must run after deserialization and before anything uses Controller or the folder
        /// properties. Elements are flagged as stored before ConvertKeysToReferences and
        /// PostLoadingModelRestore run, and ThumbsManager is created last, once LocationDir and
        /// WorkingDir are assigned.
        /// </summary>
        internal void Initialize(DeepLearningController controller, string workingDirectory, string modelDirectory, TrainingMode mode) {
            Mode = mode;
            controller.AssignExistingModel(this);
            Controller = controller;
            LocationDir = modelDirectory;
            WorkingDir = workingDirectory;
            // Everything loaded from a file counts as stored, so RemoveElements later preserves
            // rather than deletes these image files.
            foreach (var element in Elements) {
                element.WasStoredInConfig = true;
            }
            ConvertKeysToReferences();
            PostLoadingModelRestore();
            ThumbsManager = new ThumbsManager(FullLocationDir);
        }

        /// <summary>
        /// Loops until the directory is gone: each failed Delete shows a Retry/Cancel box through
        /// Controller, Retry tries again, and Cancel leaves the directory in place and returns
        /// without throwing.
        /// </summary>
        public void DeleteDirectoryIfExists(string path, bool recursive) {
            while (Directory.Exists(path)) {
                try {
                    Directory.Delete(path, recursive);
                } catch (Exception ex) {
                    if (ShowMessageBox(Translator.Tr("Cannot remove '{0}' directory", Path.GetFileName(path)), ex.Message,
                        MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel) {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Folder layout under FullLocationDir: source holds imported copies (IsImageUnique hashes
        /// files from here), images, roi and labels are working folders that Deploy creates and
        /// CleanBeforeDeploy and PrepareToClose delete, heatmaps holds per-element heatmaps and
        /// models holds model files and version folders.
        /// </summary>
        [XmlIgnore]
        public string SourceImagesDir => Path.Combine(FullLocationDir, "source");

        [XmlIgnore]
        public string PreprocessedImagesDir => Path.Combine(FullLocationDir, "images");

        [XmlIgnore]
        protected string LabelsDir => Path.Combine(FullLocationDir, "labels");
        
        [XmlIgnore]
        public string RoisDir => Path.Combine(FullLocationDir, "roi");
        
        [XmlIgnore]
        internal string HeatmapsDir => Path.Combine(FullLocationDir, "heatmaps");

        /// <summary>
        /// Name of the current version folder below ModelsDir. Every Versioned* path combines it,
        /// and Path.Combine throws ArgumentNullException while it is null; IsTrained treats null or
        /// empty as not trained.
        /// </summary>
        public string ModelDirectoryName { get; set; }

        [XmlIgnore]
        public string ModelsDir => Path.Combine(FullLocationDir, "models");

        [XmlIgnore]
        public string ModelFileName => "model.avdlmodel";

        /// <summary>
        /// Working model at the top of ModelsDir; MoveModelToVersionedDirectory moves it into the
        /// version folder and copies it back here, and ExportData packs it.
        /// </summary>
        [XmlIgnore]
        public string ModelFile => Path.Combine(ModelsDir, ModelFileName);

        [XmlIgnore]
        public bool ModelFileExists => ModelFile != null && File.Exists(ModelFile);

        [XmlIgnore]
        public string ModelFileBackup => Path.Combine(ModelsDir, "model.bak");

        /// <summary>
        /// Written by MakeTrainedModelTemporaryCopy and copied back over ModelFile by
        /// RestoreTrainedModelFromTemporaryCopy.
        /// </summary>
        [XmlIgnore]
        public string ModelFileCopy => Path.Combine(ModelsDir, "model.tmp");

        /// <summary>
        /// Text file in ModelsDir naming the current version folder; GetModelsList trims its
        /// content and marks the folder of that name as current. Being get-only, it and the paths
        /// below are not written by XmlSerializer.
        /// </summary>
        public string ModelsSelectorFileName => "current_model";

        public string ModelsSelectorFile => Path.Combine(ModelsDir, ModelsSelectorFileName);

        public string ModelsSelectorFileBackup => Path.Combine(ModelsDir, ModelsSelectorFileName + ".bak");

        /// <summary>
        /// For ModelDirectoryName 'v3' this is ModelsDir\v3, which holds index.xml,
        /// model.avdlmodel, results.xml, trained_config.xml, modeldata.xml and service_state.pte.
        /// </summary>
        public string VersionedModelDirectory => Path.Combine(ModelsDir, ModelDirectoryName);

        public string VersionedIndexFile => Path.Combine(VersionedModelDirectory, "index.xml");

        public string VersionedModelFile => Path.Combine(VersionedModelDirectory, ModelFileName);

        public string VersionedResultsFile => Path.Combine(VersionedModelDirectory, "results.xml");

        public string VersionedConfigFile => Path.Combine(VersionedModelDirectory, VersionedPluginConfigurationFileName);

        public string VersionedModelDataFile => Path.Combine(VersionedModelDirectory, "modeldata.xml");

        [XmlIgnore]
        public string ThresholdFileXml => Path.Combine(FullLocationDir, "threshold.xml");

        public string ThumbnailsFile => Path.Combine(FullLocationDir, "thumbs.data");

        [XmlIgnore]
        public ThumbsManager ThumbsManager { get; set; }

        /// <summary>
        /// When false, images stay where they were imported from and CheckIfImageIsLoaded also
        /// detects duplicates by full path. Configs upgraded from format 13 or older get true.
        /// </summary>
        public bool CopyImagesToConfigDir { get; set; }

        public GlobalConfigStatistics Statistics { get; set; }

        /// <summary>
        /// Service state file name; its presence at the top of ModelsDir or in the current version
        /// folder is what IsTrained checks.
        /// </summary>
        public string ServiceStateName => "service_state.pte";

        public string ServiceStateFullPath => Path.Combine(ModelsDir, ServiceStateName);

        public FileInfo ServiceStateFile => new FileInfo(ServiceStateFullPath);

        public FileInfo VersionedServiceStateFile => new FileInfo(Path.Combine(VersionedModelDirectory, ServiceStateName));

        public bool ServiceStateExists => ServiceStateFile.Exists;

        /// <summary>
        /// Returns a new image the caller owns in every path: a plain clone when there is nothing
        /// to draw, otherwise a bitmap with the ROI darkened and outlined and each class region
        /// tinted in its class colour. roi must not be null; classes may be null.
        /// </summary>
        public static System.Drawing.Image DrawThumbnailRegions(System.Drawing.Image thumbnail, Region roi, List<MarkedRegion> classes) {
            var anyRegions = false;
            if (classes != null) {
                foreach (var @class in classes) {
                    if (!@class.Region.Empty) {
                        anyRegions = true;
                        break;
                    }
                }
            }
            // An empty ROI with no non-empty class region needs no drawing, so the clone avoids
            // converting to Image and back.
            if (!anyRegions && roi.Empty) {
                return (System.Drawing.Image) thumbnail.Clone();
            }
            using (var image = new Image((Bitmap) thumbnail)) {
                // Each region is resized to the thumbnail's width and height into a temporary
                // Region before drawing; the ROI overlay is drawn at 25% strength.
                if (roi.Size != 0) {
                    using (var r = new Region()) {
                        SELRIREN.ResizeRegion(roi, thumbnail.Width, thumbnail.Height, r);
                        SELRIREN.DrawRegion(image, r, Pixel.Black, 0.25f);
                        // Every contour is drawn twice, black at 2 px and then white at 1 px on
                        // top, which gives a white outline with a black border.
                        using (var paths = new SafeList<BravaRex.Path>()) {
                            SELRIREN.RegionContours(r, RegionContourMode.ContourPixels, RegionConnectivity.EightDirections, paths);
                            foreach (var path in paths) {
                                SELRIREN.DrawPath(image, path, Pixel.Black,
                                    new DrawingStyle {
                                        Filled = false,
                                        Thickness = 2f
                                    });
                                SELRIREN.DrawPath(image, path, Pixel.White,
                                    new DrawingStyle {
                                        Filled = false,
                                        Thickness = 1f
                                    });
                            }
                        }
                    }
                }

                if (classes != null && classes.Any()) {
                    foreach (var @class in classes) {
                        using (var r = new Region()) {
                            SELRIREN.ResizeRegion(@class.Region, thumbnail.Width, thumbnail.Height, r);
                            // The size test looks at the source region, not the resized copy;
                            // empty regions and regions with no class are skipped while the
                            // temporary region is still disposed.
                            if (@class.Region.Size == 0 || @class.Class == null)
                                continue;
                            SELRIREN.DrawRegion(image, r, @class.Class.Color, 0.4f);
                        }
                    }
                }

                return image.CreateBitmap();
            }
        }

        /// <summary>
        /// Message boxes go through Controller, so base flows that show messages, such as
        /// DeleteDirectoryIfExists and CleanMissingFiles, need Controller assigned.
        /// </summary>
        protected override DialogResult ShowMessageBox(string header, string message, MessageBoxButtons buttons, MessageBoxIcon icon) {
            return Controller.ShowMessageBox(header, message, buttons, icon);
        }

        protected override DialogResult ShowMessageBox(MessageBoxParameters parameters) {
            return Controller.ShowMessageBox(parameters);
        }

        /// <summary>
        /// Backs up threshold.xml through the base class's CreateBackupCopy whenever the config is
        /// opened; the base result is passed back unchanged.
        /// </summary>
        public override bool PrepareToOpen(bool reopening, ref bool cancel) {
            var result = base.PrepareToOpen(reopening, ref cancel);
            if (File.Exists(ThresholdFileXml)) {
                CreateBackupCopy(ThresholdFileXml);
            }
            return result;
        }

        /// <summary>
        /// Only informs the user: when any valid element with an external image no longer matches
        /// its recorded image, one message is shown. The base result is returned either way.
        /// </summary>
        protected override bool ValidateElementsBeforeOpen() {
            var result = base.ValidateElementsBeforeOpen();
            var modifiedExternalImages = Elements.Where(e => e.HasExternalImage && e.Valid).Where(e => !e.IsThisSameImage(e.FullPath)).ToList();
            if (modifiedExternalImages.Any()) {
                var messageBox = new MessageBoxParameters {
                    Header = Translator.Tr("Some images has been changed"),
                    Message = Translator.Tr("Some images were modified since the editor was last opened. Please verify the dataset."),
                    Buttons = MessageBoxButtons.OK
                };
                Controller.ShowMessageBox(messageBox);
            }
            return result;
        }

        /// <summary>
        /// Lazily yields each path the config treats as its own: fixed files, files anywhere under
        /// ModelsDir whose bare name is in allowedFiles, each element's image and thumbnail, and
        /// every file under HeatmapsDir. Nothing is read until the caller enumerates.
        /// </summary>
        protected override IEnumerable<string> WhitelistedFiles() {
            yield return ModelFile;
            yield return ThresholdFileXml;
            yield return PluginConfigurationFile;
            yield return Path.Combine(FullLocationDir, "thumbs.data");
            // Matching is by file name only and the search below is recursive, so for example an
            // index.xml or results.xml in any version folder qualifies.
            HashSet<string> allowedFiles = new HashSet<string>() {
                "model",
                ModelFileName,
                ServiceStateName,
                "service_state",
                "service_state.pte",
                VersionedPluginConfigurationFileName,
                "results.xml",
                ModelsSelectorFileName,
                "modeldata.xml",
                "index.xml"
            };
            if (Directory.Exists(ModelsDir)) {
                var directory = new DirectoryInfo(ModelsDir);
                foreach (var file in directory.EnumerateFiles("*", SearchOption.AllDirectories)) {
                    var fileName = file.Name;
                    if(allowedFiles.Contains(fileName))
                        yield return file.FullName;
                }
            }
            foreach (var element in Elements) {
                yield return element.FullPath;
                yield return GenerateThumbnailLocation(element);
            }
            if (Directory.Exists(HeatmapsDir)) {
                foreach (var file in Directory.EnumerateFiles(HeatmapsDir, "*.*", SearchOption.AllDirectories))
                {
                    yield return file;
                }
            }
        }

        /// <summary>
        /// Invalid elements are removed only when at least one element keeps its image inside the
        /// config; if every element uses an external image the user is only warned and the dataset
        /// stays as it is. Returns true when the base pass or this removal changed something.
        /// </summary>
        protected override bool CleanMissingFiles() {
            var anyChanged = base.CleanMissingFiles();
            var missingElements = Elements.Where(e => !e.Valid).ToList();
            if (missingElements.Count > 0) {
                if (Elements.Any(e => !e.HasExternalImage)) {
                    RemoveElements(missingElements);
                    ShowMessageBox(Translator.Tr("Inconsistent data removed"),
                        Translator.Tr("Some images were not found. All data associated with these images were removed."),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    anyChanged = true;
                } else {
                    ShowMessageBox(Translator.Tr("Images are missing"), 
                        Translator.Tr("Some images were not found. Please review the dataset."),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
            return anyChanged;
        }

        /// <summary>
        /// Deletes the working folders and saves thumbnails before the base close logic; a folder
        /// that cannot be deleted prompts through DeleteDirectoryIfExists.
        /// </summary>
        internal override void PrepareToClose(DialogResult result) {
            DeleteDirectoryIfExists(RoisDir, true);
            DeleteDirectoryIfExists(PreprocessedImagesDir, true);
            DeleteDirectoryIfExists(LabelsDir, true);
            ThumbsManager?.SaveThumbnails();
            base.PrepareToClose(result);
        }

        /// <summary>
        /// Returns false at the first element whose hash matches. An element without a hash gets
        /// one computed from SourceImagesDir\FileName and cached, so every element up to the match
        /// carries a FileHash, which the SequenceEqual lookup in CheckIfImageIsLoaded relies on.
        /// </summary>
        private bool IsImageUnique(byte[] fileHash)
        {
            foreach (var element in Elements)
            {
                if (element.FileHash == null)
                {
                    var file = new FileInfo(Path.Combine(SourceImagesDir, element.FileName));
                    element.FileHash = FileHelpers.ComputeFileHash(file.FullName);
                }
                if (FileHelpers.CompareHashes(fileHash, element.FileHash))
                {
                    return false;
                }
            }
            return true;
        }

        internal virtual void InitManualyAddedElements(List<TrainingElement> elements) {
        }

        /// <summary>
        /// Imports single training image
        /// </summary>
        /// <param name="filePath">Path to image</param>
        /// <param name="copyImage"></param>
        /// <param name="imgTargetDir"></param>
        /// <param name="element">TrainingElement that describes fileName</param>
        /// <param name="elementAlreadyAdded"></param>
        public void ImportImage(string filePath, bool copyImage, string imgTargetDir, out TrainingElement element, out bool elementAlreadyAdded)
        {
            // Flow: reject a missing file, return the existing element if the image is already
            // imported, check size and pixel format against the set, then copy the file to
            // imgTargetDir or remember the original path, fill in metadata, add the element and
            // load its thumbnail.
            element = null;
            if (!File.Exists(filePath))
            {
                throw new ArgumentException(Translator.Tr("Selected file was not found."));
            }

            byte[] newHash;
            // On a duplicate, element is the existing entry, elementAlreadyAdded is true and
            // nothing is added or copied.
            if (CheckIfImageIsLoaded(filePath, ref element, out elementAlreadyAdded, out newHash)) {
                return;
            }

            var format = ImageHelpers.LoadImageSize(filePath);
            CheckIfImageFormatIsValid(format);

            var newElement = CreateElement();
            if (copyImage) {
                // imgTargetDir is a full file path, not a folder; with overwrite false an existing
                // file there makes File.Copy throw. Clearing IsReadOnly lets RemoveElements delete
                // the copy later, since File.Delete fails on read-only files.
                File.Copy(filePath, imgTargetDir, false);
                var copiedFile = new FileInfo(imgTargetDir);
                copiedFile.IsReadOnly = false;
            } else {
                newElement.OriginalImagePath = filePath;
            }
            InitTrainingElement(newElement);

            newElement.Parent = this;
            //Use FileName with extension, because a config file is in the same directory with a thumbnail
            var newFileName = Path.GetFileName(imgTargetDir);
            newElement.FileName = newFileName;
            newElement.FileHash = newHash;
            // Timestamp and size are read from the source file, while FileName comes from
            // imgTargetDir even when nothing was copied.
            var info = new FileInfo(filePath);
            newElement.ModificationTime = info.LastWriteTime;
            newElement.FileSize = info.Length;
            newElement.ImageSize = new Size(format.Width, format.Height);
            newElement.ImageDepth = format.Depth;

            // Goes through the virtual AddElement, so subclasses can act on insertion;
            // CreatePhonyElement inserts directly instead.
            AddElement(newElement);

            Controller.LoadThumbnail(newElement);
            element = newElement;
        }

        /// <summary>
        /// Two duplicate tests: by content hash always, and, when images are not copied into the
        /// config, by case-insensitive full path. The computed hash is handed back in both cases so
        /// ImportImage stores it without hashing again.
        /// </summary>
        private bool CheckIfImageIsLoaded(string filePath, ref TrainingElement element, out bool elementAlreadyAdded, out byte[] hash)
        {
            var newHash = FileHelpers.ComputeFileHash(filePath);
            hash = newHash;

            //check whether an image was previously imported
            if (!IsImageUnique(hash)) {
                elementAlreadyAdded = true;
                element = Elements.First(i => newHash.SequenceEqual(i.FileHash));
                return true;
            }

            if (!CopyImagesToConfigDir) {
                var fullPath = Path.GetFullPath(filePath);
                var foundElement = Elements.FirstOrDefault(e => Path.GetFullPath(e.FullPath).Equals(fullPath, StringComparison.OrdinalIgnoreCase));
                if (foundElement != null) {
                    elementAlreadyAdded = true;
                    element = foundElement;
                    return true;
                }
            }

            elementAlreadyAdded = false;
            return false;
        }

        /// <summary>
        /// Throws ArgumentException with a translated message at the first broken rule. Size:
        /// unless DifferentImageSizesAllowed, a 640x480 image into an 800x600 set is refused. Pixel
        /// format: only UInt8 with 1 or 3 channels. Depth: a 3-channel image into a 1-channel set
        /// is refused.
        /// </summary>
        private void CheckIfImageFormatIsValid(ImageFormat format)
        {
            var imageSize = new Size(format.Width, format.Height);
            // Elements.Count > 0 protects Elements.First() in the message; an empty set accepts
            // any size.
            if (!DifferentImageSizesAllowed && Elements.Count > 0 && Elements.Any(el => el.ImageSize != imageSize)) {
                throw new ArgumentException(Translator.Tr("Image size ({0}x{1}) is different from the rest of the image set ({2}x{3})",
                    format.Width, format.Height, Elements.First().ImageSize.Width, Elements.First().ImageSize.Height));
            }

            if (format.Type != PlainType.UInt8 || (format.Depth != 1 && format.Depth != 3)) {
                throw new ArgumentException(Translator.Tr("Unsupported pixel format, only 8-bit images are supported"));
            }

            // All() is true on an empty set but Any() is then false, so the first image always
            // passes; a single element whose depth is still 0 turns the depth check off.
            if (Elements.All(el => el.ImageDepth != 0) && Elements.Any(el => el.ImageDepth != format.Depth)) {
                throw new ArgumentException(Translator.Tr("Image depth: {0} is different from the rest of the image set: {1}", format.Depth,
                    Elements.First().ImageDepth));
            }
        }

        public virtual void ExportElement(string destinationDirectory, TrainingElement element, bool removeHash) {
        }


        /// <summary>
        /// Compares the name count with its distinct count: two elements named a.png give 2 names
        /// but 1 distinct, so false. HashSet uses the default, case-sensitive string comparer.
        /// </summary>
        public bool AreFilenamesUnique()
        {
            var names = Elements.Select(e => e.FriendlyFileName).ToList();
            var set = new HashSet<string>(names);
            return set.Count == names.Count;
        }

        /// <summary>
        /// Places the thumbnail beside the image: C:\data\img01.png gives
        /// C:\data\img01.thumbnail.png, so for external images it sits next to the original file.
        /// </summary>
        public string GenerateThumbnailLocation(TrainingElement element)
        {
            var filename = element.FullPath;
            var directory = Path.GetDirectoryName(filename);
            var name = Path.GetFileNameWithoutExtension(filename);
            var ext = Path.GetExtension(filename);
            var thumbnailName = string.Format("{0}.thumbnail{1}", name, ext);
            var thumbnailLocation = Path.Combine(directory, thumbnailName);
            return thumbnailLocation;
        }

        internal virtual void BeforeElementChanged(TrainingElement element) {}

        /// <summary>
        /// UniqueName a.png gives RoisDir\a_roi.bmp; elements sharing a UniqueName map to the same
        /// file.
        /// </summary>
        public string GenerateRoiFileName(TrainingElement element) {
            var filename = element.UniqueName;
            var elementName = Path.GetFileNameWithoutExtension(filename);
            return Path.Combine(RoisDir, elementName + "_roi.bmp");
        }

        /// <summary>
        /// One fixed file, RoisDir\roi.bmp, independent of any element.
        /// </summary>
        protected string GenerateUnsupervisedRoiFileName() {
            return Path.Combine(RoisDir, "roi.bmp");
        }

        private void OnElementsRemoved(List<TrainingElement> elementsRemoved) {
            ElementsRemoved?.Invoke(elementsRemoved);
        }

        [XmlIgnore]
        public TrainingClass CurrentClass {
            get { return currentClass; }
            set {
                if (!ReferenceEquals(currentClass, value)) {
                    currentClass = value;
                    SelectedClassChanged?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// -1 when nothing is selected or the selection is not in Classes; RenderHeatmapView falls
        /// back to it when the view state has no index.
        /// </summary>
        public int CurrentClassIndex => Classes.IndexOf(currentClass);

        public TrainingMode Mode {
            get { return mode; }
            set {
                mode = value;
            }
        }

        public virtual TrainingElement CreateElement() {
            return new TrainingElement();
        }

        /// <summary>
        /// An unknown name clears the selection, because FirstOrDefault gives null, and raises
        /// SelectedClassChanged with null if a class was selected.
        /// </summary>
        public void ChangeClass(string newClassName) {
            CurrentClass = Classes.FirstOrDefault(c => c.Name == newClassName);
        }

        /// <summary>
        /// Collects ROIs of the other elements that share this element's UniqueName: first their
        /// current ROIs, flagged true, then their trained ROIs where present, flagged false.
        /// </summary>
        internal virtual List<AssociatedRoi> GetAssociatedRois(TrainingElement element) {
            var uniqueName = element.UniqueName;
            var associatedTrainingElements = Elements.Where(e => e.UniqueName == uniqueName && e != element);
            var itsRois = associatedTrainingElements.Select(e => new AssociatedRoi(e, GetRoi(e), true)).ToList();
            var itsAssociatedRegions = associatedTrainingElements.Where(e => e.TrainedRoi != null).Select(e => new AssociatedRoi(e, e.TrainedRoi, false)).ToList();
            var associated = itsRois.Concat(itsAssociatedRegions).ToList();
            return associated;
        }

        /// <summary>
        /// Iterates a copy, so callers may pass Elements itself. The image file is touched only
        /// when the last element with that UniqueName goes and the image lives inside the config:
        /// files from a saved config are kept through PreservePreviousFile, unsaved imports are
        /// deleted. Heatmaps are cleaned for every removed element.
        /// </summary>
        public virtual void RemoveElements(List<TrainingElement> elements) {
            foreach (var element in elements.ToList()) {
                Elements.Remove(element);
                var uniqueName = element.UniqueName;
                if (!Elements.Where(e => e.UniqueName == uniqueName).Any()) {
                    if (!element.HasExternalImage) {
                        if (element.WasStoredInConfig) {
                            PreservePreviousFile(element.FullPath);
                        } else if (File.Exists(element.FullPath)) {
                            File.Delete(element.FullPath);
                        }
                    }
                }
                CleanHeatmaps(element);
            }
            OnElementsRemoved(elements);
        }

        /// <summary>
        /// ImportImage adds through this virtual hook; CreatePhonyElement inserts into Elements
        /// directly and bypasses it.
        /// </summary>
        protected virtual void AddElement(TrainingElement newElement) {
            Elements.Add(newElement);
        }

        /// <summary>
        /// Appends and raises ClassAdded; RenameClass and ChangeClassColor change the object in
        /// place and raise nothing.
        /// </summary>
        public virtual void AddClass(TrainingClass _class) {
            Classes.Add(_class);
            ClassAdded?.Invoke(_class);
        }

        /// <summary>
        /// Removes every use of the class from elements: their regions of that class, an
        /// ActualClass equal to it (reset to TrainingClass.None) and a Predicted equal to it (set
        /// to null).
        /// </summary>
        public virtual void RemoveClass(TrainingClass _class) {
            Classes.Remove(_class);
            foreach (var e in Elements) {
                e.Regions.RemoveAll(r => r.Class == _class);
                if (e.ActualClass == _class)
                    e.ActualClass = TrainingClass.None;
                if (e.Predicted == _class)
                    e.Predicted = null;
            }
        }

        /// <summary>
        /// Hands each heatmap path the subclass lists for the element to PreservePreviousFile; the
        /// base EnumerateHeatmapLocations lists none.
        /// </summary>
        public void CleanHeatmaps(TrainingElement trainingElement) {
            foreach (var location in EnumerateHeatmapLocations(trainingElement)) {
                PreservePreviousFile(location);
            }
        }

        public virtual void RenameClass(TrainingClass @class, string newName) {
            @class.Name = newName;
        }

        public virtual void ChangeClassColor(TrainingClass trainingClass, Pixel pixel) {
            trainingClass.Color = pixel;
        }


        /*
         * All images should have the same size, so only first one is tested.
         * It's a temporary solution, may cause problems with 2D MarkedRegions.
         */

        public void AssignImageSize() {
            // Throws InvalidOperationException when Elements is empty; Deploy calls this, so
            // deploying an empty dataset stops here.
            var size = Elements.First().ImageSize;
            ImageWidth = size.Width;
            ImageHeight = size.Height;
        }

        public int ImageWidth { get; set; }
        public int ImageHeight { get; set; }
        /// <summary>
        /// Replaced by ImportAdditionalData; ExportData writes project fields only when it is not
        /// null.
        /// </summary>
        public ZillinMetadata Zillin { get; set; }
        /// <summary>
        /// Upgrading any file below format 1000 writes true here.
        /// </summary>
        public bool Service1Model { get; set; }

        /// <summary>
        /// Returns true on failure and false on success. Heatmaps other than .bak files are
        /// preserved, then the labels, roi and images folders are deleted; an IOException or
        /// UnauthorizedAccessException stops the remaining steps and returns true, which makes
        /// Deploy abort with a message.
        /// </summary>
        internal bool CleanBeforeDeploy() {
            try {
                if (Directory.Exists(HeatmapsDir)) {
                    // Extension test ignores case: heat_0.png is passed on to PreservePreviousFile
                    // but heat_0.png.bak is not.
                    foreach (var file in Directory.EnumerateFiles(HeatmapsDir, "*").Where(i => !Path.GetExtension(i).Equals(".bak",StringComparison.OrdinalIgnoreCase))) {
                        PreservePreviousFile(file);
                    }
                }
                DeleteDirectoryIfExists(LabelsDir, true);
                DeleteDirectoryIfExists(RoisDir, true);
                DeleteDirectoryIfExists(PreprocessedImagesDir, true);
            }
            catch (IOException) {
                return true;
            } catch (UnauthorizedAccessException) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns at once when stats is null. The ROI is rendered at the element's full image
        /// size, and the min, average, max, blob area and histogram found inside it are appended to
        /// stats together with the element and heatmap index.
        /// </summary>
        internal void ComputeHeatmapStatistics(TrainingElement element, int index, Image averagedHeatmap, List<HeatmapStatistics> stats) {
            if (stats == null) {
                return;
            }

            using (var roi = new Region()) {
                GetRoi(element).Render(element.ImageSize.Width, element.ImageSize.Height, roi);

                var heatmapStats = new HeatmapStatistics();
                float min, avg, max;
                int area;
                SELRIREN.DL_ObtainHeatmapStats_Internal(averagedHeatmap, roi, out min, out avg, out max, out area, heatmapStats.Histogram);
                heatmapStats.MaxValue = max;
                heatmapStats.MinValue = min;
                heatmapStats.Avg = avg;
                heatmapStats.BlobsArea = area;
                heatmapStats.Element = element;
                heatmapStats.Index = index;
                stats.Add(heatmapStats);
            }
        }

        /// <summary>
        /// For each raw heatmap i the previous file at HeatmapLocation(element, i) is preserved,
        /// the channels are averaged into one, statistics are taken and the averaged image is
        /// queued on imageSaver without being disposed here. Each input in images is disposed after
        /// use, so the caller must not reuse them.
        /// </summary>
        internal void PrepareHeatmaps(TrainingElement element, List<Image> images, List<HeatmapStatistics> stats, AsyncImageSaver imageSaver)
        {
            Directory.CreateDirectory(HeatmapsDir);

            for (var i = 0; i < images.Count; i++)
            {
                var heatmapPath = HeatmapLocation(element, i);
                PreservePreviousFile(heatmapPath);

                using (var image = new Image(images[i])) {
                    var heatmap = new Image();
                    SELRIREN.AverageChannels(image, heatmap);
                    ComputeHeatmapStatistics(element, i, heatmap, stats);
                    imageSaver.EnqueImage(heatmap, heatmapPath);
                    images[i].Dispose();
                }
            }
        }

        internal virtual Dictionary<string, string> GetPostTrainingData() {
            return null;
        }

        public bool IsNewlyCreated() {
            return newlyCreated;
        }

        /// <summary>
        /// The base draws only the ROI; subclasses can pass class regions to DrawThumbnailRegions.
        /// </summary>
        public virtual System.Drawing.Image RenderThumbnail(TrainingElement element, Region roi) {
            return DrawThumbnailRegions(element.ThumbnailImageBase, roi, null);
        }

        /// <summary>
        /// Skipped until a base thumbnail is loaded. lock(this) serialises updates, as
        /// UpdateAllThumbnails calls this in parallel; the new thumbnail is built before the old
        /// one is disposed, and the scaled ROI is disposed even if rendering throws.
        /// </summary>
        public void UpdateThumbnail(TrainingElement element) {
            if (element.ThumbnailImageBase == null) {
                return;
            }
            lock (this) {
                var roi = ImageHelpers.RenderThumbnailRoi(GetRoi(element), element.ImageSize);
                try {
                    var thumbnail = RenderThumbnail(element, roi);
                    element.ThumbnailImage?.Dispose();
                    element.ThumbnailImage = thumbnail;
                } finally {
                    roi?.Dispose();
                }
            }
        }

        /// <summary>
        /// Restores object links after loading; the base only sets Parent, and
        /// ConvertReferencesToKeys is the step run before saving.
        /// </summary>
        internal virtual void ConvertKeysToReferences() {
            foreach (var element in Elements) {
                element.Parent = this;
            }
        }

        /// <summary>
        /// Loading pipeline: the raw bytes are mode-checked and upgraded, then deserialized with
        /// the serializer for the expected mode. Upgrade facts such as the original version and
        /// notifications reach the controller only when one is given; the returned config still
        /// needs Initialize.
        /// </summary>
        internal static TrainingConfig DeserializeConfig(byte[] data, TrainingMode mode, DeepLearningController controller) {
            var results = new DeserializationResults();
            data = ApplyBackwardCompatibilityTool(data, mode, controller, results);
            using (var str = new MemoryStream(data, false)) {
                var serializer = ConfigurationFactory.GetSerializer(mode);
                var config = (TrainingConfig) serializer.Deserialize(str);
                controller?.AssignDeserializationState(results);
                return config;
            }
        }

        /// <summary>
        /// Upgrade blocks are cumulative: each runs when the stored version is at or below its
        /// threshold, so a file at format 3 passes through every block from 'version &lt;= 3' on. A
        /// missing Version node leaves version at -1 and runs all blocks; an unparsable value
        /// becomes 0 through TryParse. Unchanged input is returned as the same array.
        /// </summary>
        internal static byte[] ApplyBackwardCompatibilityTool(byte[] data, TrainingMode expectedMode, DeepLearningController controller, DeserializationResults deserializationResults) {
            var document = new XmlDocument();
            using (var stream = new MemoryStream(data)) {
                try {
                    document.Load(stream);
                } catch {
                    // Any parse error is replaced by a translated ApplicationException without the
                    // original exception.
                    throw new ApplicationException(Translator.Tr("Configuration is invalid"));
                }
            }
            // Runs before any upgrade block; it may rewrite Mode and strip nodes when the user
            // agrees to load an Unsupervised file as Unsupervised2 or the reverse.
            ValidateConfigMode(controller, expectedMode, document);

            var changed = false;
            var version = -1;
            var versionNode = document.SelectSingleNode("/Configuration/Version/text()");
            if (versionNode != null) {
                int.TryParse(versionNode.Value, out version);
                // The node is rewritten before the newer-format check below; that throw leaves the
                // caller's bytes untouched because the document is never saved.
                if (version != VERSION) {
                    versionNode.Value = VERSION.ToString();
                    changed = true;
                }
            } else {
                XmlExtensions.AddNode(document.DocumentElement, "Version", VERSION);
                changed = true;
            }
            if (version > VERSION) {
                throw new ApplicationException(Translator.Tr("Configuration was saved with newer version of Deep Learning Editor."));
            }
            deserializationResults.OriginalVersion = version;

            // Files without a version stored Roi as Width, Height, Angle and Origin X/Y. The
            // non-short-circuit & runs all five reads, and only when all succeed is a RoiShape
            // built from a Rectangle2D, with its Shape text and Current = Rectangle appended to
            // the node.
            if (version == -1) {
                float width = 0, height = 0, x = 0, y = 0, angle = 0;
                var roiNodes = document.SelectNodes("//Roi");
                if (roiNodes != null) {
                    foreach (var roiNode in roiNodes.OfType<XmlElement>()) {
                        if (XmlExtensions.GetNodeValue(roiNode, "./Width", ref width)
                            & XmlExtensions.GetNodeValue(roiNode, "./Height", ref height)
                            & XmlExtensions.GetNodeValue(roiNode, "./Angle", ref angle)
                            & XmlExtensions.GetNodeValue(roiNode, "./Origin/X", ref x)
                            & XmlExtensions.GetNodeValue(roiNode, "./Origin/Y", ref y)) {
                            var rectangle = new Rectangle2D(x, y, angle, width, height);
                            var shape = new RoiShape();
                            shape.Set(rectangle);
                            var shapeNode = document.CreateElement("Shape");
                            shapeNode.AppendChild(document.CreateTextNode(shape.Shape));
                            var currentNode = document.CreateElement("Current");
                            currentNode.AppendChild(document.CreateTextNode("Rectangle"));
                            roiNode.AppendChild(shapeNode);
                            roiNode.AppendChild(currentNode);
                            changed = true;
                        }
                    }
                }
            }

            // Format 1 and older: a Texture network type becomes Local with High density; then, by
            // Mode, the children of the mode's own section (for example SupervisedTraining) move
            // up under the configuration node, and the children of ClassesParameters move into a
            // new Augmentations node.
            if (version <= 1) {
                var networkTypeNode = document.SelectSingleNode("/Configuration/UnsupervisedTraining/NetworkType/text()");
                if (networkTypeNode != null && networkTypeNode.Value == "Texture") {
                    networkTypeNode.Value = "Local";
                    var densityNode = document.CreateElement("Density");
                    densityNode.AppendChild(document.CreateTextNode("High"));
                    document.SelectSingleNode("/Configuration/UnsupervisedTraining").AppendChild(densityNode);
                    changed = true;
                }
                string oldModeName;
                var hasMode = XmlExtensions.GetNodeValue(document, "/Configuration/Mode", out oldModeName);
                var configurationNode = document.ChildNodes[1];
                if (hasMode) {
                    var trainingNodeName = "";
                    switch (oldModeName) {
                        case "Unsupervised":
                            trainingNodeName = "UnsupervisedTraining";
                            break;
                        case "Supervised":
                            trainingNodeName = "SupervisedTraining";
                            break;
                        case "Classification":
                            trainingNodeName = "ClassificationTraining";
                            break;
                    }
                    var trainingNodes = document.GetElementsByTagName(trainingNodeName);
                    if (trainingNodes.Count != 0) {
                        var trainingNode = trainingNodes[0];
                        foreach (var child in trainingNode.ChildNodes.OfType<XmlNode>().ToList()) {
                            trainingNode.RemoveChild(child);
                            configurationNode.AppendChild(child);
                        }
                        changed = true;
                    }
                    var classesParameters = configurationNode["ClassesParameters"];
                    if (classesParameters != null) {
                        var augmentations = document.CreateElement("Augmentations");
                        configurationNode.AppendChild(augmentations);
                        foreach (var child in classesParameters.ChildNodes.OfType<XmlNode>().ToList()) {
                            classesParameters.RemoveChild(child);
                            augmentations.AppendChild(child);
                        }
                        // Luminance and Noise turn from a float factor into an integer scaled by
                        // 50 and truncated: 0.5 becomes 25 and 0.33 becomes 16.
                        var luminance = augmentations["Luminance"];
                        if (luminance != null) {
                            var luminanceValue = float.Parse(luminance.InnerText, CultureInfo.InvariantCulture);
                            luminance.InnerText = ((int) (luminanceValue * 50f)).ToString();
                        }
                        var noise = augmentations["Noise"];
                        if (noise != null) {
                            var noiseValue = float.Parse(noise.InnerText, CultureInfo.InvariantCulture);
                            noise.InnerText = ((int) (noiseValue * 50f)).ToString();
                        }
                        changed = true;
                    }
                }
            }

            // Scale becomes a MinScale/MaxScale pair. A missing or 0 Scale gives 100 and 100;
            // otherwise MaxScale keeps the value and MinScale is 10000 divided by it with integer
            // division, so 125 gives 80 and 150 gives 66. The old node is then removed.
            if (version <= 2) {
                var scaleNode = document.SelectSingleNode("/Configuration/Augmentations/Scale/text()");
                if (scaleNode == null || scaleNode.Value == "0") {
                    var minScale = document.CreateElement("MinScale");
                    minScale.AppendChild(document.CreateTextNode(100.ToString()));
                    document.SelectSingleNode("/Configuration/Augmentations").AppendChild(minScale);
                    var maxScale = document.CreateElement("MaxScale");
                    maxScale.AppendChild(document.CreateTextNode(100.ToString()));
                    document.SelectSingleNode("/Configuration/Augmentations").AppendChild(maxScale);
                } else {
                    var minScaleValue = 10000 / int.Parse(scaleNode.Value);
                    var minScale = document.CreateElement("MinScale");
                    minScale.AppendChild(document.CreateTextNode(minScaleValue.ToString()));
                    document.SelectSingleNode("/Configuration/Augmentations").AppendChild(minScale);
                    var maxScale = document.CreateElement("MaxScale");
                    maxScale.AppendChild(document.CreateTextNode(scaleNode.Value));
                    document.SelectSingleNode("/Configuration/Augmentations").AppendChild(maxScale);
                }
                if (scaleNode != null) {
                    scaleNode.ParentNode.RemoveChild(scaleNode);
                }
                changed = true;
            }

            // The boolean State of each element is dropped; in Unsupervised and Unsupervised2
            // files it becomes SelectedClassName Good (State 'true' in any case) or Bad, while
            // other modes just lose it.
            if (version <= 3) {
                string modeName;
                XmlExtensions.GetNodeValue(document, "/Configuration/Mode", out modeName);
                var isUnsupervised = modeName == "Unsupervised" || modeName == "Unsupervised2";
                foreach (var elementNode in document.SelectNodes("/Configuration/Elements/TrainingElement").OfType<XmlElement>()) {
                    var stateNode = elementNode["State"];
                    if (stateNode != null) {
                        var isGood = stateNode.InnerText.Equals("true", StringComparison.OrdinalIgnoreCase);
                        elementNode.RemoveChild(stateNode);
                        if (isUnsupervised) {
                            var selectedClassNode = elementNode["SelectedClassName"];
                            if (selectedClassNode == null) {
                                selectedClassNode = XmlExtensions.AddNode(elementNode, "SelectedClassName");
                            }
                            selectedClassNode.InnerText = isGood ? "Good" : "Bad";
                        }
                        changed = true;
                    }
                }
            }

            // Renames old containers: Mask content becomes a Region-type RoiShape,
            // TrainingElementMasks and TrainingElementResults become TrainingElementObjects, and
            // ObjectMask and ResultMask become TrainingObject with xsi:type ObjectMask. Node lists
            // are copied with ToList first because nodes are removed while iterating, and new
            // nodes are appended at the end of their parent.
            if (version <= 4) {
                foreach (var maskNode in document.SelectNodes("/Configuration/Results/TrainingElementResults/Objects/ResultMask/Mask").OfType<XmlElement>().ToList()) {
                    var markedRegion = new MarkedRegion();
                    markedRegion.Value = maskNode.InnerText;
                    var shape = new RoiShape();
                    shape.Set(markedRegion.Region);
                    maskNode.InnerXml = "";
                    maskNode.AppendChild(document.CreateElement("Shape")).InnerXml = shape.Shape;
                    maskNode.AppendChild(document.CreateElement("Current")).InnerXml = "Region";
                }
                var elementMasks = document.SelectNodes("/Configuration/Masks/TrainingElementMasks").OfType<XmlElement>();
                var elementResults = document.SelectNodes("/Configuration/Results/TrainingElementResults").OfType<XmlElement>();
                foreach (var oldNode in elementMasks.Union(elementResults).ToList()) {
                    var objectsNode = document.CreateElement("TrainingElementObjects");
                    objectsNode.InnerXml = oldNode.InnerXml;
                    var parent = oldNode.ParentNode;
                    parent.RemoveChild(oldNode);
                    parent.AppendChild(objectsNode);
                }
                var objectMasks = document.SelectNodes("/Configuration/Masks/TrainingElementObjects/Objects/ObjectMask").OfType<XmlElement>();
                var resultMasks = document.SelectNodes("/Configuration/Results/TrainingElementObjects/Objects/ResultMask").OfType<XmlElement>();
                foreach (var oldNode in objectMasks.Union(resultMasks).ToList()) {
                    var trainingObject = document.CreateElement("TrainingObject");
                    trainingObject.SetAttribute("type", "http://www.w3.org/2001/XMLSchema-instance", "ObjectMask");
                    trainingObject.InnerXml = oldNode.InnerXml;
                    var parent = oldNode.ParentNode;
                    parent.RemoveChild(oldNode);
                    parent.AppendChild(trainingObject);
                }
                changed = true;
            }

            // Masks becomes ActualObjects and Results becomes PredictedObjects with the same
            // content; the XPaths in later blocks use these new names.
            if (version <= 5) {
                foreach (var masksNode in document.SelectNodes("/Configuration/Masks").OfType<XmlElement>().ToList()) {
                    var actualObjects = document.CreateElement("ActualObjects");
                    actualObjects.InnerXml = masksNode.InnerXml;
                    var parent = masksNode.ParentNode;
                    parent.RemoveChild(masksNode);
                    parent.AppendChild(actualObjects);
                }
                foreach (var resultsNode in document.SelectNodes("/Configuration/Results").OfType<XmlElement>().ToList()) {
                    var predictedObjects = document.CreateElement("PredictedObjects");
                    predictedObjects.InnerXml = resultsNode.InnerXml;
                    var parent = resultsNode.ParentNode;
                    parent.RemoveChild(resultsNode);
                    parent.AppendChild(predictedObjects);
                }
                changed = true;
            }

            // Iterations moves to StoppingConditions/MaximumIterationCount, and Unsupervised
            // configs receive NetworkApproach Denoising.
            if (version <= 6) {
                var iterationsNodes = document.SelectNodes("/Configuration/Iterations").OfType<XmlElement>();
                if (iterationsNodes.Any()) {
                    var iterationsNode = iterationsNodes.First();
                    var iterationsCount = iterationsNode.InnerText;
                    var stoppingConditions = document.CreateElement("StoppingConditions");
                    var parent = iterationsNode.ParentNode;
                    parent.RemoveChild(iterationsNode);
                    parent.AppendChild(stoppingConditions);
                    var maximumIterationCount = document.CreateElement("MaximumIterationCount");
                    maximumIterationCount.InnerText = iterationsCount;
                    stoppingConditions.AppendChild(maximumIterationCount);
                }
                object deserializedMode;
                XmlExtensions.DeserializeNode(document.SelectSingleNode("/Configuration/Mode"), "/Configuration/Mode", typeof(TrainingMode), out deserializedMode);
                if ((TrainingMode) deserializedMode == TrainingMode.Unsupervised) {
                    var networkApproach = document.CreateElement("NetworkApproach");
                    networkApproach.InnerText = "Denoising";
                    document.SelectSingleNode("/Configuration").AppendChild(networkApproach);
                }
                changed = true;
            }

            // Seeds the trained snapshot from the current state: Classes is copied into
            // TrainedClasses, each SelectedClassName into TrainedClassName, and each
            // PredictedObjects entry gets an ElementKey. Keys pair by position, the i-th entry
            // taking the i-th element's FileName, and only when both lists have the same length.
            if (version <= 8) {
                object classes = null;
                if (XmlExtensions.DeserializeNode(document, "/Configuration/Classes", typeof(List<TrainingClass>), ref classes)) {
                    var trainedClasses = document.CreateElement("TrainedClasses");
                    document.SelectSingleNode("/Configuration").AppendChild(trainedClasses);
                    XmlExtensions.SerializeTo(document, "/Configuration/TrainedClasses", typeof(List<TrainingClass>), classes);
                }
                foreach (var elementNode in document.SelectNodes("/Configuration/Elements/TrainingElement").OfType<XmlElement>()) {
                    var selectedClassNode = elementNode["SelectedClassName"];
                    if (selectedClassNode != null) {
                        var trainedClassNode = document.CreateElement("TrainedClassName");
                        trainedClassNode.InnerText = selectedClassNode.InnerText;
                        elementNode.AppendChild(trainedClassNode);
                    }
                }
                var predictedObjects = document.SelectNodes("/Configuration/PredictedObjects/TrainingElementObjects");
                if (predictedObjects.Count > 0) {
                    var fileNames = document.SelectNodes("/Configuration/Elements/TrainingElement/FileName");
                    if (fileNames.Count == predictedObjects.Count) {
                        for (var i = 0; i < predictedObjects.Count; i++) {
                            var elementKey = document.CreateElement("ElementKey");
                            elementKey.InnerText = fileNames[i].InnerText;
                            predictedObjects[i].AppendChild(elementKey);
                        }
                    }
                }
                changed = true;
            }

            // Each element's Roi is copied as its TrainedRoi, the same pairing StoreTrainedClasses
            // creates after training.
            if (version <= 9) {
                foreach (var elementNode in document.SelectNodes("/Configuration/Elements/TrainingElement").OfType<XmlElement>()) {
                    var roiNode = elementNode["Roi"];
                    if (roiNode != null) {
                        var trainedRoiNode = document.CreateElement("TrainedRoi");
                        trainedRoiNode.InnerXml = roiNode.InnerXml;
                        elementNode.AppendChild(trainedRoiNode);
                    }
                }
                changed = true;
            }

            // Unsupervised2 only: a PatchSize below 32 is raised to 32 with a notification; see
            // ChangeDA2PatchTo32.
            if (version <= 10) {
                ChangeDA2PatchTo32(document, deserializationResults.PostUpgradeNotifications);
                changed = true;
            }

            // Unsupervised only: a Local/Denoising pair adds a notification, and Local/Denoising2
            // is renamed to Denoising.
            if (version <= 11) {
                object deserializedMode;
                XmlExtensions.DeserializeNode(document.SelectSingleNode("/Configuration/Mode"), "/Configuration/Mode", typeof(TrainingMode), out deserializedMode);
                if ((TrainingMode) deserializedMode == TrainingMode.Unsupervised) {
                    var networkTypeNode = document.SelectSingleNode("/Configuration/NetworkType");
                    var networkApproachNode = document.SelectSingleNode("/Configuration/NetworkApproach");
                    if (networkApproachNode != null && networkTypeNode != null && networkApproachNode.InnerText == "Denoising" && networkTypeNode.InnerText == "Local") {
                        deserializationResults.PostUpgradeNotifications.Add(Translator.Tr("In version 5.0 'Denoising' approach was redesigned. Performing training will use improved algorithm."));
                        changed = true;
                    }
                    if (networkApproachNode != null && networkTypeNode != null && networkApproachNode.InnerText == "Denoising2" && networkTypeNode.InnerText == "Local") {
                        networkApproachNode.InnerText = "Denoising";
                        changed = true;
                    }
                }
            }

            // An element's old Score node gets a Statistics node typed for the mode through
            // xsi:type, holding a copy of the score when it is not empty; unknown modes get an
            // untyped Statistics. The old Score node itself stays.
            if (version <= 12) {
                var trainingMode = ReadModeFromXml(document);
                foreach (var elementNode in document.SelectNodes("/Configuration/Elements/TrainingElement").OfType<XmlElement>()) {
                    var scoreNode = elementNode["Score"];
                    if (scoreNode != null) {
                        var statisticsType = "";
                        switch (trainingMode) {
                            case TrainingMode.Supervised:
                                statisticsType = "SupervisedElementConfigStatistics";
                                break;
                            case TrainingMode.Classification:
                                statisticsType = "ClassificationElementConfigStatistics";
                                break;
                            case TrainingMode.Unsupervised:
                                statisticsType = "UnsupervisedElementConfigStatistics";
                                break;
                            case TrainingMode.Unsupervised2:
                                statisticsType = "Unsupervised2ElementConfigStatistics";
                                break;
                            case TrainingMode.InstanceSegmentation:
                                statisticsType = "InstanceSegmentationConfigStatistics";
                                break;
                            case TrainingMode.PointLocalization:
                                statisticsType = "PointLocalizationElementConfigStatistics";
                                break;
                        }
                        var statisticsNode = document.CreateElement("Statistics");
                        if (!string.IsNullOrEmpty(statisticsType)) {
                            var typeAttribute = document.CreateAttribute("xsi:type", "http://www.w3.org/2001/XMLSchema-instance");
                            typeAttribute.Value = statisticsType;
                            statisticsNode.Attributes.Append(typeAttribute);
                        }
                        if (!string.IsNullOrEmpty(scoreNode.InnerText)) {
                            var newScoreNode = document.CreateElement("Score");
                            newScoreNode.InnerText = scoreNode.InnerText;
                            statisticsNode.AppendChild(newScoreNode);
                        }
                        scoreNode.ParentNode.AppendChild(statisticsNode);
                        changed = true;
                    }
                }
            }

            // Forces CopyImagesToConfigDir to true by appending a new node.
            if (version <= 13) {
                var copyImagesNode = document.CreateElement("CopyImagesToConfigDir");
                copyImagesNode.InnerText = "true";
                document.SelectSingleNode("/Configuration").AppendChild(copyImagesNode);
                changed = true;
            }

            // Only records that a first model version must be created; the XML is not touched.
            if (version <= 14) {
                deserializationResults.CreateFirstModelVersion = true;
                changed = true;
            }

            // Unsupervised2 NetworkType2 values are renamed, DA2 to SingleClass and DA7 to
            // GoldenTemplate; other values stay, yet every Unsupervised2 file is marked changed.
            if (version <= 15) {
                object deserializedMode;
                XmlExtensions.DeserializeNode(document.SelectSingleNode("/Configuration/Mode"), "/Configuration/Mode", typeof(TrainingMode), out deserializedMode);
                if ((TrainingMode) deserializedMode == TrainingMode.Unsupervised2) {
                    var networkType2Node = document.SelectSingleNode("/Configuration/NetworkType2");
                    var networkType2 = networkType2Node?.InnerText;
                    if (networkType2 == "DA2") {
                        networkType2Node.InnerText = "SingleClass";
                    } else if (networkType2 == "DA7") {
                        networkType2Node.InnerText = "GoldenTemplate";
                    }
                    changed = true;
                }
            }

            // The first Statistics node of each TrainingElement, at any depth, gets Computed =
            // Unknown.
            if (version <= 16) {
                foreach (var elementNode in document.SelectNodes("//TrainingElement").OfType<XmlNode>()) {
                    var statisticsNodes = elementNode.SelectNodes("./Statistics");
                    if (statisticsNodes.Count != 0) {
                        var computedNode = document.CreateElement("Computed");
                        computedNode.InnerText = "Unknown";
                        statisticsNodes[0].AppendChild(computedNode);
                    }
                }
                changed = true;
            }

            // Unsupervised and Unsupervised2 elements are tagged xsi:type
            // UnsupervisedTrainingElement so XmlSerializer creates that element type.
            if (version <= 17) {
                object deserializedMode;
                XmlExtensions.DeserializeNode(document.SelectSingleNode("/Configuration/Mode"), "/Configuration/Mode", typeof(TrainingMode), out deserializedMode);
                var trainingMode = (TrainingMode) deserializedMode;
                if (trainingMode == TrainingMode.Unsupervised || trainingMode == TrainingMode.Unsupervised2) {
                    foreach (var elementNode in document.SelectNodes("//TrainingElement").OfType<XmlNode>()) {
                        var typeAttribute = document.CreateAttribute("xsi:type", "http://www.w3.org/2001/XMLSchema-instance");
                        typeAttribute.Value = "UnsupervisedTrainingElement";
                        elementNode.Attributes.Append(typeAttribute);
                    }
                    changed = true;
                }
            }

            // Unsupervised configs that are not on Local with Denoising get OldModelTypesAvailable
            // = true.
            if (version <= 18) {
                object deserializedMode;
                XmlExtensions.DeserializeNode(document.SelectSingleNode("/Configuration/Mode"), "/Configuration/Mode", typeof(TrainingMode), out deserializedMode);
                if ((TrainingMode) deserializedMode == TrainingMode.Unsupervised) {
                    var networkType = document.SelectSingleNode("/Configuration/NetworkType")?.InnerText;
                    var networkApproach = document.SelectSingleNode("/Configuration/NetworkApproach")?.InnerText;
                    if (networkType != "Local" || networkApproach != "Denoising") {
                        var oldModelTypesNode = document.CreateElement("OldModelTypesAvailable");
                        oldModelTypesNode.InnerText = "true";
                        document.SelectSingleNode("/Configuration").AppendChild(oldModelTypesNode);
                    }
                    changed = true;
                }
            }

            // Every file below 1000, including version -1, is marked Service1Model, loses
            // NetworkApproach and NetworkType, which earlier blocks may have just read or edited,
            // and gets a notification asking the user to check parameters.
            if (version < 1000) {
                var service1ModelNode = document.CreateElement("Service1Model");
                service1ModelNode.InnerText = "true";
                var configurationNode = document.SelectSingleNode("/Configuration");
                configurationNode.AppendChild(service1ModelNode);
                var networkApproachNode = configurationNode["NetworkApproach"];
                if (networkApproachNode != null) {
                    configurationNode.RemoveChild(networkApproachNode);
                }
                var networkTypeNode = configurationNode["NetworkType"];
                if (networkTypeNode != null) {
                    configurationNode.RemoveChild(networkTypeNode);
                }
                deserializationResults.PostUpgradeNotifications.Add(Translator.Tr("An older version of the configuration was loaded, which may be incompatible. Some of the parameters may have been changed. Please check the correctness of the parameters after loading."));
                changed = true;
            }

            deserializationResults.WasConfigurationChanged = changed;
            if (!changed) {
                return data;
            }
            using (var output = new MemoryStream()) {
                document.Save(output);
                return output.ToArray();
            }
        }

        internal virtual PostProcessingConfig GetPostProcessingData() {
            return new PostProcessingConfig();
        }

        /// <summary>
        /// Reads Mode as a TrainingMode; a missing or unknown value throws a translated
        /// ApplicationException. On mismatch, only the Unsupervised/Unsupervised2 pair with a
        /// controller present can be accepted by answering Yes; any other mismatch, or No, throws
        /// with both editor names. Accepted files are trimmed by TryRecoverInformation.
        /// </summary>
        private static void ValidateConfigMode(DeepLearningController controller, TrainingMode expectedMode, XmlDocument document) {
            TrainingMode configMode;
            try {
                string modeName;
                XmlExtensions.GetNodeValue(document, "/Configuration/Mode/text()", out modeName);
                configMode = (TrainingMode) Enum.Parse(typeof(TrainingMode), modeName);
            } catch {
                throw new ApplicationException(Translator.Tr("Configuration has wrong or no type specified"));
            }
            if (configMode != expectedMode) {
                // Empty objects are created only to read their EditorName for the message.
                var loadedEditorName = ConfigurationFactory.CreateEmptyObject(configMode).EditorName;
                var expectedEditorName = ConfigurationFactory.CreateEmptyObject(expectedMode).EditorName;
                var result = DialogResult.No;
                if (controller != null) {
                    if (configMode == TrainingMode.Unsupervised && expectedMode == TrainingMode.Unsupervised2
                        || configMode == TrainingMode.Unsupervised2 && expectedMode == TrainingMode.Unsupervised) {
                        var parameters = new MessageBoxParameters {
                            Header = Translator.Tr("Do you want to load configuration anyway?"),
                            Message = Translator.Tr("Selected configuration contains incompatible configuration file. Application will try to recover some data but most of them will be lost."),
                            Buttons = MessageBoxButtons.YesNo
                        };
                        result = controller.ShowMessageBox(parameters);
                    }
                }
                // Without a controller result stays No, so every mismatch throws here.
                if (result == DialogResult.No) {
                    throw new ApplicationException(Translator.Tr("Configuration has wrong type: {0} instead of {1}", loadedEditorName, expectedEditorName));
                }
                TryRecoverInformation(document, expectedMode);
            }
        }

        /// <summary>
        /// Rewrites Mode to the expected mode, removes mode-specific parameters and each element's
        /// annotations, ROIs, results and statistics, then gives each element an empty Statistics
        /// typed for Unsupervised or Unsupervised2. Nodes not listed, such as file names and set
        /// assignments, are kept.
        /// </summary>
        private static void TryRecoverInformation(XmlDocument document, TrainingMode expectedMode) {
            document.SelectSingleNode("/Configuration/Mode").InnerText = expectedMode.ToString();
            var configurationNode = document.SelectSingleNode("/Configuration");
            XmlExtensions.RemoveChildIfExists(configurationNode, "StoppingConditions");
            XmlExtensions.RemoveChildIfExists(configurationNode, "Preprocessing");
            XmlExtensions.RemoveChildIfExists(configurationNode, "PostProcessing");
            XmlExtensions.RemoveChildIfExists(configurationNode, "TrainedClasses");
            XmlExtensions.RemoveChildIfExists(configurationNode, "NetworkType");
            XmlExtensions.RemoveChildIfExists(configurationNode, "NetworkApproach");
            XmlExtensions.RemoveChildIfExists(configurationNode, "Density");
            XmlExtensions.RemoveChildIfExists(configurationNode, "NetworkDepth");
            XmlExtensions.RemoveChildIfExists(configurationNode, "PatchSize");
            XmlExtensions.RemoveChildIfExists(configurationNode, "T1");
            XmlExtensions.RemoveChildIfExists(configurationNode, "DefaultT1");
            XmlExtensions.RemoveChildIfExists(configurationNode, "DefaultT2");
            XmlExtensions.RemoveChildIfExists(configurationNode, "Roi");
            XmlExtensions.RemoveChildIfExists(configurationNode, "HeatmapTrainingThreshold");
            XmlExtensions.RemoveChildIfExists(configurationNode, "HeatmapTrainingThresholdSigma");
            XmlExtensions.RemoveChildIfExists(configurationNode, "HeatmapMaxValue");
            XmlExtensions.RemoveChildIfExists(configurationNode, "HeatmapMinValue");
            foreach (var elementNode in document.SelectSingleNode("/Configuration/Elements").ChildNodes.OfType<XmlNode>()) {
                XmlExtensions.RemoveChildIfExists(elementNode, "TrainedRegions");
                XmlExtensions.RemoveChildIfExists(elementNode, "Regions");
                XmlExtensions.RemoveChildIfExists(elementNode, "Roi");
                XmlExtensions.RemoveChildIfExists(elementNode, "TrainedRoi");
                XmlExtensions.RemoveChildIfExists(elementNode, "Confidences");
                XmlExtensions.RemoveChildIfExists(elementNode, "Entropy");
                XmlExtensions.RemoveChildIfExists(elementNode, "Score");
                XmlExtensions.RemoveChildIfExists(elementNode, "Statistics");
                var statisticsNode = document.CreateElement("Statistics");
                var typeAttribute = document.CreateAttribute("xsi:type", "http://www.w3.org/2001/XMLSchema-instance");
                var statisticsType = "UnsupervisedElementConfigStatistics";
                if (expectedMode == TrainingMode.Unsupervised2) {
                    statisticsType = "Unsupervised2ElementConfigStatistics";
                }
                typeAttribute.Value = statisticsType;
                statisticsNode.Attributes.Append(typeAttribute);
                elementNode.AppendChild(statisticsNode);
            }
        }

        /// <summary>
        /// Reads the Mode node through XmlExtensions.DeserializeNode and casts the result to
        /// TrainingMode.
        /// </summary>
        internal static TrainingMode ReadModeFromXml(XmlDocument document) {
            object deserializedMode;
            XmlExtensions.DeserializeNode(document.SelectSingleNode("/Configuration/Mode"), "/Configuration/Mode", typeof(TrainingMode), out deserializedMode);
            return (TrainingMode) deserializedMode;
        }

        internal virtual void PreparePostProcessingData() {
        }

        /// <summary>
        /// Reflects over the properties facade: a property whose first StoppingConditionAttribute
        /// names Iterations supplies the count, and if several do, the last one wins. Returns null
        /// when none is marked; the value must be an int or the cast throws.
        /// </summary>
        internal int? GetIterationsCount() {
            int? iterations = null;
            var facade = GetPropertiesFacade();
            foreach (var property in facade.GetType().GetProperties()) {
                var stoppingConditions = property.GetCustomAttributes(typeof(StoppingConditionAttribute), true).OfType<StoppingConditionAttribute>();
                if (stoppingConditions.Any() && stoppingConditions.First().StoppingCondition == SpecialProperty.Iterations) {
                    iterations = (int) property.GetValue(facade);
                }
            }
            return iterations;
        }

        /// <summary>
        /// Acts only on Unsupervised2 and only on the first PatchSize node: 16 becomes 32 and a
        /// notification quoting the old value is added, while 32 or more, or a non-numeric value,
        /// is left alone.
        /// </summary>
        private static void ChangeDA2PatchTo32(XmlDocument document, List<string> postUpgradeNotifications) {
            if (ReadModeFromXml(document) != TrainingMode.Unsupervised2) {
                return;
            }
            var patchSizeNodes = document.SelectNodes("/Configuration/PatchSize").OfType<XmlElement>();
            if (patchSizeNodes.Any()) {
                var patchSizeNode = patchSizeNodes.First();
                var oldValue = patchSizeNode.InnerText;
                int patchSize;
                if (int.TryParse(oldValue, out patchSize) && patchSize < 32) {
                    patchSizeNode.InnerText = "32";
                    postUpgradeNotifications.Add(Translator.Tr("In version 5.0 minimal value of Feature Size was changed to 32.\n\nYour value was {0} and it was changed to 32.", oldValue));
                }
            }
        }

        protected override void SaveXmlConfiguration() {
            InternalSaveXmlConfiguration(PluginConfigurationFile);
        }

        /// <summary>
        /// Marks all elements as stored first, so a later RemoveElements preserves their files,
        /// converts references to keys, serializes this object as the concrete type for Mode and
        /// writes the whole file at path in one call.
        /// </summary>
        private void InternalSaveXmlConfiguration(string path) {
            foreach (var element in Elements) {
                element.WasStoredInConfig = true;
            }
            ConvertReferencesToKeys();
            using (var str = new MemoryStream()) {
                var overrides = new XmlAttributeOverrides();
                var serializer = new XmlSerializer(ConfigurationFactory.GetConfigType(Mode), overrides);
                serializer.Serialize(str, this);
                File.WriteAllBytes(path, str.ToArray());
            }
        }

        protected virtual void ConvertReferencesToKeys() {}

        /// <summary>
        /// Only Tensor annotations are used; each becomes an image Shape[1] wide and Shape[0] high,
        /// so shape [480, 640] gives a 640x480 heatmap, appended to heatmaps in answer order.
        /// </summary>
        internal virtual void ParseSolvingResults(TrainingElement element, List<Image> heatmaps, ResponseInferRaw answer) {
            foreach (var a in answer.Annotations) {
                if (a.AnnotationOneofCase.ToString() == "Tensor") {
                    var dataBytes = a.Tensor.Data.ToByteArray();
                    int width = (int)a.Tensor.Shape[1];
                    int height = (int)a.Tensor.Shape[0];
                    Image tensorImage = ImageHelpers.FromNumpyData(dataBytes, width, height);
                    heatmaps.Add(tensorImage);
                }
            }
        }

        public virtual AlgorithmSpecificSettings GetAlgorithmSpecificSettings() {
            return null;
        }

        public virtual void UpdateAlgorithmSettings(AlgorithmSpecificSettings settings) {}


        /// <summary>
        /// Invalid elements are skipped; the heatmap is rendered for the state the controller
        /// reports and disposed once Controller.ShowHeatmap returns.
        /// </summary>
        public virtual void RenderAdditionalElementViews(TrainingElement element) {
            if (!element.Valid) {
                return;
            }

            var state = Controller.GetVisibleHeatmapState();

            try {
                using (var heatmap = RenderHeatmapView(element, state)) {
                    Controller.ShowHeatmap(heatmap);
                }
            } catch (Exception) {
                // Heatmap view will not be updated then
            }
        }

        /// <summary>
        /// Error and LogError improve downward, Accuracy upward; the base ScoreType.None throws
        /// InvalidOperationException, so subclasses that use scores must override ScoreType.
        /// </summary>
        public bool HigherScoreIsBetter {
            get {
                switch (ScoreType) {
                    case ScoreType.LogError:
                    case ScoreType.Error:
                        return false;
                    case ScoreType.Accuracy:
                        return true;
                    default:
                        throw new InvalidOperationException();
                }
            }
        }

        /// <summary>
        /// Positive means first is better in either direction: Accuracy 0.9 against 0.8 gives 0.1,
        /// Error 0.2 against 0.5 gives 0.3.
        /// </summary>
        public float CompareScores(float first, float second) {
            if (HigherScoreIsBetter) {
                return first - second;
            }
            return second - first;
        }

        /// <summary>
        /// Null passes through. Accuracy 0.87 shows as 87, Error is unchanged and LogError shows
        /// ln(x + 1), so 1.718 shows as about 1.0. The method below is the inverse.
        /// </summary>
        public float? InternalScoreToUserFriendlyScore(float? internalScore) {
            if (!internalScore.HasValue) {
                return null;
            }
            switch (ScoreType) {
                case ScoreType.Accuracy:
                    return internalScore * 100;
                case ScoreType.Error:
                    return internalScore;
                case ScoreType.LogError:
                    return (float) Math.Log(internalScore.Value + 1);
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Null passes through; Accuracy 87 gives 0.87, Error is unchanged and LogError 1.0 gives e
        /// - 1, about 1.718.
        /// </summary>
        public float? UserFriendlyScoreToInternalScore(float? userFriendlyScore) {
            if (!userFriendlyScore.HasValue) {
                return null;
            }
            switch (ScoreType) {
                case ScoreType.Accuracy:
                    return userFriendlyScore / 100;
                case ScoreType.Error:
                    return userFriendlyScore;
                case ScoreType.LogError:
                    return (float) Math.Exp(userFriendlyScore.Value) - 1;
                default:
                    throw new InvalidOperationException();
            }
        }

        public virtual GeneralStatistics GetGeneralStatistics() {
            return null;
        }

        public virtual ElementStatistics GetElementStatistics(TrainingElement element) {
            return null;
        }

        /// <summary>
        /// Per-element ROI by default; subclasses may return something else. SetRoi disposes the
        /// previous shape, so callers must not keep using it.
        /// </summary>
        public virtual RoiShape GetRoi(TrainingElement element) {
            return element.Roi;
        }

        public virtual void SetRoi(TrainingElement element, RoiShape roi) {
            element.Roi?.Dispose();
            element.Roi = roi;
        }

        public virtual bool UsesHeatmaps => true;

        /// <summary>
        /// One heatmap per class unless a subclass says otherwise.
        /// </summary>
        public virtual int HeatmapsCount => Classes.Count;
        public virtual bool CropImageToRoiOnSolution => true;

        public virtual bool ClearImageOutsideRoi => true;

        /// <summary>
        /// Lower bound passed to MakeHeatmapForImage by ColorizeHeatmap; the upper bound below is
        /// null by default.
        /// </summary>
        protected virtual int HeatmapMinThreshold => 64;

        protected virtual int? HeatmapMaxThreshold => null;

        public virtual bool IsResumable => true;

        /// <summary>
        /// Read by CheckIfImageFormatIsValid; false makes every imported image match the set's
        /// size.
        /// </summary>
        public virtual bool DifferentImageSizesAllowed => false;

        public virtual ScoreType ScoreType => ScoreType.None;

        public virtual bool DuplicatedImagesAllowed => false;

        public virtual bool UsesAdvancedAutoMarkOptions => false;

        public virtual bool CanAddNewClass => true;

        public virtual string AutomaticTrainingScore { get; }

        public virtual string AutomaticTrainingScoreDescription { get; }

        public virtual string NewClassNameTemplate => "Class";

        /// <summary>
        /// Default false; when true, StoreTrainedClasses leaves TrainedRoi untouched.
        /// </summary>
        public virtual bool UsesCommonRoi { get; }

        /// <summary>
        /// Together with UsesValidationSet this decides in CheckTrainingPreconditions whether a
        /// missing validation set is an error, a question to the user or ignored.
        /// </summary>
        public virtual bool NeedValidationSet => true;

        public virtual bool UsesValidationSet => true;

        public virtual bool HasHeatmap(TrainingElement element, int classIndex) {
            return false;
        }

        /// <summary>
        /// Uses the state's explicit index, or the selected class when it has none; with no
        /// selection that is -1.
        /// </summary>
        public virtual Image RenderHeatmapView(TrainingElement element, ViewHeatmapState state) {
            return RenderHeatmap(element, state.Index ?? CurrentClassIndex, state);
        }

        public virtual Image RenderHeatmap(TrainingElement element, int classIndex, ViewHeatmapState state) {
            return null;
        }

        public virtual Image GetRawHeatmap(TrainingElement element, int classIndex) {
            return null;
        }

        /// <summary>
        /// Only single-channel images are colourised; for a null image the ?. yields null, which is
        /// not 1, so it returns as well. If the source image loads, the ROI is rendered at the
        /// heatmap's size and the ref image is replaced, with the old one disposed; otherwise it
        /// stays as it was.
        /// </summary>
        protected void ColorizeHeatmapIfGrayscale(ref Image image, TrainingElement element, ViewHeatmapState state) {
            if (image?.Depth != 1) {
                return;
            }
            using (var original = Controller.LoadImage(element.FullPath))
            using (var roi = new Region()) {
                if (original == null) {
                    return;
                }
                GetRoi(element).Render(image.Width, image.Height, roi);
                var colorized = ColorizeHeatmap(image, original, roi, state);
                image.Dispose();
                image = colorized;
            }
        }

        protected virtual Image ColorizeHeatmap(Image heatmap, Image original, Region roi, ViewHeatmapState state) {
            return ImageHelpers.MakeHeatmapForImage(heatmap, original, HeatmapMinThreshold, HeatmapMaxThreshold, roi, HeatmapVersion);
        }

        public virtual void CreateDefaultData() {
        }

        /// <summary>
        /// Checks in order and stops at the first failure: missing files, unset set type, no
        /// training image, required validation set, optional validation set confirmed by the user,
        /// then elements that miss their ROI. problematicElement is set only by the
        /// element-specific checks.
        /// </summary>
        public virtual bool CheckTrainingPreconditions(ref TrainingElement problematicElement) {
            var missingElement = Elements.FirstOrDefault(e => !e.Valid);
            if (missingElement != null) {
                problematicElement = missingElement;
                Controller.ReportPreconditionProblem(Translator.Tr("Missing image files"), Translator.Tr("At least one training image is missing. Validate all images paths."));
                return false;
            }
            var elementWithoutSet = Elements.FirstOrDefault(e => e.TypeOfSet == TypeOfSet.NotSet);
            if (elementWithoutSet != null) {
                problematicElement = elementWithoutSet;
                Controller.ReportPreconditionProblem(Translator.Tr("Select type of set for all images"), Translator.Tr("One or more images do not have type of set selected."));
                return false;
            }
            if (!Elements.Any(i => i.TypeOfSet == TypeOfSet.Training)) {
                Controller.ReportPreconditionProblem(Translator.Tr("Missing training images"), Translator.Tr("At least one training image is needed."));
                return false;
            }
            if (!Elements.Any(i => i.TypeOfSet == TypeOfSet.Validation) && NeedValidationSet && UsesValidationSet) {
                Controller.ReportPreconditionProblem(Translator.Tr("No validation set"), Translator.Tr("At least one image must be assigned to validation set."));
                return false;
            }
            // Reached only when validation images are optional but used; the dialog is the last
            // operand, so it appears only when no validation image exists and automatic training
            // is off, and any answer but Yes cancels.
            if (!Elements.Any(i => i.TypeOfSet == TypeOfSet.Validation) && !NeedValidationSet && UsesValidationSet && !Controller.IsAutomaticTrainingEnabled
                && Controller.ShowMessageBox(Translator.Tr("No validation set"),
                    Translator.Tr("No validation step will be performed and all statistics will be calculated on the training set.\n\nTIP: Use \"Auto Assing Sets\" function to automatically split training set.\n\nDo you want to continue?"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes) {
                return false;
            }
            var elementWithInvalidRoi = Elements.FirstOrDefault(e => e.HasNoIntersectionsWithRoi());
            if (elementWithInvalidRoi != null) {
                problematicElement = elementWithInvalidRoi;
                Controller.ShowMessageBox(Translator.Tr("Invalid ROI"), Translator.Tr("One of images has invalid ROI."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        public virtual bool CheckSolvingPreconditions(ref TrainingElement problematicElement) {
            return true;
        }

        /// <summary>
        /// Aborts with a message if the working folders cannot be cleaned. Otherwise recreates
        /// them, records the image size and lets the subclass prepare, then runs DeployElement for
        /// all elements in parallel on a worker task while a modal progress dialog polls
        /// percentDone. The first rethrow happens after the dialog closes; then the task is
        /// awaited.
        /// </summary>
        public async Task Deploy() {
            if (CleanBeforeDeploy()) {
                Controller.ShowMessageBox(Translator.Tr("Could not deploy training"),
                    Translator.Tr("Deep Learning Editor was unable to prepare training environment.") + "\n\n"
                    + Translator.Tr("This problem could be caused by one of the following reasons:") + "\n"
                    + Translator.Tr("- Another application is using files in Deep Learning Model directory.") + "\n"
                    + Translator.Tr("- Insufficient user privileges to make changes in Deep Learning Model directory."),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Directory.CreateDirectory(RoisDir);
            Directory.CreateDirectory(PreprocessedImagesDir);
            AssignImageSize();
            PrepareDeploy();
            Task deployTask;
            using (var progressForm = Controller.RequestProgressForm(Translator.Tr("Deep Learning Editor"), Translator.Tr("Deploying training"), "", false)) {
                progressForm.CancelDisabled = true;
                var percentDone = 0;
                progressForm.Progress += sender => percentDone;
                Exception deployError = null;
                var reset = new ManualResetEventSlim();
                deployTask = Task.Run(() => {
                    try {
                        var done = 0;
                        var locker = new object();
                        var elements = Elements.ToList();
                        var cts = new CancellationTokenSource();
                        var options = new ParallelOptions { CancellationToken = cts.Token };
                        // A failing element stores its exception and cancels the loop, so elements
                        // not yet started are skipped. Progress is integer percent: after 3 of 8
                        // elements 100 * 3 / 8 gives 37. An empty dataset never reaches here
                        // because AssignImageSize throws first.
                        Parallel.For(0, elements.Count, options, i => {
                            try {
                                DeployElement(elements[i]);
                            } catch (Exception ex) {
                                deployError = ex;
                                cts.Cancel();
                            }
                            lock (locker) {
                                done++;
                                percentDone = 100 * done / elements.Count;
                            }
                        });
                        if (deployError != null) {
                            throw deployError;
                        }
                    } finally {
                        reset.Set();
                        GC.Collect();
                    }
                });
                // The dialog may close only after the worker has signalled reset.
                progressForm.Finished += (sender, args) => {
                    args.Finished = reset.IsSet;
                };
                progressForm.ShowDialog();
                if (deployError != null) {
                    throw deployError;
                }
            }
            await deployTask;
        }

        protected virtual void DeployElement(TrainingElement element) {
        }

        public virtual void BeforeSolutionAfterTraining() {
            SaveTrainingData();
        }

        public virtual void SaveTrainingData() {
        }

        public virtual void UpdateAfterTraining() {
        }

        /// <summary>
        /// Side of the square window the network inspects at once; 0 where the tool has none.
        /// </summary>
        public virtual int ComputePatchSize() {
            return 0;
        }

        public virtual void UpdateHeatmapValues() {
        }

        /// <summary>
        /// The base has no heatmap paths; subclasses that produce heatmaps must override it, since
        /// PrepareHeatmaps calls it for every image.
        /// </summary>
        public virtual string HeatmapLocation(TrainingElement element, int imageIndex) {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Name is the image file name without extension, then the suffix (prefixed by '_' unless
        /// skipUnderline), then for external images the first five hash bytes as uppercase hex
        /// without padding, then .png. For part.bmp, suffix heat0 and hash bytes 1F 0A 3C 05 B2
        /// this gives part_heat01FA3C5B2.png. External images need a FileHash.
        /// </summary>
        protected string BuildHeatmapPath(TrainingElement element, string suffix, bool skipUnderline = false) {
            var name = Path.GetFileNameWithoutExtension(element.FullPath);
            var fullSuffix = suffix;
            if (!skipUnderline) {
                fullSuffix = "_" + fullSuffix;
            }
            var hashPart = "";
            if (element.HasExternalImage) {
                hashPart = string.Concat(element.FileHash.Take(5).Select(b => b.ToString("X")));
            }
            var fileName = name + fullSuffix + hashPart + ".png";
            return Path.Combine(HeatmapsDir, fileName);
        }

        protected virtual IEnumerable<string> EnumerateHeatmapLocations(TrainingElement element) {
            yield break;
        }

        /// <summary>
        /// Adds another element for the same image, sharing file name, hash, size, depth, set and
        /// original path, with a random 8-character PhonyId and, when roi is given, its own
        /// rectangle ROI. Its thumbnail is loaded under FileLocker and rendered before it is
        /// inserted right after currentElement.
        /// </summary>
        internal TrainingElement CreatePhonyElement(TrainingElement currentElement, Rectangle2D? roi) {
            var phonyElement = CreateElement();
            InitTrainingElement(phonyElement);
            // If currentElement is not in Elements, IndexOf gives -1 and the new element goes
            // first.
            var index = Elements.IndexOf(currentElement) + 1;
            phonyElement.PhonyId = Guid.NewGuid().ToString().Substring(0, 8);
            phonyElement.Parent = this;
            phonyElement.FileName = currentElement.FileName;
            phonyElement.FileHash = currentElement.FileHash;
            phonyElement.ImageSize = currentElement.ImageSize;
            phonyElement.ImageDepth = currentElement.ImageDepth;
            phonyElement.TypeOfSet = currentElement.TypeOfSet;
            phonyElement.OriginalImagePath = currentElement.OriginalImagePath;
            if (roi.HasValue) {
                phonyElement.Roi = new RoiShape();
                phonyElement.Roi.Set(roi.Value);
            }
            lock (FileLocker) {
                phonyElement.LoadThumbnail();
            }
            UpdateThumbnail(phonyElement);
            Elements.Insert(index, phonyElement);
            return phonyElement;
        }

        public virtual void RestoreDefaultAlgorithmSpecificSettings() {
        }

        public virtual void ResetAllStatistics() {
            foreach (var element in Elements) {
                ResetElementStatistics(element);
            }
        }

        /// <summary>
        /// Clears score, entropy, prediction and confidence, marks statistics as not computed and
        /// preserves the element's heatmap files; element.Statistics must not be null.
        /// </summary>
        public void ResetElementStatistics(TrainingElement element) {
            element.Score = null;
            element.Entropy = null;
            element.Predicted = null;
            element.IsConfident = null;
            element.Statistics.Computed = ComputedState.NotComputed;
            CleanHeatmaps(element);
        }

        public virtual void UpdateAfterSolving(List<TrainingElement> trainingElements) {
        }

        public virtual void Setup() {
        }

        public virtual string GetElementTipDetails(TrainingElement trainingElement) {
            return string.Empty;
        }

        /// <summary>
        /// Runs UpdateThumbnail concurrently for all elements; the lock inside it serialises the
        /// rendering itself.
        /// </summary>
        public void UpdateAllThumbnails() {
            Parallel.ForEach(Elements, UpdateThumbnail);
        }

        /// <summary>
        /// Called from the base constructor, so an override runs after its class's field
        /// initialisers but before its constructor body. Adds the three set filters with stubs
        /// training, test and validation.
        /// </summary>
        public virtual void InitFilters() {
            elementFilters.Add(new ElementFilter(Translator.Tr("Training images"), "training", element => element.TypeOfSet == TypeOfSet.Training));
            elementFilters.Add(new ElementFilter(Translator.TrContext("Test images", "filter only images from test set"), "test", element => element.TypeOfSet == TypeOfSet.Test));
            elementFilters.Add(new ElementFilter(Translator.TrContext("Validation images", "filter only images from test set"), "validation", element => element.TypeOfSet == TypeOfSet.Validation));
        }

        protected TrainingClass FindClassByName(string name) {
            return Classes.FirstOrDefault(c => c.Name == name);
        }

        protected TrainingClass FindTrainedClassByName(string name) {
            return TrainedClasses.FirstOrDefault(c => c.Name == name);
        }

        public virtual void ElementSolutionFinished(ElementSolvedEventArgs args, AsyncImageSaver imageSaver) {
        }

        public virtual void PostTrainingSolutionFinished() {}

        public virtual void SolutionFinished(List<TrainingElement> elements) {
        }


        /// <summary>
        /// Preview of the preprocessing: custom parameters first, grayscale when the flavour asks,
        /// and a downscale by 2^Downsample with at least 1x1, so 640x480 with Downsample 2 gives
        /// 160x120. The result is then scaled back to the working image's size with nearest
        /// neighbour, and the caller owns it.
        /// </summary>
        public Image CreatePreprocessedPreview(Image image) {
            using (var img = new Image(image)) {
                ImageHelpers.CustomParameters_Preprocess(img, CustomParameters);
                var serializationPreprocessingParameters = new SerializationPreprocessingParameters();
                if (GetCurrentFlavor().ToGrayscale)
                    serializationPreprocessingParameters.ToGrayscale = GetCurrentFlavor().ToGrayscale;
                var w = img.Width / Math.Pow(2, GetCurrentFlavor().Downsample);
                var h = img.Height / Math.Pow(2, GetCurrentFlavor().Downsample);
                serializationPreprocessingParameters.Size = new Size(Math.Max(1, (int) w), Math.Max(1, (int) h));
                var preprocessingScript = serializationPreprocessingParameters.Serialize();
                var r = ImageHelpers.PreprocessImage(img, null, preprocessingScript, new ModelVersion(3, 0));
                ImageHelpers.ResizeImageIfNeeded(r, img.Width, img.Height, ResizeMethod.NearestNeighbour);
                return r;
            }
        }

        /// <summary>
        /// Applies common imported data: a cloned ROI replaces the current one (old one disposed,
        /// thumbnail refreshed), the set is taken when given, and the Zillin identifiers are always
        /// copied, null included. Every path returns false and leaves errors, warnings and
        /// anyElementChanged untouched.
        /// </summary>
        public virtual bool ImportElementData(
            TrainingElement element,
            IImageWithElementData associatedData,
            bool alreadyLoaded,
            ref List<string> errors,
            ref List<string> warnings,
            ref bool anyElementChanged) {
            if (element == null) return false;
            var commonData = associatedData as CommonElementData;
            if (commonData == null) {
                return false;
            }

            if (commonData.Roi != null) {
                element.Roi?.Dispose();
                element.Roi = (RoiShape)commonData.Roi.Clone();
                UpdateThumbnail(element);
            }
            if (commonData.TypeOfSet != null) {
                element.TypeOfSet = commonData.TypeOfSet.Value;
            }
            element.ZillinFileId = commonData.ZillinImageId;
            element.ZillinFileName = commonData.ZillinFileName;
            element.ZillinFileStorageId = commonData.FileStorageId;
            element.ZillinDataSetName = commonData.ZillinDataSetName;
            element.ZillinDataSetId = commonData.ZillinDataSetId;
            return false;
        }

        /// <summary>
        /// Expects a ZillinProject; any other IProject makes the cast throw InvalidCastException.
        /// Existing metadata is replaced, not merged.
        /// </summary>
        internal virtual void ImportAdditionalData(IProject project, string selectedQuestion) {
            Zillin = new ZillinMetadata();
            var p = (ZillinProject)project;
            Zillin.ProjectId = p.ProjectId;
            Zillin.ProjectName = p.ProjectName;
        }

        public virtual void OnBeforeImagesExported(List<TrainingElement> elements, string path, bool areImageNamesUnique) {
        }

        public virtual void Dispose() {
            foreach (var element in Elements) {
                element.Dispose();
            }
            ThumbsManager?.Dispose();
        }

        /// <summary>
        /// Only the preprocessing-related names Grayscale, Downsample and CustomParameters refresh
        /// the current view; the base always returns a default result.
        /// </summary>
        public virtual PropertyChangedResult PropertyChanged(string name, object value) {
            if (name == "Grayscale" || name == "Downsample" || name == "CustomParameters") {
                Controller.UpdateCurrentView();
            }
            return new PropertyChangedResult();
        }

        public virtual Image CreateSolutionPreprocessedImage(Image image, Region roi, string script, TrainingElement element, ModelVersion answerModelVersion) {
            return ImageHelpers.PreprocessImage(image, roi, script, answerModelVersion);
        }

        public virtual SolutionData GenerateSolutionData(TrainingElement element) {
            var trainingElement = element;
            var roi = GetRoi(trainingElement);
            return new SolutionData(this, trainingElement, trainingElement.FullPath, roi);
        }

        /// <summary>
        /// Works on a new Image made from heatmap; clearing outside the ROI happens only when
        /// ClearImageOutsideRoi is true.
        /// </summary>
        public virtual Image PreprocessHeatMap(Image heatmap, Image original, Region roi, CommonRoi commonRoi, TrainingElement element) {
            var result = new Image(heatmap);
            if (ClearImageOutsideRoi) {
                ClearReceivedImageOutsideRoi(result, original, roi, commonRoi);
            }
            return result;
        }

        /// <summary>
        /// Without a ROI the heatmap is only resized to the original image. With one, it is resized
        /// to the ROI bounding box, placed at the box position in a canvas of the original size
        /// when sizes still differ, and everything outside roi is set to the default pixel.
        /// commonRoi must not be null in that case.
        /// </summary>
        private void ClearReceivedImageOutsideRoi(Image input, Image original, Region roi, CommonRoi commonRoi) {
            if (roi == null) {
                ImageHelpers.ResizeImageIfNeeded(input, original.Width, original.Height, ResizeMethod.Bilinear);
                return;
            }
            var roiBox = commonRoi.Box;
            ImageHelpers.ResizeImageIfNeeded(input, roiBox.Width, roiBox.Height, ResizeMethod.Bilinear);
            if (ImageHelpers.ImageNeedsResize(input, original.Width, original.Height)) {
                using (var uncropped = new Image()) {
                    SELRIREN.UncropImage(input, roiBox, original.Width, original.Height, uncropped);
                    input.Reset(uncropped);
                }
            }
            SELRIREN.DL_ClearImageOutsideRoi_Internal(input, roi, default(Pixel), input);
        }

        internal void ExportConfiguration(string path, string name) {
            InternalSaveXmlConfiguration(Path.Combine(path, name));
        }

        /// <summary>
        /// Copies the project into newRoot with paths relative to FullLocationDir: the
        /// configuration file, images kept inside the config, existing heatmaps, the current
        /// version's files, and the top-level model and selector. External images are not copied
        /// and existing destination files are never overwritten.
        /// </summary>
        internal virtual void ExportProject(string newRoot) {
            ExportConfiguration(newRoot, PluginConfigurationFileName);
            var oldRoot = FullLocationDir;
            foreach (var element in Elements) {
                if (!element.HasExternalImage) {
                    CopyFileToNewDestination(newRoot, oldRoot, element.FullPath);
                }
            }
            foreach (var element in Elements) {
                foreach (var heatmapLocation in EnumerateHeatmapLocations(element)) {
                    CopyIfExists(newRoot, oldRoot, heatmapLocation);
                }
            }

            CopyIfExists(newRoot, oldRoot, VersionedModelDataFile);
            CopyIfExists(newRoot, oldRoot, VersionedModelFile);
            CopyIfExists(newRoot, oldRoot, VersionedResultsFile);
            CopyIfExists(newRoot, oldRoot, VersionedServiceStateFile.FullName);
            CopyIfExists(newRoot, oldRoot, ModelFile);
            CopyIfExists(newRoot, oldRoot, ModelsSelectorFile);
        }

        private static void CopyIfExists(string newRoot, string oldRoot, string oldFileName) {
            if (File.Exists(oldFileName)) {
                CopyFileToNewDestination(newRoot, oldRoot, oldFileName);
            }
        }

        /// <summary>
        /// With oldRoot C:\cfg, file C:\cfg\source\a.png and newRoot D:\out, the copy goes to
        /// D:\out\source\a.png, creating D:\out\source first; an existing target is left as is.
        /// </summary>
        protected static void CopyFileToNewDestination(string newRoot, string oldRoot, string oldFilename) {
            var relativeFilename = PathUtility.ToRelative(oldFilename, oldRoot);
            var newFilename = Path.Combine(newRoot, relativeFilename);
            var directory = Path.GetDirectoryName(newFilename);
            if (!Directory.Exists(directory)) {
                Directory.CreateDirectory(directory);
            }
            if (!File.Exists(newFilename) && File.Exists(oldFilename)) {
                File.Copy(oldFilename, newFilename);
            }
        }

        /// <summary>
        /// Space-separated stubs of every matching filter; an element in the training set gives
        /// 'training', and filters added by subclasses can add more.
        /// </summary>
        internal virtual string GetFilterStubs(TrainingElement element) {
            var stubs = elementFilters.Where(f => f.Filter(element)).Select(f => f.Stub);
            return string.Join(" ", stubs);
        }

        /// <summary>
        /// Snapshot taken for training: each element's ROI is cloned to TrainedRoi unless a common
        /// ROI is used (so Roi must not be null then), its set becomes TrainedTypeOfSet, read by
        /// TestElements, and TrainedClasses is rebuilt from name and colour copies of Classes.
        /// </summary>
        protected void StoreTrainedClasses() {
            TrainedClasses.Clear();
            foreach (var element in Elements) {
                if (!UsesCommonRoi) {
                    element.TrainedRoi = (RoiShape)element.Roi.Clone();
                }
                element.TrainedTypeOfSet = element.TypeOfSet;
            }
            foreach (var @class in Classes) {
                var classCopy = new TrainingClass();
                classCopy.Name = @class.Name;
                classCopy.Color = @class.Color;
                TrainedClasses.Add(classCopy);
            }
        }

        internal virtual void AutoMarkElement(TrainingElement selectedElement, AutoMarkingOptions options) {
        }

        public virtual void ParseAdditionalPostTrainingData(XmlNode node) {}

        internal virtual float ImagePatchScale => 1;

        /// <summary>
        /// True when any version folder's model path from GetModelsList(true) is absent from
        /// OriginalFileList; a folder whose model file is missing still contributes its expected
        /// path.
        /// </summary>
        public bool IsAnyModelVersionUnsaved {
            get {
                return GetModelsList(true).Select(model => model.ModelPath).Any(modelVersion => !OriginalFileList.Contains(modelVersion));
            }
        }

        internal virtual IImageWithElementData[] ImportAnnotations(List<IShapesSet> shapesSets, string fileName) {
            return null;
        }

        internal virtual bool IsShapeCompatible(IImportedShape s) {
            return false;
        }

        internal virtual void ExportAnnotations(TrainingElement element, List<IAnnotation> zillinAnnotations) {
        }

        internal virtual float? GetElementTrainingScore(TrainingElement trainingElement) {
            return null;
        }

        internal virtual bool IsParameterApplicable(string name) {
            return true;
        }

        protected virtual TrainingResultsBase CreateTrainingResult() {
            return new TrainingResultsBase();
        }

        protected virtual ElementResultsBase CreateElementResults() {
            return new ElementResultsBase();
        }

        /// <summary>
        /// Records the save time, and per element its hash and set in element order; subclasses add
        /// fields through CreateTrainingResult and CreateElementResults.
        /// </summary>
        public virtual TrainingResultsBase ExportResults() {
            var result = CreateTrainingResult();
            result.SaveTime = DateTime.Now;

            foreach (var element in Elements) {
                var elementResults = CreateElementResults();
                elementResults.BinaryHash = element.FileHash;
                elementResults.TypeOfSet = element.TypeOfSet;

                result.Elements.Add(elementResults);
            }

            return result;
        }

        public virtual void OnElementsAdded(List<TrainingElement> addedElements) {
        }

        public virtual void AppendSolutionRequest(XmlElement root) {
        }

        public virtual void PostLoadingModelRestore() { }

        internal virtual void ApplyAdditionalTrainingOptions(AdditionalTrainingOptions options) { }


        public void SetModelDirectory(string currentTrainingDirectory) {
            ModelDirectoryName = currentTrainingDirectory;
        }

        /// <summary>
        /// Lists each ModelsDir subfolder that contains index.xml. The folder name replaces the
        /// name from the index, and the folder is current when it equals the trimmed text of
        /// current_model. Size sums the folder's top-level files only. With metaDataOnly false,
        /// results, parameters and config text are read too. A missing ModelsDir gives an empty
        /// list.
        /// </summary>
        public List<ModelDescription> GetModelsList(bool metaDataOnly) {
            var result = new List<ModelDescription>();
            var dir = new DirectoryInfo(ModelsDir);
            if (!dir.Exists) {
                return result;
            }
            var current = "";
            if (File.Exists(ModelsSelectorFile)) {
                current = File.ReadAllText(ModelsSelectorFile).Trim();
            }
            foreach (var versionDir in dir.EnumerateDirectories()) {
                var indexPath = Path.Combine(versionDir.FullName, "index.xml");
                if (File.Exists(indexPath)) {
                    var index = ModelDescription.DeserializeFromFile(indexPath);
                    index.Name = versionDir.Name;
                    result.Add(index);
                    var files = versionDir.GetFiles();
                    if (files.Any()) {
                        var totalLength = files.Sum(f => f.Length);
                        index.Size = totalLength;
                        var resultsPath = Path.Combine(versionDir.FullName, "results.xml");
                        var answerPath = Path.Combine(versionDir.FullName, "modeldata.xml");
                        var configPath = Path.Combine(versionDir.FullName, VersionedPluginConfigurationFileName);
                        var modelPath = Path.Combine(versionDir.FullName, ModelFileName);
                        var service1ModelPath = Path.Combine(versionDir.FullName, "model");
                        index.IsCurrent = index.Name == current;
                        index.ModelExists = File.Exists(modelPath);
                        index.ModelPath = modelPath;
                        index.ConfigExists = File.Exists(configPath);
                        index.AnswerExists = File.Exists(answerPath);
                        // A file named just 'model' in the folder sets IsService1Model.
                        index.IsService1Model = File.Exists(service1ModelPath);
                        if (!metaDataOnly) {
                            if (File.Exists(resultsPath)) {
                                var resultsText = File.ReadAllText(resultsPath);
                                index.Results = TrainingResultsBase.DeserializeFromString(resultsText);
                            }
                            if (index.AnswerExists) {
                                var parametersText = File.ReadAllText(answerPath);
                                index.TrainingParameters = parametersText;
                            }
                            if (index.ConfigExists) {
                                var configText = File.ReadAllText(configPath);
                                index.PluginConfig = configText;
                            }
                        }

                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Counterpart of MakeTrainedModelTemporaryCopy: model.tmp overwrites ModelFile only when
        /// it exists.
        /// </summary>
        public void RestoreTrainedModelFromTemporaryCopy() {
            if (File.Exists(ModelFileCopy)) {
                File.Copy(ModelFileCopy, ModelFile, true);
            }
        }

        /// <summary>
        /// Overwrites any earlier model.tmp; File.Copy throws when ModelFile does not exist.
        /// </summary>
        public void MakeTrainedModelTemporaryCopy() {
            File.Copy(ModelFile, ModelFileCopy, true);
        }

        /// <summary>
        /// A missing source is ignored; an existing ModelFile is overwritten.
        /// </summary>
        public void ImportModel(string modelFilePath) {
            if (File.Exists(modelFilePath)) {
                File.Copy(modelFilePath, ModelFile, true);
            }
        }

        /// <summary>
        /// Moves the working model and service state into the version folder, deleting older copies
        /// there first because File.Move and FileInfo.MoveTo do not overwrite, then copies the
        /// model back so ModelFile still exists at the top; the service state stays only in the
        /// folder. Does nothing without a working model.
        /// </summary>
        public void MoveModelToVersionedDirectory() {
            if (File.Exists(ModelFile)) {
                if (File.Exists(VersionedModelFile)) {
                    File.Delete(VersionedModelFile);
                }
                if (VersionedServiceStateFile.Exists) {
                    VersionedServiceStateFile.Delete();
                }
                File.Move(ModelFile, VersionedModelFile);
                if (ServiceStateFile.Exists) {
                    ServiceStateFile.MoveTo(VersionedServiceStateFile.FullName);
                }

                LinkModelFromVersionedDirectoryToBaseDirectory();
            }
        }

        public void LinkModelFromVersionedDirectoryToBaseDirectory() {
            File.Copy(VersionedModelFile, ModelFile, true);
        }

        /// <summary>
        /// With a non-empty list, every class and every element is removed, with files handled as
        /// in RemoveElements, and names are de-duplicated before classes are added in order; an
        /// empty list keeps the dataset and adds nothing. A missing colour falls back to the
        /// suggested colours, cycling by position. The controller then refreshes program state and
        /// statistics.
        /// </summary>
        public void ImportClassesFromZillin(List<string> validClasses, List<Color?> colors) {
            if (validClasses.Any()) {
                foreach (var @class in Classes.ToList())
                    RemoveClass(@class);
                RemoveElements(Elements.ToList());
                validClasses = validClasses.Distinct().ToList();
            }

            for (var i = 0; i < validClasses.Count; i++) {
                var name = validClasses[i];
                // Colors are matched to classes by index, so the caller gives one color per
                // distinct class.
                var color = colors[i];
                var defaultColor = TrainingClass.SuggestedColors[i%TrainingClass.SuggestedColors.Length];
                if (color != null) {
                    defaultColor = color.Value;
                }
                var @class = new TrainingClass(name, defaultColor, false);
                AddClass(@class);
            }

            Controller.ProgramChanged();
            Controller.UpdateCurrentElementStatistics();
            Controller.UpdateGeneralStatistics();
        }

        /// <summary>
        /// Needs a version folder name and a service state file either at the top of ModelsDir or
        /// in that folder; the model file itself is not checked.
        /// </summary>
        public bool IsTrained() {
            if (String.IsNullOrEmpty(ModelDirectoryName)) {
                return false;
            }
            bool hasModel = File.Exists(ServiceStateFullPath) || VersionedServiceStateFile.Exists;
            return hasModel;
        }

        internal virtual RoiShape PrepareRoiForLocomotive(TrainingElement element) {
            return (RoiShape)GetRoi(element).Clone();
        }

        internal virtual void CopyFlavorFrom(TrainingConfig model) { }

        internal virtual void GetInferenceParameters(IList<InferParameter> inferParams) { }

        /// <summary>
        /// Builds export.zip in selectedPath from a tmp folder: copies of the model and service
        /// state, heatmaps renamed by position, and export.json describing model type, flavour,
        /// parameters, Zillin project data and one entry per element. An earlier export.zip is
        /// deleted first since ZipFile.CreateFromDirectory does not overwrite, and tmp is deleted
        /// at the end.
        /// </summary>
        internal void ExportData(string selectedPath) {
            var tmpDir = Path.Combine(selectedPath, "tmp");
            var jsonFile = Path.Combine(tmpDir, "export.json");

            Directory.CreateDirectory(tmpDir);

            var heatmapsDir = Path.Combine(tmpDir, "heatmaps");
            Directory.CreateDirectory(heatmapsDir);

            var zipLocation = Path.Combine(selectedPath, "export.zip");
            if (File.Exists(zipLocation)) {
                File.Delete(zipLocation);
            }

            var exportedDocument = new ExportConfig();

            if (File.Exists(ModelFile)) {
                File.Copy(ModelFile, Path.Combine(tmpDir, "model.avdlmodel"));
                exportedDocument.WeaverModelFile = "model.avdlmodel";
            }

            if (File.Exists(ServiceStateFullPath)) {
                File.Copy(ServiceStateFullPath, Path.Combine(tmpDir, "service_state.pte"));
                exportedDocument.ServiceStateFile = "service_state.pte";
            }

            exportedDocument.FormatVersion = ExportConfig.Version;
            exportedDocument.ModelType = SetModelTypeAndFlavourRequest.MapConfigToProtoAlgorithm(this).ToString();
            exportedDocument.ModelFlavour = GetCurrentFlavor().Name;

            // Parameters come from a configure request built from the properties facade; each
            // value is written as text by its type, and for any other case Value is not assigned.
            using (var request = new ConfigureRequest(GetPropertiesFacade(), false)) {
                foreach (KeyValuePair<string, ConfigValue> config in request.Message.Configure.Config.Map) {
                    var parameter = new ExportConfig.Parameter();
                    parameter.Name = config.Key;
                    switch (config.Value.ConfigValueOneofCase) {
                        case ConfigValue.ConfigValueOneofOneofCase.ConfigInt:
                            parameter.Value = config.Value.ConfigInt.ToString();
                            break;
                        case ConfigValue.ConfigValueOneofOneofCase.ConfigDouble:
                            parameter.Value = config.Value.ConfigDouble.ToString();
                            break;
                        case ConfigValue.ConfigValueOneofOneofCase.ConfigString:
                            parameter.Value = config.Value.ConfigString.ToString();
                            break;
                        case ConfigValue.ConfigValueOneofOneofCase.ConfigBool:
                            parameter.Value = config.Value.ConfigBool.ToString();
                            break;
                    }

                    exportedDocument.Parameters.Add(parameter);
                }
            }

            if (Zillin != null) {
                exportedDocument.Zillin.ProjectId = Zillin.ProjectId;
                exportedDocument.Zillin.ProjectName = Zillin.ProjectName;
                // Each data set id is listed once, sorted.
                exportedDocument.Zillin.DataSets = Elements.Select(e => e.ZillinDataSetId).Distinct().OrderBy(dsn => dsn).ToList();
            }

            var i = 0;
            foreach (var element in Elements) {
                var image = new ExportConfig.Image();
                exportedDocument.Images.Add(image);
                // Entries are numbered by element position: element 2 is 2.png, and its second
                // heatmap, when the file exists, is copied as heatmaps/2_1.png and recorded under
                // heatmap1. A missing heatmap still advances j, so keys stay aligned with heatmap
                // indices.
                image.FileName = string.Format("{0}.png", i);
                image.Set = element.TypeOfSet.ToString();
                image.Name = element.ZillinFileName;
                image.DataSet = element.ZillinDataSetId;
                image.Id = element.ZillinFileId;
                image.StorageId = element.ZillinFileStorageId;

                var j = 0;
                foreach (var heatmapLocation in EnumerateHeatmapLocations(element).ToList()) {
                    var imageName = string.Format("{0}_{1}.png", i, j);
                    if (File.Exists(heatmapLocation)) {
                        File.Copy(heatmapLocation, Path.Combine(heatmapsDir, imageName));
                        image.Results[string.Format("heatmap{0}", j)] = "heatmaps/" + imageName;
                    }
                    j++;
                }
                image.Results["score"] = element.Score;
                image.Results["predicted_class"] = element.PredictedClassName;
                image.Annotations["class_name"] = element.ActualClassName;

                i++;
            }

            // The progress arrays have 30 points: point i gets validation metric i/100 and loss 1
            // - i/100, so 0.05 and 0.95 at i = 5; PrepareExportStatistics then lets subclasses
            // fill in the metrics.
            const int epoch_count = 30;
            exportedDocument.Metrics.Progress.ValidationMetric = Enumerable.Range(0, epoch_count).Select(f => f / 100.0f).ToArray();
            exportedDocument.Metrics.Progress.Loss = Enumerable.Range(0, epoch_count).Select(f => 1.0f - f / 100.0f).ToArray();
            exportedDocument.Metrics.Progress.Iterations = Enumerable.Range(0, epoch_count).ToArray();
            PrepareExportStatistics(exportedDocument.Metrics);

            using (var file = new System.IO.StreamWriter(jsonFile)) {
                using (var writer = new JsonTextWriter(file)) {
                    var serializer = new JsonSerializer {
                        Formatting = Newtonsoft.Json.Formatting.Indented,
                    };
                    serializer.Serialize(writer, exportedDocument);
                }
            }
            ZipFile.CreateFromDirectory(tmpDir, zipLocation);
            Directory.Delete(tmpDir, true);
        }

        internal virtual void PrepareExportStatistics(ExportConfig.TrainingMetrics metrics) {
        }
    }
}
