/*
 * Turns callbacks from the training service listener and from the editor view into updates of the
 * training configuration model, the progress window and dialogs. A run goes through the
 * TrainingStarted handler, which creates the image saver and progress form and sets errorLevel.
 * Progress and error callbacks follow; errors are routed by errorLevel and by whether automatic
 * training is enabled. The TrainingFinished handler then stores results, compares or selects a
 * model and cleans up. The handlers share progressForm, imageSaverService, errorLevel,
 * eventsSuppressed and currentObject, and once CloseCommunication or FatalErrorOccurred sets
 * eventsSuppressed, the status, disconnect and fatal-error handling are muted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Windows;
using ZENLEVIO.Forms;
using Link = ZENLEVIO.Forms.MessageBox.Link;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public partial class DeepLearningController : IDisposable
    {
        #region ServerListener Event Handlers

        /// <summary>
        /// Forwards progress to the open progress window. It returns quietly when no form exists or
        /// the form was disposed, and any exception from SetProgress is swallowed so a late
        /// progress message cannot break the listener callback.
        /// </summary>
        private void ServerListenerOnProgressReceived(ProgressReceivedEventArgs state)
        {
            if (progressForm == null || progressForm.IsDisposed)
                return;

            try
            {
                progressForm.SetProgress(state.Progress);
            }
            catch { }
        }

        private void ServerListenerOnTrainingStarted()
        {
            // Exactly one image saver serves each run: any leftover saver is disposed before a
            // fresh one is created, and OnTrainingFinished disposes and nulls it again.
            if (imageSaverService != null)
            {
                imageSaverService.Dispose();
            }
            imageSaverService = new AsyncImageSaver();

            // From here on, service errors count as training errors, so
            // ServerListenerOnErrorOccurred reports them in the progress window instead of closing
            // the editor.
            errorLevel = ErrorLevel.TrainingError;

            // Replaces any earlier progress window; the new one is told the score type, iteration
            // count, whether this run resumes training, and whether automatic training is enabled.
            if (progressForm != null)
                progressForm.Dispose();
            progressForm = view.CreateTrainingProgressForm(
                model.ScoreType, model.GetIterationsCount(), resumeTrainingRequested, automaticTraining.Enabled);
            // A stop request from the window reaches TrainingManager with its reason;
            // OnTrainingFinished later checks e.Reason against StopReason.Abort to decide on
            // cleanup.
            progressForm.StopRequested += reason =>
                                            {
                                                TrainingManager.StopTraining(reason);
                                            };
            progressForm.Clear();
            progressForm.Start();
            progressForm.Show(view.CurrentTopForm);
            // Clearing the field when the window closes lets the other handlers treat a null
            // progressForm as meaning no window is shown.
            progressForm.Closed += (sender, args) =>
                                        {
                                            progressForm = null;
                                        };
        }

        private void ServerListenerOnErrorOccurred(string errorMessage)
        {
            // The reaction depends on the errorLevel field: Fatal closes the editor, NonFatal
            // shows a message box, and TrainingError puts the message into the progress window.
            // Any other value matches no case and the error is ignored.
            switch (errorLevel)
            {
                case ErrorLevel.Fatal:
                    FatalErrorOccurred(errorMessage);
                    break;

                case ErrorLevel.NonFatal:
                    // With automatic training enabled, no modal box is shown; the problem goes to
                    // ReportAutomaticTrainingProblem so an unattended run is not blocked waiting
                    // for a click.
                    if (!automaticTraining.Enabled)
                        ShowMessageBox(new MessageBoxParameters { Header = Translator.Tr("Error occurred"), Message = errorMessage, Icon = MessageBoxIcon.Error });
                    else
                        ReportAutomaticTrainingProblem(errorMessage);
                    // Both the NonFatal and TrainingError paths return the form to its
                    // post-training state; the Fatal path does not, because the editor is being
                    // closed.
                    view.UpdateFormAfterTraining();
                    break;

                case ErrorLevel.TrainingError:
                    if (!automaticTraining.Enabled)
                    {
                        // In manual mode, a training error arriving after the progress window was
                        // closed is dropped without any message.
                        if (progressForm != null)
                            progressForm.ShowError(errorMessage);
                    }
                    else
                        ReportAutomaticTrainingProblem(errorMessage);
                    view.UpdateFormAfterTraining();
                    break;
            }
        }

        /// <summary>
        /// The service asks whether it may replace the model; the answer is set to true only while
        /// a progress window exists, otherwise args.Answer keeps whatever value it arrived with.
        /// </summary>
        private void ServerListenerOnAskForReplaceModelRequested(RequestEventArgs args)
        {
            if (progressForm == null)
            {
                return;
            }

            args.Answer = true;
        }

        private void ServerListenerOnPreviousResultReceived(ServerAnswerEventArgs e)
        {
            var detectionBoundaries = new List<float>();

            // The field is written before modelDetailsEvent is signalled, so a thread waiting on
            // the event reads the service's model details and not a stale value.
            modelDetailsFromService = e.Data;
            modelDetailsEvent.Set();
        
            try
            {
                // The progress window parses the list created at the top of this method;
                // exceptions from that parsing are swallowed so the event was still signalled.
                if (progressForm != null)                
                    progressForm.ParsePreviousResults(detectionBoundaries);
            }
            catch { }
        }

        private void ServerListenerOnTrainingFinished(CloseEventArgs e)
        {
            OnTrainingFinished(e);
        }

        /// <summary>
        /// Finishes a run in a fixed order: remember the selected model, finish the progress
        /// window, store results, reset the form, drop the image saver, clean up after an abort,
        /// delete the model file copy, then hand off to automatic training or offer a model
        /// comparison. Any exception in this sequence ends in a single "Unable to store training
        /// results" box.
        /// </summary>
        private void OnTrainingFinished(CloseEventArgs e)
        {
            try
            {
                // Read at the start, before any results are stored; it stays empty when the
                // selector file is missing. It is used later to choose the comparison partner and
                // is passed on to the automatic training handling.
                var previousModel = "";
                if (File.Exists(model.ModelsSelectorFile))
                {
                    previousModel = File.ReadAllText(model.ModelsSelectorFile);
                }

                if (progressForm != null && !progressForm.IsDisposed)
                {
                    progressForm.FinishWork(e.ErrorOccurred);
                }

                var cancelReason = e.Reason;
                // Only StopReason.Abort counts as aborted; a run stopped for any other reason
                // still has its saved model stored.
                var isAborted = cancelReason == StopReason.Abort;

                // Results are stored only when the service saved a new model and the run was not
                // aborted. A failure here shows its own message box, and the method still carries
                // on to reset the form.
                if (e.NewModelSaved && !isAborted)
                {
                    try
                    {
                        model.Service1Model = false;
                        model.UpdateAfterTraining();
                        StoreModelAfterTraining(currentTrainingStatus);
                        model.HeatmapVersion = 1; // override heatmap version as training finished
                    }
                    catch (Exception exc)
                    {
                        ShowMessageBox(Translator.Tr("Could not compute training results"),
                            Translator.Tr("Please restart the application.") + "\n\n" + exc.Message,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                view.UpdateFormAfterTraining();

                // The saver belongs to the run started in ServerListenerOnTrainingStarted; nulling
                // it here makes the next start create a new one.
                if (imageSaverService != null)
                {
                    imageSaverService.Dispose();
                    imageSaverService = null;
                }

                // On abort, the run's files are cleaned and the progress window closed; its Closed
                // handler then clears the progressForm field.
                if (isAborted)
                {
                    CleanFilesAfterAbort(e);
                    if (progressForm != null)
                        progressForm.Close();
                }

                UpdateCurrentView();
                UpdateViewState();

                if (File.Exists(model.ModelFileCopy))
                {
                    File.Delete(model.ModelFileCopy);
                }

                // In automatic mode, both scores stay 0 unless a new model was saved; otherwise
                // they are computed over all elements and over Test-set elements. The follow-up
                // then runs on a thread-pool task so this handler returns, and the success flag it
                // receives also requires that the run was not aborted.
                if (automaticTraining.Enabled)
                {
                    float? scoreOverall = 0;
                    float? scoreTestSet = 0;
                    if (e.NewModelSaved)
                    {
                        scoreOverall = model.ComputeScore(element => true);
                        scoreTestSet = model.ComputeScore(element => element.TypeOfSet == TypeOfSet.Test);
                    }
                    Task.Run(() =>
                        HandleAutomaticTrainingFinished(e.NewModelSaved && !isAborted, previousModel, scoreOverall, scoreTestSet));
                }
                else if (e.NewModelSaved && !isAborted)
                {
                    if (progressForm != null)
                        progressForm.Close();
                    // Existing models sorted by name in descending order (OrderBy then Reverse);
                    // with names v1, v2 and v3 the list is v3, v2, v1, and its first entry counts
                    // as the newest.
                    var distinctModels = model.GetModelsList(false).Where(m => m.ModelExists).OrderBy(m => m.Name).Reverse().ToList();
                    // An unattended run (the automatic control window) asks no one and keeps the new
                    // model, which UpdateAfterTraining has selected.
                    if (distinctModels.Count > 1 && automaticControlWindow == null)
                    {
                        // Compares the first model with the one selected before the run, falling
                        // back to the second entry. With v3, v2, v1 and previousModel "v1" it
                        // compares v3 with v1; with previousModel empty or unknown it compares v3
                        // with v2.
                        var comparedModels = new List<ModelDescription>
                        {
                            distinctModels.First(),
                            distinctModels.FirstOrDefault(m => m.Name == previousModel) ?? distinctModels[1]
                        };
                        try
                        {
                            using (var dlg = view.CreateModelComparerForm())
                            {
                                dlg.SelectorMode = true;
                                dlg.Models = comparedModels;
                                // Only OK stores the user's choice; cancelling keeps the current
                                // selection.
                                if (dlg.ShowDialog(view.Form) == DialogResult.OK)
                                {
                                    StoreSelectedModel(dlg.SelectedModel);
                                }
                            }
                        }
                        catch (Exception loadException)
                        {
                            // If the comparer cannot be created or shown, the current
                            // ModelDirectoryName is stored and the user is told the latest model
                            // was kept.
                            StoreSelectedModel(model.ModelDirectoryName);
                            ShowMessageBox(
                                Translator.Tr("Unable to compare models"),
                                Translator.Tr("Application cannot compare different models. The latest one was selected.") + "\n\n" + loadException.Message,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                // Reached on every path that does not throw, including automatic and aborted runs,
                // so the models list always reflects the files on disk.
                view.UpdateModelsList(model.GetModelsList(false));
            }
            catch (Exception exc)
            {
                ShowMessageBox(Translator.Tr("Unable to store training results"),
                    Translator.Tr("Please restart the application.") + "\n\n" + exc.Message,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                view.UpdateFormAfterTraining();
            }
        }

        /// <summary>
        /// Makes selectedModelName the active model by setting the directory name, linking the
        /// versioned directory into the base directory and writing the name out. Heatmap
        /// preservation, the statistics reset, default algorithm settings and the view refresh run
        /// only when the name actually changed, so reselecting the current model keeps its
        /// statistics.
        /// </summary>
        private void StoreSelectedModel(string selectedModelName)
        {
            var previousModelName = model.ModelDirectoryName;
            model.ModelDirectoryName = selectedModelName;
            model.LinkModelFromVersionedDirectoryToBaseDirectory();
            WriteModelName(model.ModelDirectoryName, false);

            if (selectedModelName != previousModelName)
            {
                PreserveHeatmaps();
                model.ResetAllStatistics();
                model.RestoreDefaultAlgorithmSpecificSettings();
                UpdateViewState();
                UpdateCurrentView();
                UpdateAlgorithmSpecificSettings();
            }
        }

        private void ServerListenerOnAdditionalPostTrainingDataReceived(XmlNode node)
        {
            model.ParseAdditionalPostTrainingData(node);
        }

        /// <summary>
        /// Shuts down in order. Events are suppressed first, so disconnect and status callbacks
        /// fired during shutdown are ignored. Reconnection is then blocked, the service is asked to
        /// quit, the method waits up to 1000 ms for the disconnect, and finally the listener is
        /// stopped.
        /// </summary>
        private void CloseCommunication()
        {
            eventsSuppressed = true;
            ServerListener.SuppressConnecting = true;
            ServerListener.SendQuitMessage();
            ServerListener.WaitForDisconnect(1000);
            ServerListener.Stop();
        }

        private void ServerListenerOnDisconnected()
        {
            // Counts as an unexpected disconnect only while events are not suppressed and a live
            // progress window exists. Automatic mode finishes and closes the window, reports the
            // problem and cancels automatic training; manual mode only marks the window as
            // disconnected.
            if (!eventsSuppressed && progressForm != null && !progressForm.IsDisposed)
            {
                if (automaticTraining.Enabled)
                {
                    progressForm.FinishWork(false);
                    progressForm.Close();
                    ReportAutomaticTrainingProblem(Translator.Tr("Service disconnected"));
                    CancelAutomaticTraining(false);
                }
                else
                {
                    if (progressForm != null)
                        progressForm.Disconnect();
                }
                view.UpdateFormAfterTraining();
            }
            // Runs on every disconnect: the cached welcome message is cleared and the view is
            // told, so its config parameters no longer reflect the lost service.
            welcomeMessage = null;
            view.ParseWelcomeMessage(null);
            view.OnConfigParametersChanged();
        }

        private void ServerListenerOnConnected()
        {
            // After connecting, the saved service state is sent back to the service when one
            // exists, with no way to cancel the load.
            if (model.ServiceStateExists)
            {
                ServerListener.LoadModel(model.ServiceStateFile, CancellationToken.None);
            }
        }

        private void ServerListenerOnServerStatusChanged(StatusChangedEventArgs args)
        {
            // Status changes are dropped once events are suppressed, so shutdown does not redraw
            // the service status.
            if (!eventsSuppressed)
                view.UpdateServiceStatus(args);
        }
        #endregion

        #region Service event handlers

        public ServerStatus GetServiceStatus()
        {
            return ServerListener.Status;
        }

        /// <summary>
        /// Handles two cases. If the service reports a non-empty branch that differs (ignoring
        /// case) from the branch string hard-coded here, a branch mismatch is shown and the method
        /// returns. Otherwise the protocol versions are compared to tell the user which side to
        /// upgrade: a lower service protocol version means installing a newer service, and anything
        /// else means installing newer editor software.
        /// </summary>
        private void ShowInvalidProtocolVersionMessage()
        {
            if (!string.IsNullOrEmpty(ServerListener.ServiceBranch)
                && !ServerListener.ServiceBranch.Equals("5.4", StringComparison.OrdinalIgnoreCase))
            {
                ShowMessageBox(
                    Translator.Tr("Incompatible version"),
                    Translator.Tr("Deep Learning Service version ({0}) is incompatible with current Deep Learning Editor version ({1}).", ServerListener.ServiceBranch, "5.4".ToLower()),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string action;
            if (ServerListener.ServiceProtocolVersion < ServerCommunication.EditorProtocolVersion)
            {
                action = Translator.Tr("Install newer version of Deep Learning Service.");
            }
            else
            {
                action = Translator.Tr("Install newer version of {0} Studio or Runtime.", "Contoso Imaging");
            }
            ShowMessageBox(
                Translator.Tr("Incompatible version"),
                Translator.Tr("Deep Learning Service protocol version ({0}) is incompatible with current Deep Learning Editor protocol version ({1}).", ServerListener.ServiceProtocolVersion, ServerCommunication.EditorProtocolVersion) + "\n" +
                action,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Returns true only when the service is Online. For Disabled or Unknown it checks the
        /// installation and may offer to start the service, yet still returns false, so the caller
        /// stops here and the user has to repeat the action once the service runs.
        /// InvalidProtocolVersion explains the mismatch; every other status returns false silently.
        /// </summary>
        private bool CheckServiceOnline()
        {
            if (ServerListener.Status == ServerStatus.Online)
            {
                return true;
            }
            if (ServerListener.Status == ServerStatus.Disabled || ServerListener.Status == ServerStatus.Unknown)
            {
                if (CheckServiceInstalled())
                {
                    if (ShowMessageBox(new MessageBoxParameters
                    {
                        Header = Translator.Tr("Start Deep Learning Service?"),
                        Message = Translator.Tr("Deep Learning Service needs to be running to be able to perform this operation."),
                        Icon = MessageBoxIcon.Question,
                        Buttons = MessageBoxButtons.OKCancel,
                        CustomOKText = Translator.Tr("&Start service")
                    }) == DialogResult.OK)
                    {
                        StartService();
                    }
                }
                return false;
            }
            if (ServerListener.Status == ServerStatus.InvalidProtocolVersion)
            {
                ShowInvalidProtocolVersionMessage();
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the service is installed. Otherwise it shows a message whose "More
        /// information" link opens a documentation page through the shell, and returns false.
        /// </summary>
        private bool CheckServiceInstalled()
        {
            if (serviceHelper.IsServiceInstalled)
                return true;

            var productVersion = "5.4";

            // The non-breaking spaces in the message keep its last words together on one line.
            var parameters = new MessageBoxParameters
            {
                Header = Translator.Tr("Deep Learning Service not found"),
                Message =
                    Translator.Tr(
                        "You need to download and install a separate Deep Learning Service application to\u00A0be\u00A0able to train models."),
                Icon = MessageBoxIcon.Exclamation,
                Links =
                    new List<Link>
                    {
                        new Link
                        {
                            Text = Translator.Tr("More information"),
                            Handler = (s, e) =>
                                            {
                                                Process.Start(
                                                    new ProcessStartInfo(
                                                        "https://docs.vendor.example/" + productVersion + "/studio/appendices/DeepLearningInstallation.html")
                                                    {
                                                        UseShellExecute = true
                                                    });
                                            }
                        }
                    }
            };

            ShowMessageBox(parameters);
            return false;
        }

        /// <summary>
        /// Closes the editor after a fatal error. Setting eventsSuppressed first turns repeated
        /// calls into no-ops and mutes later listener events.
        /// </summary>
        public void FatalErrorOccurred(string errorMessage)
        {
            if (eventsSuppressed)
                return;

            eventsSuppressed = true;

            DialogResult messageBoxResult;
            // Without unsaved changes the user only gets a notice and the view closes with Cancel.
            // With changes, Save maps to OK and Don't save to Cancel, and the modified flag is
            // cleared for either answer before view.Close receives the result.
            if (!projectModified)
            {
                ShowMessageBox(Translator.Tr("Error occurred"),
                    errorMessage + Environment.NewLine + Translator.Tr("Deep Learning Editor will be closed."),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                messageBoxResult = DialogResult.Cancel;
            }
            else
            {
                var result = ShowMessageBox(new MessageBoxParameters
                {
                    Header = Translator.Tr("Error occurred. Do you want to save changes?"),
                    Message = errorMessage + Environment.NewLine + Translator.Tr("Deep Learning Editor will be closed."),
                    Buttons = MessageBoxButtons.YesNo,
                    Icon = MessageBoxIcon.Error,
                    CustomYesText = Translator.Tr("&Save"),
                    CustomNoText = Translator.Tr("Do&n't save")
                });

                ClearProjectModifiedFlag();

                messageBoxResult = result == DialogResult.Yes ? DialogResult.OK : DialogResult.Cancel;
            }

            view.Close(messageBoxResult);
        }

        #endregion

        #region View Event Handlers

        private void ViewOnTemplateEdgesRequested(PathsSizePair pathsPair)
        {
            ((ObjectLocalizationTrainingConfig)model).GetTemplateEdges(CurrentElement, pathsPair);
        }

        private void ViewOnChangeModelPathRequested(string newPath)
        {
            ChangeModelPath(newPath, false, null);
        }

        private void ViewOnOpenVersionDetailsRequested()
        {
            // The handlers are attached only while the selector dialog is open and detached before
            // it is disposed. Removing models from it runs ViewModelsRemoveRequested, and
            // switching runs ViewModelSwitchRequested.
            using (var dlg = view.CreateModelVersionSelector())
            {
                dlg.ModelChangeRequested += ViewModelSwitchRequested;
                dlg.ModelRemoveRequested += ViewModelsRemoveRequested;
                dlg.SetModels(model.GetModelsList(false));
                dlg.ShowDialog(view.Form);
                dlg.ModelChangeRequested -= ViewModelSwitchRequested;
                dlg.ModelRemoveRequested -= ViewModelsRemoveRequested;
            }
        }

        private void ViewOnDefaultThresholdRequested(bool testSetRequested)
        {
            // Only unsupervised configs have a default threshold; for any other model the request
            // returns without marking the program as changed.
            var config = model as UnsupervisedBaseTrainingConfig;
            if (config == null)
            {
                return;
            }
            ProgramChanged();
            config.RestoreDefaultThreshold(testSetRequested);
            UpdateAlgorithmSpecificSettings();
            UpdateViewState();
        }

        private void ViewOnCurrentElementCurrentElementImportPointsRequested()
        {
            var config = model as PointLocalizationTrainingConfig;
            
            string path;
            // Cancelling the CSV file selection ends the request; import errors are shown with the
            // view's message box, and the view state is refreshed only after a successful import.
            if (!SelectCSVFile(out path))
                return;
            try
            {
                config.ImportElementPointsFromCSVFile(CurrentElement, path);
                UpdateViewState();
                UpdateCurrentThumbnail();
            }
            catch (Exception exc)
            {
                var par = new MessageBoxParameters
                {
                    Title = Translator.Tr("Deep Learning Editor"),
                    Header = Translator.Tr("Could not import points"),
                    Message = exc.Message,
                    Icon = MessageBoxIcon.Error,
                    Buttons = MessageBoxButtons.OK
                };
                view.ShowMessageBox(par);
            }
        }

        private void ViewOnExportPointsRequested(ExportSelectionType selection)
        {
            var config = model as PointLocalizationTrainingConfig;
            using (var saveDlg = view.CreateSaveFileDialog())
            {
                saveDlg.Filter = Translator.Tr("CSV File") + "|*.csv";
                // The default file name is the element's file name without extension, plus the
                // class name or "all". For "part01.png" with current class "Scratch" and
                // SelectedOnly, it is "part01_Scratch.csv".
                var name = selection == ExportSelectionType.SelectedOnly
                               ? model.CurrentClass.Name
                               : "all";
                saveDlg.FileName = Path.GetFileNameWithoutExtension(CurrentElement.FileName) + "_" + name + ".csv";
                if (saveDlg.ShowDialog() != DialogResult.OK)
                    return;
                var allPathsUnique = config.AreFilenamesUnique();
                try
                {
                    // The predicate accepts every class when AllClasses is chosen and otherwise
                    // only the current class; the filename-uniqueness result is passed along to
                    // the export.
                    config.ExportElementPointsToCSVFile(CurrentElement, saveDlg.FileName, c => c == model.CurrentClass || selection == ExportSelectionType.AllClasses, allPathsUnique);
                }
                catch (Exception exc)
                {
                    var par = new MessageBoxParameters
                    {
                        Title = Translator.Tr("Deep Learning Editor"), 
                        Header = Translator.Tr("Could not export points"),
                        Message = exc.Message,
                        Icon = MessageBoxIcon.Error,
                        Buttons = MessageBoxButtons.OK
                    };
                    view.ShowMessageBox(par);
                }
            }
        }

        private void ViewOnNewInstanceCreated(TrainingObjectData trainingObject)
        {
            // The cast requires the incoming object to be ObjectMaskData. Its region is wrapped in
            // a new ObjectMaskData that is added to the current class, and the element's thumbnail
            // is then rebuilt.
            var data = new ObjectMaskData(((ObjectMaskData)trainingObject).Region);
            CreateNewObject(data, model.CurrentClass);
            model.UpdateThumbnail(CurrentElement);
        }

        private void ViewOnSetCurrentObjectClassRequested(TrainingClass selectedClass)
        {
            // The class is matched by name, so selectedClass may be a different instance than the
            // one in model.Classes.
            var newClass = model.Classes.FirstOrDefault(i => i.Name == selectedClass.Name);
            // Returns without change when there is no selected object, no classes or no current
            // element, or when the object already has this class.
            if (currentObject == null || !model.Classes.Any() || CurrentElement == null)
            {
                return;
            }
            if (currentObject.Class == newClass)
            {
                return;
            }
            currentObject.Class = newClass;
            UpdateViewState();
            ((TrainingConfigWithObjects)model).ShowObjectInEditor(CurrentElement, currentObject);
            ProgramChanged();
            UpdateCurrentThumbnail();
        }

        private void ViewObjectUpdateRequested(TrainingObjectData newData, TrainingObject selectedElement)
        {
            // The explicitly passed object takes precedence; currentObject is used only when none
            // is given.
            var toBeUpdated = selectedElement ?? currentObject;
            if (toBeUpdated == null || CurrentElement == null)
            {
                return;
            }
            ProgramChanged();
            (model as TrainingConfigWithObjects).UpdateObject(CurrentElement, toBeUpdated, newData);
            UpdateCurrentThumbnail();
        }

        private void ViewOnAddNewObjectRequested(TrainingObjectData trainingObject)
        {
            // CreateNewObject is called even for null input, but the thumbnail is refreshed only
            // when an object was passed.
            CreateNewObject(trainingObject, model.CurrentClass);
            if (trainingObject != null)
                UpdateCurrentThumbnail();
        }

        private void ViewOnSelectedObjectChanged(TrainingObject obj)
        {
            // Selecting the object that is already current does nothing, which avoids redrawing
            // the editor and re-selecting it in the view.
            if (currentObject == obj)
            {
                return;
            }
            currentObject = obj;
            UpdateViewState();
            (model as TrainingConfigWithObjects).ShowObjectInEditor(CurrentElement, obj);
            view.SelectObject(obj);
        }

        private void ViewOnRemoveSelectedObjectRequested(TrainingObject trainingObject)
        {
            var config = (TrainingConfigWithObjects)model;
            // Removes the passed object or, when none is passed, currentObject. Its index is taken
            // before RemoveObject, and elementObjects.Objects is read again afterwards to see what
            // remains.
            var toBeRemoved = trainingObject ?? currentObject;
            var elementObjects = config.ActualObjects[CurrentElementIndex];
            var objInd = elementObjects.Objects.IndexOf(toBeRemoved);
            config.RemoveObject(CurrentElement, toBeRemoved);

            // The next selection is the object that moved into the removed one's slot, or the last
            // one if the removed object was last. With [A, B, C], removing C (index 2) leaves [A,
            // B] and min(2, 1) = 1 selects B; removing A selects B. If the object was not found
            // (index -1) and objects remain, currentObject stays unchanged.
            if (!elementObjects.Objects.Any())
                currentObject = null;
            else if (objInd != -1)
            {
                var index = Math.Min(objInd, elementObjects.Objects.Count - 1);
                currentObject = elementObjects.Objects[index];
            }
            view.SelectObject(currentObject);
            UpdateViewState();
            config.ShowObjectInEditor(CurrentElement, currentObject);
            model.UpdateThumbnail(CurrentElement);
            view.ThumbnailUpdated(true);
            ProgramChanged();
        }

        private void ViewOnOpenAddImageDialogRequested(TrainingClass defaultClass)
        {
            try
            {
                using (var dlg = view.CreateOpenFileDialog())
                {
                    dlg.Multiselect = true;
                    // The filter joins the allowed extensions with ";*"; for ".png" and ".bmp"
                    // this gives "Image files|*.png;*.bmp".
                    dlg.Filter = @"" + Translator.Tr("Image files") + "|*" + String.Join(";*", AllowedImageFileTypes);
                    dlg.CheckFileExists = true;
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return;
                    var files = new List<IImageWithElementData>();
                    foreach (var fileName in dlg.FileNames)
                    {
                        var data = new ImageWithClassAndRoi(fileName);
                        // Every chosen file gets the default class. The second AddImages argument
                        // is true only when no default class was given; the added elements are
                        // then initialized and announced to the view.
                        data.Class = defaultClass;
                        files.Add(data);
                    }
                    var addedElements = AddImages(files, defaultClass == null);
                    model.InitManualyAddedElements(addedElements);
                    view.OnNewElementsAdded(addedElements);
                }
            }
            catch (Exception exc)
            {
                ShowMessageBox(Translator.Tr("Could not load images"), exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ViewOnAddImagesDragAndDropRequested(List<string> fileNames)
        {
            try
            {
                var files = new List<ImageWithMaskPaths>();
                foreach (var fileName in fileNames)
                {
                    // Dropped files whose extension (compared ignoring case) is not allowed are
                    // skipped without any message.
                    if (AllowedImageFileTypes.Contains(Path.GetExtension(fileName), StringComparer.OrdinalIgnoreCase))
                        files.Add(new ImageWithMaskPaths(fileName));
                }
                var addedElements = AddImages(files, true);
                model.InitManualyAddedElements(addedElements);
            }
            catch (Exception exc)
            {
                ShowMessageBox(Translator.Tr("Could not load images"), exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ViewOnOpenAddImagesAndMasksDialogRequested()
        {
            using (var dlg = view.CreateImagesWithMasksSelectorDialog())
            {
                dlg.Classes = model.Classes.Select(i => i.Name).ToList();
                dlg.AllowedImageFiles = AllowedImageFileTypes;
                dlg.SelectedDirectories = DLSettings.Instance.ImagesAndMasksRecentDirectories;
                var result = dlg.ShowDialog();
                // The recent directories are saved whatever the dialog result, including on
                // cancel; images are added only on OK.
                DLSettings.Instance.ImagesAndMasksRecentDirectories = dlg.SelectedDirectories;
                DLSettings.Save();
                if (result == System.Windows.Forms.DialogResult.OK)
                    AddImages(dlg.Paths, false);
            }
        }

        private void ViewOnExportImagesAndMasksRequested(List<TrainingElement> elements)
        {
            var fillSave = view.CreateFolderBrowserDialog();
            fillSave.Title = Translator.Tr("Select directory for exported images");
            // The loop repeats until the user picks an existing directory and, if it is not empty,
            // confirms exporting into it. Cancelling the folder dialog ends the request without
            // exporting, and an error while checking the directory reopens the dialog.
            bool repeat;
            do
            {
                repeat = false;
                if (fillSave.ShowDialog() != DialogResult.OK)
                    return;
                try
                {
                    if (!Directory.Exists(fillSave.SelectedPath))
                    {
                        ShowMessageBox(Translator.Tr("Directory does not exist"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        repeat = true;
                    }
                    else if (Directory.EnumerateFileSystemEntries(fillSave.SelectedPath).Any())
                    {
                        if (ShowMessageBox(
                            new MessageBoxParameters
                            {
                                Header = Translator.Tr("Are you sure to export to non-empty directory?"),
                                Message = Translator.Tr("Exported images may become mixed with existing files."),
                                Buttons = MessageBoxButtons.OKCancel,
                                Icon = MessageBoxIcon.Warning,
                                CustomOKText = Translator.Tr("&Export")
                            }) != DialogResult.OK)
                            repeat = true;
                    }
                }
                catch (Exception exc)
                {
                    ShowMessageBox(Translator.Tr("Could not export images"), exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    repeat = true;
                }
            }
            while (repeat);
            // Filename uniqueness is computed once so the model hook and ExportImages both work
            // from the same answer.
            var allPathsUnique = model.AreFilenamesUnique();
            model.OnBeforeImagesExported(elements, fillSave.SelectedPath, allPathsUnique);
            ExportImages(elements, fillSave.SelectedPath, allPathsUnique);
        }

        private void ViewModelsRemoveRequested(List<string> models, ref bool success)
        {
            // success starts false and stays false if the user declines or any step throws; it
            // becomes true only after the whole removal and the list update.
            success = false;
            var par = new MessageBoxParameters();
            par.Header = Translator.Tr("Models will be removed. Do you want to continue?");
            par.Buttons = MessageBoxButtons.YesNo;
            par.Icon = MessageBoxIcon.Warning;
            var btn = view.ShowMessageBox(par);
            if (btn != DialogResult.Yes)
            {
                return;
            }
            ProgramChanged();

            // the operation must first be done on all the model files
            // however, the GetModelsList can not throw any exceptions when there are models with absolute paths
            // therefore, this is divided into two separate stages.
            foreach (var versionDirName in models)
            {
                // Every file in each removed version directory except ".bak" files goes through
                // PreservePreviousFile; directories that no longer exist are skipped.
                string modelVersion = Path.Combine(model.ModelsDir, versionDirName);
                if (Directory.Exists(modelVersion))
                {
                    foreach (var file in Directory.EnumerateFiles(modelVersion))
                    {
                        if (!file.EndsWith(".bak"))
                        {
                            model.PreservePreviousFile(file);
                        }
                    }
                }
            }
            var newModels = model.GetModelsList(false);
            // If the active model was among those removed, the first remaining model becomes
            // active; when none remain, the active model file is preserved as well.
            if (models.Contains(model.ModelDirectoryName))
            {
                if (newModels.Any())
                    ViewModelSwitchRequested(newModels[0].Name);
                else if (model.ModelFileExists)
                    model.PreservePreviousFile(model.ModelFile);
            }

            view.UpdateModelsList(newModels);
            success = true;
        }

        private void ViewOnRoiSetToAllRequested(RoiShape roi)
        {
            // Each element receives its own Clone() result instead of the shared roi instance; the
            // associated ROIs of the current element and all thumbnails are then refreshed.
            foreach (var element in model.Elements)
            {
                model.SetRoi(element, (RoiShape)roi.Clone());
            }
            view.SetAssociatedRois(model.GetAssociatedRois(CurrentElement));
            model.UpdateAllThumbnails();
            ProgramChanged();
        }

        private void ViewOnRoiChangeRequested(RoiShape roi)
        {
            // With no current element the change is ignored.
            if (CurrentElement == null)
            {
                return;
            }
            model.SetRoi(CurrentElement, (RoiShape)roi.Clone());
            // In both unsupervised modes every thumbnail is refreshed; in other modes only the
            // current element's thumbnail is refreshed.
            if (model.Mode == TrainingMode.Unsupervised || model.Mode == TrainingMode.Unsupervised2)
                model.UpdateAllThumbnails();
            else
                model.UpdateThumbnail(CurrentElement);
            ProgramChanged();
        }
        #endregion
    }
}
