/*
 * Turns the deep learning editor view's requests into changes on the model, its elements and the
 * selection manager. These requests cover selection, class and set edits, inference, model version
 * switching, mask import and export, element removal, image path repair and window closing. Most
 * handlers change state, then call ProgramChanged and refresh through UpdateViewState,
 * UpdateCurrentView or statistics updates. Inference runs on a BackgroundWorker while a modal
 * progress dialog polls a shared percent counter and the worker's busy flag. Single-image and
 * batch path repair both go through ChangeElementPath.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using BravaRex;
using ZENLEVIO.Forms;
using ZENLEVIO.Common;
using System.ComponentModel;
using System.Threading;
using TallaRo.Data.Dialogs.DeepLearning.Windows;
using Region = BravaRex.Region;
using Size = System.Drawing.Size;
using Path = System.IO.Path;

namespace TallaRo.Data.Dialogs.DeepLearning
{
  public partial class DeepLearningController : IDisposable
  {
    private void ViewOnSelectElementRequested(IElement element, bool selected)
    {
      selectionManager.SelectElement(element, selected);
    }

    private void ViewOnSelectMultipleElementsRequested(HashSet<IElement> toSelect)
    {
      selectionManager.SelectMultipleElements(toSelect);
    }

    /// <summary>
    /// A null list means the current selection, with non-TrainingElement items dropped by OfType.
    /// The editor view is redrawn only when the current element, matched by UniqueName, is among
    /// the updated elements.
    /// </summary>
    private void ViewOnElementClassChangeRequested(List<TrainingElement>? elements, TrainingClass newClass)
    {
      var elementsToUpdate = elements ?? selectionManager.SelectedElements.OfType<TrainingElement>().ToList();

      foreach (TrainingElement e in elementsToUpdate)
      {
        e.ActualClass = newClass;
      }

      ProgramChanged();
      UpdateViewState();

      if (CurrentElement != null && elementsToUpdate.Any(e => e.UniqueName == CurrentElement.UniqueName))
      {
        UpdateCurrentView();
      }
    }

    /// <summary>
    /// Uses the same null-means-selection fallback as the class change, but never redraws the
    /// current view.
    /// </summary>
    private void ViewOnElementTypeOfSetChangeRequested(List<TrainingElement>? elements, TypeOfSet newSet)
    {
      var elementsToUpdate = elements ?? selectionManager.SelectedElements.OfType<TrainingElement>().ToList();

      foreach (TrainingElement e in elementsToUpdate)
      {
        e.TypeOfSet = newSet;
      }

      ProgramChanged();
      UpdateViewState();
    }

    private void ViewOnAlgorithmSettingsUpdateRequested(AlgorithmSpecificSettings obj)
    {
      model.UpdateAlgorithmSettings(obj);

      ProgramChanged();
      UpdateViewState();
    }

    /// <summary>
    /// ProgramChanged is called before the model sees the change, so it runs whatever
    /// PropertyChangedResult the model returns.
    /// </summary>
    private PropertyChangedResult ViewConfigPropertyChanged(string name, object value)
    {
      ProgramChanged();
      return model.PropertyChanged(name, value);
    }

    /// <summary>
    /// Returns true, after showing an error box, when the model is a Service1Model; callers treat
    /// true as "abort".
    /// </summary>
    private bool AssertNotService1Model()
    {
      if (model.Service1Model)
      {
        const string message = "The model cannot be used in this operation because it was created in an earlier version of the service and it is not compatible now.";
        ShowMessageBox(Translator.Tr("Could not perform this operation"), Translator.Tr(message), MessageBoxButtons.OK, MessageBoxIcon.Error);

        return true;
      }

      return false;
    }

    /// <summary>
    /// Guards run in a fixed order: Service1 model, invalid images, untrained model, offline
    /// service, empty list, service preconditions, ROI without intersection. Only the offline case
    /// calls UpdateUiAfterSolving before returning. Because the empty-list check comes after it, an
    /// empty request with the service offline still resets the UI.
    /// </summary>
    private void ViewOnSolveElementsRequested(List<TrainingElement> elements)
    {
      if (AssertNotService1Model())
      {
        return;
      }

      if (CheckForInvalidImages())
      {
        return;
      }

      if (!model.IsTrained())
      {
        ShowMessageBox(Translator.Tr("Model was not trained."), Translator.Tr("Model must be trained before making inference."), MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      if (!CheckServiceOnline())
      {
        UpdateUiAfterSolving();
        return;
      }

      if (!elements.Any())
      {
        return;
      }

      TrainingElement? validationErrors = null;
      bool serviceCheckPassed = model.CheckSolvingPreconditions(ref validationErrors);

      if (!serviceCheckPassed)
      {
        return;
      }

      if (elements.Any(e => e.HasNoIntersectionsWithRoi()))
      {
        ShowMessageBox(Translator.Tr("One of the images has invalid ROI"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      view.UpdateUiBeforeSolving();

      // restart imageSaver
      imageSaverService?.Dispose();
      // The using statement disposes the instance created here even though the field is set to
      // null at the end of the block.
      using (imageSaverService = new AsyncImageSaver())
      {
        // The two lists are compared only by count: when as many elements are solved as the model
        // holds, all statistics are reset at once; otherwise each listed element is reset on its
        // own.
        if (elements.Count == model.Elements.Count)
        {
          model.ResetAllStatistics();
        }
        else
        {
          foreach (var element in elements)
          {
            model.ResetElementStatistics(element);
          }
        }
        UpdateViewState();

        IProgressbarDialog progressbarWindow = view.CreateProgressBarWindow(Translator.Tr("Deep Learning Editor"), Translator.Tr("Performing classification"), Translator.Tr("Canceling..."), elements.Count == 1);
        using (var worker = new BackgroundWorker())
        {
          var cancelEvent = new ManualResetEventSlim();
          // The Progress<int> callback writes percentDone and the dialog's Progress handler reads
          // it on every 100 ms tick.
          int percentDone = 0;
          string? error = "";

          progressbarWindow.Interval = 100;     //ms
          progressbarWindow.Progress += (sender) => percentDone;
          // The dialog treats the work as finished once the worker is no longer busy.
          progressbarWindow.Finished += (object sender, FinishedEventHandlerArgs args) => args.Finished = !worker.IsBusy;
          // Cancelling sets cancelEvent, but the cancel is reported as done only when the worker
          // has already stopped.
          progressbarWindow.TryCancel += (object sender, CancelEventHandlerArgs args) =>
          {
            cancelEvent.Set();
            args.Canceled = !worker.IsBusy;
          };

          TrainingManager.SolveRequest solveRequest = new TrainingManager.SolveRequest();
          solveRequest.ElementsToSolve = elements;
          solveRequest.Config = model;
          solveRequest.Progress = new Progress<int>((i) => percentDone = i);

          worker.DoWork += (sender, args) =>
          {
            try
            {
              // Any exception is reduced to its message in error. Because error starts as "",
              // IsNullOrEmpty later tells a failure apart from success.
              TrainingManager.SolveElements(solveRequest);
            }
            catch (Exception ex)
            {
              error = ex.Message;
            }
          };

          worker.RunWorkerAsync();

          // ShowDialog blocks until the dialog ends. SolutionFinished then runs for the requested
          // elements on both success and failure.
          progressbarWindow.ShowDialog();
          progressbarWindow.Dispose();
          cancelEvent.Dispose();
          model.SolutionFinished(elements);

          if (!string.IsNullOrEmpty(error))
          {
            ShowMessageBox(Translator.Tr("An error occurred during classification"), error, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
        imageSaverService = null;
      }
      UpdateUiAfterSolving();
    }

    /// <summary>
    /// Unsaved model versions must be saved first, and any answer but Yes aborts. The named model
    /// must then be listed with both its model and config files, or the method returns silently.
    /// Unsaved project changes need a second confirmation, after which the modified flag is cleared
    /// and the copy removed. Only then are the model files switched.
    /// </summary>
    private void ViewModelSwitchRequested(string modelName)
    {
      if (model.IsAnyModelVersionUnsaved)
      {
        var message = new MessageBoxParameters
        {
          Header = Translator.Tr("Save project before switch?"),
          Message = Translator.Tr("Cannot switch to other model version if training results were not saved."),
          Buttons = MessageBoxButtons.YesNo,
          Icon = MessageBoxIcon.Warning
        };
        var dialogResult = view.ShowMessageBox(message);

        if (dialogResult != DialogResult.Yes)
        {
          return;
        }

        Save();
      }

      var modelDescription = model.GetModelsList(true).FirstOrDefault(m => m.Name == modelName);

      if (modelDescription == null)
      {
        return;
      }

      if (!modelDescription.ModelExists)
      {
        return;
      }

      if (!modelDescription.ConfigExists)
      {
        return;
      }

      if (IsProjectChanged)
      {
        var projectChangedMessage = new MessageBoxParameters
        {
          Header = Translator.Tr("Configuration will be lost"),
          Message = Translator.Tr("All configuration since last training will be lost. Do you want to continue?"),
          Buttons = MessageBoxButtons.YesNo
        };

        if (view.ShowMessageBox(projectChangedMessage) != DialogResult.Yes)
        {
          return;
        }

        ClearProjectModifiedFlag();
        model.RemoveCopy();
      }

      var newModelLocation = Path.Combine(model.ModelsDir, modelName, model.ModelFileName);
      string configPath = Path.Combine(model.ModelsDir, modelName, "trained_config.xml");
      // The chosen version's model is imported and its trained_config.xml overwrites the plugin
      // configuration file, since File.Copy is called with overwrite set to true.
      model.ImportModel(newModelLocation);

      File.Copy(configPath, model.PluginConfigurationFile, true);

      // Only files directly inside the heatmaps directory are deleted; subdirectories are left in
      // place.
      if (Directory.Exists(model.HeatmapsDir))
      {
        foreach (string heatmapFile in Directory.EnumerateFiles(model.HeatmapsDir))
        {
          File.Delete(heatmapFile);
        }
      }

      ChangeModelPath(model.LocationDir, true, modelName);
    }

    /// <summary>
    /// A null filter also disables every additional filter and clears them from the view. The
    /// selection manager always receives FilterElements, not the raw filter.
    /// </summary>
    private void ViewOnChangeFilterRequested(Func<IElement, bool> filter)
    {
      currentFilter = filter;

      if (filter == null)
      {
        foreach (var f in filters)
          f.Disable();
        view.ClearAdditionalFilters();
      }

      selectionManager.SetFilter(FilterElements);
      
      UpdateGeneralStatistics();
    }

    private void ViewOnRegionViewModeChanged()
    {
      if (CurrentElement != null && model.Mode == TrainingMode.Supervised)
      {
        view.ShowRegionLayers(CurrentElement.Regions, CurrentElement.CurrentMarkedRegion);
      }
    }

    private void ViewOnImportMaskRequested()
    {
      // For example, allowed types "bmp" and "png" give the pattern "*bmp;*png"; every type gets a
      // "*" prefix.
      using (IOpenFileDialog ofd = view.CreateOpenFileDialog())
      {
        // For example, allowed types "bmp" and "png" give the pattern "*bmp;*png"; every type gets
        // a "*" prefix.
        ofd.Filter = string.Format("{0}|*{1}",
                                   Translator.Tr("Images"),
                                   string.Join(";*", AllowedImageFileTypes));
        if (ofd.ShowDialog() != DialogResult.OK)
        {
          return;
        }

        TrainingClass currentVisibleActualClass = model.CurrentClass;
        // The class and element are captured before import, so the same pair is used for import,
        // display and thumbnail update.
        TrainingElement currentElement = CurrentElement!;

        try
        {
          ImportImageMaskFromFile(ofd.FileName, currentVisibleActualClass, currentElement);

          // Instance segmentation redisplays the current object and refreshes the element
          // statistics; other modes redraw the region layers.
          if (model.Mode == TrainingMode.InstanceSegmentation)
          {
            ((TallaRo.Data.Dialogs.DeepLearning.Config.InstanceSegmentationTrainingConfig)model).ShowObjectInEditor(CurrentElement!, currentObject!);
            UpdateCurrentElementStatistics();
          }
          else
          {
            view.ShowRegionLayers(currentElement.Regions, currentElement.CurrentMarkedRegion);
          }
          model.UpdateThumbnail(currentElement);
        }
        catch (Exception ex)
        {
          ShowMessageBox(Translator.Tr("Could not import mask"), ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        // Runs whether the import succeeded or failed; it is skipped only when the file dialog is
        // cancelled.
        ProgramChanged();
      }
    }

    /// <summary>
    /// Service1 models are rejected. Otherwise the stored details are parsed against the model and
    /// shown modally, owned by the main form.
    /// </summary>
    private void ViewOnModelDetailsRequested()
    {
      if (AssertNotService1Model())
      {
        return;
      }

      ObtainedModelInformation modelDetails = GetStoredModelDetails();

      using (var detailsView = new ModelDetailsView())
      {
        detailsView.Model = ServiceDetailsParser.Parse(modelDetails, model);
        detailsView.SetData();
        detailsView.ShowDialog(view.Form);
      }
    }

    private void View_RemoveCurrentElementRequested()
    {
      if (!(selectionManager.CurrentElement is null))
      {
        ViewOnRemoveElementsRequested(new List<IElement> { selectionManager.CurrentElement });
      }
    }

    /// <summary>
    /// The user must confirm with the Remove button, and the thumbnail loader is paused until
    /// removal ends. The selection moves to the old position of the first selected element, clamped
    /// to the new last index. For example, with five filtered elements and index 4 removed, Min(3,
    /// 4) selects the new last element. If nothing remains, or the old index was -1,
    /// ElementAtOrDefault yields null.
    /// </summary>
    private void ViewOnRemoveElementsRequested(List<IElement> elements)
    {
      var message = new MessageBoxParameters
      {
        Header = Translator.Tr("Are you sure to remove elements?"),
        Message = Translator.Tr("{0} element(s) will be removed.", elements.Count),
        Buttons = MessageBoxButtons.OKCancel,
        Icon = MessageBoxIcon.Exclamation,
        CustomOKText = Translator.Tr("&Remove")
      };

      if (ShowMessageBox(message) != DialogResult.OK)
      {
        return;
      }

      thumbnailsLoader?.Pause(true);

      int currentSelectionIndex = FilteredElements.ToList().IndexOf(FirstSelectedElement());
      // Removal runs under elementDeletionLock, so it cannot overlap other code holding the same
      // lock.
      lock (elementDeletionLock)
      {
        model.RemoveElements(elements.OfType<TrainingElement>().ToList());
      }
      selectionManager.UpdateFilteredElements();

      int newSelectionIndex = Math.Min(FilteredElements.Count() - 1, currentSelectionIndex);
      selectionManager.CurrentElement = FilteredElements.ElementAtOrDefault(newSelectionIndex);

      thumbnailsLoader?.Resume();

      UpdateGeneralStatistics();
      UpdateAlgorithmSpecificSettings();
    }

    /// <summary>
    /// Closing goes ahead unchanged when nothing was modified or the result is OK or Abort.
    /// Otherwise the prompt maps Save to OK, Don't save to Cancel, and Cancel to None, which also
    /// cancels the close.
    /// </summary>
    private DialogResult ViewOnBeforeWindowClosed(FormClosingEventArgs args, DialogResult dialogResult)
    {
      if (!projectModified || dialogResult == DialogResult.OK || dialogResult == DialogResult.Abort)
      {
        return dialogResult;
      }

      var messageArgs = new MessageBoxParameters
      {
        Header = Translator.Tr("Do you want to save changes?"),
        Message = Translator.Tr("Some settings of the Deep Learning model were changed."),
        CustomYesText = Translator.Tr("&Save"),
        CustomNoText = Translator.Tr("Do&n't save"),
        Buttons = MessageBoxButtons.YesNoCancel,
        Icon = MessageBoxIcon.Warning
      };
      var messageDialogResult = ShowMessageBox(messageArgs);

      if (messageDialogResult == DialogResult.Cancel)
      {
        // user does not want to close the editor
        ChangeLocationRequested = false;
        // A pending model location change is dropped together with the cancelled close.
        RequestedNewModelLocation = null;

        args.Cancel = true;
        return DialogResult.None;
      }

      if (messageDialogResult != DialogResult.Yes)
      {
        return DialogResult.Cancel;
      }

      return DialogResult.OK;
    }

    /// <summary>
    /// The thumbnail loader and service communication are released before the model is told how the
    /// window closed.
    /// </summary>
    private void ViewOnWindowClosed(DialogResult result)
    {
      ReleaseThumbnailLoader();
      CloseCommunication();
      model.PrepareToClose(result);
    }

    private void ViewOnMarkedRegionChangeRequested(Region region)
    {
      ProgramChanged();
      // The edited region is stored on the current element under the model's current class;
      // CurrentElement is assumed non-null.
      SaveChangedLayer(region, CurrentElement!, model.CurrentClass);
    }

    private void ViewPreviousElementSelectionRequested()
    {
      int currentSelection = selectionManager.CurrentElementIndex;
      // Clamped at 0, so asking for the previous element on the first one reselects it.
      selectionManager.SelectElementAt(Math.Max(0, currentSelection - 1));
    }

    private void ViewNextElementSelectionRequested()
    {
      int currentSelection = selectionManager.CurrentElementIndex;
      // Clamped to the last filtered index, so asking for the next element on the last one
      // reselects it.
      selectionManager.SelectElementAt(Math.Min(selectionManager.FilteredElements.Count() - 1, currentSelection + 1));
    }

    private void ViewOnRedrawingThumbnailsRequested()
    {
      UpdateCurrentThumbnail();
    }

    private void ViewOnFirstVisibleElementChanged(TrainingElement element)
    {
      // The loader receives the element's full path; thumbnailsLoader is assumed non-null here.
      thumbnailsLoader!.UpdateFirstVisible(element.FullPath);
    }

    private void ViewOnChangePathRequested(IElement obj)
    {
      TrainingElement element = (TrainingElement)obj;
      // The selector accepts only images with the element's width, height and depth, 8-bit
      // unsigned samples and 16-byte pitch alignment.
      using (var imagePathSelector = view.CreateImagePathSelector(element.OriginalImagePath))
      {
        imagePathSelector.WorkingDirectory = model.FullLocationDir;

        ImageFormat format = new ImageFormat
        {
          Width = element.ImageSize.Width,
          Height = element.ImageSize.Height,
          Depth = element.ImageDepth,
          PitchAlignment = 16,
          Type = PlainType.UInt8
        };
        imagePathSelector.AcceptedFormat = format;

        imagePathSelector.WorkingDirectory = model.FullLocationDir;
        if (imagePathSelector.ShowDialog(view.Form) != DialogResult.OK)
        {
          return;
        }

        var isDifferent = false;
        // Path.Combine returns the selected path unchanged when it is rooted, so both absolute and
        // relative choices resolve.
        string absolutePath = Path.Combine(model.FullLocationDir, imagePathSelector.Path);

        // A file that is not the same image needs confirmation; accepting marks it different so
        // its hash and size are recomputed.
        if (!element.IsThisSameImage(absolutePath))
        {
          var message = new MessageBoxParameters
          {
            Header = Translator.Tr("Use different file?"),
            Message = Translator.Tr("The image is different from the original image loaded. Do you want to continue?"),
            Buttons = MessageBoxButtons.YesNo,
            Icon = MessageBoxIcon.Warning
          };
          var dialogResult = view.ShowMessageBox(message);
          if (dialogResult != DialogResult.Yes)
          {
            return;
          }
          isDifferent = true;
        }

        ChangeElementPath(element, imagePathSelector.Path, isDifferent, true);
      }
    }

    /// <summary>
    /// Returns false, leaving the element untouched, when the resolved file does not exist. The
    /// path is stored exactly as given, relative or absolute, and the old thumbnail is always
    /// disposed. With updateAfterChange false the caller must reload the thumbnail itself.
    /// </summary>
    private bool ChangeElementPath(TrainingElement element, string newPath, bool isDifferent, bool updateAfterChange)
    {
      // GetFullPath normalises "." and ".." segments after the path is combined with the project
      // directory.
      string absolutePath = Path.GetFullPath(Path.Combine(model.FullLocationDir, newPath));
      if (!File.Exists(absolutePath))
      {
        return false;
      }

      element.OriginalImagePath = newPath;
      if (isDifferent)
      {
        ImageFormat format = ImageHelpers.LoadImageSize(absolutePath);
        element.FileHash = FileHelpers.ComputeFileHash(absolutePath);
        element.ImageSize = new Size(format.Width, format.Height);
      }

      element.ThumbnailImageBase?.Dispose();
      element.ThumbnailImageBase = null;

      if (updateAfterChange)
      {
        element.LoadThumbnail();
        model.UpdateThumbnail(element);
        view.ThumbnailUpdated(false);

        // The editor is refreshed only when the changed element is the current one.
        if (SelectionManager.CurrentElement == element)
        {
          ShowElementInEditor(element);
        }
      }

      ProgramChanged();
      return true;
    }

    /// <summary>
    /// The view's list replaces the stored filters, and the filtered elements are then recomputed.
    /// </summary>
    private void View_AdditionalFilterChanged(List<AdditionalFilter> list)
    {
      filters.Clear();
      filters.AddRange(list);

      UpdateFilteredElements();
    }

    /// <summary>
    /// The caller's list is filled with the stored filters after UpdateFilters runs.
    /// </summary>
    private void View_AdditionalFilterRequested(List<AdditionalFilter> list)
    {
      UpdateFilters();
      list.AddRange(filters);
    }

    private void ViewImportDataFromFilesRequested()
    {
      // Point localization imports from a CSV file and classification from a CSV or index file.
      // Any other mode does nothing. Only classification import errors are caught and shown here.
      if (model.Mode == TrainingMode.PointLocalization)
      {
        var plModel = (PointLocalizationTrainingConfig)model;
        if (!SelectCSVFile(out string ResultsFile))
        {
          return;
        }
        plModel.ImportImagesAndPoints(ResultsFile);
      }
      if (model.Mode == TrainingMode.Classification)
      {
        var plModel = (ClassificationTrainingConfig)model;
        if (!SelectCSVOrIndexFile(out string ResultsFile))
        {
          return;
        }
        try
        {
          plModel.ImportFromFiles(ResultsFile);
        }
        catch (Exception e)
        {
          ShowMessageBox(new MessageBoxParameters
          {
            Title = Translator.Tr("Deep Learning Editor"),
            Header = Translator.Tr("Unable to import data"),
            Message = e.Message,
            Icon = MessageBoxIcon.Error
          });
        }
      }
    }

    private void ViewOnExportMaskRequested()
    {
      using (ISaveFileDialog sfd = view.CreateSaveFileDialog())
      {
        string baseName = Path.GetFileNameWithoutExtension(CurrentElement!.FileName);
        sfd.Filter = Translator.Tr("Image files") + "|*.bmp;*.jpg;*.png";
        // The default name is the image's base name plus the current class. For instance
        // segmentation, for example, base "img", object index 3 and class "Cat" give
        // "img_i03_Cat". ".png" is appended in both cases.
        sfd.FileName = baseName + "_" + model.CurrentClass!.Name;
        if (model is InstanceSegmentationTrainingConfig instanceSegmentationModel)
        {
          TrainingElementObjects elementObject = instanceSegmentationModel.ActualObjects.First(m => m.Element == CurrentElement);
          sfd.FileName = string.Format("{0}_i{1:D2}_{2}", baseName, elementObject.Objects.IndexOf(currentObject!), currentObject!.Class.Name);
        }
        sfd.FileName = sfd.FileName + ".png";
        if (sfd.ShowDialog() != DialogResult.OK)
        {
          return;
        }

        Region? regionToExport;
        // Supervised mode exports the current marked region; other modes cast the current object
        // to ObjectMask.
        if (model.Mode == TrainingMode.Supervised)
        {
          regionToExport = CurrentElement.CurrentMarkedRegion?.Region;
        }
        else
        {
          regionToExport = ((ObjectMask)currentObject!).Mask.Region;
        }

        if (regionToExport != null)
        {
          ImageHelpers.SaveMask(sfd.FileName, regionToExport);
        }
        else
        {
          // With no region, an empty region of the image's size is saved, so a mask file is
          // written in both branches.
          Size size = CurrentElement.ImageSize;
          using (var emptyRegion = new Region(size.Width, size.Height))
          {
            ImageHelpers.SaveMask(sfd.FileName, emptyRegion);
          }
        }
      }
    }

    private void ViewAssociatedRoiSelected(TrainingElement element)
    {
      selectionManager.CurrentElement = element;
    }

    private void ViewAddNewRoiRequested(BravaRex.Rectangle2D? rect)
    {
      // When a rectangle is given and the current ROI is still the default, the ROI of the same
      // element is replaced. In any other case a new phony element is created from the current one
      // and selected.
      if (rect.HasValue && CurrentElement!.Roi.Default && rect.HasValue)
      {
        CurrentElement.Roi?.Dispose();
        CurrentElement.Roi = new RoiShape(rect.Value);

        UpdateCurrentThumbnail();
        ProgramChanged();
        UpdateViewState();
        UpdateCurrentView();
        return;
      }

      var element = model.CreatePhonyElement(CurrentElement!, rect);

      ProgramChanged();
      UpdateViewState();

      selectionManager.CurrentElement = element;
    }

    private void ViewOnChangeMultipleImagesPathsRequested()
    {
      List<TrainingElement> elementsToSearch = model.Elements.Where(e => !e.Valid).ToList();

      if (!elementsToSearch.Any())
      {
        // nothing to search or nothing to fix
        return;
      }

      // Invalid elements are grouped by the directory of their original path, and the dialog asks
      // for one new directory per group.
      List<IGrouping<string, TrainingElement>> groupsOfInvalidElementsByDirectory = elementsToSearch.GroupBy(k => Path.GetDirectoryName(k.OriginalImagePath)).ToList();

      // This local view shadows the field, so this.view refers to the editor's main view.
      using (var view = this.view.CreateMultiplePathSelectorWindow())
      {
        var dirPathMapping = new List<MultiplePathSelectorWindow.FilenameListPair>();

        view.SetWorkingDirectory(model.FullLocationDir);

        foreach (var group in groupsOfInvalidElementsByDirectory)
        {
          string[] filenames = group.Select(e => e.FileName)
                                    .ToArray();

          MultiplePathSelectorWindow.FilenameListPair f = new MultiplePathSelectorWindow.FilenameListPair(group.Key, filenames);
          dirPathMapping.Add(f);
        }

        view.Directories = dirPathMapping;

        if (view.ShowDialog(this.view.Form) != DialogResult.OK)
        {
          return;
        }

        int totalCount = 0;
        int success = 0;
        // Paths[i] is applied to group i, relying on the dialog returning paths in the same order
        // as the groups it was given.
        for (int i = 0; i < view.Paths.Count; i++)
        {
          string newPrefix = view.Paths[i];
          foreach (var element in groupsOfInvalidElementsByDirectory[i])
          {
            string newPath = Path.Combine(newPrefix, element.FileName);
            totalCount++;
            // The thumbnail is not reloaded inside ChangeElementPath, because updateAfterChange is
            // false. LoadThumbnail is called only when the path change succeeds.
            if (ChangeElementPath(element, newPath, !element.IsThisSameImage(newPath), false))
            {
              success++;
              LoadThumbnail(element);
            }
          }
        }
        ProgramChanged();
        // The missing-images notice stays visible while any element is still invalid.
        this.view.ShowMissingImagesNotification(model.Elements.Any(e => !e.Valid));

        // For example, 3 of 5 fixed shows "Fixed 3/5 images." with a warning. Only a full success
        // switches to the information icon.
        var message = new MessageBoxParameters { Header = Translator.Tr("Fixed {0}/{1} images.", success, totalCount), Icon = MessageBoxIcon.Warning };

        if (success == totalCount)
        {
          message.Icon = MessageBoxIcon.Information;
          message.Message = Translator.Tr("The editor has successfully loaded all images.");
        }
        else if (success == 0)
        {
          message.Message = Translator.Tr("The editor was unable to load any image. Please verify the selected paths and try again.");
        }
        else
        {
          message.Message = Translator.Tr("The editor was unable to load all images. Please verify the selected paths and try again.");
        }
        message.Buttons = MessageBoxButtons.OK;
        this.view.ShowMessageBox(message);

      }
    }
    /// <summary>
    /// Flips each external image path between rooted and relative, measured from the project
    /// directory. ProgramChanged runs only if at least one path actually changed.
    /// </summary>
    private void ViewOnTransformPathsRequested(List<IElement> objs)
    {
      bool modified = false;
      foreach (TrainingElement e in objs.OfType<TrainingElement>())
      {
        if (e.HasExternalImage)
        {
          string newPath;
          if (e.IsOriginalPathRooted)
          {
            newPath = PathUtility.ToRelative(e.OriginalImagePath, model.FullLocationDir);
          }
          else
          {
            newPath = PathUtility.ToAbsolute(e.OriginalImagePath, model.FullLocationDir);
          }
          if (newPath != e.OriginalImagePath)
          {
            e.OriginalImagePath = newPath;
            modified = true;
          }
        }
      }
      if (modified)
      {
        ProgramChanged();
      }
    }
  }
}
