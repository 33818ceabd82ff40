/*
 * Provides the image-sample editor for a feature-detection training dialog, built on
 * SampleEditorBase, where the MaskingFeatures tab is for painting class masks and the Results tab
 * shows a per-class heatmap with statistics. The constructor builds the extra toolstrip items,
 * registers each with VisibilityManager for the tabs it belongs to, and hooks canvas mouse and
 * paint handlers. Toolbar actions are turned into events (import, export, class editor, commits,
 * class changes) for the host to handle, and the host pushes data back through
 * UpdateGeneralStatistics, ShowElementStatistics and ShowSpecificSettings. Threshold changes from
 * the confusion-matrix control are sent as algorithm settings, and a short one-shot timer then
 * requests a fresh heatmap. PatchPresenter and GridPresenter draw a patch-size indicator over the
 * canvas, and their size is kept equal through PatchSize.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TallaRo.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Controls.SampleEditor;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.Tools;
using BravaRex;
using ZENLEVIO.Controls;
using DeepLearningResources = TallaRo.Data.Dialogs.DeepLearning.Properties.Resources;
using Size = System.Drawing.Size;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal sealed class DetectFeaturesEditor : SampleEditorBase, IDetectFeaturesEditor, IEditorWithClassSelection, ISamplesEditor, IClassManager
    {
        /// <summary>
        /// Choices of patchSizeIndicatorSelector: Cell shows patchPresenter, Grid shows
        /// gridPresenter, and None shows neither (see UpdatePatchIndicatorVisibility).
        /// </summary>
        private enum PatchSizeIndicatorType
        {
            None,
            Cell,
            Grid
        }
        public event EventHandler ClassesEditorButtonPressed;
        public event EventHandler DisplayModeChanged;
        public event Action ImportButtonClicked;
        public event Action<ExportSelectionType> ExportButtonClicked;
        public event Action ToolChangeCommitted;
        /// <summary>
        /// Starts with an empty handler, so classSelector_ClassChanged can raise it without a null
        /// check.
        /// </summary>
        public event Action<string> SelectedClassChanged = (_) => { };

        /// <summary>
        /// Whether the last general statistics reported a single class; UpdateGeneralStatistics
        /// rebuilds the display-mode list only when this flips.
        /// </summary>
        private bool singleClass = true;
        private CyclicValueSelector<DisplayModes> displayModeSelector;
        private DisplayModes currentDisplayMode;
        private ToolStripButton maskClear;
        private SampleEditorBase.ToolStripImageSeparator classesEditSeparator;
        private ToolStripLabel classesLabel;
        private SampleEditorBase.ToolStripImageSeparator classesEditSeparator2;
        /// <summary>
        /// While true, canvas commits are not forwarded as ToolChangeCommitted.
        /// </summary>
        private bool ignoreRegionChanges;
        /// <summary>
        /// Set only around the programmatic selection in UpdateGeneralStatistics, so filling the
        /// combo does not trigger a heatmap request.
        /// </summary>
        private bool disableClassChangeEvent;
        /// <summary>
        /// One-shot delay for heatmap refreshes after threshold changes: the Tick handler stops it
        /// before requesting, so each start yields exactly one request.
        /// </summary>
        private Timer timer;

        private ToolStripButton maskImport;
        private ToolStripLabel maskLabel;
        private ToolStripButton maskExportButton;
        private ClassesToolStripComboBox trainedClassesCombo;

        private readonly PatchPresenter patchPresenter;
        private readonly GridPresenter gridPresenter;
        private CyclicValueSelector<PatchSizeIndicatorType> patchSizeIndicatorSelector;
        private ToolStripButton showConturs;

        /// <summary>
        /// One contour list per trained class, indexed by trainedClassesCombo.SelectedIndex; owned
        /// here and disposed when replaced or when the editor is disposed.
        /// </summary>
        private List<SafeList<Path>> masksContours;

        private SupervisedStatisticsControl confusionMatrixControl;

        /// <summary>
        /// External switch that hides both patch indicators whatever the selector shows.
        /// </summary>
        private bool patchIndicatorVisible = true;
        /// <summary>
        /// Last user-chosen state of topShowHeatmap, reapplied when the Results tab is shown.
        /// </summary>
        private bool heatmapVisible = true;

        /// <summary>
        /// Reads from patchPresenter but writes to both presenters, so the cell and grid indicators
        /// always use the same size.
        /// </summary>
        [DefaultValue(0)]
        [Browsable(false)]
        public int PatchSize
        {
            get
            {
                return patchPresenter.Size;
            }
            set
            {
                patchPresenter.Size = value;
                gridPresenter.Size = value;
                canvas.Invalidate();
            }
        }

        public bool PatchSizeIndicatorVisible
        {
            get
            {
                return patchIndicatorVisible;
            }
            set
            {
                patchIndicatorVisible = value;
                UpdatePatchIndicatorVisibility();
            }
        }

        /// <summary>
        /// The DefaultValue attribute only informs the designer; the property itself starts at 0
        /// until ShowSpecificSettings or the confusion-matrix control sets it.
        /// </summary>
        [DefaultValue(128)]
        [Browsable(false)]
        public int Threshold { get; set; }

        [Browsable(false)]
        public int Tolerance { get; set; }

        /// <summary>
        /// The call order matters: InitializeComponent creates confusionMatrixControl before
        /// PrepareStatistics subscribes to it, and PrepareViewTools creates the selectors and
        /// showConturs that PrepareClasses then registers with VisibilityManager and that the lines
        /// after it make visible.
        /// </summary>
        public DetectFeaturesEditor()
            : base()
        {
            InitializeComponent();

            // The ROI selector button takes the same position and size as the edit tool button.
            roiSelectorButton.Location = editToolButton.Location;
            roiSelectorButton.Size = editToolButton.Size;

            shapesManager.SuspendUndoChanges();

            patchPresenter = new PatchPresenter(canvas);
            gridPresenter = new GridPresenter(canvas);

            UsesHeatmap = true;
            UsesClassSelectorPanel = true;

            PrepareTopTools();

            PrepareViewTools();
            PrepareClasses();
            PrepareStatistics();

            canvas.ChangesCommitted += OnToolChangeCommitted;
            classesEditSeparator.Visible = true;
            classesEditSeparator2.Visible = true;
            displayModeSelector.Visible = true;
            topLabel.Visible = true;
            leftPanel.Visible = true;
            CurrentTab = Tab.MaskingFeatures;

            PrepareThreeTabs(Translator.Tr("Labeling Features"), DeepLearningResources.classes_tool, Tab.MaskingFeatures);
            MoveResultsToEnd();

            UpdateColorSwitchSize();
            // The patch presenter follows the cursor over the canvas; MaskVisibility is chained
            // after it in MouseUpChain and returns early when an earlier handler has already set
            // handled.
            canvas.MouseMove += patchPresenter.MouseMove;
            canvas.LostFocus += patchPresenter.LostFocus;
            canvas.MouseUpChain += patchPresenter.MouseUpChain;
            canvas.MouseUpChain += MaskVisibility;

            var description = new System.Text.StringBuilder();
            description.AppendLine(Translator.Tr("Indicator shows the selected patch size."));
            description.AppendLine();
            description.AppendLine(Translator.Tr("For the best results please select such size to cover\nboth a feature and the background."));
            patchPresenter.Tooltip = description.ToString();

            LayersVisible = false;

            Retranslate();

            // A 30 ms delay: threshold changes inside that window after the first one are covered
            // by the same refresh.
            timer = new Timer();
            timer.Interval = 30;
            timer.Tick += (sender, args) =>
                          {
                              timer.Stop();
                              RequestTrainedHeatmap();
                          };

            // Only user clicks update heatmapVisible, which OnTabChanged uses when entering
            // Results.
            topShowHeatmap.Click += (sender, args) =>
                                   {
                                       heatmapVisible = topShowHeatmap.Checked;
                                   };
        }

        private void Retranslate()
        {
            resultsLabel.Text = Translator.Tr("Results Analysis");
        }

        /// <summary>
        /// Forwards canvas commits to the host unless ignoreRegionChanges is set.
        /// </summary>
        private void OnToolChangeCommitted(CommitSource source)
        {
            if (ignoreRegionChanges)
                return;
            if (ToolChangeCommitted != null)
                ToolChangeCommitted();
        }

        /// <summary>
        /// Appends the class label and trained-class combo (Results tab), then the mask label and
        /// Import, Export and Clear buttons (MaskingFeatures tab), and registers each item with
        /// VisibilityManager so tab switches show only the relevant ones.
        /// </summary>
        private void PrepareClasses()
        {
            classesEditSeparator2 = new ToolStripImageSeparator();

            classesLabel = new ToolStripLabel()
                                     {
                                         Text = Translator.Tr("Current class") + ":"
                                     };

            trainedClassesCombo = new ClassesToolStripComboBox
                                              {
                                                  Size = HighDPIHelper.Rescale(new Size(100, 28)),
                                              };
            // Picking another trained class on the Results tab repaints with that class's heatmap.
            trainedClassesCombo.SelectedIndexChanged += (sender, args) =>
                                                        {
                                                            if (disableClassChangeEvent)
                                                                return;
                                                            RequestTrainedHeatmap();
                                                        };
            trainedClassesCombo.Visible = false;

            toolStrip.Items.Add(classesEditSeparator2);
            toolStrip.Items.Add(classesLabel);
            toolStrip.Items.Add(trainedClassesCombo);

            classesEditSeparator = new ToolStripImageSeparator();

            toolStrip.Items.Add(classesEditSeparator);
            maskLabel = new ToolStripLabel(Translator.Tr("Mask") + ":");
            toolStrip.Items.Add(maskLabel);

            maskImport = new ToolStripButton();
            maskImport.Text = Translator.Tr("Import");
            maskImport.ToolTipText = Translator.Tr("Import mask from an image file...");
            maskImport.Image = DeepLearningResources.import;
            maskImport.Click += (sender, args) =>
                                {
                                    if (ImportButtonClicked != null)
                                        ImportButtonClicked();
                                };
            toolStrip.Items.Add(maskImport);

            maskExportButton = new ToolStripButton();
            maskExportButton.Text = Translator.Tr("Export");
            maskExportButton.Image = DeepLearningResources.export;
            maskExportButton.ToolTipText = Translator.Tr("Export mask to an image file...");
            maskExportButton.Click += (sender, args) =>
                                      {
                                          if (ExportButtonClicked != null)
                                              ExportButtonClicked(ExportSelectionType.All);
                                      };
            toolStrip.Items.Add(maskExportButton);

            maskClear = new ToolStripButton();
            maskClear.Text = Translator.Tr("Clear");
            maskClear.ToolTipText = Translator.Tr("Remove mask from the selected image.");
            maskClear.Image = DeepLearningResources.clear;
            // Saves the active tool and resets to the default one before clearing the region,
            // records the cleared state with PushUndoableChange, reports the data change and
            // commit, and then puts the saved tool back.
            maskClear.Click += (sender, args) =>
                               {
                                   var tool = canvas.CurrentTool;
                                   ResetToolToDefault();
                                   Invalidate();
                                   ClearRegion();
                                   canvas.PushUndoableChange();
                                   OnRegionEditorDataChanged();
                                   if (ToolChangeCommitted != null)
                                       ToolChangeCommitted();
                                   RestoreTool(tool);
                               };
            toolStrip.Items.Add(maskClear);

            InitAutoAdvancedLabelButton(Tab.MaskingFeatures);
            InitAutoAssignSetsButton(Tab.MaskingFeatures);

            VisibilityManager.AddItem(trainedClassesCombo, Tab.Results, false);
            VisibilityManager.AddItem(classesEditSeparator, Tab.MaskingFeatures, false);
            VisibilityManager.AddItem(classesEditSeparator2, Tab.Results, false);
            VisibilityManager.AddItem(classesLabel, Tab.Results, false);

            VisibilityManager.AddItem(maskLabel, Tab.MaskingFeatures, false);
            VisibilityManager.AddItem(maskImport, Tab.MaskingFeatures, false);
            VisibilityManager.AddItem(autoLabelButton, Tab.MaskingFeatures, false);
            VisibilityManager.AddItem(maskExportButton, Tab.MaskingFeatures, false);
            VisibilityManager.AddItem(maskClear, Tab.MaskingFeatures, false);

            // The tab flags are combined, so the patch indicator selector appears on the ROI,
            // Results and MaskingFeatures tabs.
            VisibilityManager.AddItem(patchSizeIndicatorSelector, Tab.Roi | Tab.Results | Tab.MaskingFeatures, false);

            VisibilityManager.AddItem(displayModeSelector, Tab.MaskingFeatures, false);
            VisibilityManager.AddItem(showConturs, Tab.Results, false);
        }

        /// <summary>
        /// Both the threshold and the tolerance from the confusion-matrix control are sent to the
        /// host as algorithm settings.
        /// </summary>
        private void PrepareStatistics()
        {
            confusionMatrixControl.ThresholdChanged += (t) => UpdateThreshold(t);
            confusionMatrixControl.ToleranceChanged += (t) => UpdateTolerance(t);
        }

        /// <summary>
        /// Builds a new settings object carrying the current Threshold and Tolerance together and
        /// passes it to the base request.
        /// </summary>
        private void UpdateAlgorithmSpecificSettings()
        {
            var s = new SupervisedAlgorithmSpecificSettings();
            s.Threshold = Threshold;
            s.Tolerance = Tolerance;

            OnUpdateAlgorithmSpecificSettingsRequested(s);
        }

        /// <summary>
        /// The timer is started only when idle, so a run of threshold changes causes one heatmap
        /// request, 30 ms after the first change of the run.
        /// </summary>
        private void UpdateThreshold(int t)
        {
            Threshold = t;
            UpdateAlgorithmSpecificSettings();
            if (!timer.Enabled)
                timer.Start();
        }

        /// <summary>
        /// Unlike the threshold, a tolerance change sends settings but schedules no heatmap
        /// refresh.
        /// </summary>
        private void UpdateTolerance(int tolerance)
        {
            Tolerance = tolerance;
            UpdateAlgorithmSpecificSettings();
        }

        /// <summary>
        /// Asks the host to refresh the view data, then repaints the canvas.
        /// </summary>
        private void RequestTrainedHeatmap()
        {
            OnUpdateViewRequested();
            canvas.Invalidate();
        }


        /// <summary>
        /// Write-only switch that enables or disables the mask import, export, clear and auto-label
        /// buttons together.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        private bool LayerToolsEnabled
        {
            set
            {
                maskImport.Enabled = value;
                maskExportButton.Enabled = value;

                maskClear.Enabled = value;
                autoLabelButton.Enabled = value;
            }
        }

        /// <summary>
        /// Drawing tools are enabled only with an element selected, on the MaskingFeatures tab, and
        /// with a mode other than NoClasses; for example, choosing NoClasses while labeling
        /// disables them.
        /// </summary>
        protected override void UpdateToolsPanelState()
        {
            bool maskToolsEnabled = CurrentTab == Tab.MaskingFeatures && DisplayMode != DisplayModes.NoClasses;
            bool enabled = IsAnyElementSelected && maskToolsEnabled;
            SetToolsPanelEnabled(enabled);
        }

        /// <summary>
        /// Mask buttons also need the selected element to belong to the data set, while the
        /// display-mode selector only needs a selection on the labeling tab.
        /// </summary>
        public override void OnElementChanged()
        {
            base.OnElementChanged();
            LayerToolsEnabled = IsAnyElementSelected && IsAnyElementInDataSet;
            displayModeSelector.Enabled = CurrentTab == Tab.MaskingFeatures && IsAnyElementSelected;

            UpdatePatchIndicatorSelectorVisibility();
        }

        private void UpdatePatchIndicatorSelectorVisibility()
        {
            patchSizeIndicatorSelector.Enabled = IsAnyElementSelected && patchIndicatorVisible;
        }

        /// <summary>
        /// Setter that keeps the selector, tool panel, layer visibility and undo history in step
        /// with the chosen mode.
        /// </summary>
        [DefaultValue(DisplayModes.SingleClass)]
        [Browsable(false)]
        private DisplayModes DisplayMode
        {
            get
            {
                return currentDisplayMode;
            }
            set
            {
                // The equality check stops re-entry, because the selector's ValueChanged handler
                // assigns this property and the setter calls SetIndex on that same selector.
                if (currentDisplayMode == value)
                    return;

                currentDisplayMode = value;
                displayModeSelector.SetIndex(value);

                // Showing no classes while labeling would leave a drawing tool active on a hidden
                // layer, so the tool is reset first.
                if (value == DisplayModes.NoClasses && CurrentTab == Tab.MaskingFeatures)
                    ResetToolToDefault();

                UpdateToolsPanelState();
                if (DisplayModeChanged != null)
                    DisplayModeChanged(this, EventArgs.Empty);

                // The All classes mode shows every class layer, and only NoClasses hides the
                // region layer being edited.
                LayersVisible = (value == DisplayModes.AllClasses);
                RegionLayerVisible = !(value == DisplayModes.NoClasses);

                // Undo history is cleared whenever class masks become visible again.
                if (DisplayMode != DisplayModes.NoClasses)
                    ClearHistory();
            }
        }

        /// <summary>
        /// Leaving the labeling tab forces NoClasses, which disables editing; entering it restores
        /// SingleClass and the region layer.
        /// </summary>
        protected override void OnTabChanged(Tab newTab)
        {
            ClearHistory();

            if (CurrentTab != Tab.MaskingFeatures)
                DisplayMode = DisplayModes.NoClasses;
            else
            {
                DisplayMode = DisplayModes.SingleClass;
                RegionLayerVisible = true;
                UpdateToolsPanelState();
            }

            // On entering the labeling tab with an element selected, the brush becomes the active
            // tool.
            if (newTab == Tab.MaskingFeatures && IsAnyElementSelected)
            {
                DeactivateCurrentTool();
                canvas.CurrentTool = brushToolButton.Tool;
                brushToolButton.PerformClick();
            }

            // Undo and redo apply only to mask editing, so they are disabled on other tabs.
            if (newTab != Tab.MaskingFeatures)
            {
                undoButton.Enabled = false;
                redoButton.Enabled = false;
            }

            if (newTab == Tab.MaskingFeatures)
                classesLabel.Text = Translator.Tr("Class") + ":";
            else
                classesLabel.Text = Translator.Tr("Heatmap") + ":";

            displayModeSelector.Enabled = newTab == Tab.MaskingFeatures && IsAnyElementInDataSet;

            showConturs.Enabled = newTab == Tab.Results;
            // On Results, the heatmap reappears only if the user last left it on and an element is
            // selected.
            if (newTab == Tab.Results)
            {
                SetHeatmapVisibility(heatmapVisible && IsAnyElementSelected);
            }
        }

        /// <summary>
        /// Builds the patch indicator and display-mode selectors and the Labels contour button,
        /// then inserts them into the existing toolstrip.
        /// </summary>
        private void PrepareViewTools()
        {
            //Patch size indicators
            patchSizeIndicatorSelector = new CyclicValueSelector<PatchSizeIndicatorType>();
            patchSizeIndicatorSelector.ToolTipText = Translator.Tr("Click to change to the next patch size indicator.");
            patchSizeIndicatorSelector.Add(Translator.Tr("Cell"), DeepLearningResources.indicator_cell, PatchSizeIndicatorType.Cell);
            patchSizeIndicatorSelector.Add(Translator.Tr("Grid"), DeepLearningResources.indicator_table, PatchSizeIndicatorType.Grid);
            patchSizeIndicatorSelector.Add(Translator.Tr("None"), DeepLearningResources.none_icon, PatchSizeIndicatorType.None);
            patchSizeIndicatorSelector.SetIndex(PatchSizeIndicatorType.Cell);
            patchSizeIndicatorSelector.ValueChanged += UpdatePatchIndicatorVisibility;
            patchSizeIndicatorSelector.AutoSize = false;
            patchSizeIndicatorSelector.Size = HighDPIHelper.Rescale(new Size(80, 28));
            patchSizeIndicatorSelector.AdjustSizeToContent();

            showConturs = new ToolStripButton();
            showConturs.Text = Translator.Tr("Labels");
            showConturs.CheckOnClick = true;
            showConturs.Image = DeepLearningResources.heatmap_contour;
            showConturs.ToolTipText = Translator.Tr("Show contours of the labels used for training.");
            // Checking Labels also turns the heatmap on; unchecking it only repaints and leaves
            // the heatmap as it was.
            showConturs.Click += (o, a) =>
                                 {
                                     if (showConturs.Checked)
                                     {
                                         SetHeatmapVisibility(true);
                                     }
                                     canvas.Invalidate();
                                 };

            //Display mode
            displayModeSelector = new CyclicValueSelector<DisplayModes>();
            displayModeSelector.ToolTipText = Translator.Tr("Click to change to next display mode.");

            // Starts without the All classes option, which UpdateGeneralStatistics adds once more
            // than one class is reported.
            UpdateViewDisplayModes(false);

            displayModeSelector.SetIndex(DisplayModes.SingleClass);
            displayModeSelector.ValueChanged += () => { DisplayMode = displayModeSelector.Value; };
            displayModeSelector.Size = HighDPIHelper.Rescale(new Size(110, 28));
            displayModeSelector.AutoSize = false;
            displayModeSelector.AdjustSizeToContent();

            // Both selectors are inserted at the same index, so the one inserted second ends up
            // first: topShowPreprocessing, then the patch indicator, then the display mode.
            int index = toolStrip.Items.IndexOf(topShowPreprocessing) + 1;
            //Display mode
            toolStrip.Items.Insert(index, displayModeSelector);
            //Patch size indicators
            toolStrip.Items.Insert(index, patchSizeIndicatorSelector);

            //Results tab
            index = toolStrip.Items.IndexOf(topShowHeatmap) + 1;
            toolStrip.Items.Insert(index, showConturs);

        }

        /// <summary>
        /// For example, with patchIndicatorVisible true and Grid selected, only the grid is drawn;
        /// with patchIndicatorVisible false, both presenters are hidden whatever is selected.
        /// </summary>
        private void UpdatePatchIndicatorVisibility()
        {
            UpdatePatchIndicatorSelectorVisibility();
            gridPresenter.Visible = patchIndicatorVisible && patchSizeIndicatorSelector.Value == PatchSizeIndicatorType.Grid;
            patchPresenter.Visible = patchIndicatorVisible && patchSizeIndicatorSelector.Value == PatchSizeIndicatorType.Cell;
            canvas.Invalidate();
        }

        /// <summary>
        /// Rebuilds the cycle order as Single class, then All classes only if there are several
        /// classes, then No classes.
        /// </summary>
        private void UpdateViewDisplayModes(bool hasMultipleClass)
        {
            displayModeSelector.Clear();
            displayModeSelector.Add(Translator.Tr("Single class"), DeepLearningResources.select_single, DisplayModes.SingleClass);
            if (hasMultipleClass)
                displayModeSelector.Add(Translator.Tr("All classes"), DeepLearningResources.select_multiple, DisplayModes.AllClasses);
            displayModeSelector.Add(Translator.Tr("No classes"), DeepLearningResources.select_none, DisplayModes.NoClasses);
        }

        /// <summary>
        /// Contours for the class chosen in the combo are drawn over the base painting only on
        /// Results, with an element selected, a non-empty heatmap and Labels checked; the
        /// presenters paint last so the indicator sits on top.
        /// </summary>
        protected override void CanvasOnPaint(object sender, PaintEventArgs paintEventArgs)
        {
            base.CanvasOnPaint(sender, paintEventArgs);
            if (IsAnyElementSelected && CurrentTab == Tab.Results && masksContours != null)
                if (!heatmapLayer.Empty && showConturs.Checked && trainedClassesCombo.SelectedIndex != -1)
                {
                    // Assumes masksContours follows the same order as the trained classes listed
                    // in the combo.
                    var path = masksContours[trainedClassesCombo.SelectedIndex];
                    foreach (var c in path)
                    {
                        DrawPath(paintEventArgs.Graphics, c, 1, 1);
                    }
                }
            patchPresenter.Paint(paintEventArgs);
            gridPresenter.Paint(paintEventArgs);
        }

        /// <summary>
        /// Does not remove any classes; when invalidate is set it only refreshes the tool panel
        /// state and disables the colour switch and class selector.
        /// </summary>
        public void ClearClasses(bool invalidate)
        {
            if (invalidate)
            {
                UpdateToolsPanelState();
                colorSwitch.Enabled = false;
                classSelector.Enabled = false;
            }
        }

        public void AddClasses(IEnumerable<TrainingClass> classesToAdd)
        {
            classSelector.AddClasses(classesToAdd);
        }

        /// <summary>
        /// Re-enables the canvas and colour switch that ClearClasses may have disabled before
        /// selecting the class.
        /// </summary>
        public void SelectClass(int no)
        {
            canvas.Enabled = true;
            UpdateToolsPanelState();
            colorSwitch.Enabled = true;
            classSelector.SelectClassByIndex(no);
        }

        protected override void ClearEditor()
        {
            base.ClearEditor();
            ClearRegion();
            ResetToolToDefault();
        }

        /// <summary>
        /// Does nothing if the selector refuses the index; otherwise it raises the commit while the
        /// old class is still selected, then switches class and restores the previous tool.
        /// </summary>
        public void TrySelectClass(int index)
        {
            if (!classSelector.CanSelectClass(index))
                return;
            var tool = canvas.CurrentTool;
            if (ToolChangeCommitted != null)
                ToolChangeCommitted();
            DeactivateCurrentTool();
            classSelector.SelectClassByIndex(index);
            RestoreTool(tool);
        }

        /// <summary>
        /// Ignores statistics of any other type. The display modes are rebuilt only on a change of
        /// class count: going above 1 adds All classes, and dropping back to exactly 1 moves the
        /// selector to SingleClass before that option is removed. A count of 0 leaves the modes
        /// alone.
        /// </summary>
        public void UpdateGeneralStatistics(GeneralStatistics statistics)
        {
            var s = statistics as SupervisedGeneralStatistics;
            if (s == null)
                return;
            if (singleClass && s.ClassesCount > 1)
            {
                singleClass = false;
                UpdateViewDisplayModes(!singleClass);
            }
            else if (!singleClass && s.ClassesCount == 1)
            {
                displayModeSelector.SetIndex(DisplayModes.SingleClass);
                singleClass = true;
                UpdateViewDisplayModes(!singleClass);
            }


            // The combo is refilled from the trained classes and the first one is selected with
            // the change event suppressed, so no heatmap is requested here.
            trainedClassesCombo.Items.Clear();
            foreach (var c in s.TrainedClasses)
                trainedClassesCombo.Items.Add(new ClassComboBoxItem(c.Name, c.AsColor));
            if (trainedClassesCombo.Items.Count > 0)
            {
                disableClassChangeEvent = true;
                trainedClassesCombo.SelectedIndex = 0;
                disableClassChangeEvent = false;
            }

            confusionMatrixControl.SetWholeSet(s.ConfusionMatrix);
            confusionMatrixControl.SetTraining(s.TestSetConfusionMatrix);
            confusionMatrixControl.SetRocPoints(s.AllROCPoints, s.TestROCPoints);
        }

        /// <summary>
        /// Non-supervised statistics are ignored completely, including the base handling; the
        /// previous contours are disposed before the new list is taken over.
        /// </summary>
        public override void ShowElementStatistics(ElementStatistics elementStatistics)
        {
            var s = elementStatistics as SupervisedElementStatistics;
            if (s == null)
                return;

            base.ShowElementStatistics(elementStatistics);
            if (masksContours != null)
                foreach (var c in masksContours) c.Dispose();
            masksContours = s.Contours;

            if (s.ConfusionTable != null)
                confusionMatrixControl.SetCurrent(s.ConfusionTable);
        }

        /// <summary>
        /// Copies the values into the properties directly and shows them, with the best thresholds
        /// for the whole set and the test set, in the statistics control.
        /// </summary>
        public void ShowSpecificSettings(AlgorithmSpecificSettings s)
        {
            var contourSettings = s as SupervisedAlgorithmSpecificSettings;
            if (contourSettings == null)
                return;
            Threshold = contourSettings.Threshold;
            Tolerance = contourSettings.Tolerance;
            confusionMatrixControl.SetThreshold(contourSettings.Threshold);
            confusionMatrixControl.SetTolerance(contourSettings.Tolerance);
            confusionMatrixControl.SetBestThreshold(contourSettings.BestThresholdAll, contourSettings.BestThresholdTest);
        }

        /// <summary>
        /// The heatmap is requested before the base switches to Results.
        /// </summary>
        protected override void OnBeforeTabChanged(Tab newTab)
        {
            if (newTab == Tab.Results)
                RequestTrainedHeatmap();
            base.OnBeforeTabChanged(newTab);
        }

        /// <summary>
        /// With no trained class selected it returns a default state; otherwise the state carries
        /// the combo index.
        /// </summary>
        public override ViewHeatmapState GetVisibleHeatmapState()
        {
            if (trainedClassesCombo.SelectedIndex == -1)
                return new ViewHeatmapState();
            return new ViewHeatmapState
                   {
                       Index = trainedClassesCombo.SelectedIndex
                   };
        }

        /// <summary>
        /// The active tool is reset before the host opens the class editor.
        /// </summary>
        protected override void classSelector_ClassesEditorButtonPressed(object sender, EventArgs e)
        {
            ResetToolToDefault();
            if (ClassesEditorButtonPressed != null)
                ClassesEditorButtonPressed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Ends editing with the old class, makes the layer colour follow the new class, and clears
        /// undo history so earlier steps are not replayed on the new class.
        /// </summary>
        protected override void classSelector_ClassChanged(string name, Color color)
        {
            ClearEditingTool();
            LayerColor = color;
            ClearHistory();
            SelectedClassChanged(name);
        }

        /// <summary>
        /// Disposes the presenters, any held contours and the timer before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            gridPresenter.Dispose();
            patchPresenter.Dispose();
            if (masksContours != null)
                foreach (var c in masksContours) c.Dispose();
            timer.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.confusionMatrixControl = new TallaRo.Data.Dialogs.DeepLearning.Controls.SupervisedStatisticsControl();
            this.toolsContainer.ContentPanel.SuspendLayout();
            this.toolsContainer.SuspendLayout();
            this.toolsPanel.SuspendLayout();
            this.canvasHolder.SuspendLayout();
            this.leftPanel.SuspendLayout();
            this.confusionMatrixControl.SuspendLayout();
            this.classificationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolsContainer.ContentPanel
            // 
            this.toolsContainer.ContentPanel.Size = new System.Drawing.Size(800, 523);
            // 
            // classificationPanel
            // 
            this.classificationPanel.Controls.Add(this.confusionMatrixControl);
            this.classificationPanel.Controls.Add(this.headerStrip);
            // 
            // confusionMatrixControl
            // 
            this.confusionMatrixControl.Location = new System.Drawing.Point(0, 45);
            this.confusionMatrixControl.Name = "confusionMatrixControl";
            this.confusionMatrixControl.Dock = DockStyle.Fill;
            this.confusionMatrixControl.TabIndex = 3;
            this.confusionMatrixControl.Size = new System.Drawing.Size(307, 506);
            // 
            // DetectFeaturesEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DetectFeaturesEditor";
            this.StatusBarVisible = false;
            this.toolsContainer.ContentPanel.ResumeLayout(false);
            this.toolsContainer.ResumeLayout(false);
            this.toolsContainer.PerformLayout();
            this.toolsPanel.ResumeLayout(false);
            this.canvasHolder.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            this.confusionMatrixControl.ResumeLayout(false);
            this.classificationPanel.ResumeLayout(false);
            this.classificationPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The explicit ISamplesEditor members forward to the base members of the same name.
        /// </summary>
        Color ISamplesEditor.LayerColor
        {
            get { return base.LayerColor; }
            set { base.LayerColor = value; }
        }

        void ISamplesEditor.Invalidate()
        {
            Invalidate();
        }

        bool ISamplesEditor.Focus()
        {
            return Focus();
        }

        /// <summary>
        /// On Results, a left click on the canvas with an element selected toggles the heatmap
        /// checkbox and marks the click handled; clicks that are already handled are ignored.
        /// </summary>
        void MaskVisibility(object sender, System.Windows.Forms.MouseEventArgs args, ref bool handled)
        {
            if (CurrentTab != Tab.Results)
                return;
            if (!IsAnyElementSelected) return;
            if (handled) return;
            if (args.Button != MouseButtons.Left) return;
            topShowHeatmap.Checked = !topShowHeatmap.Checked; handled = true;
        }
    }
}
