/*
 * Mediates between a calibration editor view and its model. InitializeView wires the view's events
 * to the request handlers here. Each handler copies the on-screen parameters into the model,
 * checks the relevant image set, runs long model work on a background worker through AsyncJob, and
 * then refreshes element data, statistics and the saving state. Results form a chain (camera
 * calibration, then world transform, then rectification map), so changing an earlier stage resets
 * the later ones. ProgramChanged records unsaved edits for the discard prompt and the saving
 * options. The static ApplyBackwardCompability upgrades older XML configurations step by step
 * before they are loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using TallaRo.Data.Dialogs.TrainingEditorBase;
using WelreVio.Data;
using BravaRex;
using BravaRexKit;
using ZENLEVIO.Forms;
using ZENLEVIO.Common;
using Rectangle2D = BravaRex.Rectangle2D;
using Common;
using XmlExtensions = Common.XmlExtensions;

namespace TallaRo.Data.Dialogs.CalibrationV2
{
    internal class Controller : IController
    {
        /// <summary>
        /// Set through SetView; every handler and refresh helper calls into it, so SetView must run
        /// before SetResources or InitializeView.
        /// </summary>
        private IView view;
        /// <summary>
        /// Set through SetModel; it holds the elements, parameters and computed results that this
        /// controller only triggers and reads back.
        /// </summary>
        private IModel model;
        /// <summary>
        /// Created once in InitializeSelectionManager, so it is null until InitializeView has run;
        /// every request handler reads it for the current, selected or filtered elements.
        /// </summary>
        private SelectionManager selectionManager;
        /// <summary>
        /// Becomes true at the end of the first InitializeView. It keeps event wiring and selection
        /// manager creation to a single run, and ParametersChanged does nothing while it is false.
        /// </summary>
        private bool viewInitialized;

        /// <summary>
        /// Set by NotifyProgramChanged, by successful jobs and by MarkChangedAfterBackwardFixing,
        /// and never cleared here; it decides whether closing asks to discard changes and is passed
        /// to model.GetSavingOptions.
        /// </summary>
        public bool ProgramChanged { get; set; }
        public void SetModel(IModel newModel)
        {
            model = newModel;
        }

        public void SetView(IView newView)
        {
            view = newView;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Forwards the images straight to the view, so the view must already be set.
        /// </summary>
        public void SetResources(List<BackgroundImageResource> images)
        {
            view.SetImagesFromProgram(images);
        }


        /// <summary>
        /// Subscribed to model.ElementsSetChanged; it rebuilds the filtered list with true as
        /// argument and then redraws the view's image list so both match the model's new element
        /// set.
        /// </summary>
        private void ElementsAdded()
        {
            selectionManager.UpdateFilteredElements(true);
            view.UpdateImagesList();
        }

        /// <summary>
        /// Returns how many images were added: 0 when the dialog returns null or the import fails,
        /// otherwise the number of chosen paths, e.g. 3 when three files are picked and imported.
        /// </summary>
        public int RequestAddNewImagesWithDialog(ImageSetType setType)
        {
            var paths = view.ChooseNewImages();
            if (paths == null)
            {
                return 0;
            }

            return !RequestAddNewImages(setType, paths) ? 0 : paths.Length;
        }

        /// <summary>
        /// On success the model's last element becomes current, results that depend on the target
        /// set are reset and the program is marked changed. On failure the model's error text is
        /// shown. The image list is redrawn in both cases.
        /// </summary>
        public bool RequestAddNewImages(ImageSetType setType, string[] paths)
        {
            bool ret;
            string error;

            if (model.ImportElements(paths, setType, out error))
            {
                selectionManager.CurrentElement = model.ElementsReadonly.Last();
                ResetResultsByChangeInSet(setType);
                NotifyProgramChanged();
                ret = true;
            }
            else
            {
                ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("Unable to load images"), error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ret = false;
            }
            
            view.UpdateImagesList();
            return ret;
        }

        /// <summary>
        /// Resets the chosen stage and every stage after it. Calibration clears camera model,
        /// transform and map; Transform clears transform and map; SpatialMap clears only the map.
        /// Any other set value resets nothing.
        /// </summary>
        private void ResetResultsByChangeInSet(ImageSetType setType)
        {
            switch (setType)
            {
                case ImageSetType.Calibration:
                    ResetCalibration();
                    ResetTransform();
                    ResetSpatialMap();
                    break;
                case ImageSetType.Transform:
                    ResetTransform();
                    ResetSpatialMap();
                    break;
                case ImageSetType.SpatialMap:
                    ResetSpatialMap();
                    break;
            }
        }

        public void ClearFilter()
        {
            // A predicate that accepts every element, so the following refresh lists all elements
            // again.
            selectionManager.SetFilter(p => true);
            selectionManager.UpdateFilteredElements(true);
        }

        /// <summary>
        /// The set type is not used; the selection manager takes the whole set of elements as the
        /// new selection.
        /// </summary>
        public void RequestSelectImages(HashSet<IElement> selectedElements, ImageSetType type)
        {
            selectionManager.SelectMultipleElements(selectedElements);
        }

        /// <summary>
        /// The set type is not used; state selects or deselects the single element.
        /// </summary>
        public void RequestSelectImage(IElement selectedElement, bool state, ImageSetType type)
        {
            selectionManager.SelectElement(selectedElement, state);
        }

        /// <summary>
        /// The position of the first selected element in the filtered list is taken before removal.
        /// Afterwards the element at that position, clamped to the new last entry, is selected.
        /// Example: five filtered elements with index 4 selected; after removing it, four remain
        /// and Math.Min(3, 4) selects index 3. Without a selection nothing is removed.
        /// </summary>
        public void RequestRemoveElement(List<IElement> obj, ImageSetType type)
        {
            var elements = selectionManager.FilteredElements.ToList();
            var selected = selectionManager.SelectedElements.FirstOrDefault();
            if (selected == null) { return; }

            var index = elements.IndexOf(selected);

            model.RemoveElements(obj);

            selectionManager.UpdateFilteredElements(true);
            elements = selectionManager.FilteredElements.ToList();
            if (elements.Count > 0)
            {
                var newSelected = elements[Math.Min(elements.Count - 1, index)];
                selectionManager.SelectElement(newSelected, true);
            }

            view.UpdateImagesList();
            // Only CalibrationElement entries can clear results. The most upstream set flag among
            // the removed elements decides how far the reset chain reaches.
            var removedElements = obj.OfType<CalibrationElement>().ToList();
            bool resetCalibration = removedElements.Any(c => c.InCalibrationSet);
            bool resetWorldTransform = removedElements.Any(c => c.InTransformSet);
            bool resetSpatialMap = removedElements.Any(c => c.InSpatialMapSet);

            if (resetCalibration)
            {
                ResetCalibration();
                ResetTransform();
                ResetSpatialMap();
            }
            else if (resetWorldTransform)
            {
                ResetTransform(); 
                ResetSpatialMap();
            }
            else if (resetSpatialMap)
            {
                ResetSpatialMap();
            }

            NotifyProgramChanged();
        }

        /// <summary>
        /// Same resets as a parameter change, plus a refresh of the general statistics.
        /// </summary>
        public void ModelReset(ImageSetType type)
        {
            ParametersChanged(type);
            UpdateGeneralStatistics();
        }

        public void ParametersChanged(ImageSetType type)
        {
            // Ignored until InitializeView has finished once, so nothing is reset or marked
            // changed before then.
            if (!viewInitialized)
            {
                return;
            }

            // The three checks follow the same cascade as ResetResultsByChangeInSet; the program
            // is marked changed whatever the type.
            if (type == ImageSetType.Calibration)
            {
                ResetCalibration();
                ResetSpatialMap();
                ResetTransform();
            }

            if (type == ImageSetType.Transform)
            {
                ResetTransform();
                ResetSpatialMap();
            }

            if (type == ImageSetType.SpatialMap)
            {
                ResetSpatialMap();
            }

            NotifyProgramChanged();
        }


        /// <summary>
        /// Pushes parameters, checks images and configuration, and asks for confirmation when the
        /// map would be much larger than the input image. It then builds the map in the background.
        /// The program is marked changed even if the job fails or is cancelled, and true is
        /// returned only when the job itself returned true.
        /// </summary>
        public bool RequestSpatialMapCreation()
        {
            UpdateParameters();

            if (!AreImagesValid(ImageSetType.SpatialMap))
            {
                return false;
            }

            if (!model.IsConfigurationValidForSpatialMap(out string error))
            {
                ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("Could not create rectification map"), error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // The size warning is checked only when there is a current element; its message reads
            // the image size through a cast to CalibrationElement.
            if ((selectionManager.CurrentElement != null) && (model.IsNotificationAboutTooLargeImageNeeded(selectionManager.CurrentElement, out Size size)))
            {
                var ele = selectionManager.CurrentElement as CalibrationElement;
                if (ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("Are you sure to create such large rectification map?"),
                Translator.Tr("The output rectification map size ({0}x{1} in pixels) is much bigger than the input image ({2}x{3} in pixels).", size.Width, size.Height, ele.ImageFormat.Width, ele.ImageFormat.Height),
                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    return false;
                }
            }

            var description = Translator.Tr("Calibration Editor");
            string progressLabel = Translator.Tr("Computing a rectification map.");
            var result = AsyncJob(description, progressLabel, c =>
            {
                // Clears any earlier cancel flag first, so a cancel from a previous job does not
                // stop this one at once.
                ProcessHelper.ResetIsCurrentWorkCancelled();
                return model.CreateSpatialMap(c);
            }, Cancel, out error);

            if (!string.IsNullOrEmpty(error))
            {
                ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("Could not create rectification map"), error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // Set directly rather than through NotifyProgramChanged, because UpdateSavingState
            // follows on the next line.
            ProgramChanged = true;
            UpdateSavingState();
            UpdateCurrentElement();

            return result == true;

            // Passed to AsyncJob as the cancel callback; it asks the shared process helper to stop
            // the running work.
            void Cancel(CancelEventHandlerArgs cancel)
            {
                ProcessHelper.CancelCurrentWork();
            }
        }


        /// <summary>
        /// Only acts on a current element that is a CalibrationElement; parameters are pushed first
        /// so the model uses the on-screen values.
        /// </summary>
        private void RequestUnmapSourcePixels(List<BravaRex.Path> paths)
        {
            if (!(selectionManager.CurrentElement is CalibrationElement element))
            {
                return;
            }

            UpdateParameters();

            model.UnmapSourcePixelsBounds(element, paths);
        }

        /// <summary>
        /// Board detection runs again as part of every calibration, because
        /// RequestFindBoardsForCalibration clears earlier detections. Only after a successful
        /// computation are the map and transform reset, since both were built on the previous
        /// camera model, and the views refreshed.
        /// </summary>
        public bool RequestCalibration()
        {
            UpdateParameters();

            if (!AreImagesValid(ImageSetType.Calibration))
            {
                return false;
            }

            if (!model.IsConfigurationValidForCalibration(out string error))
            {
                ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("Could not compute camera parameters"), error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            if (!RequestFindBoardsForCalibration())
            {
                return false;
            }

            var description = Translator.Tr("Calibration Editor");
            string progressLabel = Translator.Tr("Computing camera model");
            var result = AsyncJob(description, progressLabel, c =>
            {
                ProcessHelper.ResetIsCurrentWorkCancelled();
                return model.ComputeCalibration(c);
            }, Cancel, out error);

            if (!string.IsNullOrEmpty(error))
            {
                ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("Could not compute camera parameters"), error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // Errors were already shown above; a false or cancelled (null) result just ends the
            // request.
            if (result != true)
            {
                return false;
            }

            ProgramChanged = true;
            ResetSpatialMap();
            ResetTransform();
            UpdateSavingState();
            UpdateCurrentElement();
            UpdateGeneralStatistics();
            view.UpdateImagesList();

            return true;

            void Cancel(CancelEventHandlerArgs cancel)
            {
                ProcessHelper.CancelCurrentWork();
            }
        }


        /// <summary>
        /// Clears earlier board detections before searching again. A cancelled search yields null,
        /// which refreshes the view and returns false without a message.
        /// </summary>
        public bool RequestFindBoardsForCalibration()
        {
            if (!AreImagesValid(ImageSetType.Calibration))
            {
                return false;
            }

            UpdateParameters();
            // The false argument differs from the true that ResetCalibration passes; here only
            // earlier detections are cleared before searching again.
            model.ResetCalibration(false);

            var description = Translator.Tr("Calibration Editor");
            string progressLabel = Translator.Tr("Finding calibration boards");
            var result = AsyncJob(description, progressLabel, c =>
            {
                ProcessHelper.ResetIsCurrentWorkCancelled();
                return model.FindCalibrationBoards(c);
            }, Cancel, out var error);

            if (!string.IsNullOrEmpty(error))
            {
                ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("Could not find calibration boards"), error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // false means the search finished without finding boards, which gets its own message.
            if (result == false)
            {
                ShowNoCalibrationBoardsError();
                return false;
            }

            // Only a successful search marks the program changed; a cancelled one still falls
            // through to refresh the element data, statistics and list.
            if (result == true)
            {
                ProgramChanged = true;
                NotifyProgramChanged();
            }

            RequestElementData(false);
            UpdateGeneralStatistics();
            view.UpdateImagesList();
            return result == true;

            void Cancel(CancelEventHandlerArgs cancel)
            {
                ProcessHelper.CancelCurrentWork();
            }
        }

        /// <summary>
        /// Returns true when points were found and stored, false on invalid images, an error, no
        /// boards or a cancel, and null when the user declines to replace existing points.
        /// boardIndex -1 means all grids at once (multigrid); any other value searches that one
        /// board on the current element.
        /// </summary>
        private bool? RequestFindBoardsForTransform(int boardIndex = -1, bool askForReplace = true)
        {
            UpdateParameters();

            if (!AreImagesValid(ImageSetType.Transform))
            {
                return false;
            }

            bool isMultigrid = boardIndex == -1;
            TransformEstimationGrid grid = new TransformEstimationGrid();
            List<TransformEstimationGrid> grids = new List<TransformEstimationGrid>();
            List<List<Point2D>> worldPoints = new List<List<Point2D>>();
            bool? result;
            string error;
            var description = Translator.Tr("Calibration Editor");
            string progressLabel = Translator.Tr("Finding calibration boards");
            // grid, grids and worldPoints are captured locals, so what the model writes into them
            // inside the background job can be read here after AsyncJob returns.
            if (!isMultigrid)
            {
                result = AsyncJob(description, progressLabel, c =>
                {
                    ProcessHelper.ResetIsCurrentWorkCancelled();
                    return model.FindBoardPointsForTransform(selectionManager.CurrentElement, boardIndex, ref worldPoints, out grid);
                }, Cancel, out error);
            }
            else
            {
                result = AsyncJob(description, progressLabel, c =>
                {
                    ProcessHelper.ResetIsCurrentWorkCancelled();
                    return model.FindBoardPointsForTransform_Multigrid(ref worldPoints, out grids);
                }, Cancel, out error);
            }


            if (!string.IsNullOrEmpty(error))
            {
                ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("Could not find calibration boards"), error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (result == false)
            {
                ShowNoCalibrationBoardsError();
            }

            // Covers an error, no boards found and a cancel (null); an error message was already
            // shown in the first case.
            if (result != true)
            {
                return false;
            }

            // In single-board mode only the first world-point list is stored, for that board
            // index. Existing points are replaced without asking when askForReplace is false.
            if (!isMultigrid)
            {
                if (!model.HasTransformPoints(boardIndex))
                {
                    model.ReplaceTransformPoints(boardIndex, grid, worldPoints[0]);
                }
                else
                {
                    if (askForReplace && !view.AskForReplacingPoints())
                    {
                        return null;
                    }

                    model.ReplaceTransformPoints(boardIndex, grid, worldPoints[0]);
                }
            }
            else
            {
                if (!model.HasTransformPoints_Multigrid())
                {
                    model.ReplaceTransformPoints_Multigrid(grids, worldPoints);
                }
                else
                {
                    if (askForReplace && !view.AskForReplacingPoints())
                    {
                        return null;
                    }

                    model.ReplaceTransformPoints_Multigrid(grids, worldPoints);
                }
            }

            UpdateGeneralStatistics();
            NotifyProgramChanged();
            return true;

            void Cancel(CancelEventHandlerArgs cancel)
            {
                ProcessHelper.CancelCurrentWork();
            }
        }

        /// <summary>
        /// Validates the configuration for board index 0, then runs either the multigrid or the
        /// manual estimation, as the model reports. An error returns false before anything is
        /// marked changed. Otherwise the program is marked changed and the map is reset; a failed
        /// or cancelled estimation also resets the transform.
        /// </summary>
        public bool RequestTransformEstimation()
        {
            UpdateParameters();

            if (!AreImagesValid(ImageSetType.Transform))
            {
                return false;
            }

            if (!model.IsConfigurationValidForTransform(0, out var error))
            {
                ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("Could not compute world to image transform"), error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            var description = Translator.Tr("Calibration Editor");
            string progressLabel = Translator.Tr("Computing world transform");
            var result = model.IsMultigrid
                ? AsyncJob(description, progressLabel, c =>
                {
                    ProcessHelper.ResetIsCurrentWorkCancelled();
                    return model.EstimateTransformMultigrid(c);
                }, Cancel, out error)
                : AsyncJob(description, progressLabel, c =>
                {
                    ProcessHelper.ResetIsCurrentWorkCancelled();
                    return model.EstimateTransformManual(c);
                }, Cancel, out error);

            if (!string.IsNullOrEmpty(error))
            {
                ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("Could not compute world to image transform"), error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            ProgramChanged = true;
            if (result != true)
            {
                ResetSpatialMap();
                ResetTransform();
                UpdateSavingState();
                UpdateCurrentElement();
                return false;
            }

            ResetSpatialMap();
            UpdateSavingState();
            UpdateCurrentElement();

            return true;

            void Cancel(CancelEventHandlerArgs cancel)
            {
                ProcessHelper.CancelCurrentWork();
            }
        }


        /// <summary>
        /// Returns null data when nothing is selected; otherwise creates data if needed and fills
        /// it from the last selected element. The center is half its width and height, the scale
        /// comes from the model, and the bounds are the ones the model finds for that scale. The
        /// element is cast to CalibrationElement.
        /// </summary>
        private void ViewOnDefaultParametersRequested(ref SpatialMapDefaultParameters data)
        {
            if (selectionManager.LastSelectedElement() == null)
            {
                data = null;
                return;
            }

            if (data == null)
            {
                data = new SpatialMapDefaultParameters();
            }

            var element = (CalibrationElement)selectionManager.LastSelectedElement();
            var center = new Point2D(element.ImageFormat.Width / 2, element.ImageFormat.Height / 2);
            var scale = model.FindDefaultScale(element);
            data.CenterPoint = center;
            data.Scale = scale;
            data.Width = element.ImageFormat.Width;
            data.Height = element.ImageFormat.Height;
            model.FindImageBounds(element, scale, out float top, out float bottom, out float right, out float left);
            data.Top = top;
            data.Bottom = bottom;
            data.Left = left;
            data.Right = right;
        }

        private bool ViewOnRequestImportElementFromProgram(BravaRex.Image newImage, ImageSetType setType)
        {
            bool isValid;
            var path = string.Empty;
            // Asks for a target path repeatedly until it is not already loaded. Cancelling the
            // dialog or a path that GetFullPath rejects ends the import with false.
            do
            {
                isValid = true;
                if (!view.AskForNewImageDirectory(out path))
                {
                    return false;
                }

                try
                {
                    var fullPath = System.IO.Path.GetFullPath(path);
                    if (model.IsImageLoaded(fullPath))
                    {
                        ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("Image path is already used"), Translator.Tr("Select different path."), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        isValid = false;
                    }
                }
                catch (Exception e)
                {
                    ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("Could not load image"), e.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            } while (!isValid);

            // The image is written to the chosen path first and then imported from that file like
            // any other new image.
            try
            {
                newImage.Save(path);
            }
            catch (Exception e)
            {
                ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("Could not load image"), e.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            return RequestAddNewImages(setType, new[] { path });
        }


        /// <summary>
        /// After the model changes the path, thumbnails are saved and results of the element's set
        /// and later stages are reset. The element is shown again only when it is the first
        /// selected one.
        /// </summary>
        private void ViewOnElementPathChangeRequested(CalibrationElement element, string path)
        {
            model.ChangeElementPath(element, path);
            model.ThumbsManager?.SaveThumbnails();
            ResetResultsByChangeInSet(element.Set);
            if (selectionManager.FirstSelectedElement() == element)
            {
                ShowImage(element);
            }

            UpdateGeneralStatistics();
            NotifyProgramChanged();
        }

        /// <summary>
        /// Prompts only when the model's reported memory use exceeds 600; cancel becomes true only
        /// if the user picks Cancel instead of Continue.
        /// </summary>
        private void ViewOnModelSizeNotificationRequested(ref bool cancel)
        {
            cancel = false;
            var memory = model.GetRectifyingMapMemoryUsage();
            const int tooBig = 600;
            if (memory > tooBig)
            {
                var p = new MessageBoxParameters()
                {
                    Title = Translator.Tr("Calibration Editor"),
                    Header = Translator.Tr("Are you sure to use such large images?"),
                    Message = Translator.Tr("Using too large images for calibration may result in program instability."),
                    Buttons = MessageBoxButtons.OKCancel,
                    Icon = MessageBoxIcon.Exclamation,
                    CustomOKText = Translator.Tr("C&ontinue")
                };
                var dialog = view.ShowMessageBox(p);
                cancel = dialog == DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Closing goes ahead silently when nothing changed. Otherwise cancelClosing becomes true
        /// only when the user picks Return to editing.
        /// </summary>
        private void ViewOnCancelRequested(ref bool cancelClosing)
        {
            cancelClosing = false;
            if (!ProgramChanged)
            {
                return;
            }

            var p = new MessageBoxParameters()
            {
                Title = Translator.Tr("Calibration Editor"),
                Header = Translator.Tr("Are you sure to discard unsaved changes?"),
                Message = Translator.Tr("Some changes are not saved and will be lost."),
                Icon = MessageBoxIcon.Exclamation,
                Buttons = MessageBoxButtons.OKCancel,
                CustomOKText = Translator.Tr("&Discard"),
                CustomCancelText = Translator.Tr("&Return to editing")
            };
            var dialog = view.ShowMessageBox(p);
            cancelClosing = dialog == DialogResult.Cancel;
        }

        private void ShowNoCalibrationBoardsError()
        {
            ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("No calibration boards found"), Translator.Tr("Please review the detection parameters and try again."), MessageBoxButtons.OK, MessageBoxIcon.Hand); 
        }

        /// <summary>
        /// Calls the model directly rather than the controller's ResetTransform, so the transform
        /// view is not reset and the element data is not refreshed here.
        /// </summary>
        private void WorldTransformPointListChanged()
        {
            UpdateParameters();
            model.ResetTransform();
            NotifyProgramChanged();
        }

        /// <summary>
        /// Does nothing without a current element. The statistics are disposed right after the view
        /// shows them, even if the view throws, so the view must not keep them.
        /// </summary>
        private void RequestElementData(bool elementChanged)
        {
            if (selectionManager.CurrentElement != null)
            {
                var img = (CalibrationElement)selectionManager.CurrentElement;
                var stats = model.GetElementStatistics(img);
                try
                {
                    view.ShowElementSpecificData(stats, elementChanged);
                }
                finally
                {
                    stats.Dispose();
                }
            }
        }

        /// <summary>
        /// Shows one message and returns false when the set has no images or no usable ones.
        /// Example: three calibration images that are all Invalid give false; for Transform or
        /// SpatialMap, at least one image that is not Invalid is needed.
        /// </summary>
        private bool AreImagesValid(ImageSetType set)
        {
            var noImages = !model.ElementsReadonly.Any(e => e.Set == set);
            bool invalid = false;
            switch (set)
            {
                case ImageSetType.Calibration:
                    invalid = !noImages && model.ElementsReadonly.Where(e => e.InCalibrationSet).All(e => e.Invalid);
                    break;
                case ImageSetType.Transform:
                    invalid = !noImages && model.ElementsReadonly.Where(e => e.InTransformSet).Count(e => !e.Invalid) < 1;
                    break;
                case ImageSetType.SpatialMap:
                    invalid = !noImages && model.ElementsReadonly.Where(e => e.InSpatialMapSet).Count(e => !e.Invalid) < 1;
                    break;
            }

            if (noImages || invalid)
            {
                ShowMessageBox(Translator.Tr("Calibration Editor"), Translator.Tr("No valid images found"), Translator.Tr("To finish requested action valid images must be present."), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The view is always reset; the model returns whether it actually cleared something, and
        /// only then are the element data and statistics refreshed.
        /// </summary>
        private void ResetSpatialMap()
        {
            view.ResetView(ImageSetType.SpatialMap);
            if (!model.ResetSpatialMap())
            {
                return;
            }

            UpdateCurrentElement();
        }

        private void ResetTransform()
        {
            view.ResetView(ImageSetType.Transform);
            if (!model.ResetTransform())
            {
                return;
            }

            UpdateCurrentElement();
        }

        private void ResetCalibration()
        {
            view.ResetView(ImageSetType.Calibration);
            if (!model.ResetCalibration(true))
            {
                return;
            }

            UpdateCurrentElement();
        }

        /// <summary>
        /// Marks unsaved changes and lets the view refresh its save controls from the new options.
        /// </summary>
        private void NotifyProgramChanged()
        {
            ProgramChanged = true;
            UpdateSavingState();
        }

        /// <summary>
        /// Only a CalibrationElement has element data; any other element, or null, clears the
        /// view's element panel.
        /// </summary>
        private void ShowImage(IElement selectedElement)
        {
            if (selectedElement is CalibrationElement)
            {
                RequestElementData(true);
            }
            else
            {
                view.ShowElementSpecificData(null, true);
            }
        }

        private void UpdateSavingState()
        {
            view.UpdateSavingState(GetSavingOptions());
        }

        public PluginOptions GetSavingOptions()
        {
            return model.GetSavingOptions(ProgramChanged);
        }

        private void UpdateCurrentElement()
        {
            RequestElementData(false);
            UpdateGeneralStatistics();
        }

        private void UpdateGeneralStatistics()
        {
            view.ShowGeneralStatistics(model.GetGeneralStatistics());
        }

        /// <summary>
        /// Copies the view's current parameters into the model; each computation calls it first so
        /// it works with what is on screen.
        /// </summary>
        private void UpdateParameters()
        {
            var args = new ParametersSet();
            view.GetParameters(ref args);
            model.SetParameters(args);
        }

        /// <summary>
        /// The selection manager must exist before the view is prepared, and setting the first
        /// filtered element as current raises ElementChanged, which displays it. Events are
        /// subscribed only on the first call; later calls return the view to its first page.
        /// </summary>
        public void InitializeView()
        {
            InitializeSelectionManager();
            view.InitializeBeforeShow();
            view.SetMode(model.PluginType);
            UpdateSavingState();
            view.SetParameters(model.GetParameters());
            model.UpdateCoveredRegion();
            UpdateGeneralStatistics();

            if (selectionManager.FilteredElements.Any())
            {
                selectionManager.CurrentElement = selectionManager.FilteredElements.First();
            }

            if (!viewInitialized)
            {
                view.RequestCalibration += RequestCalibration;
                view.RequestFindBoards += RequestFindBoardsForCalibration;
                view.RequestRemoveElement += RequestRemoveElement;
                view.RequestSelectImage += RequestSelectImage;
                view.RequestSelectImages += RequestSelectImages;

                view.ParametersChanged += ParametersChanged;
                view.RequestModelReset += ModelReset;
                view.RequestAddNewImageWithDialog += RequestAddNewImagesWithDialog;
                view.RequestAddNewImage += RequestAddNewImages;
                view.RequestGeneralData += UpdateGeneralStatistics;
                view.PointListChanged += WorldTransformPointListChanged;
                view.RequestTransformEstimation += RequestTransformEstimation;

                // Adapters between the view's event signatures and RequestFindBoardsForTransform;
                // the multigrid event leaves boardIndex at -1, which selects the multigrid path.
                view.RequestFindBoardsForTransform += (id, ask) => RequestFindBoardsForTransform(id, ask);
                view.RequestFindBoardsForTransform_Multigrid += ask => RequestFindBoardsForTransform(askForReplace: ask);
                view.RequestSpatialMapCreation += RequestSpatialMapCreation;

                view.CancelRequested += ViewOnCancelRequested;
                view.ModelSizeNotificationRequested += ViewOnModelSizeNotificationRequested;
                view.ElementPathChangeRequested += ViewOnElementPathChangeRequested;
                view.RequestImportElementFromProgram += ViewOnRequestImportElementFromProgram;
                view.DefaultParametersRequested += ViewOnDefaultParametersRequested;
                view.RequestUnmapSourcePixels += RequestUnmapSourcePixels;
                view.RequestCalculateDefaultOrigin += ViewOnRequestCalculateDefaultOrigin;
                view.InverseAxisChanged += ViewOnInverseAxisChanged;
                view.BoardThicknessChanged += ViewBoardThicknessChanged;
            }

            if (viewInitialized)
            {
                view.RestoreFirstPage();
            }

            viewInitialized = true;
        }

        /// <summary>
        /// Runs once only: later InitializeView calls reuse the same manager and handlers, so they
        /// are not subscribed twice.
        /// </summary>
        private void InitializeSelectionManager()
        {
            if (viewInitialized)
            {
                return;
            }

            selectionManager = new SelectionManager(model);
            selectionManager.CurrentElementChanged += ElementChanged;
            model.ElementsSetChanged += ElementsAdded;
            view.SetSelectionManager(selectionManager, model);
        }

        private void ElementChanged(IElement element)
        {
            ShowImage(element);
        }

        /// <summary>
        /// Skipped when there are no elements. The model restores its data on a background worker,
        /// and any failure is reported as a loading error. The progress window, which cannot be
        /// cancelled, opens only if the work is not done within 100 ms, and closes once the worker
        /// is no longer busy.
        /// </summary>
        public void RestoreDataAfterDeserialization()
        {
            if (!model.ElementsReadonly.Any())
            {
                return;
            }

            using (var progressBar = view.CreateProgressBarWindow(Translator.Tr("Calibration Editor"), Translator.Tr("Loading settings"), null, true))
            {
                var worker = new BackgroundWorker();
                var startEvent = new ManualResetEventSlim();
                progressBar.CancelDisabled = true;
                progressBar.Interval = 20;

                progressBar.Finished += (sender, args) => { args.Finished = !worker.IsBusy; };
                worker.DoWork += (sender, args) =>
                {
                    if (!model.RestoreDataAfterDeserialization())
                    {
                        view.AddLoadingError(Translator.Tr("Application was unable to load some images. Please review images' paths."));
                    }
                    
                    startEvent.Set(); 
                };

                worker.RunWorkerAsync();
                if (!startEvent.Wait(100))
                {
                    progressBar.ShowDialog();
                }

                worker.Dispose();
            }
        }

        /// <summary>
        /// Marks the program changed after old configuration data has been upgraded, so the user is
        /// prompted to save the converted form.
        /// </summary>
        public void MarkChangedAfterBackwardFixing()
        {
            ProgramChanged = true;
        }

        /// <summary>
        /// Runs the job on a BackgroundWorker and returns its bool, or null when cancelEvent was
        /// set by a cancel or by an exception. The exception text comes back through
        /// exceptionMessage, so callers check the error before the result. If the job is done
        /// within 200 ms no window appears; otherwise the modal window shows and the loop waits
        /// until the worker is idle.
        /// </summary>
        private bool? AsyncJob(string title, string jobDesc, Func<ManualResetEventSlim, bool> job,
            Action<CancelEventHandlerArgs> cancel, out string exceptionMessage)
        {
            using (var progressbar = view.CreateProgressBarWindow(title, jobDesc, Translator.Tr("Canceling..."), true))
            {
                var worker = new BackgroundWorker();
                var cancelEvent = new ManualResetEventSlim();
                var startEvent = new ManualResetEventSlim();
                progressbar.Interval = 100;
                progressbar.Finished += (sender, args) => args.Finished = !worker.IsBusy;
                // The cancel event is set immediately so the job can see it. The window may close
                // at once only if the worker has already finished, and the caller's callback then
                // asks the work to stop.
                progressbar.TryCancel += (sender, args) =>
                {
                    cancelEvent.Set();
                    args.Canceled = !worker.IsBusy;
                    cancel?.Invoke(args);
                };
                var exceptionText = string.Empty;
                var success = false;
                worker.DoWork += (sender, args) =>
                {
                    try
                    {
                        success = job(cancelEvent);
                    }
                    catch (Exception e)
                    {
                        exceptionText = e.Message;
                        cancelEvent.Set();
                        success = false;
                    }

                    // Set last, on success and on exception alike, so the 200 ms wait below means
                    // the whole job is done.
                    startEvent.Set();
                };
                worker.RunWorkerAsync();
                if (!startEvent.Wait(200))
                {
                    progressbar.ShowDialog();
                    SpinWait.SpinUntil(() => !worker.IsBusy);
                }

                worker.Dispose();
                exceptionMessage = exceptionText;
                return cancelEvent.IsSet ? null : success;
            }
        }

        /// <summary>
        /// Shared message helper that uses the view's window as owner for the dialog.
        /// </summary>
        private DialogResult ShowMessageBox(string title, string header, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            var p = new MessageBoxParameters()
            {
                Owner = view.Window, Title = title, Header = header, Message = message, Buttons = buttons, Icon = icon
            };
            return view.ShowMessageBox(p);
        }

        /// <summary>
        /// Upgrades a serialized configuration in place. Each block runs for files older than its
        /// number, so a version 2 file goes through steps 3 to 8, and a file without a version goes
        /// through all of them. Returns true and replaces config with the upgraded XML only when
        /// some step changed it. Unreadable XML raises an ApplicationException.
        /// </summary>
        internal static bool ApplyBackwardCompability(ref byte[] config, ITrainingEditorBaseView view)
        {
            var doc = new XmlDocument();
            using (var stream = new MemoryStream(config))
            {
                try
                {
                    doc.Load(stream);
                }
                catch
                {
                    throw new ApplicationException(Translator.Tr("Configuration is invalid"));
                }
            }

            const int currentVersion = 7;
            bool saveRequired = false;
            var currentVersionStr = doc.GetNodeValue_OrNull("/Model/Version");
            int version = -1;
            if (currentVersionStr != null)
            {
                version = int.Parse(currentVersionStr);
            }

            // Version-less files: output settings are marked as pixel based. A center point or
            // output size stored in world units is converted using the saved transform, when one
            // exists.
            if (version == -1)
            {
                var node = doc.SelectSingleNode("/Model/SpatialMapGenerator/Parameters");
                var xsiAttr = doc.CreateAttribute("xsi:type");
                xsiAttr.Value = "PixelsOutputConfiguration";
                doc.DeserializeNode("/Model/TransformEstimation/Result", typeof(RectificationTransformTextSerializer), out var deserializedTransform);
                var transform = deserializedTransform as RectificationTransformTextSerializer;

                if (node?.Attributes != null)
                {
                    node.Attributes.Append(xsiAttr);
                    var centerUnit = node.GetNodeValue_OrNull("./CenterPointUnit");
                    var outputSizeUnit = node.GetNodeValue_OrNull("./OutputSizeUnit");
                    if (centerUnit != "Pixels")
                    {
                        if (transform?.Value != null)
                        {
                            node.DeserializeNode("./CenterPoint", typeof(Point2D), out var centerWorld);
                            if (centerWorld != null)
                            {
                                var worldPoint = (Point2D)centerWorld;
                                var imagePoint = new List<Point2D>();
                                // Maps the single world center point through the transform into
                                // image coordinates and stores the result back as the center.
                                SELRIREN.WorldPlanePointsToImage(new List<Point2D> { worldPoint }, transform.Value, imagePoint);
                                node.SerializeTo("./CenterPoint", typeof(Point2D), imagePoint[0]);
                            }
                        }
                    }

                    if (outputSizeUnit != "Pixels")
                    {
                        if (transform?.Value != null)
                        {
                            node.GetNodeValue("./OutputHeight", out int height);
                            node.GetNodeValue("./OutputWidth", out int width);
                            node.GetNodeValue("./WorldScale", out float worldScale);

                            // Scales world-unit output sizes into pixels, truncating, e.g. width
                            // 300 with WorldScale 1.5 becomes 450.
                            node.SetNodeValue("./OutputHeight", (int)(height * worldScale));
                            node.SetNodeValue("./OutputWidth", (int)(width * worldScale));
                        }
                    }

                    transform?.Dispose();
                    saveRequired = true;
                }
            }
            // Renames CircleBoardDetector to CirclesDetector for both detectors and copies
            // WorldSquareSize into a new CircleRadius element.
            if (version < 2)
            {
                var detectorNode = doc.SelectSingleNode("/Model/CameraCalibration/PointsDetector");
                var detectorType = detectorNode.Attributes["xsi:type"];
                if (detectorType.Value == "CircleBoardDetector")
                {
                    detectorType.Value = "CirclesDetector";
                    var node = doc.SelectSingleNode("/Model/CameraCalibration/PointsDetector/WorldSquareSize");
                    if (node != null)
                    {
                        var circleRadiusNode = doc.CreateElement("CircleRadius");
                        circleRadiusNode.InnerText = node.InnerText;
                        detectorNode.AppendChild(circleRadiusNode);
                    }
                }

                detectorNode = doc.SelectSingleNode("/Model/TransformEstimation/PointsDetector");
                detectorType = detectorNode.Attributes["xsi:type"];
                if (detectorType.Value == "CircleBoardDetector")
                {
                    detectorType.Value = "CirclesDetector";
                    var node = doc.SelectSingleNode("/Model/TransformEstimation/PointsDetector/WorldSquareSize");
                    if (node != null)
                    {
                        var circleRadiusNode = doc.CreateElement("CircleRadius");
                        circleRadiusNode.InnerText = node.InnerText;
                        detectorNode.AppendChild(circleRadiusNode);
                    }
                }

                saveRequired = true;
            }

            // Adds a Mode element: Manual when Origin or WorldAxisX is nil, otherwise
            // OffgridOrigin, which the last step turns into Manual.
            if (version < 3)
            {
                var node = doc.SelectSingleNode("/Model/TransformEstimation");
                node?.AppendChild(doc.CreateNode(XmlNodeType.Element, "Mode", null));

                var originIsNil = node.SelectSingleNode("./Origin").Attributes["xsi:nil"];
                var axisIsNil = node.SelectSingleNode("./WorldAxisX").Attributes["xsi:nil"];

                if (originIsNil != null || axisIsNil != null)
                {
                    node.SetNodeValue("./Mode", TransformEstimationMode.Manual);
                }
                else
                {
                    node.SetNodeValue("./Mode", "OffgridOrigin"); // TransformEstimationMode.OffgridOrigin enum no longer exist
                }

                saveRequired = true;
            }

            // Pairs old image and world points by index into a single grid, and wraps the old
            // error segment list as the only entry of a list of lists.
            if (version < 4)
            {
                doc.DeserializeNode("/Model/TransformEstimation/ImagePoints", typeof(Point2D[]), out var oldImagePoints);
                doc.DeserializeNode("/Model/TransformEstimation/WorldPoints", typeof(Point2D[]), out var oldWorldPoints);
                if (oldImagePoints != null && oldWorldPoints != null)
                {
                    var imagePoints = (Point2D[])oldImagePoints;
                    var worldPoints = (Point2D[])oldWorldPoints;
                    var newPoints = new List<TransformEstimationPoint>();
                    newPoints.AddRange(imagePoints.Select((ip, i) => new TransformEstimationPoint(ip, worldPoints[i])));
                    var newGrids = new List<TransformEstimationGrid>
                    {
                        new TransformEstimationGrid(newPoints.ToArray())
                    };

                    var parentNode = doc.SelectSingleNode("/Model/TransformEstimation");
                    parentNode?.AppendChild(doc.CreateNode(XmlNodeType.Element, "Grids", null));

                    parentNode.SerializeTo("./Grids", typeof(List<TransformEstimationGrid>), newGrids);
                }

                doc.DeserializeNode("/Model/TransformEstimation/Errors/Segments", typeof(List<Segment2D>), out var oldSegments);
                if (oldSegments != null)
                {
                    var segments = (List<Segment2D>)oldSegments;
                    var newSegments = new List<List<Segment2D>>
                    {
                        segments
                    };
                    doc.SelectSingleNode("/Model/TransformEstimation/Errors").SerializeTo("./Segments", typeof(List<List<Segment2D>>), newSegments);
                }

                saveRequired = true;
            }

            // Renames CircleBoardGridDetector to CirclesDetector in both detector nodes.
            if (version < 5)
            {
                var xsiAttribute = doc.SelectSingleNode("/Model/CameraCalibration/PointsDetector")
                    .Attributes["xsi:type"];
                if (xsiAttribute.Value == "CircleBoardGridDetector")
                {
                    xsiAttribute.Value = "CirclesDetector";
                }

                xsiAttribute = doc.SelectSingleNode("/Model/TransformEstimation/PointsDetector").Attributes["xsi:type"];
                if (xsiAttribute.Value == "CircleBoardGridDetector")
                {
                    xsiAttribute.Value = "CirclesDetector";
                }

                saveRequired = true;
            }

            // Outside Manual mode, each grid keeps its rectangle's origin and angle but takes the
            // size of the first transform-set element. A rectangle is created when none exists.
            // ElementID is that element's index only in LabeledGrid mode. Without such an element
            // all grids are dropped.
            if (version < 6)
            {
                doc.DeserializeNode("/Model/TransformEstimation/Grids", typeof(List<TransformEstimationGrid>), out var oldGridsDeserialized);
                var oldGrids = (List<TransformEstimationGrid>)oldGridsDeserialized;
                var parentNode = doc.SelectSingleNode("/Model/TransformEstimation");
                if (oldGridsDeserialized != null && oldGrids.Any() && parentNode != null)
                {
                    doc.DeserializeNode("/Model/Elements", typeof(List<CalibrationElement>), out var origElements);
                    var origElementsList = (List<CalibrationElement>)origElements;
                    var node = parentNode.SelectSingleNode("./Mode");
                    if (node != null)
                    {
                        var text = node.InnerText;
                        if (text != "Manual")
                        {
                            var index = origElementsList.FindIndex(el => el.InTransformSet);
                            if (index != -1)
                            {
                                var element = origElementsList[index];
                                foreach (var grid in oldGrids)
                                {
                                    var recToChange = grid.BoundingRectangle ?? new Rectangle2D(0f, 0f, 0f, 400f, 400f);
                                    grid.BoundingRectangle = new Rectangle2D(recToChange.Origin, recToChange.Angle,
                                        element.ImageFormat.Width, element.ImageFormat.Height);
                                    grid.ElementID = text == "LabeledGrid" ? index : null;
                                }
                            }
                            else
                            {
                                oldGrids.Clear();
                            }
                        }

                        parentNode.SerializeTo("./Grids", typeof(List<TransformEstimationGrid>), oldGrids);
                    }
                }

                saveRequired = true;
            }


            // Gathers each grid's calculated world points, one list per grid and in grid order,
            // and stores them under a new CalculatedWorldPoints element.
            if (version < 7)
            {
                var transformEstimationGrids = doc.SelectNodes("/Model/TransformEstimation/Grids/TransformEstimationGrid");
                if (transformEstimationGrids != null && transformEstimationGrids.Count > 0)
                {
                    var calculatedPointsPerGrid = new List<List<Point2D>>();
                    for (int i = 0; i < transformEstimationGrids.Count; i++)
                    {
                        var grid = transformEstimationGrids[i];
                        var calculatedPoints = new List<Point2D>();

                        var calculatedPointXmlNodes = grid.SelectNodes("TransformPoints/TransformEstimationPoint/CalculatedWorldPoint");
                        if (calculatedPointXmlNodes != null && calculatedPointXmlNodes.Count > 0)
                        {
                            for (int j = 0; j < calculatedPointXmlNodes.Count; j++)
                            {
                                calculatedPointXmlNodes[j].DeserializeNode(".", typeof(Point2D), out var calculatedPointAsObject);
                                calculatedPoints.Add((Point2D)calculatedPointAsObject);
                            }
                        }
                        else
                        {
                            // If the point wasn't calculated (i.e. missing CalculatedWorldPoint node)
                            // We take the point set by user i.e. the one inside the WorldPoint node.
                            var worldPointXmlNodes = grid.SelectNodes("TransformPoints/TransformEstimationPoint/WorldPoint");
                            if (worldPointXmlNodes != null && worldPointXmlNodes.Count > 0)
                            {
                                for (int j = 0; j < worldPointXmlNodes.Count; j++)
                                {
                                    worldPointXmlNodes[j].DeserializeNode(".", typeof(Point2D), out var worldPointAsObject);
                                    calculatedPoints.Add((Point2D)worldPointAsObject);
                                }
                            }
                        }

                        calculatedPointsPerGrid.Add(calculatedPoints);
                    }

                    var parentNode = doc.SelectSingleNode("/Model/TransformEstimation");
                    parentNode?.AppendChild(doc.CreateNode(XmlNodeType.Element, "CalculatedWorldPoints", null));

                    parentNode.SerializeTo(
                        "CalculatedWorldPoints",
                        typeof(List<List<Point2D>>),
                        calculatedPointsPerGrid);
                }

                saveRequired = true;
            }

            // Unlike the earlier steps, this one marks a save only when it actually changes an
            // OffgridOrigin mode to Manual, and it warns the user through the view.
            if (version < 8)
            {
                var offgridNode = doc.SelectSingleNode("/Model/TransformEstimation/Mode");
                if (offgridNode != null && offgridNode.InnerText == "OffgridOrigin") // TransformEstimationMode.OffgridOrigin enum no longer exist
                {
                    view.AddLoadingError("Off-grid origin is no longer supported. Current mode was changed to 'Manual'.");
                    offgridNode.InnerText = "Manual";
                    saveRequired = true;
                }
            }

            if (!saveRequired)
            {
                return false;
            }

            // The version is stamped only when something changed, so unchanged files keep their
            // old bytes.
            doc.SerializeTo("/Model/Version", typeof(int?), currentVersion);

            using (var stream = new MemoryStream())
            {
                doc.Save(stream);
                config = stream.ToArray();
                return true;
            }
        }

        /// <summary>
        /// Forwards directly to the model, which fills in the default origin segment for the given
        /// index.
        /// </summary>
        private void ViewOnRequestCalculateDefaultOrigin(int index, ref Segment2D segment)
        {
            model.CalculateDefaultOrigin(index, ref segment);
        }

        /// <summary>
        /// Inverting an axis invalidates the world transform, so the model's transform is cleared
        /// and the program marked changed.
        /// </summary>
        public void ViewOnInverseAxisChanged()
        {
            model.ResetTransform();
            NotifyProgramChanged();
        }

        /// <summary>
        /// A new board thickness likewise invalidates the world transform, so it is cleared in the
        /// model and the program marked changed.
        /// </summary>
        private void ViewBoardThicknessChanged()
        {
            model.ResetTransform();
            NotifyProgramChanged();
        }
    }
}
