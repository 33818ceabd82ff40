/*
 * Handles image import and export, heatmap area edits, class editing, mask import and auto marking
 * for the deep learning editor, linking the view, the training configuration in model, the
 * selection manager and the thumbnail loader. Long jobs (model information, import, export) run on
 * a BackgroundWorker or a dedicated thread while a modal progress dialog on the UI thread polls
 * shared state through its Progress, Finished and TryCancel callbacks. That shared state is a
 * ManualResetEventSlim for finishing, another for cancelling, and an integer progress counter
 * updated with Interlocked. After the dialog closes, the caller joins the worker, reads the
 * collected lists, and disposes the dialog and events. Most handlers that change the model then
 * call ProgramChanged, refresh statistics and redraw the current element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using WelreVio;
using BravaRex;
using ZENLEVIO.Forms;
using Path = System.IO.Path;
using Region = BravaRex.Region;
using ZENLEVIO.Common;
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;
using IOException = System.IO.IOException;

namespace TallaRo.Data.Dialogs.DeepLearning
{
	public partial class DeepLearningController : IDisposable
	{
		private void ViewOnHeatmapAreaRemoved(IHeatmapAreaRegion heatmapArea)
		{
			// Only UnsupervisedTrainingConfig models hold removable heatmap areas; for any other
			// model the event is ignored and nothing is refreshed.
			if (!(model is UnsupervisedTrainingConfig trainingConfig)) return;
			trainingConfig.RemoveHeatmapAreaRegion(CurrentElement, heatmapArea);
			ProgramChanged();
			UpdateGeneralStatistics();
			UpdateCurrentElementStatistics();
			UpdateCurrentView();
		}

		private void ViewOnHeatmapAreaModified()
		{
			if (CurrentElement == null) return;
			// This check accepts the broader UnsupervisedBaseTrainingConfig type, unlike the
			// removal handler, which needs UnsupervisedTrainingConfig.
			if (!(model is UnsupervisedBaseTrainingConfig trainingConfig)) return;
			
			// The editor starts from the current element's existing area paths, so the user edits
			// them rather than drawing from scratch.
			var initialPaths = new List<BravaRex.Path>();
			foreach(var area in CurrentElement.AsUnsupervised().HeatmapAreas)
				initialPaths.Add(area.Path);
			
			// The background image must stay alive for the whole ShowDialog call; both it and the
			// dialog are disposed when the using block ends.
			using (var dlg = view.CreatePathEditorWindow())
			using(var backgroundImage = LoadImage(CurrentElement.FullPath))
			{
				dlg.BackgroundImage = backgroundImage;
				dlg.InitialPaths = initialPaths;

				// Cancelling returns before any model update, so ProgramChanged and the refresh
				// calls below are skipped.
				if (dlg.ShowDialog(view.Form) != DialogResult.OK)
					return;
				
				// The whole list of edited paths from the dialog is handed to the configuration in
				// one call.
				trainingConfig.UpdateHeatmapAreaRegion(CurrentElement, dlg.Paths);
			}
			ProgramChanged();
			UpdateGeneralStatistics();
			UpdateCurrentElementStatistics();
			UpdateCurrentView();
		}

		/// <summary>
		/// Retrieves model details saved in model directory if service is available
		/// </summary>
		/// <returns>details</returns>
		internal ObtainedModelInformation GetStoredModelDetails()
		{
			// Returns null without showing any dialog when the service check fails or the model
			// has no directory name.
			if (!CheckServiceOnline() || string.IsNullOrEmpty(model.ModelDirectoryName))
				return null;

			using (var progressDialog = view.CreateProgressBarWindow(Translator.Tr("Deep Learning Editor"), Translator.Tr("Waiting for service..."), Translator.Tr("Canceling..."), true))
			{
				var worker = new BackgroundWorker();
				var cancelEvent = new ManualResetEventSlim(false);

				progressDialog.Interval = 100;
				// The dialog polls every 100 ms and closes itself once the worker is no longer
				// busy.
				progressDialog.Finished += (sender, args) => args.Finished = !worker.IsBusy;
				// A cancel request is always recorded in cancelEvent, but the dialog only accepts
				// it once the worker has stopped, since the request cannot be interrupted.
				progressDialog.TryCancel += (sender, args) => { cancelEvent.Set(); args.Canceled = !worker.IsBusy; };

				worker.DoWork += (sender, args) =>
				{
					// With no versioned model file, the worker does nothing and the method falls
					// through to return the current modelDetailsFromService value.
					if (model.ModelDirectoryName == null || !File.Exists(model.VersionedModelFile))
						return;
					var requestData = new TrainingManager.InformationRequestData
					{
						Config = model
					};
					// This call's result is not read here; the method returns the
					// modelDetailsFromService field after the dialog closes.
					TrainingManager.GetModelInformation(requestData);
				};
				worker.RunWorkerAsync();
				progressDialog.ShowDialog();
				worker.Dispose();

				// Any cancel attempt, even one made just as the worker finished, makes the method
				// return null.
				if (cancelEvent.IsSet)
					return null;
			}
			return modelDetailsFromService;
		}

		/// <summary>
		/// Builds one target path in SourceImagesDir for each input, in input order, by adding an
		/// 8-character GUID fragment before the extension: "cat.png" becomes
		/// "cat.&lt;fragment&gt;.png", because Path.ChangeExtension prefixes the period.
		/// </summary>
		private List<string> MakeUniqueFilenames(IEnumerable<string> fullPaths)
		{
			var names = new List<string>();
			// The directory listing is taken once, before the loop; the hashes set prevents
			// repeats within this batch.
			var allFiles = Directory.EnumerateFileSystemEntries(model.SourceImagesDir).ToList();
			var hashes = new HashSet<string>();
			foreach (var path in fullPaths)
			{
				var fileName = Path.GetFileName(path);
				var newPath = Path.Combine(model.SourceImagesDir, fileName);
				var extension = Path.GetExtension(newPath);
				string generatedHash;
				do
				{
					generatedHash = Guid.NewGuid().ToString().Substring(0, 8);
				} while (hashes.Contains(generatedHash) || allFiles.Any(l => l.Contains(generatedHash)));
				hashes.Add(generatedHash);
				names.Add(Path.ChangeExtension(newPath, generatedHash + extension));
			}
			return names;
		}

		/// <summary>
		/// Adds new images to the model
		/// </summary>
		/// <param name="imagesWithAssociatedData">The images to be added</param>
		/// <param name="autoMarkAllowed">Can the data be imported with auto mark dialog</param>
		public List<TrainingElement> AddImages(IEnumerable<IImageWithElementData> imagesWithAssociatedData, bool autoMarkAllowed)
		{
			// The images directory is created only when images are copied into the configuration
			// directory.
			if(model.CopyImagesToConfigDir)
				Directory.CreateDirectory(model.SourceImagesDir);

			bool anyElementAdded = false, anyElementChanged = false;
			var errors = new List<string>();
			var warnings = new List<string>();
			IProgressbarDialog progress = null;
			var cancel = new ManualResetEventSlim(false);
			var finished = new ManualResetEventSlim(false);
			
			var percent = 0;
			var pathsCount = imagesWithAssociatedData.Count();
			// The progress dialog appears only for two or more images; with a single image,
			// progress stays null and every progress?. call below is skipped.
			if (pathsCount > 1)
			{
				progress = RequestProgressForm(Translator.Tr("Deep Learning Editor"), Translator.Tr("Loading images"), "", false);
				// percent counts processed images, so with 4 images and 1 done the bar shows
				// (1+1)*100/4 = 50, capped at 100.
				progress.Progress += s => Math.Min(100, (percent + 1) * 100 / pathsCount);
				progress.Finished += (sender, args) => { args.Finished = finished.IsSet; };
				// Cancellation is accepted at once, but the import thread only notices it after
				// the current image is handled.
				progress.TryCancel += (sender, args) => { cancel.Set(); args.Canceled = true; };
			}

			var addedElements = new List<TrainingElement>();

			var copyImages = model.CopyImagesToConfigDir;
			var thread = new Thread(() =>
			{
				List<string> uniquePaths = null;
				var sorter = new NaturalSortComparer(true);
				// The unique copy names are generated from this same sorted list, so the counter n
				// pairs each image with its own name.
				var imagesList = imagesWithAssociatedData.OrderBy(img => Path.GetFileName(img.ImagePath), sorter).ToList();
				if (copyImages)
				{
					uniquePaths = MakeUniqueFilenames(imagesList.Select(j => j.ImagePath));
				}
				// Thumbnail loading is paused for the whole import and resumed after the loop,
				// including when the loop breaks on cancel.
				thumbnailsLoader.Pause(false);
				int n = 0;
				foreach (var pathWithData in imagesList)
				{
					string fileName;
					if (copyImages)
						fileName = uniquePaths[n];
					else
						fileName = pathWithData.ImagePath;
					n++;
					try
					{
						bool duplicallyAdded;
						// ImportImage reports whether the image content is already loaded;
						// ImportElementData still runs on the returned element, so a duplicate can
						// still have its masks extended.
						model.ImportImage(pathWithData.ImagePath, copyImages, fileName, out TrainingElement newElement, out duplicallyAdded);
						bool elementExtendedByMasks = model.ImportElementData(newElement, pathWithData, duplicallyAdded, ref errors, ref warnings, ref anyElementChanged);

						if (duplicallyAdded)
						{
							// When duplicates are allowed, a phony element is created from the
							// existing element and receives the imported data; it counts as a
							// newly added element.
							if (model.DuplicatedImagesAllowed)
							{
								if (newElement != null)
								{
									TrainingElement phonyElement = model.CreatePhonyElement(newElement, null);
									model.ImportElementData(phonyElement, pathWithData, false, ref errors, ref warnings, ref anyElementChanged);
									addedElements.Add(phonyElement);
									anyElementAdded = true;
								}
							}
							else
							{
								var message = Translator.Tr("Cannot add image '{0}' because the same image is already loaded under the name '{1}'. Check if an image from the specified path has not been added before or the exact same image exists under a different name.", Path.GetFileName(pathWithData.ImagePath), Path.GetFileName(newElement.FullPath));
								// A duplicate that is rejected is reported as an error, noting
								// whether its masks were updated anyway.
								if (elementExtendedByMasks)
									message += " " + Translator.Tr("(masks were updated)");

								errors.Add(message);
							}
						}
						else
						{
							anyElementAdded = true;
							anyElementChanged = true;

							addedElements.Add(newElement);
						}
					}
					catch (IOException e)
					{
						errors.Add(Path.GetFileName(pathWithData.ImagePath) + ": " + e.Message);
						errors.Add(Translator.Tr("Loading images was stopped due to unrecoverable errors."));
						cancel.Set();

					}
					catch (Exception e)
					{
						errors.Add(Path.GetFileName(pathWithData.ImagePath) + ": " + e.Message);
					}

					if (cancel.IsSet)
						break;
					// The counter is incremented atomically because the UI thread reads it in the
					// Progress callback.
					Interlocked.Add(ref percent, 1);
				}
				thumbnailsLoader.Resume();
				finished.Set();
			})
			{ Name = "ImportImagesThread" };
			thread.Start();
			// ShowDialog blocks until the thread sets finished; Join then guarantees the lists are
			// complete before they are read and the events disposed.
			progress?.ShowDialog();
			thread.Join();
			progress?.Dispose();
			cancel.Dispose();
			finished.Dispose();

			if (anyElementAdded)
			{
				// Filtered elements are recomputed first, so the visibility check below sees the
				// current filter.
				selectionManager.UpdateFilteredElements(false);

				// add images might add a new filter causing the element to not be displayed
				if (addedElements.Any(i => !FilteredElements.Contains(i)))
				{
					// Passing null asks for a filter change so that hidden new elements become
					// visible before they are selected.
					ViewOnChangeFilterRequested(null);
				}

				selectionManager.SelectMultipleElements(addedElements);

				// Auto marking is offered only when the caller allows it and at least one element
				// was added.
				if (autoMarkAllowed)
					MaybeAskForAutoLabel();

				model.OnElementsAdded(addedElements);
				view.OnConfigParametersChanged();
			}
			if (anyElementChanged)
				ProgramChanged();

			if (errors.Any())
			{
				// Warnings are appended to the error list so that a single error box shows both.
				errors.AddRange(warnings);
				ShowMessageBox(Translator.Tr("Could not import all images"), string.Join(Environment.NewLine, errors),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return addedElements;
			}
			else if (warnings.Any())
				ShowMessageBox(Translator.Tr("Warnings occurred while importing images"),
					string.Join(Environment.NewLine, warnings),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);

			// The input images are disposed only after every use of them in this method.
			foreach (var img in imagesWithAssociatedData) img.Dispose();

			return addedElements;
		}

		private void MaybeAskForAutoLabel()
		{
			// The prompt is skipped without a message when the model is untrained, when advanced
			// options are needed but none are stored, or when the server is not online.
			if (!model.IsTrained())
				return;

			if (model.UsesAdvancedAutoMarkOptions && model.DefaultAutoMarkingOptions == null)
				return;

			if (ServerListener.Status != ServerStatus.Online)
				return;

			var currentSettingsClasses = model.TrainedClasses.Select(s => s.Name);
			var modelPredefinedClasses = model.Classes.Select(s => s.Name);
			// Class names are compared in order, so trained [A, B] against current [A, B, C], or
			// [B, A], counts as changed.
			var trainingConfigurationClassesChanged = !currentSettingsClasses.SequenceEqual(modelPredefinedClasses);
			var icon = MessageBoxIcon.Question;
			var message = Translator.Tr("Do you want to perform auto marking on newly added images?");
			// Unsupervised modes never get the warning, because their class list change is not
			// checked.
			if (model.Mode != TrainingMode.Unsupervised && model.Mode != TrainingMode.Unsupervised2 && trainingConfigurationClassesChanged)
			{
				icon = MessageBoxIcon.Warning;
				message += Environment.NewLine;
				message += Environment.NewLine;
				message += Translator.Tr("Notice: Model configuration has changed since the last training and results of auto marking may be incorrect. Please review results.");
			}

			var parameters = new MessageBoxParameters
			{
				Header = Translator.Tr("Auto mark images?"),
				Message = message,
				Buttons = MessageBoxButtons.YesNo,
				Icon = icon
			};

			// A Yes answer runs AutoMark without setup, so stored default options, if present, are
			// not asked for again.
			if ( ShowMessageBox(parameters) == DialogResult.Yes)
				AutoMark(false);
		}

		private void ExportImages(List<TrainingElement> elements, string destinationDirectory, bool removeHash)
		{
			// Export stops before any dialog when CheckForInvalidImages returns true.
			if(CheckForInvalidImages(elements))
				return;

			var errors = new List<string>();
			IProgressbarDialog progress = null;
			var cancel = new ManualResetEventSlim(false);
			var finished = new ManualResetEventSlim(false);
			
			var percent = 0;
			// Unlike import, the progress dialog is always shown, even for a single element.
			progress = RequestProgressForm(Translator.Tr("Deep Learning Editor"), Translator.Tr("Exporting images"), "", false);
			// Here percent already holds a percentage, not a count.
			progress.Progress += s => percent;
			progress.Finished += (sender, args) => { args.Finished = finished.IsSet; };
			progress.TryCancel += (sender, args) => { cancel.Set(); args.Canceled = true; };

			var thread = new Thread(() =>
			{
				for (var index = 0; index < elements.Count; index++)
				{
					var element = elements[index];
					try
					{
						// A failing element is recorded and skipped; export continues until the
						// list ends or cancel is set.
						model.ExportElement(destinationDirectory, element, removeHash);
					}
					catch (Exception e)
					{
						errors.Add(Path.GetFileName(element.FileName) + ": " + e.Message);
					}
					if (cancel.IsSet)
						break;
					// With 3 elements, after the second the bar shows 2*100/3 = 66.
					Interlocked.Exchange(ref percent, (index + 1) * 100 / elements.Count);
				}
				finished.Set();
			})
			{ Name = "ExportImagesThread" };
			thread.Start();
			progress?.ShowDialog();
			thread.Join();
			progress?.Dispose();
			cancel.Dispose();
			finished.Dispose();

			if (errors.Any())
			{
				ShowMessageBox(Translator.Tr("Could not export all images"), string.Join(Environment.NewLine, errors), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void ModelOnElementsRemoved(List<TrainingElement> elementsRemoved)
		{
			// Thumbnails are looked up by full path, so each removed element's cached thumbnail is
			// dropped.
			foreach (var element in elementsRemoved)
				thumbnailsLoader.Remove(element.FullPath);

			ProgramChanged();
			UpdateFilteredElements();
			UpdateGeneralStatistics();

			view.OnConfigParametersChanged();
		}

		/// <summary>
		/// Show in editor element selected in DataSelector
		/// </summary>
		/// <param name="element">Element selected in DataSelector</param>
		internal void OnCurrentElementChanged(IElement element)
		{
			// The view is notified both before and after the editor switches to the new element;
			// non-training elements reach ShowElementInEditor as null.
			view.OnBeforeElementChanged();
			ShowElementInEditor(element as TrainingElement);
			view.OnElementChanged();
		}

		private void ModelOnSelectedClassChanged(TrainingClass trainingClass)
		{
			// Only supervised mode redraws on a class change, as it shows the selected class's
			// layer.
			if (model.Mode == TrainingMode.Supervised)
			{
				UpdateCurrentView();
			}
		}

		private void ModelOnClassAdded(TrainingClass trainingClass)
		{
			ProgramChanged();
			UpdateCurrentElementStatistics();
			UpdateGeneralStatistics();
		}
		private void ModelOnClassRemoved()
		{
			ProgramChanged();
			UpdateCurrentElementStatistics();
			UpdateGeneralStatistics();
		}
		private void ModelOnClassRenamed()
		{
			ProgramChanged();
			UpdateCurrentElementStatistics();
			UpdateGeneralStatistics();
		}

		public DialogResult ShowMessageBox(string header, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// The editor form owns the box while it is visible; otherwise the stored ownerWindow
			// is used.
			IWin32Window owner = (view.Form?.Visible == true) ? view.Form : ownerWindow;
			MessageBoxParameters parameters = new MessageBoxParameters
			{
				Owner = owner,
				Title = Translator.Tr("Deep Learning Editor"),
				Header = header,
				Message = message,
				Buttons = buttons,
				Icon = icon
			};
			return ShowMessageBox(parameters);
		}

		public DialogResult ShowMessageBox(MessageBoxParameters parameters)
		{
			// Owner and Title are always overwritten here, so values a caller sets for them are
			// discarded.
			parameters.Owner = (view.Form?.Visible == true) ? view.Form : ownerWindow;
			parameters.Title = Translator.Tr("Deep Learning Editor");
			return view.ShowMessageBox(parameters);
		}

		public void UpdateAlgorithmSpecificSettings()
		{
			view.ShowAlgorithmSpecificSettings(model.GetAlgorithmSpecificSettings());
		}

		public void ShowHeatmap(BravaRex.Image heatmap)
		{
			view.SetHeatmap(heatmap);
		}
		public void ShowMarkedRegions(List<MarkedRegion> elementRegions, MarkedRegion currentLayer)
		{
			view.ShowRegionLayers(elementRegions, currentLayer);
		}
		public void SetRegion(MarkedRegion currentLayer)
		{
			view.SetRegion(currentLayer);
		}

		public TrainingObject GetCurrentObject()
		{
			return currentObject;
		}

		public void SelectObject(ObjectMask maskObject, bool notifyView = true)
		{
			currentObject = maskObject;
			// With notifyView false, callers can set the current object without pushing the
			// selection back to the view.
			if (notifyView)
				view.SelectObject(currentObject);
		}
		public void Save()
		{
			// Save closes the configuration as if confirmed with OK, clears the modified flag,
			// then reopens it to continue editing; the imgSizesChanged result is not used.
			model.PrepareToClose(DialogResult.OK);
			ClearProjectModifiedFlag();
			var imgSizesChanged = false;
			model.PrepareToOpen(true, ref imgSizesChanged);
		}

		public void ClearProjectModifiedFlag()
		{
			projectModified = false;
			view.UpdateProjectChangesIndicator(false);
		}

		public void ImportImageMaskFromFile(string maskPath, TrainingClass trainingClass, TrainingElement element)
		{
			Region region = ImageHelpers.ImportMaskFromFile(maskPath);
			ImportImageMask(trainingClass, element, region);
		}

		public void ImportImageMask(TrainingClass trainingClass, TrainingElement element, Region maskRegion)
		{
			// The mask frame must match the image exactly: a 640x480 mask on a 640x481 image
			// throws.
			if (element.ImageSize != new System.Drawing.Size(maskRegion.FrameWidth, maskRegion.FrameHeight))
				throw new ArgumentException(Translator.Tr("Mask size ({0}x{1}) is different from the image size ({2}x{3})", maskRegion.FrameWidth, maskRegion.FrameHeight, element.ImageSize.Width, element.ImageSize.Height));

			// Supervised mode stores the mask as the class layer; instance segmentation assigns it
			// to the current object; every other mode throws.
			if (model.Mode == TrainingMode.Supervised)
			{
				SaveChangedLayer(new Region(maskRegion), element, trainingClass);
			}
			else if (model.Mode == TrainingMode.InstanceSegmentation)
			{
				var trainingConfig = (InstanceSegmentationTrainingConfig)model;
				// The mask data wrapper is disposed once UpdateObject returns.
				using (ObjectMaskData maskData = new ObjectMaskData())
				{
					maskData.Region = new Region(maskRegion);
					trainingConfig.UpdateObject(element, currentObject, maskData);
				}
			}
			else
				throw new InvalidOperationException();
		}

		public void OpenClassEditor()
		{
			using (var dlg = view.CreateClassEditor(model))
			{
				// These handlers apply each class edit to the model while the dialog is still
				// open.
				dlg.ClassRemoved += RemoveClassRequested;
				dlg.ClassRenamed += RenameClassRequested;
				dlg.ClassAdded += AddClassRequested;
				dlg.ClassModified += ClassModifiedRequested;
				dlg.ShowDialog(view.Form);

				// After the dialog closes, the view reloads its classes and selects the index
				// chosen in the dialog.
				view.UpdateClasses(dlg.SelectedClassIndex);

				if (dlg.NeedsThumbnailRepaint)
				{
					model.UpdateAllThumbnails();
					view.ThumbnailUpdated(true);
				}
			}
		}

		private void ClassModifiedRequested(TrainingClass @class, Color color)
		{
			ChangeClassColor(@class, color);
		}

		public void ChangeClassColor(TrainingClass @class, Color color)
		{
			// The color is passed to the model as an RGBA Pixel.
			model.ChangeClassColor(@class, new Pixel(color.R, color.G, color.B, color.A));
			ProgramChanged();
			// Object-based configurations redraw the current object so the new class color shows
			// at once.
			if (model is TrainingConfigWithObjects trainingConfig)
			{
				trainingConfig.ShowObjectInEditor(CurrentElement, currentObject);
				UpdateViewState();
			}
		}

		public void AddClassRequested(TrainingClass @class)
		{
			model.AddClass(@class);
		}

		private void RenameClassRequested(TrainingClass @class, string name)
		{
			model.RenameClass(@class, name);
			// Rename refreshes statistics directly through ModelOnClassRenamed.
			ModelOnClassRenamed();
		}

		public void RemoveClassRequested(TrainingClass trainingClass)
		{
			if (model is InstanceSegmentationTrainingConfig segmentationTrainingConfig && currentObject != null)
			{
				var objects = currentObject.Parent.Objects;
				// The current object's index is taken before the class is removed, so a
				// replacement can be chosen near the same position.
				var index = objects.IndexOf(currentObject);
				model.RemoveClass(trainingClass);
				if (currentObject.Class == trainingClass)
				{
					// objects is read after RemoveClass, e.g. index 4 with 3 objects left selects
					// index 2; with none left, the selection becomes null.
					var newIndex = Math.Min(index, objects.Count - 1);
					currentObject = objects.Count > 0 ? objects[newIndex] as ObjectMask : null;
				}
				segmentationTrainingConfig.ShowObjectInEditor(CurrentElement, currentObject);
				view.SelectObject(currentObject);
			}
			else
				model.RemoveClass(trainingClass);

			ModelOnClassRemoved();
		}

		public TrainingElement FirstSelectedElement() => selectionManager.FirstSelectedElement() as TrainingElement;

		public TrainingElement LastSelectedElement() => selectionManager.LastSelectedElement() as TrainingElement;

		public void UpdateCurrentView()
		{
			// Redrawing is a no-op when no element is current.
			if(CurrentElement == null)
				return;
			ShowElementInEditor(CurrentElement);
		}

		private void AutoMark(bool useSetup)
		{
			// Each guard returns silently except the untrained-model check, which shows an error
			// box, and the offline check, which refreshes the UI first.
			if (AssertNotService1Model()) return;

			if (!selectionManager.SelectedElements.Any()) return;

			if (!ServerListener.IsWorking) return;

			if (!model.IsTrained())
			{
				MessageBoxParameters parameters = new MessageBoxParameters();
				parameters.Title = Translator.Tr("Deep Learning Editor");
				parameters.Header = Translator.Tr("Cannot Perform Automatic Marking");
				parameters.Message = Translator.Tr("To perform automatic marking model must be trained.");
				parameters.Icon = MessageBoxIcon.Error;
				view.ShowMessageBox(parameters);
				return;
			}

			if (!CheckServiceOnline())
			{
				UpdateUiAfterSolving();
				return;
			}

			// Any earlier image saver is disposed; the new one is stored in the field and disposed
			// when the using block ends.
			imageSaverService?.Dispose();
			using (var service = imageSaverService = new AsyncImageSaver())
			{
				var selectedElements = SelectedElements.ToList();
				if (selectedElements.Count == 0)
					return;

				// The selected elements are solved before any marking is applied.
				ViewOnSolveElementsRequested(selectedElements);

				AutoMarkingOptions options = null;
				// The threshold dialog appears only with advanced options, when setup is requested
				// or no defaults exist; otherwise options stays null for AutoMarkElement.
				if (useSetup || model.DefaultAutoMarkingOptions == null)
				{
					if (model.UsesAdvancedAutoMarkOptions)
					{
						var element = selectedElements.First();

						options = new AutoMarkingOptions();
						
						var currentClassIndex = 0;
						// Class index 0 is used except in supervised mode, which uses the current
						// class's heatmap.
						if (model.Mode == TrainingMode.Supervised)
						{
							currentClassIndex = model.CurrentClassIndex;
						}
						
						// The first selected element needs a heatmap file; without one, or if it
						// cannot be read, the method returns before any element is marked.
						if (!File.Exists(model.HeatmapLocation(element, currentClassIndex)))
							return;

						var heatmap = model.GetRawHeatmap(element, currentClassIndex);
						var elementImagePath = element.FullPath;

						if (heatmap == null)
							return;
						
						options = view.RequestAutoMarkThreshold(elementImagePath, heatmap, model.DefaultAutoMarkingOptions);

						if (options == null)
							return;

						// The chosen options become the stored defaults, so the project is marked
						// changed.
						model.DefaultAutoMarkingOptions = options;
						ProgramChanged();
					}
				}

				foreach (var element in selectedElements)
				{
					model.AutoMarkElement(element, options);
					model.UpdateThumbnail(element);
				}
			}

			// Early returns inside the using block skip this refresh.
			view.ThumbnailUpdated(true);
			UpdateCurrentView();
		}
	}
}
