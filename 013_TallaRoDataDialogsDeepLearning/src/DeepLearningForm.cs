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
        private readonly MenuStrip menuStrip = new MenuStrip();
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly ClassesComboBox classCombo = new ClassesComboBox { Width = 130 };
        private readonly ToolStripComboBox setCombo = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ElementsPresenterControl_DL elementsList = new ElementsPresenterControl_DL { Dock = DockStyle.Fill };
        private readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly TextBox statisticsBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly ToolStripStatusLabel serviceLabel = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel modelLabel = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel changesLabel = new ToolStripStatusLabel();
        private readonly ToolStripMenuItem versionsMenu = new ToolStripMenuItem(Translator.Tr("Versions"));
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

            var modelMenu = AddMenu(Translator.Tr("Model"));
            openModelButton = AddItem(modelMenu, Translator.Tr("Open model..."), OpenOtherModel, true);
            AddItem(modelMenu, Translator.Tr("Model details..."), () => ModelDetailsRequested?.Invoke(), false);
            modelMenu.DropDownItems.Add(versionsMenu);
            AddItem(modelMenu, Translator.Tr("Export project..."), () => ExportWholeProjectDataRequested?.Invoke(), false);
            AddItem(modelMenu, Translator.Tr("Save report..."), () => SaveTrainingReportRequested?.Invoke(), false);
            // The debug console opens only in trunk builds, so elsewhere its command is not offered.
            AddItem(modelMenu, Translator.Tr("Debug console"), () => DebugRequested?.Invoke(), false).Visible = VersionInformation.IsTrunk;
            modelMenu.DropDownItems.Add(new ToolStripSeparator());
            AddItem(modelMenu, Translator.Tr("Close"), Close, false);
            UpdateModelsList(new List<ModelDescription>());

            var imagesMenu = AddMenu(Translator.Tr("Images"));
            AddItem(imagesMenu, Translator.Tr("Add images..."), () => OpenAddImageDialogRequested?.Invoke(model?.CurrentClass), true);
            AddItem(imagesMenu, Translator.Tr("Remove selected"), () => RemoveElementsRequested?.Invoke(SelectionManager.SelectedElements.ToList()), true);
            imagesMenu.DropDownItems.Add(new ToolStripSeparator());
            AddItem(imagesMenu, Translator.Tr("Previous image"), () => PreviousElementSelectionRequested?.Invoke(), false);
            AddItem(imagesMenu, Translator.Tr("Next image"), () => NextElementSelectionRequested?.Invoke(), false);
            AddItem(imagesMenu, Translator.Tr("Redraw thumbnail"), () => RedrawingThumbnailsRequested?.Invoke(), false);
            AddItem(imagesMenu, Translator.Tr("Fix missing images..."), () => ChangeMultipleImagesPathsRequested?.Invoke(), true);

            var trainingMenu = AddMenu(Translator.Tr("Training"));
            AddItem(trainingMenu, Translator.Tr("Train"), () => TrainingStartRequested?.Invoke(new AdditionalTrainingOptions()), true);
            AddItem(trainingMenu, Translator.Tr("Continue training"), () => TrainingContinueRequested?.Invoke(new AdditionalTrainingOptions()), true);
            AddItem(trainingMenu, Translator.Tr("Infer all"), () => SolveAllElementsRequested?.Invoke(), true);
            AddItem(trainingMenu, Translator.Tr("Infer selected"), () => SolveSelectedElementsRequested?.Invoke(), true);
            AddItem(trainingMenu, Translator.Tr("Auto-assign sets"), () => AutoAssignSetsRequested?.Invoke(), true);

            AddButton(Translator.Tr("Add images..."), () => OpenAddImageDialogRequested?.Invoke(model?.CurrentClass), true);
            AddButton(Translator.Tr("Classes..."), () => Controller.OpenClassEditor(), true);
            toolStrip.Items.Add(new ToolStripLabel(Translator.Tr("Class") + ":"));
            toolStrip.Items.Add(new ToolStripControlHost(classCombo));
            toolStrip.Items.Add(new ToolStripLabel(Translator.Tr("Set") + ":"));
            toolStrip.Items.Add(setCombo);
            setCombo.Items.AddRange(new object[] { TypeOfSet.Training, TypeOfSet.Validation, TypeOfSet.Test });
            classCombo.SelectedIndexChanged += (s, e) => ApplyClassToSelection();
            setCombo.SelectedIndexChanged += (s, e) => ApplySetToSelection();
            AddButton(Translator.Tr("Remove"), () => RemoveElementsRequested?.Invoke(SelectionManager.SelectedElements.ToList()), true);
            toolStrip.Items.Add(new ToolStripSeparator());
            AddButton(Translator.Tr("Train"), () => TrainingStartRequested?.Invoke(new AdditionalTrainingOptions()), true);
            AddButton(Translator.Tr("Infer selected"), () => SolveSelectedElementsRequested?.Invoke(), true);
            AddButton(Translator.Tr("Infer all"), () => SolveAllElementsRequested?.Invoke(), true);

            // The thumbnail list asks for the changes of the images' selection, classes, sets,
            // paths and filters; they are the view's requests.
            elementsList.ChangeFilterRequested += f =>
            {
                if (!updatingSelection)
                    ChangeFilterRequested?.Invoke(f);
            };
            elementsList.SelectElementRequested += (e, select) => SelectElementRequested?.Invoke(e, select);
            elementsList.SelectMultipleElementsRequested += e => SelectMultipleElementsRequested?.Invoke(e);
            elementsList.ChangePathRequested += e => ChangePathRequested?.Invoke(e);
            elementsList.TransformPathsRequested += e => TransformPathsRequested?.Invoke(e);
            elementsList.FirstVisibleElementChanged += e => FirstVisibleElementChanged?.Invoke(e as TrainingElement);
            elementsList.ElementClassChangeRequested += (e, c) => ElementClassChangeRequested?.Invoke(e, c);
            elementsList.ElementTypeOfSetChangeRequested += (e, t) => ElementTypeOfSetChangeRequested?.Invoke(e, t);
            elementsList.OpenAddImagesDialogAndMarkRequested += c => OpenAddImageDialogRequested?.Invoke(c);
            elementsList.OpenAddImagesAndMasksDialogRequested += () => OpenAddImagesAndMasksDialogRequested?.Invoke();
            elementsList.ExportImagesAndMasksRequested += e => ExportImagesAndMasksRequested?.Invoke(e);
            elementsList.ImportDataFromFiles += () => ImportDataFromFilesRequested?.Invoke();
            elementsList.ImportDataFromFiles2 += () => ImportDataFromZillinRequested?.Invoke(null);
            elementsList.ExportToZillin += () => ExportDataToZillinRequested?.Invoke();
            elementsList.AdditionalFiltersRequested += f => AdditionalFilterRequested?.Invoke(f);
            elementsList.AdditionalFiltersChanged += f => AdditionalFilterChanged?.Invoke(f);
            elementsList.ReplaceMultipleImagesPathsRequested += () => ChangeMultipleImagesPathsRequested?.Invoke();
            elementsList.MissingImagePanelVisible = false;

            // The images' list on the left above the parameters and statistics; the current image's
            // editor takes the rest of the window.
            var left = new SplitContainer { Dock = DockStyle.Left, Width = 270, Orientation = Orientation.Horizontal, FixedPanel = FixedPanel.Panel2 };
            left.Panel1.Controls.Add(elementsList);
            var tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(Translator.Tr("Parameters"));
            tabs.TabPages.Add(Translator.Tr("Statistics"));
            tabs.TabPages[0].Controls.Add(propertyGrid);
            tabs.TabPages[1].Controls.Add(statisticsBox);
            left.Panel2.Controls.Add(tabs);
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
            status.Items.Add(modelLabel);
            status.Items.Add(changesLabel);

            Controls.Add(left);
            Controls.Add(toolStrip);
            Controls.Add(menuStrip);
            Controls.Add(status);
            MainMenuStrip = menuStrip;
            Load += (s, e) => left.SplitterDistance = left.Height - 260;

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

        private ToolStripMenuItem AddMenu(string text)
        {
            var menu = new ToolStripMenuItem(text);
            menuStrip.Items.Add(menu);
            return menu;
        }

        private ToolStripItem AddItem(ToolStripMenuItem menu, string text, Action action, bool lockedWhileTraining)
        {
            var item = menu.DropDownItems.Add(text, null, (s, e) => action());
            if (lockedWhileTraining)
                trainingLockedItems.Add(item);
            return item;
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

        public ISelectionManagerReadOnly SelectionManager
        {
            get { return elementsList.SelectionManager; }
            set { elementsList.SelectionManager = value; }
        }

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
        public IZillinImportDialog CreateZillinImportDialog() => new ZillinImportDialog();
        public IZillinExportDialog CreateZillinExportDialog() => new ZillinExportDialog();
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
            if (elementsList.Mode == TrainingMode.NotSet)
            {
                elementsList.ElementFactory = new ElementsPresenterControl_DL.DeepLearningViewElementFactory { TrainingMode = config.Mode };
                elementsList.Mode = config.Mode;
            }
            elementsList.HasValidationSet = config.UsesValidationSet;
            // The controller offers additional filters (actual and predicted classes) in these modes only.
            elementsList.AdditionalFiltersEnabled = config.Mode == TrainingMode.Classification || config.Mode == TrainingMode.Supervised;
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
            editor.OpenGridSearchClicked += () => Controller.ShowAutomaticTrainingWindow();
            if (editor is IClassManager classManager)
                classManager.SelectedClassChanged += name => model.ChangeClass(name);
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
                features.DisplayModeChanged += (s, e) => RegionViewModeChanged?.Invoke();
            }
            if (editor is IAnomalyDetectionEditor anomaly)
            {
                // The labels apply to the selected images (a null list); "and go next" moves on to the next image.
                anomaly.LabelAsGoodClicked += (s, e) => ElementClassChangeRequested?.Invoke(null, TrainingClass.TrueClass);
                anomaly.LabelAsBadClicked += (s, e) => ElementClassChangeRequested?.Invoke(null, TrainingClass.FalseClass);
                anomaly.LabelAsGoodAndGoNextRequested += () =>
                {
                    ElementClassChangeRequested?.Invoke(null, TrainingClass.TrueClass);
                    NextElementSelectionRequested?.Invoke();
                };
                anomaly.LabelAsBadAndGoNextRequested += () =>
                {
                    ElementClassChangeRequested?.Invoke(null, TrainingClass.FalseClass);
                    NextElementSelectionRequested?.Invoke();
                };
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
            // A model just opened has no current class yet; the controller makes the first one current.
            UpdateClasses(Math.Max(model.CurrentClassIndex, 0));
            RefreshElements();
        }

        public void OnConfigParametersChanged()
        {
            propertyGrid.SelectedObject = model?.GetPropertiesFacade();
        }

        public void UpdateClasses(int currentClass)
        {
            updatingSelection = true;
            classCombo.Items.Clear();
            classCombo.Items.AddRange(model.Classes.Select(c => (object)new ClassComboBoxItem(c.Name, c.AsColor)).ToArray());
            updatingSelection = false;
            elementsList.Classes = model.Classes;
            UpdateFilters();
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
            // Before the window has its handle the thumbnail thread cannot invoke it; the list
            // shows the thumbnails when it is first painted.
            if (!IsHandleCreated)
                return;
            if (InvokeRequired)
                BeginInvoke(() => ThumbnailUpdated(force));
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
                    ChangeModelPathRequested?.Invoke(dialog.SelectedPath);
            }
        }

        public void AutomaticTrainingFinished(float? overallScore, float? testsetScore, bool userCanceled, bool graceful)
        {
            RefreshElements();
            gridSearch?.ReportRowFinished(overallScore, testsetScore, userCanceled, graceful);
        }

        /// <summary>
        /// Shows the image with the heatmap's region at the chosen threshold and opening; null when
        /// the user cancels.
        /// </summary>
        public AutoMarkingOptions RequestAutoMarkThreshold(string fullPath, BravaRex.Image heatmap, AutoMarkingOptions currentOptions)
        {
            using (var selector = new AutoMarkThresholdSelector { Heatmap = heatmap, BackgroundPath = fullPath })
            {
                if (currentOptions != null)
                {
                    selector.Threshold = currentOptions.Threshold;
                    selector.Open = currentOptions.Open;
                }
                if (selector.ShowDialog(this) != DialogResult.OK)
                    return null;
                return new AutoMarkingOptions { Threshold = selector.Threshold, Open = selector.Open };
            }
        }

        public ViewHeatmapState GetVisibleHeatmapState() => editor?.GetVisibleHeatmapState() ?? new ViewHeatmapState();

        public ViewImageState GetVisibleImageState() => editor?.GetVisibleImageState() ?? new ViewImageState();

        public void ReportAutomaticTrainingProblem(string errorMessage)
        {
            statisticsBox.AppendText(errorMessage + Environment.NewLine);
            gridSearch?.ReportProblem(errorMessage);
        }

        public void CancelAutomaticTraining(bool userCanceled)
        {
            gridSearch?.CancelRun(userCanceled);
        }

        private GridSearchForm_DL gridSearch;

        /// <summary>
        /// The automatic training (grid search) window of this model, opened once; its rows train
        /// as the Train command does.
        /// </summary>
        public void AutomaticTrainingShowWindow()
        {
            if (gridSearch == null || gridSearch.IsDisposed)
            {
                gridSearch = new GridSearchForm_DL();
                gridSearch.Init(GetSynchronizationContext(), model);
                gridSearch.JoinController(Controller, options => TrainingStartRequested?.Invoke(options));
                gridSearch.OpenReportRequested += NavigateToFile;
                gridSearch.OpenModelRequested += path => ChangeModelPathRequested?.Invoke(path);
                gridSearch.Show(this);
            }
            gridSearch.Activate();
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

        /// <summary>
        /// The model's versions: the current one in the status bar, every one in the Versions menu,
        /// where a click opens the window that switches, compares and removes them.
        /// </summary>
        public void UpdateModelsList(List<ModelDescription> getModelsList)
        {
            var models = getModelsList ?? new List<ModelDescription>();
            var current = models.FirstOrDefault(m => m.IsCurrent);
            modelLabel.Text = current == null ? "" : Translator.Tr("Model") + ": " + current.Name;
            versionsMenu.DropDownItems.Clear();
            foreach (var description in models.OrderByDescending(m => m.Version))
            {
                var item = (ToolStripMenuItem)versionsMenu.DropDownItems.Add(description.Name + " (" + description.SaveDate.ToString("g") + ")", null, (s, e) => OpenVersionDetailsRequested?.Invoke());
                item.Checked = description.IsCurrent;
            }
            if (models.Any())
                versionsMenu.DropDownItems.Add(new ToolStripSeparator());
            versionsMenu.DropDownItems.Add(Translator.Tr("Manage versions..."), null, (s, e) => OpenVersionDetailsRequested?.Invoke());
        }

        public SynchronizationContext GetSynchronizationContext() => SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();

        public void ShowMissingImagesNotification(bool anyImageIsMissing) => elementsList.MissingImagePanelVisible = anyImageIsMissing;

        public void ClearAnnotations() => editor?.ClearAnnotations();

        public void ClearAdditionalFilters() => elementsList.ClearAdditionalFilters(false);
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
        /// Redraws the thumbnails of the elements that pass the filter and shows the current
        /// one's class and set.
        /// </summary>
        private void RefreshElements()
        {
            if (model == null || SelectionManager == null)
                return;
            updatingSelection = true;
            elementsList.UpdateContents();
            var current = SelectionManager.CurrentElement as TrainingElement;
            int classIndex = current == null ? -1 : model.Classes.FindIndex(c => c.Name == current.ActualClass?.Name);
            classCombo.SelectedIndex = classIndex < classCombo.Items.Count ? classIndex : -1;
            setCombo.SelectedItem = current?.TypeOfSet;
            updatingSelection = false;
        }

        /// <summary>
        /// The filter box offers every image, the model's filters and the images of each class;
        /// the chosen entry stays chosen while it is offered.
        /// </summary>
        private void UpdateFilters()
        {
            string chosen = elementsList.SelectedFilter?.Name;
            updatingSelection = true;
            elementsList.Filters.Clear();
            elementsList.Filters.Add(new FilterComboBoxItem(Translator.Tr("All images"), null));
            foreach (var filter in model.Filters)
                elementsList.Filters.Add(new ElementsPresenterControl_DL.FilterComboBoxItem_DL(filter.Name, e => e != null && filter.Filter(e)));
            foreach (var name in model.Classes.Select(c => c.Name))
                elementsList.Filters.Add(new ElementsPresenterControl_DL.FilterComboBoxItem_DL(Translator.Tr("Class") + ": " + name, e => e?.ActualClass?.Name == name));
            var item = elementsList.Filters.Cast<FilterComboBoxItem>().FirstOrDefault(f => f.Name == chosen);
            elementsList.SelectedFilter = item ?? (FilterComboBoxItem)elementsList.Filters[0];
            updatingSelection = false;
            if (chosen != null && item == null)
                ChangeFilterRequested?.Invoke(null);
        }

        private void ApplyClassToSelection()
        {
            if (!updatingSelection && classCombo.SelectedIndex >= 0 && elementsList.SelectedElements.Count > 0)
                ElementClassChangeRequested?.Invoke(elementsList.SelectedElements, model.Classes[classCombo.SelectedIndex]);
        }

        private void ApplySetToSelection()
        {
            if (!updatingSelection && setCombo.SelectedItem is TypeOfSet set && elementsList.SelectedElements.Count > 0)
                ElementTypeOfSetChangeRequested?.Invoke(elementsList.SelectedElements, set);
        }
    }
}
