/*
 * Keeps element thumbnails in step with image files, builds the result filters, shows elements in
 * the editor and drives training runs on a separate service. A thumbnail either loads at once from
 * an existing cached copy or is queued on a background loader. The loader's callback stores the
 * thumbnail under the shared file lock and then refreshes every element with that path.
 * PerformTraining checks the service and the model's preconditions, deploys, starts or resumes
 * training and backs up the model files. StoreModelAfterTraining writes a numbered versioned
 * directory. Listener and training-manager events are subscribed in InitServerListener against the
 * view's synchronization context and removed again in ReleaseServer.
 */
using ZENLEVIO.Common;
namespace TallaRo.Data.Dialogs.DeepLearning
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using TallaRo.Data.Dialogs.DeepLearning.Communication;
    using TallaRo.Data.Dialogs.DeepLearning.Config;
    using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
    using BravaRex;
    using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
    using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
    using IElement = IElement;
    using Path = System.IO.Path;
    using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;
    using ThumbnailManager;

    public partial class DeepLearningController : IDisposable
    {
        void UpdateThumbnailsByPaths(IEnumerable<string> fullPaths)
        {
            // Several elements can share one FullPath, so each path maps to a list. The grouping
            // runs under elementDeletionLock so that deletions cannot change model.Elements while
            // it is being enumerated; after that the snapshot is used without the lock.
            Dictionary<string, List<TrainingElement>> keys;
            lock (elementDeletionLock)
            {
                keys = model.Elements.GroupBy(k => k.FullPath).ToDictionary(k => k.Key, v => v.ToList());
            }

            // The flag makes the view get at most one notification per call, however many elements
            // matched, and none when no path matched an element.
            bool updated = false;
            foreach (var fullPath in fullPaths)
            {
                if (keys.TryGetValue(fullPath, out var elements))
                {
                    foreach (var element in elements)
                    {
                        element.LoadThumbnail();
                        model.UpdateThumbnail(element);
                        updated = true;
                    }
                }
            }
            if (updated)
            {
                // Passes false here, while UpdateCurrentThumbnail passes true for the single
                // current element.
                view.ThumbnailUpdated(false);
            }
        }

        /// <summary>
        /// Unlike UpdateThumbnailsByPaths, this does not reload the thumbnail from disk. It only
        /// pushes the current element's existing thumbnail to the model and the view, and does
        /// nothing when no element is selected.
        /// </summary>
        void UpdateCurrentThumbnail()
        {
            if (CurrentElement == null)
                return;

            model.UpdateThumbnail(CurrentElement);
            view.ThumbnailUpdated(true);
        }

        /// <summary>
        /// Blocks the calling thread and polls every 50 ms until the check below finds no element
        /// still waiting for a thumbnail. It returns only when that holds for all elements at once.
        /// </summary>
        internal void WaitForAllThumbnails()
        {
            while (true)
            {
                bool hasNotComputedElements = false;
                foreach (var element in model.Elements)
                {
                    // An element with an external image that is not valid is skipped, so it cannot
                    // hold up the wait. For example, HasExternalImage=true with Valid=false is
                    // ignored, while HasExternalImage=false with a null ThumbnailImageBase causes
                    // another 50 ms sleep.
                    if ((!element.HasExternalImage || element.Valid) && element.ThumbnailImageBase == null)
                    {
                        hasNotComputedElements = true;
                        break;
                    }
                }
                if (hasNotComputedElements)
                    Thread.Sleep(50);
                else
                    break;
            }
        }

        public void CreateThumbnailLoader()
        {
            // Clears the flag set by ReleaseThumbnailLoader, so callbacks from the new loader are
            // processed again.
            thumbnailLoaderDisabled = false;
            thumbnailsLoader = new BackgroundThumbnailLoader();
            thumbnailsLoader.LoadThumbnail += ThumbnailsLoader_LoadThumbnail;
        }

        void ThumbnailsLoader_LoadThumbnail(string path)
        {
            // Callbacks that arrive after ReleaseThumbnailLoader has set the flag are dropped, as
            // are paths whose file no longer exists.
            if (thumbnailLoaderDisabled)
                return;

            if (!File.Exists(path))
                return;

            // Writing the thumbnail takes DirectoryBasedConfig.FileLocker, the lock other file
            // operations share. Elements are refreshed only after the lock is released.
            lock (DirectoryBasedConfig.FileLocker)
            {
                model.ThumbsManager.AddThumbnail(path, model.ThumbnailSize.Width, model.ThumbnailSize.Height);
            }
            UpdateThumbnailsByPaths(new[] { path });
        }

        void ReleaseThumbnailLoader()
        {
            // The flag is set before the null check, so a callback still in flight returns early
            // even if there is no loader. The null check lets this be called more than once.
            thumbnailLoaderDisabled = true;
            if (thumbnailsLoader == null)
                return;

            thumbnailsLoader.LoadThumbnail -= ThumbnailsLoader_LoadThumbnail;
            thumbnailsLoader.Cancel();
            thumbnailsLoader = null;
        }

        /// <summary>
        /// Loads and shows the thumbnail at once when one is already cached for the path. Otherwise
        /// it queues the path on the background loader, whose callback later fills the thumbnail
        /// in. CreateThumbnailLoader must have run first, because thumbnailsLoader is used without
        /// a null check.
        /// </summary>
        internal void LoadThumbnail(TrainingElement element)
        {
            if (model.ThumbsManager.ThumbnailExists(element.FullPath))
            {
                element.LoadThumbnail();
                model.UpdateThumbnail(element);
                return;
            }

            thumbnailsLoader.LoadThumbnailAsync(element.FullPath);
        }

        /// <summary>
        /// Sends each element through LoadThumbnail, so cached thumbnails appear immediately and
        /// the rest are queued.
        /// </summary>
        void RecreateThumbnails()
        {
            if (!model.Elements.Any())
                return;

            foreach (var element in model.Elements)
            {
                LoadThumbnail(element);
            }
        }

        /// <summary>
        /// Returns true when the caller should stop: the user declined, or creation failed. It
        /// returns false when the directory already existed or was created. For example, with a
        /// missing directory the user answers Yes, CreateDirectory throws, the error text is shown
        /// and the result is true.
        /// </summary>
        static bool CreateModelDirectoryIfNeeded(string configDirectoryPath, DeepLearningController controller)
        {
            if (Directory.Exists(configDirectoryPath))
                return false;

            var result = controller.ShowMessageBox(
                Translator.Tr("Do you want to create a new directory?"),
                Translator.Tr("Selected directory does not exist."),
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question);

            if (result == System.Windows.Forms.DialogResult.No)
                return true;

            try
            {
                Directory.CreateDirectory(configDirectoryPath);
            }
            catch (Exception e)
            {
                controller.ShowMessageBox(Translator.Tr("Unable to create directory"), e.Message,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Nothing is loaded here. The request, the optional version and the skip flag are only
        /// stored in these properties before the view is closed.
        /// </summary>
        public void ChangeModelPath(string path, bool skipSelection, string version = null)
        {
            RequestedNewModelLocation = path;
            ChangeLocationRequested = true;
            RequestedVersionLoad = version;
            SkipSelection = skipSelection;
            view.Close();
        }

        public void UpdateFilteredElements()
        {
            selectionManager.UpdateFilteredElements(true);
        }

        /// <summary>
        /// Classification and Supervised modes each get exactly two filters, and any other mode
        /// gets none. UpdateFilters relies on this order: index 0 filters actual values, index 1
        /// filters predicted values.
        /// </summary>
        void InitFilters()
        {
            filters.Clear();
            if (model.Mode == TrainingMode.Classification)
            {
                filters.Add(new ActualNameFilter());
                filters.Add(new PredictedNameFilter());
            }
            if (model.Mode == TrainingMode.Supervised)
            {
                filters.Add(new ActualFeaturesFilter());
                filters.Add(new PredictedFeaturesFilter(model));
            }
            UpdateFilters();
        }

        void UpdateFilters()
        {
            if (model.Mode == TrainingMode.Classification)
            {
                // Guards the index access below when the list was not built for this mode.
                if (filters.Count < 2)
                    return;

                // Actual options are every class name plus the None class name. For example,
                // classes A and B give A, B and the None name.
                var options = model.Classes.Select(c => c.Name).ToList();
                options.Add(TrainingClass.None.Name);
                filters[0].Options = options.ToArray();

                var trainedClassesOpts = model.TrainedClasses.Select(c => c.Name).ToList();
                // The predicted list holds the trained class names plus one translated catch-all
                // entry. This mode adds "Not classified", and Supervised mode adds "No results"
                // instead.
                trainedClassesOpts.Add(Translator.Tr("Not classified"));
                filters[1].Options = trainedClassesOpts.ToArray();

            }
            if (model.Mode == TrainingMode.Supervised)
            {
                if (filters.Count < 2)
                    return;

                var options = model.Classes.Select(c => c.Name).ToList();
                options.Add(TrainingClass.None.Name);
                filters[0].Options = options.ToArray();

                var trainedClassesOpts = model.TrainedClasses.Select(c => c.Name).ToList();
                trainedClassesOpts.Add(Translator.Tr("No results"));
                filters[1].Options = trainedClassesOpts.ToArray();
            }
        }
        
        void ViewCurrentInstanceSplitRequested()
        {
            if (currentObject == null)
                return;

            // The cast assumes the current config is an instance segmentation config; any other
            // type throws InvalidCastException. The view state is refreshed before the new object
            // is shown and selected.
            var instanceModel = (InstanceSegmentationTrainingConfig)model;
            if (!instanceModel.SplitObject(currentObject, CurrentElement, out var newObject))
                return;

            currentObject = newObject;
            UpdateViewState();
            instanceModel.ShowObjectInEditor(CurrentElement, newObject);
            view.SelectObject(newObject);
        }

        /// <summary>
        /// On cancel it returns false and leaves path null. The filter string uses the dialog's
        /// "label|pattern" pairs.
        /// </summary>
        bool SelectCSVFile(out string path)
        {
            path = null;
            using (var dialog = view.CreateOpenFileDialog())
            {
                dialog.Filter = Translator.Tr("CSV File") + "|*.csv";
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;

                path = dialog.FileName;
                return true;
            }
        }
        
        bool SelectCSVOrIndexFile(out string path)
        {
            path = null;
            using (var dialog = view.CreateOpenFileDialog())
            {
                // Two filter pairs, with the index XML pattern listed first, so it is the default
                // choice.
                dialog.Filter = Translator.Tr("*.index.xml File") + "|*.index.xml|" + Translator.Tr("CSV File") + "|*.csv";
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;

                path = dialog.FileName;
                return true;
            }
        }

        /// <summary>
        /// The cast assumes the config supports objects. A null from AddNewObject means nothing was
        /// added, and the method returns before the project is marked as changed.
        /// </summary>
        public void CreateNewObject(TrainingObjectData data, TrainingClass @class)
        {
            var instanceModel = (TrainingConfigWithObjects)model;
            var obj = instanceModel.AddNewObject(CurrentElement, @class, data);
            if (obj == null)
                return;

            currentObject = obj;
            UpdateViewState();
            instanceModel.ShowObjectInEditor(CurrentElement, obj);
            view.SelectObject(obj);

            ProgramChanged();
        }
        
        /// <summary>
        /// An element passes only if it passes the optional currentFilter and every entry in
        /// filters. With no currentFilter and an empty list, every element passes.
        /// </summary>
        bool FilterElements(IElement element)
        {
            if (currentFilter != null && !currentFilter(element))
                return false;

            foreach (var filter in filters)
            {
                if (!filter.Filter(element))
                    return false;
            }

            return true;
        }

        internal bool BeforeTrainingStarted()
        {
            if (!CheckServiceOnline())
                return false;
            // A true result from CheckForInvalidImages blocks training, just as an offline service
            // does.
            if (CheckForInvalidImages(null))
                return false;
            return true;
        }

        public void UpdateCurrentElementStatistics()
        {
            if (CurrentElement != null)
            {
                view.ShowElementStatistics(model.GetElementStatistics(CurrentElement));
            }
        }

        public void UpdateGeneralStatistics()
        {
            view.ShowGeneralStatistics(model.GetGeneralStatistics());
        }
        
        /// <summary>
        /// Filtered elements are refreshed first, then the global statistics, then the current
        /// element's statistics.
        /// </summary>
        void UpdateViewState()
        {
            UpdateFilteredElements();
            UpdateGeneralStatistics();
            UpdateCurrentElementStatistics();
        }

        /// <summary>
        /// An existing entry for the class just gets its region replaced. Without one, a new marked
        /// region for the class is added to the element and, after the assignment below, holds the
        /// passed region too.
        /// </summary>
        void SaveChangedLayer(Region region, TrainingElement element, TrainingClass trainingClass)
        {
            if (element == null)
                return;

            var previousSemanticResult = element.Regions.FirstOrDefault(mr => mr.Class == trainingClass);
            if (previousSemanticResult == null)
            {
                previousSemanticResult = new MarkedRegion();
                previousSemanticResult.Region = new Region(region.FrameWidth, region.FrameWidth,
                    region.ToArray());
                previousSemanticResult.Class = trainingClass;
                element.Regions.Add(previousSemanticResult);
            }

            previousSemanticResult.Region = region;
        }

        void ShowElementInEditor(TrainingElement element)
        {
            // Elements not in model.Elements are ignored.
            if (model.Elements.IndexOf(element) == -1)
                return;

            try
            {
                // BeginShowElement is paired with EndShowElement in finally, so the view is closed
                // out even if rendering or statistics throw.
                view.BeginShowElement();
                model.BeforeElementChanged(element);

                RenderImageView(element);

                var currentModel = model;
                view.SetRoi(currentModel.GetRoi(element));
                // Per-element trained ROI unless the model uses a common ROI. In that case only an
                // unsupervised config supplies one, and other configs leave it unset.
                if (!model.UsesCommonRoi)
                    view.SetTrainedRoi(element.TrainedRoi);
                else if (currentModel is UnsupervisedTrainingConfig unsupervised)
                    view.SetTrainedRoi(unsupervised.TrainedRoi);

                view.SetAssociatedRois(currentModel.GetAssociatedRois(element));
                view.ShowElementStatistics(currentModel.GetElementStatistics(element));
                model.RenderAdditionalElementViews(element);
            }
            finally
            {
                view.EndShowElement();
            }
        }

        /// <summary>
        /// Picks what to display from the view's image state. With no state, or with a mode other
        /// than Preprocessed or RawHeatmap, the raw image is shown. A null image is passed to the
        /// view as it is.
        /// </summary>
        void RenderImageView(TrainingElement element)
        {
            var state = GetVisibleImageState();
            var image = manager.LoadImage(element.FullPath);
            if (state == null)
            {
                view.ShowImage(image);
                return;
            }

            if (image != null && state.Mode == ViewImageState.ImageMode.Preprocessed)
            {
                var preprocessedPreview = model.CreatePreprocessedPreview(image);
                view.ShowImage(preprocessedPreview);
            }
            else
            {
                if (image != null && state.Mode == ViewImageState.ImageMode.RawHeatmap)
                {
                    // The heatmap is for model.CurrentClassIndex and is scaled bilinearly to the
                    // image size when needed. For example, a 64x64 heatmap over a 1024x768 image
                    // is shown at 1024x768.
                    var rawHeatmap = model.GetRawHeatmap(element, model.CurrentClassIndex);
                    rawHeatmap.ResizeImageIfNeeded(image.Width, image.Height, ResizeMethod.Bilinear);
                    view.ShowImage(rawHeatmap);
                } else
                    view.ShowImage(image);
            }
        }

        /// <summary>
        /// Any failure while exporting the models returns silently and also skips the report.
        /// Report failures are swallowed.
        /// </summary>
        internal void StoreAutomaticResult(bool storeReports, bool storeModels, string modelsPath, string reportsPath)
        {
            if (storeModels)
            {
                try
                {
                    Directory.CreateDirectory(modelsPath);
                    model.ExportProject(modelsPath);
                }
                catch
                {
                    return;
                }
            }

            if (storeReports)
            {
                try
                {
                    // The report is named after the last segment of modelsPath. For example,
                    // modelsPath ".../run1" gives reportsPath/run1.html.
                    var saveFile = Path.GetFileName(modelsPath);
                    var reportFileName = Path.Combine(reportsPath, saveFile + ".html");
                    Directory.CreateDirectory(reportsPath);
                    // This token source is never cancelled, so the report is always saved without
                    // interruption.
                    var cts = new CancellationTokenSource();
                    SaveTrainingReport(reportFileName, null, cts.Token);
                }
                catch
                {
                }
            }
        }

        internal void InitAutomaticTraining(bool storeModels, bool storeReports, string modelsPath, string reportsPath)
        {
            automaticTraining.Enabled = true;
            automaticTraining.StoreModels = storeModels;
            automaticTraining.StoreReports = storeReports;
            automaticTraining.ModelsPath = modelsPath;
            automaticTraining.ReportsPath = reportsPath;
        }

        internal void DisableAutomaticTraining()
        {
            // Replacing the whole state object resets Enabled and every stored path and flag in
            // one step.
            automaticTraining = new AutomaticTrainingState();
        }

        void ReportAutomaticTrainingProblem(string errorMessage)
        {
            view.ReportAutomaticTrainingProblem(errorMessage);
        }

        void CancelAutomaticTraining(bool userCanceled)
        {
            view.CancelAutomaticTraining(userCanceled);
        }
        
        public Image LoadImage(string path)
        {
            return manager.LoadImage(path);
        }

        /// <summary>
        /// Marks the project modified and shows the unsaved-changes indicator.
        /// </summary>
        public void ProgramChanged()
        {
            projectModified = true;
            view.UpdateProjectChangesIndicator(true);
        }

        public IProgressbarDialog RequestProgressForm(string title, string msg, string description, bool marque)
        {
            return view.CreateProgressBarWindow(title, msg, description, marque);
        }

        public void UpdateUiAfterSolving()
        {
            UpdateCurrentView();
            UpdateViewState();
            view.UpdateUiAfterSolving();
        }

        internal ViewHeatmapState GetVisibleHeatmapState()
        {
            return view.GetVisibleHeatmapState();
        }

        internal ViewImageState GetVisibleImageState()
        {
            return view.GetVisibleImageState();
        }

        void CleanFilesAfterAbort(CloseEventArgs e)
        {
            // The trained model is restored from the temporary copy only when a new model had
            // already been saved.
            if (e.NewModelSaved)
                model.RestoreTrainedModelFromTemporaryCopy();

            PreserveHeatmaps();
            model.ResetAllStatistics();
            model.RestoreDefaultAlgorithmSpecificSettings();
        }

        /// <summary>
        /// Passes each heatmap file to PreservePreviousFile, except files ending in ".bak", so
        /// existing backups are not preserved a second time.
        /// </summary>
        void PreserveHeatmaps()
        {
            if (Directory.Exists(model.HeatmapsDir))
            {
                foreach (var path in Directory.EnumerateFiles(model.HeatmapsDir))
                {
                    if (!path.EndsWith(".bak"))
                        model.PreservePreviousFile(path);
                }
            }
        }

        void WriteModelName(string modelName, bool skipCopy = false)
        {
            // The previous selector file is preserved unless skipCopy is set, then overwritten
            // with the new name.
            if (File.Exists(model.ModelsSelectorFile) && !skipCopy)
                model.PreservePreviousFile(model.ModelsSelectorFile);
            File.WriteAllText(model.ModelsSelectorFile, modelName);
        }

        void CopyFileIfExists(string source, string destination)
        {
            // Missing sources are skipped, and an existing destination is overwritten.
            if (File.Exists(source))
                File.Copy(source, destination, true);
        }

        /// <summary>
        /// The directory name comes from the run's status. The config, version index, model and
        /// results go into the versioned directory before the selector file is rewritten, so the
        /// selector changes only after the directory is filled. An exception at any step stops the
        /// later steps.
        /// </summary>
        void StoreModelAfterTraining(TrainingStatus status)
        {
            model.SetModelDirectory(status.Name);
            Directory.CreateDirectory(model.VersionedModelDirectory);
            model.ExportConfiguration(model.VersionedModelDirectory, "trained_config.xml");

            StoreVersionIndex(status);
            model.MoveModelToVersionedDirectory();
            ExportResultsToFile();
            WriteModelName(model.ModelDirectoryName);
        }

        void StoreVersionIndex(TrainingStatus status)
        {
            // The version is one above the highest existing version, or 1 when no models exist.
            // For example, versions 1, 2 and 5 give 6.
            var nextVersion = 1;
            var models = model.GetModelsList(true);
            if (models.Any())
                nextVersion = models.Max(m => m.Version) + 1;
            new ModelDescription { Name = model.ModelDirectoryName,SaveDate = status.StartTime,GUID=status.GUID, Version = nextVersion }
                .SerializeToFile(model.VersionedIndexFile);
            // Model details are written only when the listener delivered them for this run.
            if (status.ModelDetails != null)
            {
                var serializedDescription = status.ModelDetails.Serialize();
                File.WriteAllText(model.VersionedModelDataFile,serializedDescription);
            }
                
        }


        /// <summary>
        /// Stops early when the service is offline or the model's preconditions fail. For automatic
        /// runs it then reports completion with zero values. Otherwise it deploys the model, starts
        /// or resumes training, resets statistics and sets up backups.
        /// </summary>
        async System.Threading.Tasks.Task PerformTraining(bool continueTraining, AdditionalTrainingOptions options)
        {
            resumeTrainingRequested = continueTraining;
            if (!CheckServiceOnline())
            {
                if (automaticTraining.Enabled)
                {
                    view.ReportAutomaticTrainingProblem(Translator.Tr("Service is offline"));
                    view.AutomaticTrainingFinished(0f, 0f, false, false);
                }

                return;
            }

            TrainingElement invalidElement = null;
            if (!model.CheckTrainingPreconditions(ref invalidElement))
            {
                if (automaticTraining.Enabled)
                    view.AutomaticTrainingFinished(0f, 0f, false, false);


                // When the preconditions name an offending element, the filter is cleared if that
                // element is hidden, and the element is then selected so it is visible.
                if (invalidElement == null)
                    return;
                
                if (!selectionManager.FilteredElements.Contains(invalidElement))
                    ViewOnChangeFilterRequested(null);

                selectionManager.CurrentElement = invalidElement;
                return;
            }
            model.PreparePostProcessingData();
            model.ApplyAdditionalTrainingOptions(options);
            // The run name is the start time formatted as year, month, day, hour, minute, second
            // and hundredths, 16 digits in all. It later becomes the versioned directory name.
            currentTrainingStatus = new TrainingStatus { PreviousName = model.ModelDirectoryName, Name = DateTime.Now.ToString("yyyyMMddHHmmssff"), StartTime = DateTime.Now, IsContinue = continueTraining, GUID = Guid.Empty };
            view.UpdateFormBeforeTraining();

            await model.Deploy();
            

            // resumeTrainingRequested is read after the await, so it holds the field's value at
            // that moment rather than the continueTraining argument.
            if (resumeTrainingRequested)
                TrainingManager.ContinueTraining(model, model.VersionedServiceStateFile);
            else
                TrainingManager.StartTraining(model);

            ProgramChanged();
            errorLevel = ErrorLevel.NonFatal;
            model.ResetAllStatistics();
            model.RestoreDefaultAlgorithmSpecificSettings();
            UpdateViewState();

            // Backups are created only when none exist yet, so a backup from an earlier run is
            // kept.
            if (File.Exists(model.ModelsSelectorFile) && !File.Exists(model.ModelsSelectorFileBackup))
                model.CreateBackupCopy(model.ModelsSelectorFile);

            if (model.ModelFileExists && !File.Exists(model.ModelFileBackup))
                model.CreateBackupCopy(model.ModelFile);

            // Any stale model copy is deleted first. A new temporary copy is then made only for
            // interactive runs, not automatic ones.
            if (File.Exists(model.ModelFileCopy))
                File.Delete(model.ModelFileCopy);
            
            if (model.ModelFileExists && !automaticTraining.Enabled)
                model.MakeTrainedModelTemporaryCopy();
        }


        /// <summary>
        /// Starts the service behind a marquee progress dialog. The dialog finishes once a status
        /// other than Initializing is fetched, or after 120 seconds.
        /// </summary>
        public void StartService()
        {
            if (!CheckServiceInstalled())
                return;

            var watch = new System.Diagnostics.Stopwatch();
            watch.Start();

            using (var progress = view.CreateProgressBarWindow(Translator.Tr("Starting Deep Learning service"), Translator.Tr("Please wait until Deep Learning service is up and running."), "", true))
            {
                // The status is cleared before the start, so a stale status cannot end the wait at
                // once.
                ServerListener.ClearStatus();
                serviceHelper.StartService();
                progress.Finished += (s, args) =>
                {
                    var statusFetched = ServerListener.TryGetStatus(out var status);
                    args.Finished = (statusFetched && status != ServerStatus.Initializing) || watch.Elapsed.TotalSeconds > 120;
                };

                progress.ShowDialog();
            }

            var serviceStatus = GetServiceStatus();
            // The connection error is shown only when the service is still initializing and the
            // 120-second limit has passed.
            if (serviceStatus == ServerStatus.Initializing)
            {

                if (watch.Elapsed.TotalSeconds > 120)
                {
                    ShowMessageBox(Translator.Tr("Could not connect to Deep Learning Service"),
                        Translator.Tr("Please check if Deep Learning Service is installed properly."), MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return;
                }
            }
            if (serviceStatus == ServerStatus.InvalidProtocolVersion)
            {
                ShowInvalidProtocolVersionMessage();
            }
        }

        public void SetServiceHelper(IServiceHelper helper)
        {
            serviceHelper = helper;
        }





        /// <summary>
        /// Hands the training manager the model file and the service state file used for export.
        /// </summary>
        void ExportPathRequested(out FileInfo weaverFile, out FileInfo serviceStateFile)
        {
            weaverFile = new FileInfo(model.ModelFile);
            serviceStateFile = model.ServiceStateFile;
        }

        /// <summary>
        /// Solved elements from the training manager and from the listener go to the same handler.
        /// The view's synchronization context is taken before the listener starts, so both the
        /// listener and the training manager get it.
        /// </summary>
        void InitServerListener()
        {
            TrainingManager.ProgressReceived += ServerListenerOnProgressReceived;
            TrainingManager.TrainingFinished += ServerListenerOnTrainingFinished;
            TrainingManager.TrainingStarted += ServerListenerOnTrainingStarted;
            TrainingManager.ExportPathRequested += ExportPathRequested;
            TrainingManager.ElementSolved += ServerListenerOnElementSolved;
            ServerListener.ServerStatusChanged += ServerListenerOnServerStatusChanged;
            ServerListener.Disconnected += ServerListenerOnDisconnected;
            ServerListener.Connected += ServerListenerOnConnected;
            ServerListener.ElementSolved += ServerListenerOnElementSolved;
            ServerListener.ErrorOccurred += ServerListenerOnErrorOccurred;
            ServerListener.PostTrainingResolutionFinished += ServerListenerOnPostTrainingResolutionFinished;
            ServerListener.PreviousResultReceived += ServerListenerOnPreviousResultReceived;
            ServerListener.AskForReplaceModelRequested += ServerListenerOnAskForReplaceModelRequested;
            ServerListener.AdditionalPostTrainingDataReceived += ServerListenerOnAdditionalPostTrainingDataReceived;
            ServerListener.WelcomeMessageReceived += ServerListenerOnWelcomeMessageReceived;
            ServerListener.PostTrainingModelInformationReceived += ServerListenerPostTrainingModelInformationReceived;
            ServerListener.BeforePostTrainingDataSend+=ServerListenerOnBeforePostTrainingDataSend;
            context = view.GetSynchronizationContext();
            ServerListener.Start(context);
            TrainingManager.SetContext(context);
        }

        void ReleaseServer()
        {
            TrainingManager.ProgressReceived -= ServerListenerOnProgressReceived;
            TrainingManager.TrainingFinished -= ServerListenerOnTrainingFinished;
            TrainingManager.TrainingStarted -= ServerListenerOnTrainingStarted;
            TrainingManager.ExportPathRequested -= ExportPathRequested;
            TrainingManager.ElementSolved -= ServerListenerOnElementSolved;
            ServerListener.ServerStatusChanged -= ServerListenerOnServerStatusChanged;
            ServerListener.Disconnected -= ServerListenerOnDisconnected;
            ServerListener.ElementSolved -= ServerListenerOnElementSolved;
            ServerListener.ErrorOccurred -= ServerListenerOnErrorOccurred;
            ServerListener.PostTrainingResolutionFinished -= ServerListenerOnPostTrainingResolutionFinished;
            ServerListener.PreviousResultReceived -= ServerListenerOnPreviousResultReceived;
            ServerListener.AskForReplaceModelRequested -= ServerListenerOnAskForReplaceModelRequested;
            ServerListener.AdditionalPostTrainingDataReceived -= ServerListenerOnAdditionalPostTrainingDataReceived;
            ServerListener.WelcomeMessageReceived -= ServerListenerOnWelcomeMessageReceived;
            ServerListener.PostTrainingModelInformationReceived -= ServerListenerPostTrainingModelInformationReceived;
            ServerListener.BeforePostTrainingDataSend -= ServerListenerOnBeforePostTrainingDataSend;
            ServerListener.Connected -= ServerListenerOnConnected;
        }

        /// <summary>
        /// Takes no action when post-training data is about to be sent.
        /// </summary>
        private void ServerListenerOnBeforePostTrainingDataSend(bool terminated)
        {
        }

        private void ServerListenerPostTrainingModelInformationReceived(ObtainedModelInformation modelInformation)
        {
            // Stored on the current run's status; StoreVersionIndex later serializes it into the
            // versioned model data file.
            currentTrainingStatus.ModelDetails = modelInformation;
        }

        void ServerListenerOnWelcomeMessageReceived(WelcomeMessage obj)
        {
            welcomeMessage = obj;
            view.ParseWelcomeMessage(obj);
            view.OnConfigParametersChanged();
        }

        void ServerListenerOnPostTrainingResolutionFinished(bool gracefull)
        {
            // The marquee update is posted to the captured context. The post-training computation
            // runs on the calling thread, and any exception is posted back as a translated error
            // message.
            context.Post(d =>
            {
                progressForm?.SetMarque(true);
            }, null);
            try
            {
                model.PostTrainingSolutionFinished();
            }
            catch (Exception e)
            {
                context.Post(d =>
                {
                    ServerListenerOnErrorOccurred(Translator.Tr("Error occurred during computing training scores. {0}", e.Message));
                }, null);
            }
        }

        /// <summary>
        /// The model processes the result first; the element is then marked computed, the model is
        /// updated for that one element, and the project is flagged as changed.
        /// </summary>
        void ServerListenerOnElementSolved(ElementSolvedEventArgs args)
        {
            model.ElementSolutionFinished(args, imageSaverService);
            args.Element.Statistics.Computed = ComputedState.Computed;
            model.UpdateAfterSolving(new List<TrainingElement>{ args.Element });
            ProgramChanged();
        }
    }
}
