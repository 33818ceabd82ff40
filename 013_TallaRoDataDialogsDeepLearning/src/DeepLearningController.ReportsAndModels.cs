/*
 * Handles the controller's set auto-assignment, HTML report saving, stored automatic-training
 * settings, model version naming and annotation import. Long jobs run off the UI thread under a
 * modal progress window: the worker closes the window through view.Form.Invoke, and the UI thread
 * waits for the worker before it refreshes the view. The report path reads training results from
 * the versioned model data file when one exists, or from the server when it is online, and passes
 * them to ReportRenderer. Changes to the shared model are followed by ProgramChanged so the
 * program is marked as modified.
 */
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using static TallaRo.Data.Dialogs.DeepLearning.Communication.TrainingManager;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Importers;
using TallaRo.Data.Dialogs.DeepLearning.Importers.Zillin;
using TallaRo.Data.Dialogs.DeepLearning.Reports;
using BravaRex.Amr;
using ZENLEVIO.Forms;
using Locomotive.CommunicationProtocol;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Directory = System.IO.Directory;
using File = System.IO.File;
using Path = System.IO.Path;
using Task = System.Threading.Tasks.Task;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public partial class DeepLearningController : IDisposable
    {
        /// <summary>
        /// Extensions are lowercase with a leading dot, the form Path.GetExtension returns;
        /// List.Contains on this list is case-sensitive, so ".JPG" only matches after lowering.
        /// </summary>
        public static readonly List<string> AllowedImageFileTypes = new List<string>
        {
            ".jpg", ".bmp", ".png", ".tiff", ".tif", ".jpeg"
        };

        /// <summary>
        /// Immutable pairing of a loaded image with the full path of the file it came from.
        /// </summary>
        private class ImagePathPair
        {
            public IImage Image { get; }
            public string FullPath { get; }

            /// <summary>
            /// Both values are stored as given, with no null checks.
            /// </summary>
            public ImagePathPair(string fullImagePath, IImage img)
            {
                FullPath = fullImagePath;
                Image = img;
            }
        }

        /// <summary>
        /// Immutable pairing of a class name with its shape set.
        /// </summary>
        internal class ClassNameShapePair
        {
            public string Name { get; }
            public IShapesSet Shapes { get; }

            public ClassNameShapePair(string name, IShapesSet shapes)
            {
                Name = name;
                Shapes = shapes;
            }
        }

        /// <summary>
        /// Values are explicit, so casting to or from int gives Fatal 0, NonFatal 1 and
        /// TrainingError 2.
        /// </summary>
        public enum ErrorLevel
        {
            Fatal = 0,
            NonFatal = 1,
            TrainingError = 2,
        }

        #region AutoAssign

        /// <summary>
        /// Returns early unless the model passes AssertNotService1Model and the service is online;
        /// then runs the assignment on a task while the progress dialog blocks the UI thread, and
        /// refreshes the view only after the task has ended.
        /// </summary>
        public void AutoAssignSetsRequested()
        {
            if (AssertNotService1Model()) return;
            if (!CheckServiceOnline()) return;

            using (var progress = view.CreateProgressBarWindow(Translator.Tr("Deep Learning Editor"),
                Translator.Tr("Assigning sets"), Translator.Tr("Canceling") + "...", true))
            {
                // The task never checks for cancellation, so the cancel button is turned off.
                progress.CancelDisabled = true;
                var task = Task.Factory.StartNew(() =>
                {
                    // With no element left in the training set nothing can be moved, so the dialog
                    // is closed via Invoke, because this runs on a worker thread.
                    if (!model.Elements.Any(e => e.TypeOfSet == TypeOfSet.Training))
                    {
                        view.Form.Invoke((MethodInvoker)(() => progress.Finish()));
                        ShowError(Translator.Tr("No samples to be assigned to validation set"),
                            Translator.Tr("There are no more images in training set which can be moved to validation set."));
                        return;
                    }

                    // The prompt appears only when more than 10 validation elements already exist:
                    // 11 asks, 10 goes straight on.
                    if (model.Elements.Count(e => e.TypeOfSet == TypeOfSet.Validation) > 10)
                    {
                        // ask to continue
                        var parameters = new MessageBoxParameters()
                        {
                            Icon = MessageBoxIcon.Question,
                            Header = Translator.Tr("Too many validation images"),
                            Message = Translator.Tr(
                                "Using more than 10 validation images is not recommended due to reduced training performacne. Do you want to continue?"),
                            Buttons = MessageBoxButtons.YesNo
                        };

                        var dResult = view.ShowMessageBox(parameters);
                        if (dResult != DialogResult.Yes)
                        {
                            view.Form.Invoke((MethodInvoker)(() => progress.Finish()));
                            return;
                        }
                    }

                    // Created before the try so the finally block can dispose the ROIs even when
                    // sampling or assignment throws.
                    SerializedSampleSet sampleSet = new SerializedSampleSet();
                    try
                    {
                        // Test-set elements are left out, so they are never offered for
                        // reassignment.
                        GetSamples((e) => e.TypeOfSet != TypeOfSet.Test, sampleSet);
                        AutoAssignRequestParameters parameters = new AutoAssignRequestParameters
                        {
                            Config = model,
                            SamplesSet = sampleSet
                        };
                        // Fills parameters.Mapping with pairs of an element and the set it should
                        // move to.
                        TrainingManager.AutoAssignSets(parameters);

                        if (parameters.Mapping.Any())
                        {
                            // Each element's set is rewritten on the worker thread, before the UI
                            // is touched.
                            foreach (var mapping in parameters.Mapping)
                                mapping.Item1.TypeOfSet = mapping.Item2;
                        }

                        view.Form.Invoke((MethodInvoker)(() =>
                        {
                            if (parameters.Mapping.Any())
                            {
                                // Selecting the elements just moved into validation lets the user
                                // see what changed.
                                selectionManager.SelectMultipleElements(parameters.Mapping
                                    .Where(p => p.Item2 == TypeOfSet.Validation)
                                    .Select(p => p.Item1).ToHashSet());
                            }

                            // Closing the dialog last, inside the same Invoke, makes ShowDialog
                            // return only after the selection is done.
                            progress.Finish();
                        }));
                    }
                    catch
                    {
                        view.Form.Invoke((MethodInvoker)(() => progress.Finish()));
                        // The dialog is closed first so ShowDialog returns; task.Wait then
                        // rethrows the error wrapped in an AggregateException.
                        throw;
                    }
                    finally
                    {
                        // Every sample ROI is disposed whether assignment succeeded, failed or
                        // found no mappings.
                        foreach (var s in sampleSet)
                            s.Roi.Dispose();
                    }
                });
                // progress must be started, otherwise task won't be finished on cancel
                progress.ShowDialog();
                // when user cancels, task will still be running
                // It must be finished before proceeding with elements invalidation.
                task.Wait();
                // Runs only after task.Wait, so the view refresh sees the final TypeOfSet values.
                UpdateViewState();
                ProgramChanged();
                UpdateFilteredElements();
            }
        }

        #endregion AutoAssign
        
        /// <summary>
        /// Builds a new instance of the model's runtime type through its parameterless constructor,
        /// which must exist or Activator throws, and copies only what CopyFlavorFrom takes from the
        /// current model.
        /// </summary>
        public TrainingConfig GetEmptyModel()
        {
            TrainingConfig config = (TrainingConfig)Activator.CreateInstance(model.GetType());
            config.CopyFlavorFrom(model);
            return config;
        }

        #region AutomaticTrainingConfig

        /// <summary>
        /// Always marks the program as changed, even when the setting was already empty.
        /// </summary>
        internal void ClearAutomaticConfig()
        {
            model.AutomaticTrainingConfig = "";
            ProgramChanged();
        }

        internal void StoreAutomaticConfig(string data)
        {
            // Null or empty input is ignored, so clearing has to go through ClearAutomaticConfig.
            if (string.IsNullOrEmpty(data))
                return;

            if (model.AutomaticTrainingConfig == data)
            {
                // Nothing to save, do not mark program as changed.
                return;
            }

            model.AutomaticTrainingConfig = data;
            ProgramChanged();
        }

        internal string GetAutomaticTrainingConfig()
        {
            return model.AutomaticTrainingConfig;
        }

        #endregion

        #region HtmlReport

        /// <summary>
        /// Returns the chosen report path, or null when images are missing, the dialog is cancelled
        /// or saving fails.
        /// </summary>
        private string SaveReport()
        {
            if (CheckForInvalidImages()) return null;

            using (var dialog = view.CreateSaveFileDialog())
            {
                // The suggested name is the model folder name, an underscore and a 14-digit
                // timestamp, so repeated saves do not collide.
                string reportName = Path.GetFileName(model.FullLocationDir) + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                dialog.Filter = "HTML|*.html";
                dialog.FileName = reportName + ".html";
                if (dialog.ShowDialog() != DialogResult.OK) return null; //cancel                

                // Cancelled from the progress window's TryCancel event; SaveTrainingReport
                // receives its token.
                CancellationTokenSource cts = new CancellationTokenSource();
                bool success = false;
                using (var progress = view.CreateProgressBarWindow(Translator.Tr("Deep Learning Editor"),
                    Translator.Tr("Saving report"), Translator.Tr("Canceling") + "...", false))
                {
                    // Handle CancelEvent
                    progress.TryCancel += (s, args) =>
                    {
                        cts.Cancel();
                    };
                    // If report is big, it will take a while to save.
                    // In result, special thread is created to do the job.
                    using (BackgroundWorker bw = new BackgroundWorker())
                    {
                        // Written by the worker and read by the Progress callback; fractions are
                        // scaled, so 0.25 becomes 25.
                        float percentDone = 0;
                        Exception error = null;

                        bw.DoWork += (sender, args) =>
                        {
                            try
                            {
                                success = SaveTrainingReport(dialog.FileName, percent => percentDone = percent * 100, cts.Token);
                            }
                            catch (Exception e)
                            {
                                // The exception is caught here and reported in RunWorkerCompleted,
                                // where a message box can be shown.
                                error = e;
                            }
                        };
                        bw.RunWorkerCompleted += (sender, args) =>
                        {
                            // Closes the dialog for success, error and cancel alike, which ends
                            // ShowDialog.
                            progress.Finish();
                            if (error != null)
                            {
                                MessageBoxParameters msgBoxParameters = new MessageBoxParameters()
                                {
                                    Icon = MessageBoxIcon.Error,
                                    Header = Translator.Tr("Unable to save report due to following errors."),
                                    Message = Translator.Tr("Please check if there is enough drive space and " +
                                        "user has all necessary privileges. More information in details."),
                                    Details = error.Message
                                };
                                view.ShowMessageBox(msgBoxParameters);
                            }
                        };
                        progress.Progress += (sender) =>
                        {
                            // Truncates toward zero, so 99.9 shows as 99.
                            return (int)percentDone;
                        };

                        bw.RunWorkerAsync();
                        progress.ShowDialog();
                        // prevent disposal of IDisposable objects
                        while (bw.IsBusy)
                        {
                            // Pumps messages so RunWorkerCompleted can run before the worker and
                            // dialog are disposed.
                            Application.DoEvents();
                            Thread.Sleep(10);
                        }
                        // success stays false when the save threw or returned false, so the caller
                        // gets null.
                        if (!success) return null;
                    }
                }
                return dialog.FileName;
            }
        }

        /// <summary>
        /// Writes the project data into the chosen folder, then opens that folder; a cancelled
        /// dialog does nothing.
        /// </summary>
        private void ExportProjectData()
        {
            using (var dialog = view.CreateFolderBrowserDialog())
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                model.ExportData(dialog.SelectedPath);
                view.NavigateToFile(dialog.SelectedPath);
            }
        }

        #endregion

        /// <summary>
        /// Returns true after warning the user if any element is not Valid; null means every model
        /// element, and an empty list returns false.
        /// </summary>
        private bool CheckForInvalidImages(List<TrainingElement> elements = null)
        {
            if ((elements ?? model.Elements).Any(e => !e.Valid))
            {
                var parameters = new MessageBoxParameters()
                {
                    Icon = MessageBoxIcon.Hand,
                    Header = Translator.Tr("Missing image files"),
                    Message = Translator.Tr("At least one training image is missing. Validate all images paths.")
                };
                view.ShowMessageBox(parameters);
                return true;
            }
            return false;
        }

        /// <summary>
        /// During automatic training the problem goes to the training report as one message, header
        /// and text joined by a newline; otherwise a warning box is shown.
        /// </summary>
        internal void ReportPreconditionProblem(string header, string text)
        {
            if (automaticTraining.Enabled)
                ReportAutomaticTrainingProblem(header + Environment.NewLine + text);
            else
                ShowMessageBox(header, text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        internal string GetModelPath()
        {
            return model.FullLocationDir;
        }

        /// <summary>
        /// Prefers results stored in the versioned model data file; otherwise asks the server only
        /// when it is online, else the report is built without results.
        /// </summary>
        internal bool SaveTrainingReport(string filePath, Action<float> progress, CancellationToken token)
        {
            ObtainedModelInformation trainingResults = null;
            if (!string.IsNullOrEmpty(model.ModelDirectoryName) && File.Exists(model.VersionedModelDataFile))
            {
                //current model is in x_latest folder
                trainingResults = ObtainedModelInformation.Deserialize(File.ReadAllText(model.VersionedModelDataFile));
            }
            else if (ServerListener.Status == ServerStatus.Online)
            {
                trainingResults = GetStoredModelDetails();
            }
            // if this is a model in x_curr_data folder, server is not available, so report hardware details won't be included

            ReportRenderer.AdditionalParameters parameters = new ReportRenderer.AdditionalParameters();
            if (welcomeMessage == null)
            {
                // "-" marks an unknown service version when no welcome message has arrived.
                parameters.ServiceVersion = "-";
            }
            else
            {
                // format used by GUI and Manager logs:
                parameters.ServiceVersion = $"{welcomeMessage.BranchMajor}.{welcomeMessage.BranchMinor}";
            }

            // The return value tells SaveReport whether to hand back the file path.
            return ReportRenderer.SaveReport(model, filePath, progress, token, trainingResults, parameters);
        }

        internal void ExportResultsToFile()
        {
            TrainingResultsBase resultsToSave = model.ExportResults();
            // A model with no results to export writes no file.
            if (resultsToSave == null)
            {
                return;
            }
            resultsToSave.SerializeToFile(model.VersionedResultsFile);
        }

        /// <summary>
        /// Replaces a trailing "_" plus 14 digits with a fresh timestamp: "Parts_12345678901234"
        /// becomes "Parts_" plus the current time, while "Parts" just gets the suffix.
        /// </summary>
        internal string CreateNewModelName()
        {
            string name = Path.GetFileName(model.FullLocationDir);
            string dateTimeFormat = "yyyyMMddHHmmss";

            // if model name already has 14 digit date-time, cut it
            // +1 for _ separator
            int digitsToCut = dateTimeFormat.Length + 1;
            // A name of 15 characters or fewer is never trimmed, even if it is only "_" and 14
            // digits.
            if (name.Length > digitsToCut)
            {
                if (Regex.IsMatch(name.Substring(name.Length - digitsToCut), @"^_[0-9]+$"))
                {
                    name = name.Substring(0, name.Length - digitsToCut);
                }
            }

            string ret = name + "_" + DateTime.Now.ToString(dateTimeFormat);
            return ret;
        }

        /// <summary>
        /// Gives an existing model file with no version folder a first version, named from the
        /// file's last write time; does nothing if a version name exists or there is no model file.
        /// </summary>
        public void CreateInitialModelVersion()
        {
            if (!string.IsNullOrEmpty(model.ModelDirectoryName))
                return;

            if (!model.ModelFileExists)
                return;

            DateTime writeTime = File.GetLastWriteTime(model.ModelFile);
            // This format has 16 digits, with hundredths of a second, unlike the 14-digit names
            // from CreateNewModelName.
            model.ModelDirectoryName = writeTime.ToString("yyyyMMddHHmmssff");

            TrainingStatus t = new TrainingStatus();
            t.Name = model.ModelDirectoryName;
            // No training run produced this model, so an empty GUID is used.
            t.GUID = default(Guid);
            t.StartTime = writeTime;

            StoreModelAfterTraining(t);
        }

        /// <summary>
        /// Only stores the state; nothing is applied here.
        /// </summary>
        public void AssignDeserializationState(DeserializationResults state)
        {
            postDeserializationState = state;
        }

        #region Import

        /// <summary>
        /// Matches each imported image to a model element by exact full path; when none matches,
        /// null is passed on to ClearAnnotations and ImportElementData.
        /// </summary>
        private void ImportAnnotations(List<IImageWithElementData> imageList)
        {
            view.ClearAnnotations();
            // The view's annotations were cleared, so the current object is reset as well.
            currentObject = null;

            foreach (var data in imageList)
            {
                var elementInModel = model.Elements.FirstOrDefault(e => e.FullPath == data.ImagePath);
                //elementInModel will be null when such element does not exist in the editor.

                model.ClearAnnotations(elementInModel);
                // Flavour lists and the missing-class flag are fresh for each image and discarded
                // after the call.
                List<string> classFlavors = new List<string>();
                List<string> defectFlavors = new List<string>();
                bool classMissing = false;
                model.ImportElementData(elementInModel, data, false, ref classFlavors, ref defectFlavors, ref classMissing);
            }

            UpdateViewState();

            var objModel = model as TrainingConfigWithObjects;
            if (objModel != null)
            {
                // Selects the first object of the element at CurrentElementIndex, if that element
                // has any.
                var selectedElem = objModel.ActualObjects[CurrentElementIndex];
                if (selectedElem.Objects.Any())
                    ViewOnSelectedObjectChanged(selectedElem.Objects[0]);
            }

            // Runs once after all images, so thumbnails show the imported annotations.
            model.UpdateAllThumbnails();
            view.ThumbnailUpdated(true);
        }

        #endregion Import
        
        #region AutomaticTraining

        internal void ShowAutomaticTrainingWindow()
        {
            view.AutomaticTrainingShowWindow();
        }

        #endregion

        #region Model facade

        internal PropertyFacade GetModelFacade()
        {
            return model.GetPropertiesFacade();
        }

        #endregion
    }
}
