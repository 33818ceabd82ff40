/*
 * Drives the deep learning editor dialog from creation to disposal. Run is the entry point: it
 * loops over location selection, builds a controller and view through the creator, loads or
 * creates a TrainingConfig for the chosen directory, and shows the dialog. If the dialog asks for
 * another location, Run disposes that controller and repeats with a fresh one. The constructor
 * links the view and the TrainingManager to this controller. ShowDialog prepares the model on
 * disk, wires view and model events, starts the server listener and blocks in the view's modal
 * loop. The device helpers read the welcome message and fall back to defaults when it is absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.Data.Dialogs.DeepLearning.Windows.AutoControlWindow;
using TallaRo.DeepLearning.Communication;
using TallaRo.DeepLearning.Communication.Debug;
using WelreVio;
using WelreVio.Data;
using ZENLEVIO.Forms;
using NetMQ;
using Newtonsoft.Json;
using BravaRex;
using ZENLEVIO.Common;
using Path = System.IO.Path;
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;


namespace TallaRo.Data.Dialogs.DeepLearning
{
    public partial class DeepLearningController : IDisposable
    {
        /// <summary>
        /// Each field holds state for one controller instance only; Run builds a new controller for
        /// each location change, so nothing here carries over between locations.
        /// </summary>
        private readonly object elementDeletionLock = new object();
        private readonly List<AdditionalFilter> filters = new List<AdditionalFilter>();
        private readonly ImagesManager manager = new ImagesManager();
        private ErrorLevel errorLevel = ErrorLevel.NonFatal;
        private readonly ManualResetEventSlim modelDetailsEvent = new ManualResetEventSlim();
        private AutomaticTrainingState automaticTraining = new AutomaticTrainingState();
        internal TrainingManager TrainingManager { get; private set; }
        public List<IDataResource> ResourcesToReturn { get; private set; }

        /// <summary>
        /// The view gets a back reference to this controller before anything else is built. A null
        /// server argument means a default ServerCommunication is created. The TrainingManager is
        /// bound to that same listener, so both share one connection. Sample and post-processing
        /// requests from the TrainingManager are answered from the current model whenever they are
        /// raised, not copied at construction.
        /// </summary>
        internal DeepLearningController(IDeepLearningPluginView view, IServerCommunication server = null)
        {
            this.view = view;
            this.view.Controller = this;

            serviceHelper = new ServiceHelper();
            selectionManager = new SelectionManager(model);
            selectionManager.CurrentElementChanged += element => OnCurrentElementChanged(element);
            ServerListener = server ?? new ServerCommunication();
            TrainingManager = new TrainingManager(ServerListener);

            // The filter t => true passes every element of the model to the training sample set,
            // whatever its set type.
            TrainingManager.SamplesRequested += s => GetSamples(t => true, s);
            TrainingManager.PostProcessingConfiguration += GetPostProcessingParameters;
        }

        /// <summary>
        /// Fills the caller's SerializedSampleSet in place rather than returning a new one. The
        /// class name list is replaced first, then one serialized sample is appended per element
        /// that passes the filter, in model order.
        /// </summary>
        private void GetSamples(Func<TrainingElement, bool> filter, SerializedSampleSet samples)
        {
            samples.Classes = model.Classes.Select(c => c.Name).ToList();

            foreach (TrainingElement element in model.Elements.Where(filter))
            {
                SerializedSample serializedSample = SerializeTrainingElementAnnotations(element);
                samples.Add(serializedSample);
            }
        }

        /// <summary>
        /// Builds one sample from an element's ROI, image size, set type, identifier and
        /// annotations, all taken through the model.
        /// </summary>
        private SerializedSample SerializeTrainingElementAnnotations(TrainingElement element)
        {
            SerializedSample locSample = new SerializedSample();
            locSample.Roi = model.PrepareRoiForLocomotive(element);
            locSample.ImageWidth = element.ImageSize.Width;
            locSample.ImageHeight = element.ImageSize.Height;
            // An element with a PhonyId points the sample at its preprocessed file instead of its
            // original image. For example, an element with a PhonyId, a FullPath of a.png and a
            // PreprocessedPath of b.png sends b.png.
            if (element.PhonyId != null)
            {
                locSample.Image = new FileInfo(element.PreprocessedPath);
            }
            else
            {
                locSample.Image = new FileInfo(element.FullPath);
            }

            locSample.Set = element.TypeOfSet;
            locSample.Element = element;
            locSample.Id = element.GetLocomotiveId();

            var annotations = model.GetLocomotiveAnnotations(element);
            locSample.Annotations.AddRange(annotations);

            return locSample;
        }

        /// <summary>
        /// Answers the TrainingManager's request by placing the model's current post-processing
        /// data into the event's Reference, which the raiser reads back after the call.
        /// </summary>
        private void GetPostProcessingParameters(object sender, RefEventArgs<PostProcessingConfig> e)
        {
            e.Reference = model.GetPostProcessingData();
        }

        /// <summary>
        /// Releases the server, the thumbnail loader and the images manager before the view,
        /// listener and training manager. Model, progress form and image saver are disposed only
        /// when they exist. ServerListener is nulled after its Dispose.
        /// </summary>
        public void Dispose()
        {
            ReleaseServer();
            ReleaseThumbnailLoader();
            manager.Dispose();

            view.Dispose();
            ServerListener.Dispose();
            TrainingManager.Dispose();
            model?.Dispose();
            progressForm?.Dispose();
            ServerListener = null;
            imageSaverService?.Dispose();
        }

        /// <summary>
        /// Returns Cancel without showing the view when PrepareToOpen asks to close. Otherwise it
        /// returns whatever the view's modal loop returns.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            CheckServiceInstalled();
            ownerWindow = owner;
            view.SetConfig(model);

            bool requestClose = false;
            // PrepareToOpen reports through its return value whether the program data changed, and
            // sets requestClose through the ref argument; a change is recorded through
            // ProgramChanged even when the dialog then closes.
            var programUpdated = model.PrepareToOpen(false, ref requestClose);
            if (programUpdated)
            {
                ProgramChanged();
            }

            if (requestClose)
                return DialogResult.Cancel;

            // A requested version is written and made the model directory name before the
            // versioned-model check below, so that check compares the requested version's model
            // file.
            if(!string.IsNullOrEmpty(VersionToLoadOnStartup))
            {
                WriteModelName(VersionToLoadOnStartup, true);
                model.ModelDirectoryName = VersionToLoadOnStartup;
            }

            if (!string.IsNullOrEmpty(model.ModelDirectoryName))
            {
                //check if versioned model is different from current model.
                //if yes, it is forced to copy model from version directory (version directory is imported)
                if (File.Exists(model.VersionedModelFile) && File.Exists(model.ModelFile) && !FileHelpers.CompareFilesUsingHash(model.VersionedModelFile, model.ModelFile))
                {
                    model.LinkModelFromVersionedDirectoryToBaseDirectory();
                }
                if (File.Exists(model.VersionedModelFile) && !File.Exists(model.ModelFile))
                {
                    model.LinkModelFromVersionedDirectoryToBaseDirectory();
                }
            }

            //create a backup file for thumbnails file
            if (File.Exists(model.ThumbnailsFile))
            {
                model.CreateBackupCopy(model.ThumbnailsFile);
            }

            //inform user that plugin was updated and suggest to save it
            if (postDeserializationState != null)
            {
                foreach (var notif in postDeserializationState.PostUpgradeNotifications)
                {
                    ShowMessageBox(Translator.Tr("Configuration was upgraded"), notif, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                if (postDeserializationState.CreateFirstModelVersion)
                {
                    CreateInitialModelVersion();
                    // The flag is cleared after the first version is created, so a later reopen in
                    // the same session does not create it again.
                    postDeserializationState.CreateFirstModelVersion = false;
                }

                if (postDeserializationState.WasConfigurationChanged)
                {
                    ProgramChanged();
                }
            }

            // InitEvents runs after the configuration upgrade steps above, so handlers only see
            // the model once it is fully loaded; each call adds a new set of subscriptions.
            InitEvents();

            // For a new configuration the source image directory is created only when images are
            // copied into the config directory, before the default data is written.
            if (model.IsNewlyCreated())
            {
                if (model.CopyImagesToConfigDir)
                {
                    Directory.CreateDirectory(model.SourceImagesDir);
                }

                model.CreateDefaultData();
            }

            RecreateThumbnails();
            view.FillPlugin();
            // The missing-images notice is shown when any element is not valid.
            view.ShowMissingImagesNotification(model.Elements.Any(e => !e.Valid));

            view.UpdateModelsList(model.GetModelsList(false));
            model.Setup();
            UpdateAlgorithmSpecificSettings();

            // The first class and first element are selected when they exist, so the view opens
            // with a current class and element; empty lists leave the selection as it is.
            if (model.Classes.Any())
                model.ChangeClass(model.Classes.First().Name);
            if (model.Elements.Any())
                selectionManager.CurrentElement = model.Elements.First();
            view.ShowGeneralStatistics(model.GetGeneralStatistics());
            
            InitServerListener();
            view.OnElementChanged();

            // In test mode the call blocks until every thumbnail has loaded, so tests see a
            // complete thumbnail list.
            if (TestMode)
            {
                WaitForAllThumbnails();
            }

            InitFilters();

            // If the modal loop throws, the server listener is stopped before the exception is
            // rethrown, so it does not keep running for a view that has failed.
            try
            {
                return view.ShowDialog(owner);
            }
            catch (Exception)
            {
                ServerListener.Stop();
                throw;
            }
        }

        /// <summary>
        /// Subscribes controller handlers to every view request and to the model's element, class
        /// and selection events. Several requests are wrapped in lambdas to bind arguments:
        /// solve-all passes a snapshot of all elements, solve-selected a snapshot of the selection.
        /// </summary>
        private void InitEvents()
        {
            view.RemoveElementsRequested += ViewOnRemoveElementsRequested;
            view.WindowClosed += ViewOnWindowClosed;
            view.BeforeWindowClosed += ViewOnBeforeWindowClosed;

            view.MarkedRegionChangeRequested += ViewOnMarkedRegionChangeRequested;

            view.NextElementSelectionRequested += ViewNextElementSelectionRequested;
            view.PreviousElementSelectionRequested += ViewPreviousElementSelectionRequested;

            view.SolveAllElementsRequested += () => ViewOnSolveElementsRequested(model.Elements.ToList());
            view.SolveSelectedElementsRequested += () => ViewOnSolveElementsRequested(SelectedElements.ToList());
            // Start and continue share PerformTraining and differ only in the boolean; the lambdas
            // are async, so the event returns to the view before training completes.
            view.TrainingStartRequested += async (options) => await PerformTraining(false, options);
            view.TrainingContinueRequested += async (options) => await PerformTraining(true, options);

            view.ModelDetailsRequested += () => ViewOnModelDetailsRequested();

            view.ConfigPropertyChanged += ViewConfigPropertyChanged;
            view.AlgorithmSettingsUpdateRequested += ViewOnAlgorithmSettingsUpdateRequested;
            view.AddNewObjectRequested += ViewOnAddNewObjectRequested;
            view.SelectedObjectChanged += ViewOnSelectedObjectChanged;
            view.ObjectUpdateRequested += ViewObjectUpdateRequested;
            view.RemoveSelectedObjectRequested += ViewOnRemoveSelectedObjectRequested;

            view.SetCurrentObjectClassRequested += ViewOnSetCurrentObjectClassRequested;
            view.SelectElementRequested += ViewOnSelectElementRequested;
            view.SelectMultipleElementsRequested += ViewOnSelectMultipleElementsRequested;
            view.ElementClassChangeRequested += ViewOnElementClassChangeRequested;
            view.ElementTypeOfSetChangeRequested += ViewOnElementTypeOfSetChangeRequested;
            view.RoiChangeRequested += ViewOnRoiChangeRequested;
            view.RoiSetToAllRequested += ViewOnRoiSetToAllRequested;
            view.ImportMaskRequested += ViewOnImportMaskRequested;
            view.ExportMaskRequested += ViewOnExportMaskRequested;
            view.ExportPointsRequested += ViewOnExportPointsRequested;

            view.ImportDataFromFilesRequested += () => ViewImportDataFromFilesRequested();
            view.RegionViewModeChanged += () => ViewOnRegionViewModeChanged();

            view.OpenAddImageDialogRequested += ViewOnOpenAddImageDialogRequested;
            view.OpenAddImagesAndMasksDialogRequested += () => ViewOnOpenAddImagesAndMasksDialogRequested();
            view.ExportImagesAndMasksRequested += elements => ViewOnExportImagesAndMasksRequested(elements);
            view.AddImagesDragAndDropRequested += paths => ViewOnAddImagesDragAndDropRequested(paths);
            view.CurrentElementImportPointsRequested += () => ViewOnCurrentElementCurrentElementImportPointsRequested();

            view.ChangeFilterRequested += type => ViewOnChangeFilterRequested(type);
            view.AdditionalFilterRequested += (filters) => View_AdditionalFilterRequested(filters);
            view.AdditionalFilterChanged += (filter) => View_AdditionalFilterChanged(filter);

            view.RedrawingThumbnailsRequested += ViewOnRedrawingThumbnailsRequested;
            view.FirstVisibleElementChanged += ViewOnFirstVisibleElementChanged;

            view.NewInstanceCreated += ViewOnNewInstanceCreated;
            view.DefaultThresholdRequested += ViewOnDefaultThresholdRequested;
            view.CurrentInstanceSplitRequested += ViewCurrentInstanceSplitRequested;
            view.AddNewRoiRequested += ViewAddNewRoiRequested;

            view.AssociatedRoiSelected += ViewAssociatedRoiSelected;
            view.RemoveCurrentElementRequested += View_RemoveCurrentElementRequested;
            view.ChangePathRequested += ViewOnChangePathRequested;
            view.TransformPathsRequested += ViewOnTransformPathsRequested;
            view.ChangeModelPathRequested += ViewOnChangeModelPathRequested;
            view.ChangeMultipleImagesPathsRequested += ViewOnChangeMultipleImagesPathsRequested;
            view.TemplateEdgesRequested += ViewOnTemplateEdgesRequested;

            view.OptimizeHeatmapThresholdForTestRequested += () => ViewOptimizeHeatmapThresholdRequested(HeatmapAreaThresholdType.Test);
            view.OptimizeHeatmapThresholdForAllRequested += () => ViewOptimizeHeatmapThresholdRequested(HeatmapAreaThresholdType.All);
            view.SaveTrainingReportRequested += () => SaveReport();
            view.ExportWholeProjectDataRequested += () => ExportProjectData();
            view.DebugRequested += () => DebugAction();
            view.AutoMarkingRequested += (useSetup) => AutoMark(useSetup);
            view.AutoAssignSetsRequested += () => AutoAssignSetsRequested();
            view.ImportDataFromZillinRequested += (path) => ImportDataFromZillin(path);
            view.ExportDataToZillinRequested += () => ExportDataToZillin();
            view.OpenVersionDetailsRequested += () => ViewOnOpenVersionDetailsRequested();
            model.ElementsRemoved += ModelOnElementsRemoved;
            model.SelectedClassChanged += ModelOnSelectedClassChanged;
            model.ClassAdded += ModelOnClassAdded;
            view.HeatmapAreaModified += () => ViewOnHeatmapAreaModified();
            view.ViewRefreshRequested += () => UpdateCurrentView();
            // The automatic control window exists only when Run asked for StartTrainingAfterLoad;
            // it is shown over the main form once the view appears.
            view.ViewShown += () => automaticControlWindow?.Show(view.Form);
        }

        /// <summary>
        /// Returns device names in the order of the welcome message, or an empty list before any
        /// welcome message has arrived.
        /// </summary>
        internal List<string> GetDevicesList()
        {
            if(welcomeMessage == null)
            {
                return new List<string>();
            }
            return welcomeMessage.Devices.Select(g => g.Name).ToList();
        }

        /// <summary>
        /// Maps a position in the device list to that device's Id. With no welcome message, or with
        /// a position past the end, it returns 0; for example, with two devices, position 2 yields
        /// 0.
        /// </summary>
        internal int GetDeviceId(int deviceId)
        {
            if(welcomeMessage == null)
            {
                return 0;
            }
            if(welcomeMessage.Devices.Count <= deviceId)
            {
                return 0;
            }

            return welcomeMessage.Devices[deviceId].Id;
        }

        /// <summary>
        /// Returns "cuda" for a Gpu device and "cpu" for any other device type. "cuda" is also the
        /// result when no welcome message has arrived or the position is past the end of the list.
        /// </summary>
        internal string GetDeviceType(int deviceId)
        {
            if (welcomeMessage == null)
            {
                return "cuda";
            }
            if (welcomeMessage.Devices.Count <= deviceId)
            {
                return "cuda";
            }

            IDevice device = welcomeMessage.Devices[deviceId];
            if(device is Gpu)
            {
                return "cuda";
            }
            else
            {
                return "cpu";
            }
        }

        /// <summary>
        /// The debug console opens only when VersionInformation.IsTrunk is true; otherwise the
        /// request does nothing.
        /// </summary>
        private void DebugAction()
        {
            if (VersionInformation.IsTrunk)
            {
                console = new DebugConsole();
                console.Show();
            }
        }

        internal bool AskForValidationSet()
        {
            var parameters = new MessageBoxParameters();

            view.ShowMessageBox(parameters);
            return false;
        }

        /// <summary>
        /// Only an UnsupervisedTrainingConfig has heatmap area thresholds; for any other model type
        /// the request is ignored. After restoring the thresholds for the given type, the change is
        /// recorded and the settings and view are refreshed.
        /// </summary>
        private void ViewOptimizeHeatmapThresholdRequested(HeatmapAreaThresholdType type)
        {
            if (!(model is UnsupervisedTrainingConfig trainingConfig))
                return;
            trainingConfig.RestoreHeatmapAreaThresholds(type);
            ProgramChanged();
            UpdateAlgorithmSpecificSettings();
            UpdateViewState();
        }

        /// <summary>
        /// The selection manager is pointed at the new model as well, so selection and navigation
        /// use the new element list.
        /// </summary>
        public void AssignExistingModel(TrainingConfig newModel)
        {
            model = newModel;
            selectionManager.SetElementsProvider(newModel);
        }

        /// <summary>
        /// Loops until the user cancels location selection or a dialog closes without asking for a
        /// new location. Each pass resolves a directory, loads or creates a configuration and shows
        /// the dialog. On OK, modelDirectory is replaced by the model's LocationDir. The last
        /// controller is always disposed before returning.
        /// </summary>
        internal static DialogResult Run(Control owner,
                                 IDeepLearningPluginCreator creator, 
                                 string workingDirectory,
                                 ref string modelDirectory,
                                 TrainingMode startingMode,
                                 byte[] legacyPluginData,
                                 List<CustomAttribute> additionalConfiguration,
                                 List<IDataResource> resourcesToStore)
        {
            IDeepLearningPluginView view = null;
            DeepLearningController controller = null;
            // A non-empty modelDirectory opens that directory directly on the first pass instead
            // of showing the location selector.
            bool skipSelection = !string.IsNullOrEmpty(modelDirectory);
            // CreateOnly demands an empty or missing directory, so an existing configuration
            // cannot be opened in that mode.
            bool createOnly = additionalConfiguration.Any(i => i.Name == "CreateOnly" && (bool)i.Value == true);

            DialogResult result;
            string location = null;
            string requestedVersionLoad = null;

            while (true)
            {
                // A controller and view are built only when none exists. Validation failures below
                // reuse the current pair; a change-location request disposes it, so the next pass
                // starts fresh and clears resourcesToStore.
                if (controller == null)
                {
                    resourcesToStore?.Clear();
                    view = creator.CreateView();
                    var server = creator.CreateServerCommunication();
                    var helper = creator.CreateServiceHelper();
                    controller = creator.CreateController(view, server, helper);
                    controller.ResourcesToReturn = resourcesToStore;
                    view.SelectionManager = controller.selectionManager;
                }

                if (skipSelection)
                {
                    location = modelDirectory;
                    skipSelection = false;
                }
                else
                {
                    // Legacy plugin bytes are dropped whenever the user picks a location in the
                    // selector, so they only serve as a fallback for a directory that was passed
                    // in without selection.
                    legacyPluginData = null;
                    using (var locationSelector = view.CreateLocationSelector(startingMode, workingDirectory, location))
                    {
                        if (locationSelector.ShowDialog() != DialogResult.OK)
                        {
                            result = DialogResult.Cancel;
                            break;
                        }
                        location = locationSelector.ModelPath;
                    }
                }

                string modelDir;
                try
                {
                    // A location that cannot be made into a full path resets location to null and
                    // shows the selector again, empty.
                    modelDir = Path.GetFullPath(Path.Combine(workingDirectory ?? "", location));
                }
                catch (Exception)
                {
                    location = null;
                    continue;
                }

                // The rest of the pass runs only when CreateModelDirectoryIfNeeded returns false;
                // on true the loop starts over and, with skipSelection already cleared, shows the
                // selector again.
                if (!CreateModelDirectoryIfNeeded(modelDir, controller))
                {

                    bool directoryExists;
                    try
                    {
                        // An unreadable directory shows the error and returns to the selector with
                        // the same location filled in.
                        directoryExists = Directory.EnumerateFileSystemEntries(modelDir).Any();
                    }
                    catch (Exception ex)
                    {
                        controller.ShowMessageBox(Translator.Tr("Cannot open directory"), ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }

                    var dirInfo = new DirectoryInfo(modelDir);
                    if ((dirInfo.Attributes & FileAttributes.ReadOnly) != 0) //folder is read only
                    {
                        controller.ShowMessageBox(Translator.Tr("Cannot use read-only directory"), 
                            Translator.Tr("Deep Learning model or editor configuration cannot be saved to read-only directory."), 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }

                    if (directoryExists && createOnly)
                    {
                        controller.ShowMessageBox(Translator.Tr("Directory is not empty"), 
                            Translator.Tr("Select empty directory for new training configuration."), 
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        continue;
                    }

                    if (directoryExists)
                    {
                        // The first read-only entry found stops the scan, shows the error and
                        // sends the user back to the selector.
                        bool readonlyFiles = false;
                        foreach (var entry in Directory.EnumerateFileSystemEntries(modelDir))
                        {
                            var fileInfo = new FileInfo(entry);
                            if ((fileInfo.Attributes & FileAttributes.ReadOnly) != 0)
                            {
                                controller.ShowMessageBox(Translator.Tr("Directory contains read-only files"),
                                    Translator.Tr("Selected directory contains read-only files which may lead to some problems. " +
                                                  "\nSelect a different directory or remove the read-only attributes."), 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                readonlyFiles = true;
                                break;
                            }
                        }
                        if (readonlyFiles)
                            continue;
                    }

                    TrainingConfig trainingConfig;
                    if (directoryExists)
                    {
                        var configuratorFile = Path.Combine(modelDir, "pluginconfig.xml");
                        byte[] configuration;

                        // Without pluginconfig.xml the legacy bytes are used; if those are also
                        // missing or empty, the directory cannot be opened.
                        if (!File.Exists(configuratorFile))
                        {
                            if (legacyPluginData == null || legacyPluginData.Length == 0)
                            {
                                controller.ShowMessageBox(Translator.Tr("Configuration not found"), 
                                    Translator.Tr("Selected directory does not contain {0} file, " +
                                                  "which is needed to edit training configuration.", "pluginconfig.xml"), 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                continue;
                            }

                            configuration = legacyPluginData;
                        }
                        else
                        {
                            configuration = File.ReadAllBytes(configuratorFile);
                        }

                        try
                        {
                            // A new DeserializationResults is set before deserializing, so
                            // ShowDialog reads the notices and flags from this load.
                            controller.postDeserializationState = new DeserializationResults();
                            
                            trainingConfig = 
                                TrainingConfig.DeserializeConfig(configuration, startingMode, controller);
                        }
                        catch (Exception ex)
                        {
                            controller.ShowMessageBox(Translator.Tr("Cannot load configuration"), ex.Message, 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            continue;
                        }
                    }
                    else
                    {
                        // A missing or empty directory gets an empty configuration for the
                        // starting mode, marked as newly created so ShowDialog writes default
                        // data.
                        trainingConfig = ConfigurationFactory.CreateEmptyObject(startingMode);
                        //set newly created flag to true because configuration is new and no plugin data 
                        //are available into the given directory
                        trainingConfig.newlyCreated = true;
                    }
                    
                    // The location is saved to the recent model list before Initialize runs, so it
                    // is recorded even if the dialog is later cancelled.
                    DLSettings.Instance.AddRecentModelPath(ZENLEVIO.Common.PathUtility.ToAbsolute(location, workingDirectory), startingMode);
                    DLSettings.Save();
                    trainingConfig.Initialize(controller, workingDirectory, location, startingMode);

                    // A version asked for by the previous dialog is given to this controller and
                    // then cleared, so it applies to one load only.
                    if (!String.IsNullOrEmpty(requestedVersionLoad))
                    {
                        controller.VersionToLoadOnStartup = requestedVersionLoad;
                        requestedVersionLoad = null;
                    }
                    
                    view.InitCustomOptions(additionalConfiguration);
                    // With StartTrainingAfterLoad the service is started and the automatic control
                    // window is created before the dialog is shown.
                    if (additionalConfiguration.Any(n => n.Name == "StartTrainingAfterLoad"))
                        controller.StartService();
                    if (additionalConfiguration.Any(n => n.Name == "StartTrainingAfterLoad"))
                        controller.InitAutoControlWindow();
                    
                    controller.CreateThumbnailLoader();

                    result = controller.ShowDialog(owner);
                    // Any close without a change-location request ends the loop with that dialog's
                    // result.
                    if (!controller.ChangeLocationRequested)
                    {
                        break;
                    }

                    location = controller.RequestedNewModelLocation;
                    // SkipSelection makes the next pass open the requested location directly and
                    // also updates the caller's modelDirectory.
                    if (controller.SkipSelection)
                    {
                        modelDirectory = location;
                        skipSelection = true;
                    }

                    if (!string.IsNullOrEmpty(controller.RequestedVersionLoad))
                        requestedVersionLoad = controller.RequestedVersionLoad;

                    controller.Dispose();
                    controller = null;
                }
            }

            if (result == DialogResult.OK)
            {
                // controller is still the last one shown, because the loop only exits on a break
                // before it is disposed.
                modelDirectory = controller.model.LocationDir;
            }
            controller.Dispose();
            return result;
        }

        /// <summary>
        /// Mirrors training start, finish, server status and errors in the automatic control
        /// window, and lets it start a fresh training run with default options.
        /// </summary>
        private void InitAutoControlWindow()
        {
            automaticControlWindow = view.CreateAutoControlWindow();
            TrainingManager.TrainingFinished += (e) => automaticControlWindow.ReportTrainingFinished(e);
            TrainingManager.TrainingStarted += () => automaticControlWindow?.ReportTrainingStarted();
            ServerListener.ServerStatusChanged += (status) => automaticControlWindow.ReportStatusChanged(status);
            ServerListener.ErrorOccurred += (e) => automaticControlWindow.ReportError();
            automaticControlWindow.GenerateReportRequested += () => automaticControlWindow.ReportReportGenerated();
            automaticControlWindow.TrainingStartRequested += async () => await PerformTraining(false, new AdditionalTrainingOptions());

            // A finished run closes the view with OK, which keeps the trained model; an error closes
            // it with Abort, which rolls the session back. The resource name added first tells the
            // caller which one happened.
            automaticControlWindow.Finished += () =>
            {
                ResourcesToReturn.Add(new CustomResource("FinishedCorrectly", true));
                view.Close(DialogResult.OK);
            };
            automaticControlWindow.ErrorOccurred += () =>
            {
                ResourcesToReturn.Add(new CustomResource("ErrorOccurred", true));
                view.Close(DialogResult.Abort);
            };
        }
    }
}
