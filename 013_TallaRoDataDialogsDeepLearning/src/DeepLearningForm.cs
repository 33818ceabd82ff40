using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Windows;
using TallaRo.Data.Dialogs.DeepLearning.Windows.AutoControlWindow;
using ZENLEVIO.Common;
using ZENLEVIO.Forms;
using Rectangle2D = BravaRex.Rectangle2D;
using Region = BravaRex.Region;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// The editor's main window: the images of the model with their class, set and result, the
    /// current image, the training parameters and the commands; every user action is handed to
    /// the controller through the view's events.
    /// </summary>
    internal class DeepLearningForm : Form, IDeepLearningPluginView
    {
        private readonly ToolStrip toolStrip = new ToolStrip { LayoutStyle = ToolStripLayoutStyle.Flow };
        private readonly ToolStripComboBox classCombo = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ToolStripComboBox setCombo = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ListView elementsList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private readonly ImageList thumbnails = new ImageList { ImageSize = new Size(64, 54), ColorDepth = ColorDepth.Depth24Bit };
        private readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly TextBox statisticsBox = new TextBox { Dock = DockStyle.Bottom, Multiline = true, ReadOnly = true, Height = 120, ScrollBars = ScrollBars.Vertical };
        private readonly ToolStripStatusLabel serviceLabel = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel changesLabel = new ToolStripStatusLabel();
        private readonly List<ToolStripItem> trainingLockedItems = new List<ToolStripItem>();
        private TrainingConfig model;
        private ISamplesEditor editor;
        private List<AssociatedRoi> associatedRois = new List<AssociatedRoi>();
        private bool updatingSelection;
        private Form topForm;
        private ToolStripItem openModelButton;

        public DeepLearningForm()
        {
            Text = Translator.Tr("Deep Learning Editor");
            Size = new Size(1100, 720);
            WindowState = FormWindowState.Maximized;
            StartPosition = FormStartPosition.CenterScreen;
            AllowDrop = true;
            Icon = DLSettings.Instance.CustomIcon ?? Icon;

            elementsList.SmallImageList = thumbnails;
            elementsList.Columns.Add(Translator.Tr("Image"), 200);
            elementsList.Columns.Add(Translator.Tr("Class"), 90);
            elementsList.Columns.Add(Translator.Tr("Set"), 80);
            elementsList.Columns.Add(Translator.Tr("Result"), 90);
            elementsList.Columns.Add(Translator.Tr("Score"), 60);
            elementsList.SelectedIndexChanged += (s, e) => OnListSelectionChanged();

            AddButton(Translator.Tr("Add images..."), () => OpenAddImageDialogRequested?.Invoke(model?.CurrentClass), true);
            AddButton(Translator.Tr("Classes..."), () => Controller.OpenClassEditor(), true);
            toolStrip.Items.Add(new ToolStripLabel(Translator.Tr("Class") + ":"));
            toolStrip.Items.Add(classCombo);
            toolStrip.Items.Add(new ToolStripLabel(Translator.Tr("Set") + ":"));
            toolStrip.Items.Add(setCombo);
            setCombo.Items.AddRange(new object[] { TypeOfSet.Training, TypeOfSet.Validation, TypeOfSet.Test });
            classCombo.SelectedIndexChanged += (s, e) => ApplyClassToSelection();
            setCombo.SelectedIndexChanged += (s, e) => ApplySetToSelection();
            AddButton(Translator.Tr("Auto-assign sets"), () => AutoAssignSetsRequested?.Invoke(), true);
            AddButton(Translator.Tr("Remove"), () => RemoveElementsRequested?.Invoke(SelectionManager.SelectedElements.ToList()), true);
            toolStrip.Items.Add(new ToolStripSeparator());
            AddButton(Translator.Tr("Train"), () => TrainingStartRequested?.Invoke(new AdditionalTrainingOptions()), true);
            AddButton(Translator.Tr("Continue training"), () => TrainingContinueRequested?.Invoke(new AdditionalTrainingOptions()), true);
            AddButton(Translator.Tr("Infer all"), () => SolveAllElementsRequested?.Invoke(), true);
            AddButton(Translator.Tr("Infer selected"), () => SolveSelectedElementsRequested?.Invoke(), true);
            toolStrip.Items.Add(new ToolStripSeparator());
            AddButton(Translator.Tr("Model details..."), () => ModelDetailsRequested?.Invoke(), false);
            AddButton(Translator.Tr("Versions..."), () => OpenVersionDetailsRequested?.Invoke(), false);
            AddButton(Translator.Tr("Export..."), () => ExportWholeProjectDataRequested?.Invoke(), false);
            AddButton(Translator.Tr("Report..."), () => SaveTrainingReportRequested?.Invoke(), false);
            AddButton(Translator.Tr("Debug"), () => DebugRequested?.Invoke(), false);
            openModelButton = AddButton(Translator.Tr("Open model..."), OpenOtherModel, true);

            var left = new Panel { Dock = DockStyle.Left, Width = 320 };
            left.Controls.Add(elementsList);
            var right = new Panel { Dock = DockStyle.Right, Width = 280 };
            right.Controls.Add(propertyGrid);
            right.Controls.Add(statisticsBox);
            propertyGrid.PropertyValueChanged += (s, e) =>
            {
                var result = ConfigPropertyChanged?.Invoke(e.ChangedItem.PropertyDescriptor.Name, e.ChangedItem.Value);
                if (result?.ReloadFacade == true)
                    OnConfigParametersChanged();
            };
            var status = new StatusStrip();
            status.Items.Add(serviceLabel);
            // While the service is not running, clicking its status starts it.
            serviceLabel.Click += (s, e) =>
            {
                if (!serviceLabel.Text.EndsWith(ServerStatus.Online.ToString()))
                    Controller.StartService();
            };
            status.Items.Add(changesLabel);

            Controls.Add(right);
            Controls.Add(left);
            Controls.Add(toolStrip);
            Controls.Add(status);

            DragEnter += (s, e) => e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            DragDrop += (s, e) => AddImagesDragAndDropRequested?.Invoke(((string[])e.Data.GetData(DataFormats.FileDrop)).ToList());
            Shown += (s, e) => ViewShown?.Invoke();
            FormClosing += (s, e) =>
            {
                var result = BeforeWindowClosed?.Invoke(e, DialogResult == DialogResult.None ? DialogResult.OK : DialogResult);
                if (!e.Cancel && result.HasValue)
                    DialogResult = result.Value;
            };
            FormClosed += (s, e) => WindowClosed?.Invoke(DialogResult);
        }

        private ToolStripItem AddButton(string text, Action action, bool lockedWhileTraining)
        {
            var button = new ToolStripButton(text);
            button.Click += (s, e) => action();
            toolStrip.Items.Add(button);
            if (lockedWhileTraining)
                trainingLockedItems.Add(button);
            return button;
        }

        #region events
        public event Action<List<IElement>> RemoveElementsRequested;
        public event Action<DialogResult> WindowClosed;
        public event Func<FormClosingEventArgs, DialogResult, DialogResult> BeforeWindowClosed;
        public event Action<Region> MarkedRegionChangeRequested;
        public event Func<string, object, PropertyChangedResult> ConfigPropertyChanged;
        public event Action SolveAllElementsRequested;
        public event Action SolveSelectedElementsRequested;
        public event TrainingRequestedEventHadler TrainingStartRequested;
        public event TrainingRequestedEventHadler TrainingContinueRequested;
        public event Action ModelDetailsRequested;
        public event Action<RoiShape> RoiSetToAllRequested;
        public event Action<RoiShape> RoiChangeRequested;
        public event Action<AlgorithmSpecificSettings> AlgorithmSettingsUpdateRequested;
        public event Action<IElement, bool> SelectElementRequested;
        public event Action<HashSet<IElement>> SelectMultipleElementsRequested;
        public event Action<List<TrainingElement>, TrainingClass> ElementClassChangeRequested;
        public event Action<List<TrainingElement>, TypeOfSet> ElementTypeOfSetChangeRequested;
        public event Action ImportMaskRequested;
        public event Action ExportMaskRequested;
        public event Action CurrentElementImportPointsRequested;
        public event Action ImportDataFromFilesRequested;
        public event Action<string> ImportDataFromZillinRequested;
        public event Action ExportDataToZillinRequested;
        public event Action<ExportSelectionType> ExportPointsRequested;
        public event Action RegionViewModeChanged;
        public event Action<TrainingClass> OpenAddImageDialogRequested;
        public event Action OpenAddImagesAndMasksDialogRequested;
        public event Action<List<TrainingElement>> ExportImagesAndMasksRequested;
        public event Action<List<string>> AddImagesDragAndDropRequested;
        public event Action<Func<IElement, bool>> ChangeFilterRequested;
        public event Action<TrainingObject> SelectedObjectChanged;
        public event Action<TrainingObjectData> AddNewObjectRequested;
        public event Action<TrainingObject> RemoveSelectedObjectRequested;
        public event Action<TrainingClass> SetCurrentObjectClassRequested;
        public event Action<TrainingObjectData, TrainingObject> ObjectUpdateRequested;
        public event Action RedrawingThumbnailsRequested;
        public event Action<TrainingElement> FirstVisibleElementChanged;
        public event Action<TrainingObjectData> NewInstanceCreated;
        public event Action<bool> DefaultThresholdRequested;
        public event Func<string> SaveTrainingReportRequested;
        public event Action ExportWholeProjectDataRequested;
        public event Action CurrentInstanceSplitRequested;
        public event Action NextElementSelectionRequested;
        public event Action PreviousElementSelectionRequested;
        public event Action DebugRequested;
        public event Action<Rectangle2D?> AddNewRoiRequested;
        public event Action<TrainingElement> AssociatedRoiSelected;
        public event Action RemoveCurrentElementRequested;
        public event Action<bool> AutoMarkingRequested;
        public event Action AutoAssignSetsRequested;
        public event Action<List<AdditionalFilter>> AdditionalFilterRequested;
        public event Action<List<AdditionalFilter>> AdditionalFilterChanged;
        public event Action<IElement> ChangePathRequested;
        public event Action<List<IElement>> TransformPathsRequested;
        public event Action OpenVersionDetailsRequested;
        public event Action<string> ChangeModelPathRequested;
        public event Action ChangeMultipleImagesPathsRequested;
        public event Action<PathsSizePair> TemplateEdgesRequested;
        public event Action HeatmapAreaModified;
        public event Action ViewRefreshRequested;
        public event Action OptimizeHeatmapThresholdForTestRequested;
        public event Action OptimizeHeatmapThresholdForAllRequested;
        public event Action ViewShown;
        #endregion

        public DeepLearningController Controller { get; set; }

        public ISelectionManagerReadOnly SelectionManager { get; set; }

        Control IDeepLearningPluginView.Form => this;

        public Control CurrentTopForm => topForm != null && !topForm.IsDisposed && topForm.Visible ? topForm : this;

        public new DialogResult ShowDialog(IWin32Window owner) => base.ShowDialog(owner);

        public DialogResult ShowMessageBox(MessageBoxParameters parameters) => ZENLEVIO.Forms.MessageBox.ShowCustom(parameters);

        public void Close(DialogResult dialogResult)
        {
            DialogResult = dialogResult;
            Close();
        }

        #region windows the controller opens
        public ILocationCreator CreateLocationSelector(TrainingMode trainingMode, string startDirectory, string selectedPath) => new LocationCreator(trainingMode, startDirectory, selectedPath);
        public IProgressbarDialog CreateProgressBarWindow(string title, string message, string cancelingText, bool marque) => new ProgressbarDialog(title, message, cancelingText, marque);
        public IOpenFileDialog CreateOpenFileDialog() => new OpenFileDialogAdapter();
        public ISaveFileDialog CreateSaveFileDialog() => new SaveFileDialogAdapter();
        public IFolderBrowserDialog CreateFolderBrowserDialog() => new FolderBrowserDialogAdapter();
        public IImagesWithMasksSelectorDialog CreateImagesWithMasksSelectorDialog() => new ImagesWithMasksSelectorDialog();
        public IWaitForm CreateWaitForm(string title, string header, string message) => new WaitForm(title, header, message);
        public IModelsComparerForm CreateModelComparerForm() => new ModelsComparerForm();
        public IMultiplePathSelectorWindow CreateMultiplePathSelectorWindow() => new MultiplePathSelectorWindow();
        public IPathArrayEditorWindow CreatePathEditorWindow() => new PathEditorWindow();
        public IAutoControlWindow CreateAutoControlWindow() => new AutoControlWindow();
        public IClassesEditor CreateClassEditor(TrainingConfig config) => new ClassesEditor(config);
        public IZillinImportDialog CreateZillinImportDialog() => throw new NotSupportedException(Translator.Tr("Importing from Zillin is not available yet."));
        public IZillinExportDialog CreateZillinExportDialog() => throw new NotSupportedException(Translator.Tr("Exporting to Zillin is not available yet."));
        public IImagePathSelector CreateImagePathSelector(string path) => new ImagePathSelector(path);
        public IModelSelectorWindow CreateModelVersionSelector() => new ModelSelectorWindow();

        public ITrainingProgressForm CreateTrainingProgressForm(ScoreType scoreType, int? iterations, bool resume, bool automaticTraining)
        {
            var form = new TrainingProgressForm(scoreType, iterations, resume, automaticTraining);
            topForm = form;
            return form;
        }
        #endregion

        #region what the controller shows
        public void SetConfig(TrainingConfig config)
        {
            model = config;
            Text = Translator.Tr("Deep Learning Editor") + " - " + config.EditorName + " - " + config.FullLocationDir;
            OnConfigParametersChanged();
            if (editor == null)
                CreateEditor(config.Mode);
        }

        /// <summary>
        /// Shows the annotation editor of the model's training mode as the current image's view
        /// and hands its requests on as the view's.
        /// </summary>
        private void CreateEditor(TrainingMode mode)
        {
            switch (mode)
            {
                case TrainingMode.Supervised: editor = new DetectFeaturesEditor(); break;
                case TrainingMode.Classification: editor = new ClassificationEditor(); break;
                case TrainingMode.PointLocalization: editor = new PointLocalizationEditor(); break;
                case TrainingMode.ObjectLocalization: editor = new ObjectLocalizationEditor(); break;
                case TrainingMode.InstanceSegmentation: editor = new InstanceSegmentationEditor(); break;
                default: editor = new AnomalyDetectionEditor(); break;
            }
            editor.SelectionManager = SelectionManager;
            var control = (Control)editor;
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            Controls.SetChildIndex(control, 0);
            EventHandler openClassEditor = (s, e) => Controller.OpenClassEditor();
            editor.RoiChanged += (s, e) => RoiChangeRequested?.Invoke(editor.Roi);
            editor.SetRoiToAllClicked += (s, e) => RoiSetToAllRequested?.Invoke(editor.Roi);
            editor.ClassifyClicked += (s, e) => SolveSelectedElementsRequested?.Invoke();
            editor.ClassifyAllClicked += (s, e) => SolveAllElementsRequested?.Invoke();
            editor.AddNewRoiRequested += r => AddNewRoiRequested?.Invoke(r);
            editor.AutoMarkingRequested += b => AutoMarkingRequested?.Invoke(b);
            editor.AutoAssignSetsRequested += () => AutoAssignSetsRequested?.Invoke();
            editor.AssociatedShapeSelected += shape => AssociatedRoiSelected?.Invoke(associatedRois.FirstOrDefault(r => r.Shape == shape)?.Element);
            editor.UpdateAlgorithmSpecificSettingsRequested += settings => AlgorithmSettingsUpdateRequested?.Invoke(settings);
            editor.GenerateReportClicked += () => SaveTrainingReportRequested?.Invoke();
            editor.UpdateViewRequested += () => ViewRefreshRequested?.Invoke();
            if (editor is IClassificationEditor classification)
            {
                classification.ClassesEditorButtonPressed += openClassEditor;
                classification.RemoveCurrentElementRequested += () => RemoveCurrentElementRequested?.Invoke();
            }
            if (editor is IDetectFeaturesEditor features)
            {
                features.ClassesEditorButtonPressed += openClassEditor;
                features.ToolChangeCommitted += () => MarkedRegionChangeRequested?.Invoke(features.GetCurrentLayer());
                features.ImportButtonClicked += () => ImportMaskRequested?.Invoke();
                features.ExportButtonClicked += t => ExportMaskRequested?.Invoke();
            }
            if (editor is IAnomalyDetectionEditor anomaly)
            {
                anomaly.DefaultThresholdRequested += b => DefaultThresholdRequested?.Invoke(b);
                anomaly.AreaChangeRequested += () => HeatmapAreaModified?.Invoke();
                anomaly.OptimizeHeatmapThresholdForTestRequested += () => OptimizeHeatmapThresholdForTestRequested?.Invoke();
                anomaly.OptimizeHeatmapThresholdForAllRequested += () => OptimizeHeatmapThresholdForAllRequested?.Invoke();
            }
            if (editor is IEditorWithInstances instances)
            {
                instances.ClassesEditorButtonPressed += openClassEditor;
                instances.AddNewObjectRequested += data => AddNewObjectRequested?.Invoke(data);
                instances.SelectedObjectChanged += o => SelectedObjectChanged?.Invoke(o);
                instances.RemoveSelectedObjectRequested += o => RemoveSelectedObjectRequested?.Invoke(o);
                instances.SetCurrentObjectClassRequested += c => SetCurrentObjectClassRequested?.Invoke(c);
                instances.ObjectUpdateRequested += (data, o) => ObjectUpdateRequested?.Invoke(data, o);
                instances.ImportButtonClicked += () => CurrentElementImportPointsRequested?.Invoke();
                instances.ExportButtonClicked += t => ExportPointsRequested?.Invoke(t);
            }
            if (editor is IObjectLocalizationEditor objects)
                objects.TemplateEdgesRequested += p => TemplateEdgesRequested?.Invoke(p);
            if (editor is IInstanceSegmentationEditor segmentation)
            {
                segmentation.NewInstanceCreated += data => NewInstanceCreated?.Invoke(data);
                segmentation.CurrentInstanceSplitRequested += () => CurrentInstanceSplitRequested?.Invoke();
            }
        }

        public void FillPlugin()
        {
            UpdateClasses(model.CurrentClassIndex);
            RefreshElements();
        }

        public void OnConfigParametersChanged()
        {
            propertyGrid.SelectedObject = model?.GetPropertiesFacade();
        }

        public void UpdateClasses(int currentClass)
        {
            classCombo.Items.Clear();
            classCombo.Items.AddRange(model.Classes.Cast<object>().ToArray());
            if (editor is IClassManager classes)
            {
                classes.ClearClasses(false);
                classes.AddClasses(model.Classes);
                classes.SelectClass(currentClass);
            }
            if (currentClass >= 0 && currentClass < model.Classes.Count)
                model.CurrentClass = model.Classes[currentClass];
            RefreshElements();
        }

        public void OnNewElementsAdded(List<TrainingElement> elements)
        {
            editor?.OnNewElementsAdded(elements);
            RefreshElements();
        }

        public void ThumbnailUpdated(bool force)
        {
            if (InvokeRequired)
                BeginInvoke((Action)(() => ThumbnailUpdated(force)));
            else
                RefreshElements();
        }

        public void OnElementChanged()
        {
            editor?.OnElementChanged();
            RefreshElements();
        }

        public void OnBeforeElementChanged() => editor?.OnBeforeElementChanged();

        public void BeginShowElement() => ((Control)editor)?.SuspendLayout();

        public void EndShowElement()
        {
            ((Control)editor)?.ResumeLayout();
            editor?.OnElementShown();
        }

        public void ShowImage(BravaRex.Image image) => editor?.SetBackground(image);

        public void SetHeatmap(BravaRex.Image heatmap) => editor?.SetHeatmapLayer(heatmap);

        /// <summary>
        /// The editor disposes the ROI it held when it is given another, so it gets a copy of the element's.
        /// </summary>
        public void SetRoi(RoiShape getRoi) => editor.Roi = (RoiShape)getRoi?.Clone();

        public void SetTrainedRoi(RoiShape getRoi) => editor.TrainedRoi = getRoi;

        /// <summary>
        /// The regions other than the active one are shown in their classes' colours; the active
        /// one is the region being edited.
        /// </summary>
        public void ShowRegionLayers(List<MarkedRegion> elementRegions, MarkedRegion activeRegion)
        {
            var others = elementRegions.Where(r => r != activeRegion).ToList();
            editor.ClearLayers();
            editor.ImportLayers(others.Select(r => r.Region), others.Select(r => model.Classes.FirstOrDefault(c => c.Name == r.ClassName)?.AsColor ?? Color.Red).ToArray());
            SetRegion(activeRegion);
        }

        public void SetRegion(MarkedRegion activeRegion) => editor.ImportActiveLayer(activeRegion?.Region);

        public void SelectObject(TrainingObject o) => (editor as IEditorWithInstances)?.SelectObject(o);

        public void SetAssociatedRois(List<AssociatedRoi> list)
        {
            associatedRois = list;
            editor.ShowAssociatedRois(list);
        }

        /// <summary>
        /// Called after every change of the images' classes, sets or results, so the list is redrawn too.
        /// </summary>
        public void ShowGeneralStatistics(GeneralStatistics statistics)
        {
            statisticsBox.Text = Describe(statistics);
            editor?.UpdateGeneralStatistics(statistics);
            RefreshElements();
        }

        public void ShowElementStatistics(ElementStatistics elementStatistics)
        {
            var text = Describe(elementStatistics);
            if (elementStatistics is ClassificationElementStatistics classification && classification.Confidences != null)
                text += string.Join(Environment.NewLine, classification.Confidences.Select(c => c.ClassName + ": " + (c.Value * 100).ToString("F1") + " %"));
            statisticsBox.Text = text;
            editor?.ShowElementStatistics(elementStatistics);
        }

        public void ShowAlgorithmSpecificSettings(AlgorithmSpecificSettings algorithmSpecificSettings) => editor?.ShowSpecificSettings(algorithmSpecificSettings);

        public void UpdateProjectChangesIndicator(bool isChanged) => changesLabel.Text = isChanged ? Translator.Tr("Modified") : "";

        public void UpdateServiceStatus(StatusChangedEventArgs args) => serviceLabel.Text = Translator.Tr("Service") + ": " + args.NewStatus;

        public void UpdateFormBeforeTraining() => SetTrainingLocked(true);

        public void UpdateFormAfterTraining() => SetTrainingLocked(false);

        public void UpdateUiBeforeSolving() => SetTrainingLocked(true);

        public void UpdateUiAfterSolving()
        {
            SetTrainingLocked(false);
            RefreshElements();
        }

        public void InitCustomOptions(List<CustomAttribute> options)
        {
            TopMost = options.Any(o => o.Name == "AlwaysOnTop");
            openModelButton.Visible = !options.Any(o => o.Name == "DisableChangingLocation");
            if (options.Any(o => o.Name == "StartServiceAfterLoad"))
                Shown += (s, e) => Controller.StartService();
        }

        /// <summary>
        /// Closes this model and opens the one in the chosen folder.
        /// </summary>
        private void OpenOtherModel()
        {
            using (var dialog = new FolderBrowserDialog { Description = Translator.Tr("Folder containing the pluginconfig.xml file") })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Controller.ChangeModelPath(dialog.SelectedPath, false);
            }
        }

        public void AutomaticTrainingFinished(float? overallScore, float? testsetScore, bool userCanceled, bool graceful) => RefreshElements();

        public AutoMarkingOptions RequestAutoMarkThreshold(string fullPath, BravaRex.Image heatmap, AutoMarkingOptions currentOptions) => currentOptions;

        public ViewHeatmapState GetVisibleHeatmapState() => editor?.GetVisibleHeatmapState() ?? new ViewHeatmapState();

        public ViewImageState GetVisibleImageState() => editor?.GetVisibleImageState() ?? new ViewImageState();

        public void ReportAutomaticTrainingProblem(string errorMessage) => statisticsBox.AppendText(errorMessage + Environment.NewLine);

        public void CancelAutomaticTraining(bool userCanceled)
        {
        }

        public void AutomaticTrainingShowWindow()
        {
        }

        /// <summary>
        /// Opens the file's folder in the file manager; where the system has none, the path is shown instead.
        /// </summary>
        public void NavigateToFile(string path)
        {
            try
            {
                System.Diagnostics.Process.Start(Path.GetDirectoryName(path));
            }
            catch (System.ComponentModel.Win32Exception)
            {
                ShowMessageBox(new MessageBoxParameters { Title = Translator.Tr("Deep Learning Editor"), Header = Translator.Tr("Saved"), Message = path, Icon = MessageBoxIcon.Information });
            }
        }

        public void ParseWelcomeMessage(WelcomeMessage welcomeMessage) => serviceLabel.ToolTipText = welcomeMessage?.ToString();

        public void UpdateModelsList(List<ModelDescription> getModelsList)
        {
        }

        public SynchronizationContext GetSynchronizationContext() => SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();

        public void ShowMissingImagesNotification(bool anyImageIsMissing)
        {
            if (anyImageIsMissing)
                statisticsBox.Text = Translator.Tr("Some images are missing.") + Environment.NewLine + statisticsBox.Text;
        }

        public void ClearAnnotations() => editor?.ClearAnnotations();

        public void ClearAdditionalFilters()
        {
        }
        #endregion

        private static string Describe(object statistics)
        {
            if (statistics == null)
                return "";
            return string.Join(Environment.NewLine, statistics.GetType().GetProperties()
                .Where(p => p.PropertyType.IsValueType || p.PropertyType == typeof(string))
                .Select(p => p.Name + ": " + p.GetValue(statistics))) + Environment.NewLine;
        }

        private void SetTrainingLocked(bool locked)
        {
            foreach (var item in trainingLockedItems)
                item.Enabled = !locked;
        }

        /// <summary>
        /// Lists the elements that pass the filter, with their thumbnails, and selects the
        /// selected ones.
        /// </summary>
        private void RefreshElements()
        {
            if (model == null || SelectionManager == null)
                return;
            updatingSelection = true;
            elementsList.BeginUpdate();
            elementsList.Items.Clear();
            thumbnails.Images.Clear();
            foreach (var element in SelectionManager.FilteredElements.OfType<TrainingElement>())
            {
                if (element.ThumbnailImageBase != null)
                    thumbnails.Images.Add(element.FileName, new Bitmap(element.ThumbnailImage ?? element.ThumbnailImageBase));
                var item = new ListViewItem(new[]
                {
                    element.FriendlyFileName,
                    element.ActualClass?.Name ?? "",
                    element.TypeOfSet.ToString(),
                    element.Predicted?.Name ?? "",
                    element.Score?.ToString("F2") ?? ""
                })
                { Tag = element, ImageKey = element.FileName };
                elementsList.Items.Add(item);
                item.Selected = SelectionManager.SelectedElements.Contains(element);
            }

            elementsList.EndUpdate();
            var current = SelectionManager.CurrentElement as TrainingElement;
            classCombo.SelectedItem = current?.ActualClass;
            setCombo.SelectedItem = current?.TypeOfSet;
            updatingSelection = false;
        }

        private List<TrainingElement> SelectedListElements => elementsList.SelectedItems.Cast<ListViewItem>().Select(i => (TrainingElement)i.Tag).ToList();

        private void OnListSelectionChanged()
        {
            if (updatingSelection)
                return;
            var selected = SelectedListElements;
            if (selected.Count == 1)
                SelectElementRequested?.Invoke(selected[0], true);
            else if (selected.Count > 1)
                SelectMultipleElementsRequested?.Invoke(new HashSet<IElement>(selected));
        }

        private void ApplyClassToSelection()
        {
            if (!updatingSelection && classCombo.SelectedItem is TrainingClass trainingClass && SelectedListElements.Count > 0)
                ElementClassChangeRequested?.Invoke(SelectedListElements, trainingClass);
        }

        private void ApplySetToSelection()
        {
            if (!updatingSelection && setCombo.SelectedItem is TypeOfSet set && SelectedListElements.Count > 0)
                ElementTypeOfSetChangeRequested?.Invoke(SelectedListElements, set);
        }
    }
}
