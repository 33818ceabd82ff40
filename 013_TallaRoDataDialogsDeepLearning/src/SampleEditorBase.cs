/*
 * Provides a shared editor for deep-learning training samples, built on the region editor. It
 * moves the inherited canvas and tool strip into a ToolStripContainer with a breadcrumb strip on
 * top, and stacks four canvas layers: primary region, secondary layers, heatmap and ROI mask.
 * VisibilityManager shows or hides tool strip items per tab. The ROI is edited through a dashed
 * rectangle or ellipse and a modifier tool; each edit passes through OnRoiChanged into the
 * RoiShape, raises RoiChanged, and redraws the mask over everything outside the ROI. The owner
 * sets the background, ROI, trained ROI and heatmap, and calls OnBeforeElementChanged before and
 * OnElementChanged after switching samples. Most toolbar commands are passed on as events rather
 * than handled here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using TallaRo;
using TallaRo.Controls;
using TallaRo.Data;
using TallaRo.Data.Dialogs;
using TallaRo.Data.Dialogs.DeepLearning;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Controls.SampleEditor;
using TallaRo.Data.Dialogs.DeepLearning.Controls.Shapes;
using TallaRo.Data.Dialogs.DeepLearning.Properties;
using TallaRo.Data.Dialogs.DeepLearning.SampleEditor;
using TallaRo.Data.Dialogs.RegionEditor;
using TallaRo.Data.Dialogs.Shapes;
using TallaRo.Data.Dialogs.Tools;
using WelreVio;
using BravaRex;
using BravaRexKit;
using ZENLEVIO.Common;
using TallaRo.Colors;

namespace TallaRo.Data.Dialogs.DeepLearning
{
  /// <summary>
  /// Subclasses pick their tabs with PrepareThreeTabs or PrepareTwoTabs and switch features on
  /// through the write-only flag properties below, such as UsesHeatmap, UseRoiDuplicate and
  /// UsesClassSelectorPanel.
  /// </summary>
  class SampleEditorBase : RegionEditorControl
  {
    /// <summary>
    /// Editable outline for a rectangular ROI. It stays in shapesManager at all times, and
    /// ShowRoiShape hides or selects it according to the ROI type.
    /// </summary>
    private DashedRectangle rectangle;
    /// <summary>
    /// Editable outline for an elliptical ROI, kept in shapesManager next to the rectangle; only
    /// one of the two is shown at a time.
    /// </summary>
    private DashedEllipse ellipse;
    protected NotDeletableModifierTool roiModifierTool;
    /// <summary>
    /// ROI edited on the Roi tab. OnRoiSet disposes the previous instance before storing a new one,
    /// and Dispose disposes the current one, so the editor owns whatever RoiShape is assigned.
    /// </summary>
    protected RoiShape roi;
    /// <summary>
    /// ROI that ShowRoiLayer masks while the Results tab is active, in place of roi.
    /// </summary>
    protected RoiShape trainedRoi;
    protected ToolStripButton roiSetRoiToAll;
    protected ToolStripButton roiRectangleButton;
    protected ToolStripButton roiEllipseButton;
    protected ToolStripButton addRoiButton;
    private ToolStripImageSeparator roiSeparator;
    private ToolStripImageSeparator roiSeparator2;
    private ToolStripImageSeparator roiSeparator3;
    private ToolStripButton roiResetButton;
    private ToolStripLabel roiShapeLabel;
    private ToolStripLabel roiLabel;
    protected BreadcrumbToolStrip breadcrumbsStrip;
    private ToolStripButton resultClassifyButton;
    private ToolStripButton resultClassifyAllButton;
    private ToolStripImageSeparator resultSeparator;
    private ToolStripLabel resultLabel;
    protected ToolButton roiSelectorButton;
    protected ToolStripButton generateReportButton;
    protected ToolStripItem autoLabelButton;
    protected ToolStripSeparator autoMarkSeparator;
    protected ToolStripItem autoAssignSetsButton;
    protected ToolStripSeparator autoAssignSetsSeparator;
    private Tab currentTab;
    protected BravaRex.Image currentBackground;
    /// <summary>
    /// True while OnRoiSet applies an ROI supplied from outside. OnRoiChanged then still syncs the
    /// shape and mask but does not raise RoiChanged back to the caller.
    /// </summary>
    private bool disableRoiNotification;
    /// <summary>
    /// Shapes built by ShowAssociatedRois. They are kept in this list as well as in shapesManager
    /// so they can be removed, shown or hidden as a group.
    /// </summary>
    readonly List<AssociatedRoiShape> associatedRoiShapes = new List<AssociatedRoiShape>();
    private BoundingBoxModifier boundingBoxModifier;

    public event EventHandler RoiChanged;
    public event EventHandler SetRoiToAllClicked;
    public event EventHandler ClassifyClicked;
    public event EventHandler ClassifyAllClicked;
    public event Action OpenGridSearchClicked;
    public event Action<BravaRex.Rectangle2D?> AddNewRoiRequested;
    public event Action GenerateReportClicked;
    public event Action<RoiShape> AssociatedShapeSelected;
    public event Action<AlgorithmSpecificSettings> UpdateAlgorithmSpecificSettingsRequested;
    public event Action<bool> AutoMarkingRequested;
    public event Action AutoAssignSetsRequested;
    public event Action UpdateViewRequested;

    /// <summary>
    /// Type used when the ROI is reset to None. ChangeRoiType supports only Rectangle for that case
    /// and throws for any other value.
    /// </summary>
    public RoiShape.Type DefaultRoiType { get; set; } = RoiShape.Type.Rectangle;

    /// <summary>
    /// Mask layer drawn in translucent black over the complement of the active ROI, so the area
    /// outside the ROI appears shaded.
    /// </summary>
    private readonly RegionShape roiLayer;

    protected readonly HeatmapLayer heatmapLayer;
    protected ToolStripButton topShowHeatmap = new ToolStripButton();
    protected ToolStripButton topShowPreprocessing = new ToolStripButton();

    /// <summary>
    /// Read by PrepareTopTools and ChangeTab. It must be set before PrepareTopTools runs, or the
    /// heatmap button is never registered with the Results tab.
    /// </summary>
    protected bool UsesHeatmap { set { useHeatmap = value; } }
    protected bool ShowHeatmapByDefault { set { showHeatmapByDefault = value; } }
    /// <summary>
    /// Turning this on shows Add Object and its separator and registers both with the Roi tab.
    /// Turning it off also unregisters them, so later tab changes do not show them again.
    /// </summary>
    protected bool UseRoiDuplicate {
      set {
        roiSeparator3.Visible = value;
        addRoiButton.Visible = value;
        if (value) {
          VisibilityManager.AddItem(roiSeparator3, Tab.Roi, false);
          VisibilityManager.AddItem(addRoiButton, Tab.Roi, false);
        } else {
          VisibilityManager.Remove(roiSeparator3);
          VisibilityManager.Remove(addRoiButton);
        }
      }
    }
    /// <summary>
    /// Only toggles visibility; ChangeTab additionally disables a visible selector on the Roi and
    /// Results tabs.
    /// </summary>
    protected bool UsesClassSelectorPanel { set { classSelector.Visible = value; } }

    /// <summary>
    /// Assigning a different tab first calls OnBeforeTabChanged while currentTab still holds the
    /// old tab, then stores the new tab and rebuilds the UI in ChangeTab. Assigning the tab that is
    /// already current does nothing.
    /// </summary>
    [DefaultValue(Tab.None)]
    protected Tab CurrentTab {
      get => currentTab;
      set {
        if (currentTab != value) {
          OnBeforeTabChanged(value);
          currentTab = value;
          ChangeTab(value);
        }
      }
    }

    protected bool LayersVisible {
      get => layers.Visible;
      set => layers.Visible = value;
    }
    protected bool RegionLayerVisible {
      get => regionLayer.Visible;
      set => regionLayer.Visible = value;
    }

    public RegionShape SampleRegionLayer => regionLayer;

    public ISelectionManagerReadOnly SelectionManager { get; set; }

    /// <summary>
    /// False when no SelectionManager has been assigned, which leaves the per-element tools
    /// disabled.
    /// </summary>
    protected bool IsAnyElementSelected =>
        SelectionManager != null && SelectionManager.SelectedElements.Any();

    /// <summary>
    /// Counts every element in the data set, selected or not; it enables the "All Images"
    /// evaluation.
    /// </summary>
    protected bool IsAnyElementInDataSet =>
        SelectionManager != null && SelectionManager.AllElementsCount > 0;

    /// <summary>
    /// Shows or hides the undo button, the redo button and the separator after them together.
    /// </summary>
    protected bool UndoToolsVisible {
      set { undoButton.Visible = redoButton.Visible = toolStripSeparatorAfterUndoTools.Visible = value; }
    }

    /// <summary>
    /// Write-only switch that enables or disables the five ROI buttons together. OnElementChanged
    /// sets it from the current selection.
    /// </summary>
    [DefaultValue(false)]
    [Browsable(false)]
    protected bool RoiElementToolsEnabled {
      set {
        roiResetButton.Enabled = value;
        roiSetRoiToAll.Enabled = value;
        roiEllipseButton.Enabled = value;
        roiRectangleButton.Enabled = value;
        addRoiButton.Enabled = value;
      }
    }

    [DefaultValue(false)]
    [Browsable(false)]
    protected bool AllElementsToolsEnabled {
      set { resultClassifyAllButton.Enabled = value; }
    }

    /// <summary>
    /// The rectangle button is also checked for None, because None is always shown as a rectangle
    /// covering the whole image.
    /// </summary>
    private RoiShape.Type CurrentRoiType {
      get => currentRoiType;
      set {
        roiEllipseButton.Checked = value == RoiShape.Type.Ellipse;
        roiRectangleButton.Checked = value == RoiShape.Type.Rectangle || value == RoiShape.Type.None;
        currentRoiType = value;
      }
    }

    /// <summary>
    /// The shape buttons, label and separator are both unregistered from VisibilityManager, which
    /// ChangeTab uses to show items per tab, and hidden directly. Setting false registers them
    /// again and shows them.
    /// </summary>
    [Browsable(false)]
    public bool HideRoiShapeSelector {
      set {
        if (value) {
          VisibilityManager.Remove(roiEllipseButton);
          VisibilityManager.Remove(roiRectangleButton);
          VisibilityManager.Remove(roiShapeLabel);
          VisibilityManager.Remove(roiSeparator);
        } else {
          VisibilityManager.AddItem(roiEllipseButton, Tab.Roi, false);
          VisibilityManager.AddItem(roiRectangleButton, Tab.Roi, false);
          VisibilityManager.AddItem(roiShapeLabel, Tab.Roi, false);
          VisibilityManager.AddItem(roiSeparator, Tab.Roi, false);
        }

        roiEllipseButton.Visible = !value;
        roiRectangleButton.Visible = !value;
        roiShapeLabel.Visible = !value;
        roiSeparator.Visible = !value;
      }
    }
    /// <summary>
    /// The order of calls matters. PrepareToolStrips creates toolsContainer, which
    /// PrepareClassSelector adds into, and shapesManager must exist before PrepareRoiTools adds the
    /// ROI outlines to it.
    /// </summary>
    protected SampleEditorBase() {
      InitializeComponent();
      PrepareToolStrips();
      PrepareClassSelector();
      shapesManager = new ShapesManager(canvas);
      canvas.Paint += CanvasOnPaint;
      // On the Roi tab, double-clicking the canvas re-enters ROI editing, for example after
      // another tool was picked. This happens only when a valid image is loaded.
      canvas.DoubleClick += (sender, args) => {
        if (currentTab == Tab.Roi) {
          if (canvas.Image?.Valid ?? false) {
            ShowRoiEditor();
          }
        }
      };

      // All four layers start at 100x100; SetBackground resizes each of them to the loaded image.
      regionLayer = new RegionShape(100, 100) {
        LayerName = "Primary layer"
      };
      AddPrimaryLayer(regionLayer);

      layers = new RegionShapeArray(100, 100) {
        LayerName = "Secondary layers"
      };
      canvas.AddLayer(layers, true);

      // The heatmap layer stays hidden until SetHeatmapVisibility turns it on, either from the
      // toolbar button or from a tab change.
      heatmapLayer = new HeatmapLayer {
        LayerName = "Heatmap layer",
        Visible = false
      };
      canvas.AddLayer(heatmapLayer, true);

      roiLayer = new RegionShape(100, 100) {
        Color = Color.FromArgb(120, 0, 0, 0),
        LayerName = "Roi layer"
      };
      canvas.AddLayer(roiLayer, true);

      // regionLayer is the canvas's current layer, the same layer that ImportActiveLayer writes
      // and GetCurrentLayer exports.
      canvas.CurrentLayer = regionLayer;

      PrepareRoiTools();
      PrepareResults();
      PrepareCanvas();

      // The inherited clear tool and its separator are hidden in this editor.
      clearButton.Visible = false;
      toolStripSeparatorAfterClearTool.Visible = false;
      PostProcessingToolVisible = true;

      adjustToContentButton.AutoSize = false;
      adjustToContentButton.Height = HighDPIHelper.Rescale(35);

      scaleComboBox.AutoSize = false;
      scaleComboBox.Width = HighDPIHelper.Rescale(75);

      canvas.Scale = 1;

      // Lets a click on an associated ROI shape be reported through AssociatedShapeSelected.
      shapesManager.SelectionChanged += electionChanged;

      generateReportButton = new ToolStripButton();
      generateReportButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      generateReportButton.Image = Dialogs.Properties.Resources.save_report;
      generateReportButton.Click += (sender, args) => {
        GenerateReportClicked?.Invoke();
      };
      generateReportButton.ToolTipText = Translator.Tr("Save report to a file") + "...";
      openGridSearchTool = new ToolStripButton();
      openGridSearchTool.DisplayStyle = ToolStripItemDisplayStyle.Image;
      openGridSearchTool.ToolTipText = Translator.Tr("Open automatic training window") + "...";
      openGridSearchTool.Image = Dialogs.Properties.Resources.grid_search;
      openGridSearchTool.Click += (sender, args) => {
        OpenGridSearchClicked?.Invoke();
      };
      // Each insert at index 2 pushes the earlier ones to the right, so from index 2 the final
      // order is separator, report button, then grid search button.
      toolStrip.Items.Insert(2, openGridSearchTool);
      toolStrip.Items.Insert(2, generateReportButton);
      toolStrip.Items.Insert(2, new ToolStripImageSeparator());
      InitAccessibleNames();
    }

    /// <summary>
    /// Fixed accessible names give these controls stable identifiers that do not depend on the
    /// translated captions.
    /// </summary>
    private void InitAccessibleNames() {
      openGridSearchTool.AccessibleName = "#SampleEditorBaseName_OpenGridSearch_Button";
      generateReportButton.AccessibleName = "#SampleEditorBaseName_GenerateReportButton";
      canvas.AccessibleName = "#SampleEditorBaseName_Canvas";
      ellipseToolButton.AccessibleName = "#SampleEditorBaseName_EllipseRoiShape";
      rectToolButton.AccessibleName = "#SampleEditorBaseName_RectangleRoiShape";
      roiSelectorButton.AccessibleName = "#SampleEditorBaseName_RoiSelectorButton";
      topShowHeatmap.AccessibleName = "#SampleEditorBaseName_ShowHeatmapButton";
      topShowPreprocessing.AccessibleName = "#SampleEditorBaseName_ShowPrepocessingButton";
    }

    /// <summary>
    /// Reacts only to associated ROI shapes. If several are selected, the last one in shapesManager
    /// order wins. The active tool is reset to the default before that shape's RoiShape is raised.
    /// </summary>
    private void electionChanged(object sender, EventArgs e) {
      if (!associatedRoiShapes.Any()) {
        return;
      }

      var selectedShapes =
          shapesManager.Shapes.OfType<AssociatedRoiShape>().Where(ars => ars.Selected);
      if (!selectedShapes.Any()) {
        return;
      }

      ResetToolToDefault();
      AssociatedShapeSelected?.Invoke(selectedShapes.Last().Roi.Shape);
    }

    /// <summary>
    /// Puts the pan button's width into colorSwitch's height and its height into colorSwitch's
    /// width. For example, a button 24 wide and 32 high gives a switch 32 wide and 24 high, aligned
    /// to the button's left edge.
    /// </summary>
    protected void UpdateColorSwitchSize() {
      colorSwitch.Dock = DockStyle.None;
      colorSwitch.Height = panToolButton.Width;
      colorSwitch.Width = panToolButton.Height;
      colorSwitch.Left = panToolButton.Left;
    }
    /// <summary>
    /// Moves canvasHolder, leftPanel and toolStrip out of this control into a new
    /// ToolStripContainer. The two panels fill its content area, and breadcrumbsStrip and toolStrip
    /// share its top panel. Layout is suspended during the move so the controls are laid out once
    /// at the end.
    /// </summary>
    private void PrepareToolStrips() {
      Controls.Remove(canvasHolder);
      Controls.Remove(leftPanel);
      Controls.Remove(toolStrip);

      breadcrumbsStrip = new BreadcrumbToolStrip();
      breadcrumbsStrip.GripStyle = ToolStripGripStyle.Hidden;

      toolsContainer = new ToolStripContainer();
      toolsContainer.ContentPanel.SuspendLayout();
      toolsContainer.TopToolStripPanel.SuspendLayout();
      SuspendLayout();

      toolsContainer.ContentPanel.Controls.Add(canvasHolder);
      toolsContainer.ContentPanel.Controls.Add(leftPanel);
      toolsContainer.ContentPanel.Size = new System.Drawing.Size(800, 372);
      toolsContainer.Dock = DockStyle.Fill;
      toolsContainer.Size = new System.Drawing.Size(800, 450);

      toolsContainer.TopToolStripPanel.Controls.Add(breadcrumbsStrip);
      toolsContainer.TopToolStripPanel.Controls.Add(toolStrip);
      toolStrip.GripStyle = ToolStripGripStyle.Hidden;
      toolStrip.Stretch = true;
      toolStrip.RenderMode = ToolStripRenderMode.Professional;
      toolStrip.Items[0].Margin = new Padding(2);
      breadcrumbsStrip.Stretch = true;
      breadcrumbsStrip.RenderMode = ToolStripRenderMode.Professional;
      // Clicking a crumb goes through the CurrentTab setter, so the same-tab guard and
      // OnBeforeTabChanged apply to it as well.
      breadcrumbsStrip.TabChanged += tab => CurrentTab = tab;

      Controls.Add(toolsContainer);

      toolsContainer.ContentPanel.ResumeLayout(false);
      toolsContainer.TopToolStripPanel.ResumeLayout(false);
      toolsContainer.ResumeLayout(false);
      toolsContainer.PerformLayout();
      // After both calls toolsContainer sits at index 0 and classificationPanel at index 1.
      // WinForms docks controls from the back, so the right-docked panel takes its strip first and
      // the Fill container gets the remaining space.
      Controls.SetChildIndex(classificationPanel, 0);
      Controls.SetChildIndex(toolsContainer, 0);
      ResumeLayout(false);
    }
    /// <summary>
    /// The class selector is docked at the top of the content panel and hidden; subclasses show it
    /// through UsesClassSelectorPanel and override the two handlers.
    /// </summary>
    private void PrepareClassSelector() {
      classSelector = new ClassSelectorPanel();
      toolsContainer.ContentPanel.Controls.Add(classSelector);
      classSelector.Dock = DockStyle.Top;
      classSelector.Location = new Point(0, 0);
      classSelector.Name = "classSelector";
      classSelector.Size = new System.Drawing.Size(800, 28);
      classSelector.TabIndex = 0;
      classSelector.ClassesEditorButtonPressed += classSelector_ClassesEditorButtonPressed;
      classSelector.ClassChanged += classSelector_ClassChanged;
      classSelector.Visible = false;
    }

    /// <summary>
    /// Adds crumbs in the order caller tab, Region of Interest, Training Results; the caller's
    /// crumb carries firstTab.
    /// </summary>
    protected void PrepareThreeTabs(string firstName, System.Drawing.Image firstIcon, Tab firstTab) {
      Crumb first = new Crumb(firstName, firstIcon, firstTab);
      Crumb roi = new Crumb(
          Translator.Tr("Region of Interest"), Dialogs.Properties.Resources.roi_tool, Tab.Roi);
      Crumb results = new Crumb(
          Translator.Tr("Training Results"), Dialogs.Properties.Resources.results_tool, Tab.Results);

      breadcrumbsStrip.AddCrumbs(first, roi, results);
    }

    /// <summary>
    /// Adds a caller-named crumb bound to Tab.Roi, followed by Training Results; the ROI crumb is
    /// added first even though Results is created first.
    /// </summary>
    protected void PrepareTwoTabs(string name, System.Drawing.Image icon) {
      Crumb results = new Crumb(
          Translator.Tr("Training Results"), Dialogs.Properties.Resources.results_tool, Tab.Results);
      Crumb roi = new Crumb(name, icon, Tab.Roi);

      breadcrumbsStrip.AddCrumbs(roi, results);
    }

    /// <summary>
    /// The tools panel starts disabled and stays so until SetToolsPanelEnabled is called again.
    /// </summary>
    private void PrepareCanvas() {
      canvas.DrawBackgroundGrid = true;
      canvas.DrawRegionFrame = false;
      canvas.DrawBackgroundFrame = false;
      canvas.CoordinateSystemVisible = false;
      IsRegionFrameEditable = false;
      StatusBarVisible = false;
      SetToolsPanelEnabled(false);
      LayerColor = Color.DodgerBlue;
      InitializeTools();
      SetActive(true);
      ShowGrid = false;
    }

    /// <summary>
    /// Not called from this class. It adds the View group just after postProcessingSelector, and
    /// the heatmap button is registered with the Results tab only if UsesHeatmap was set true
    /// beforehand.
    /// </summary>
    protected virtual void PrepareTopTools() {
      topSeparator = new ToolStripImageSeparator();
      topLabel = new ToolStripLabel(Translator.Tr("View") + ":");

      topShowHeatmap.ToolTipText = Translator.Tr("Show heatmap computed by the neural network.");
      topShowHeatmap.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
      topShowHeatmap.Text = Translator.Tr("Heatmap");
      topShowHeatmap.Image = Properties.Resources.heatmap;
      topShowHeatmap.Checked = false;
      topShowHeatmap.CheckOnClick = true;
      topShowHeatmap.Visible = false;
      // Toggling the heatmap button shows or hides the heatmap layer and repaints the canvas.
      topShowHeatmap.CheckedChanged += (sender, args) => {
        SetHeatmapVisibility(topShowHeatmap.Checked);
        canvas.Invalidate();
      };
      if (useHeatmap) {
        VisibilityManager.AddItem(topShowHeatmap, Tab.Results, false);
      }

      topShowPreprocessing.ToolTipText = Translator.Tr("Show/hide pre-processing view.");
      topShowPreprocessing.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
      topShowPreprocessing.Text = Translator.Tr("Pre-processing");
      topShowPreprocessing.Image = Properties.Resources.preprocessing;
      topShowPreprocessing.CheckOnClick = true;
      topShowPreprocessing.Visible = true;
      // Toggling pre-processing asks the owner to refresh the view; GetVisibleImageState reports
      // the checked state to it.
      topShowPreprocessing.CheckedChanged += (sender, args) => {
        OnUpdateViewRequested();
        Invalidate();
      };

      // Inserting each item at the same index reverses the call order. The result after
      // postProcessingSelector is separator, label, pre-processing, heatmap.
      var i = toolStrip.Items.IndexOf(postProcessingSelector) + 1;
      toolStrip.Items.Insert(i, topShowHeatmap);
      toolStrip.Items.Insert(i, topShowPreprocessing);
      toolStrip.Items.Insert(i, topLabel);
      toolStrip.Items.Insert(i, topSeparator);
    }

    /// <summary>
    /// WS_EX_COMPOSITED makes Windows paint this control and all its children in one
    /// double-buffered pass.
    /// </summary>
    protected override CreateParams CreateParams {
      get {
        CreateParams createParams = base.CreateParams;
        createParams.ExStyle |= Win32Wrappers.WS_EX_COMPOSITED;
        return createParams;
      }
    }

    /// <summary>
    /// Setting the ROI goes through OnRoiSet, which takes ownership and disposes the previous ROI.
    /// </summary>
    [Browsable(false)]
    public RoiShape Roi {
      get => roi;
      set => OnRoiSet(value);
    }

    /// <summary>
    /// Disposes the old ROI, stores the new one and syncs the dashed outline from it. With no valid
    /// image, ChangeRoiType returns early, but the import below still copies the geometry. The
    /// finally block makes sure notifications are turned back on even if a step throws.
    /// </summary>
    protected void OnRoiSet(RoiShape value) {
      try {
        disableRoiNotification = true;
        roi?.Dispose();
        roi = value;
        ChangeRoiType(roi.CurrentType);

        if (roi.CurrentType == RoiShape.Type.Rectangle) {
          rectangle.Import(roi.Rectangle);
        } else if (roi.CurrentType == RoiShape.Type.Ellipse) {
          ellipse.Import(roi.Ellipse);
        }

        ShowRoiLayer();
      } finally {
        disableRoiNotification = false;
      }
    }

    /// <summary>
    /// Setting the trained ROI redraws the mask only while the Results tab is shown. Otherwise
    /// ChangeTab's call to ShowRoiLayer picks it up on the next switch.
    /// </summary>
    [Browsable(false)]
    public RoiShape TrainedRoi {
      get => trainedRoi;
      set {
        trainedRoi = value;
        if (currentTab == Tab.Results) {
          ShowRoiLayer();
        }
      }
    }

    /// <summary>
    /// None is turned into a rectangle covering the whole image: a 640x480 image leads to Import(0,
    /// 0, 0, 640, 480) and CurrentType Rectangle. Ellipse reuses the ROI's stored rectangle as the
    /// ellipse's box. Afterwards the ROI is re-synced, RoiChanged is raised and undo history is
    /// reset.
    /// </summary>
    private void ChangeRoiType(RoiShape.Type newRoiType) {
      // Without a valid image nothing changes, not even roi.CurrentType.
      if (!(canvas.Image?.Valid ?? false)) {
        return;
      }

      roi.CurrentType = newRoiType;

      switch (newRoiType) {
        case RoiShape.Type.None:
          if (DefaultRoiType == RoiShape.Type.Rectangle) {
            rectangle.Import(0, 0, 0, canvas.Image.Width, canvas.Image.Height);
            roi.CurrentType = RoiShape.Type.Rectangle;
          } else {
            throw new InvalidOperationException("Invalid ROI type");
          }

          break;

        case RoiShape.Type.Ellipse:
          ellipse.Import(roi.Rectangle);
          break;

        default:
          rectangle.Import(roi.Rectangle);
          break;
      }

      CurrentRoiType = roi.CurrentType;

      if (currentTab == Tab.Roi) {
        ShowRoiShape(roi.CurrentType);
        canvas.CurrentTool = roiModifierTool;
      }

      OnRoiChanged();
      canvas.Invalidate();
      ClearHistory();
    }

    /// <summary>
    /// None shows the rectangle, Ellipse shows the ellipse, and a null type hides and deselects
    /// both.
    /// </summary>
    private void ShowRoiShape(RoiShape.Type? type) {
      var ellipseDisplayed = type == RoiShape.Type.Ellipse;
      var rectangleDisplayed = type == RoiShape.Type.None || type == RoiShape.Type.Rectangle;

      ellipse.Hidden = !ellipseDisplayed;
      ellipse.Selected = ellipseDisplayed;

      rectangle.Hidden = !rectangleDisplayed;
      rectangle.Selected = rectangleDisplayed;
    }

    /// <summary>
    /// Paints every non-hidden shape in shapesManager on top of the canvas. On the Results tab,
    /// when a problem message is set, it also greys out the whole canvas and centres the message in
    /// white. The transform is reset so the overlay uses control pixels at any zoom, then restored.
    /// </summary>
    protected virtual void CanvasOnPaint(object sender, PaintEventArgs paintEventArgs) {
      foreach (var shape in shapesManager.Shapes) {
        if (shape == null) {
          continue;
        }

        if (!shape.Hidden) {
          shape.Paint(paintEventArgs);
        }
      }

      if (CurrentTab == Tab.Results) {
        if (!string.IsNullOrEmpty(elementResultsProblemMessage)) {
          var g = paintEventArgs.Graphics;
          var oldTransform = g.Transform;
          g.ResetTransform();
          using (var format = new StringFormat()) {
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            g.FillRectangle(resultsBrush, 0, 0, canvas.Width, canvas.Height);
            g.DrawString(elementResultsProblemMessage, resultsFont, Brushes.White,
                new RectangleF(0, 0, canvas.Width, canvas.Height), format);
          }

          g.Transform = oldTransform;
        }
      }
    }

    /// <summary>
    /// Builds the ROI toolbar group and the ROI shapes. The rectangle and ellipse start empty, and
    /// the ROI modifier tool edits them through boundingBoxModifier.
    /// </summary>
    private void PrepareRoiTools() {
      roi?.Dispose();

      roi = new RoiShape();
      roiSeparator2 = new ToolStripImageSeparator();
      toolStrip.Items.Add(roiSeparator2);
      rectangle = new DashedRectangle(canvas);
      rectangle.Import(default(Rectangle2D));
      ellipse = new DashedEllipse(canvas);
      ellipse.Import(default(Rectangle2D));
      shapesManager.AddShape(rectangle);
      shapesManager.AddShape(ellipse);
      roiShapeLabel = new ToolStripLabel(Translator.Tr("Shape") + ":");
      toolStrip.Items.Add(roiShapeLabel);
      roiRectangleButton = new ToolStripButton(Translator.Tr("Rectangle shape"));
      roiRectangleButton.Image = Resources.Rectangle;
      roiRectangleButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      roiRectangleButton.Checked = true;
      roiRectangleButton.Click += (sender, args) => { ChangeRoiType(RoiShape.Type.Rectangle); };
      roiRectangleButton.Visible = false;
      toolStrip.Items.Add(roiRectangleButton);
      roiEllipseButton = new ToolStripButton(Translator.Tr("Ellipse shape"));
      roiEllipseButton.Image = Resources.Ellipse;
      roiEllipseButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      roiEllipseButton.Click += (sender, args) => { ChangeRoiType(RoiShape.Type.Ellipse); };
      roiEllipseButton.Visible = false;
      toolStrip.Items.Add(roiEllipseButton);
      roiSeparator = new ToolStripImageSeparator();
      toolStrip.Items.Add(roiSeparator);
      roiLabel = new ToolStripLabel(Translator.Tr("ROI") + ":");
      toolStrip.Items.Add(roiLabel);
      roiResetButton = new ToolStripButton(Translator.Tr("Set Default"));
      roiResetButton.Click += ResetRoiButtonOnClick;
      roiResetButton.Image = Resources.select;
      roiResetButton.Visible = false;
      roiResetButton.ToolTipText = Translator.Tr("Select ROI which covers entire image.");
      toolStrip.Items.Add(roiResetButton);
      roiSetRoiToAll = new ToolStripButton(Translator.Tr("Set This ROI to All Images"));
      roiSetRoiToAll.ToolTipText = Translator.Tr("Set currently selected ROI to all images in dataset.");
      roiSetRoiToAll.Click += (sender, args) => {
        SetRoiToAllClicked?.Invoke(sender, args);
        canvas.Invalidate();
      };
      roiSetRoiToAll.Visible = false;
      roiSetRoiToAll.Image = Resources.select;
      toolStrip.Items.Add(roiSetRoiToAll);
      roiSeparator3 = new ToolStripImageSeparator();
      toolStrip.Items.Add(roiSeparator3);
      addRoiButton = new ToolStripButton(Translator.Tr("Add Object"));
      addRoiButton.Image = Dialogs.Properties.Resources.add;
      addRoiButton.ToolTipText = Translator.Tr("Creates a new object using this same image.");
      addRoiButton.Click += (o, args) => {
        AddNewRoiRequested?.Invoke(null);
      };
      toolStrip.Items.Add(addRoiButton);
      addRoiButton.Visible = false;
      roiSeparator3.Visible = false;
      // Where the strip is narrow, the ROI's own commands stay on it and the others go to its
      // overflow first.
      foreach (var item in new ToolStripItem[] { roiShapeLabel, roiRectangleButton, roiEllipseButton, roiLabel, roiResetButton, roiSetRoiToAll })
        item.Overflow = ToolStripItemOverflow.Never;

      // The first shape is the rectangle added above; it stays hidden until ShowRoiShape reveals
      // it.
      shapesManager.Shapes.First().Hidden = true;

      // Both committed drags and edits made in the property context menu go through OnRoiChanged,
      // so the RoiShape, event and mask stay in step with the outline.
      boundingBoxModifier = new BoundingBoxModifier(canvas, shapesManager);
      roiModifierTool = new NotDeletableModifierTool(canvas, shapesManager, boundingBoxModifier);
      roiModifierTool.CursorChanged += (o, args) => { canvas.Cursor = roiModifierTool.Cursor; };
      roiModifierTool.ChangeCommitted += OnRoiChanged;
      boundingBoxModifier.PropertyContextMenuValueChanged += (o, a) => { OnRoiChanged(); };
      // roiSelectorButton takes editToolButton's location and size and is sent behind it.
      // ShowRoiEditor brings it to the front, so on the Roi tab it covers the edit button.
      roiSelectorButton = new ToolButton {
        Location = editToolButton.Location,
        Size = editToolButton.Size,
        Image = HighDPIHelper.ScaleImage(Dialogs.Properties.Resources.change_roi),
        Tool = roiModifierTool
      };
      InitToolButton(roiSelectorButton);
      toolsPanel.Controls.Add(roiSelectorButton);
      roiSelectorButton.SendToBack();

      // Registers the ROI group with the Roi tab; ChangeTab shows these items only on that tab.
      VisibilityManager.AddItem(roiResetButton, Tab.Roi);
      VisibilityManager.AddItem(roiShapeLabel, Tab.Roi);
      VisibilityManager.AddItem(roiSetRoiToAll, Tab.Roi);
      VisibilityManager.AddItem(roiLabel, Tab.Roi);
      VisibilityManager.AddItem(roiResetButton, Tab.Roi);
      VisibilityManager.AddItem(roiEllipseButton, Tab.Roi);
      VisibilityManager.AddItem(roiRectangleButton, Tab.Roi);
      VisibilityManager.AddItem(roiSeparator, Tab.Roi);
      VisibilityManager.AddItem(roiSeparator2, Tab.Roi);
    }

    /// <summary>
    /// Copies the visible outline into roi. An outline failing IsRectangleValid is replaced by
    /// Import(0, 0, 0, 50, 50) before copying. Any type other than Rectangle takes the ellipse
    /// branch. The mask is redrawn even when the event is suppressed.
    /// </summary>
    private void OnRoiChanged() {
      if (roi.CurrentType == RoiShape.Type.Rectangle) {
        if (!IsRectangleValid(rectangle.Rectangle2D)) {
          rectangle.Import(0, 0, 0, 50, 50);
        }
        roi.Set(rectangle.Rectangle2D);
      } else {
        if (!IsRectangleValid(ellipse.Rectangle2D)) {
          ellipse.Import(0, 0, 0, 50, 50);
        }
        roi.Set(new Ellipse(ellipse.Rectangle2D));
      }
      if (!disableRoiNotification) {
        RoiChanged?.Invoke(this, EventArgs.Empty);
      }

      ShowRoiLayer();
    }

    /// <summary>
    /// Collects the rectangle's characteristic points and accepts it only if every coordinate lies
    /// within -70000 to 70000. For example, a corner at x = 80000 makes it invalid.
    /// </summary>
    private bool IsRectangleValid(Rectangle2D rectangle) {
      List<Point2D> points = new List<Point2D>();
      BravaRexKit.SELRIREN.RectangleCharacteristicPoints(
          rectangle, null, null, null, null, null, null, null, null,
          null, points);
      int max = 70000;
      int min = -70000;
      return !points.Any(p => p.X > max || p.Y > max || p.X < min || p.Y < min);
    }

    /// <summary>
    /// Resets to a rectangle covering the whole image by passing None through ChangeRoiType;
    /// nothing happens without a valid image.
    /// </summary>
    private void ResetRoiButtonOnClick(object sender, EventArgs eventArgs) {
      if (!(canvas.Image?.Valid ?? false)) {
        return;
      }

      ChangeRoiType(RoiShape.Type.None);
      OnRoiChanged();
      ShowRoiLayer();
      canvas.Invalidate();
    }

    /// <summary>
    /// On the Roi tab, shapes whose IsActual is true are shown; on Results, those whose IsActual is
    /// false are shown; on any other tab, all are hidden.
    /// </summary>
    private void SetAssociatedRoisVisible(Tab newTab) {
      var visible = newTab == Tab.Roi || newTab == Tab.Results;
      foreach (var roi in associatedRoiShapes) {
        roi.Hidden = !visible;
        if (visible) {
          if (newTab == Tab.Roi) {
            roi.Hidden = !roi.Roi.IsActual;
          } else {
            roi.Hidden = roi.Roi.IsActual;
          }
        }
      }
    }

    /// <summary>
    /// Takes the associated shapes out of shapesManager so they no longer paint or take part in
    /// selection.
    /// </summary>
    private void ClearAssociatedRois() {
      foreach (var shape in associatedRoiShapes) {
        shapesManager.RemoveShape(shape);
      }
    }

    /// <summary>
    /// Sends the ROI selector behind the edit button, hides and deselects both outlines, then
    /// deactivates the current tool and resets to the default tool.
    /// </summary>
    protected void HideRoiEditor() {
      roiSelectorButton.SendToBack();
      rectangle.Hidden = true;
      rectangle.Selected = false;
      ellipse.Hidden = true;
      ellipse.Selected = false;
      DeactivateCurrentTool();
      ResetToolToDefault();
    }

    /// <summary>
    /// The selector button is brought forward and enabled even without an image; the outlines are
    /// synced and shown only when the image is valid. A None ROI shows neither outline here.
    /// </summary>
    protected void ShowRoiEditor() {
      roiSelectorButton.BringToFront();
      roiSelectorButton.Enabled = true;

      if (!(canvas.Image?.Valid ?? false)) {
        return;
      }

      shapesManager.ClearSelection();
      DeactivateCurrentTool();
      canvas.CurrentTool = roiModifierTool;

      if (roi.CurrentType == RoiShape.Type.Rectangle) {
        rectangle.Import(roi.Rectangle);
        ShowRoiShape(RoiShape.Type.Rectangle);
        canvas.CurrentTool = roiModifierTool;
      }

      if (roi.CurrentType == RoiShape.Type.Ellipse) {
        ellipse.Import(roi.Ellipse);
        ShowRoiShape(RoiShape.Type.Ellipse);
        canvas.CurrentTool = roiModifierTool;
      }
    }

    /// <summary>
    /// Drawing and layout are suspended so the switch shows up in a single repaint. When associated
    /// ROIs exist, the Results tab makes the modifier tool current and the default so those shapes
    /// can be clicked. The heatmap follows the tab only when UsesHeatmap is set.
    /// </summary>
    protected void ChangeTab(Tab newTab) {
      SuspendLayout();
      WinTools.SuspendDrawing(this);
      VisibilityManager.ShowControls(newTab);

      if (newTab == Tab.Roi) {
        ShowRoiEditor();
      } else {
        HideRoiEditor();
      }

      SetAssociatedRoisVisible(newTab);

      if (newTab == Tab.Results && associatedRoiShapes.Any()) {
        canvas.CurrentTool = roiModifierTool;
        SetDefaultTool(roiModifierTool);
      }

      if (useHeatmap) {
        SetHeatmapVisibility(newTab == Tab.Results && IsAnyElementSelected && showHeatmapByDefault);
      }

      if (classSelector.Visible) {
        classSelector.Enabled = newTab != Tab.Results && newTab != Tab.Roi;
      }

      OnTabChanged(newTab);
      ShowRoiLayer();
      ResumeLayout();
      WinTools.ResumeDrawing(this);
    }

    /// <summary>
    /// Returns when the button and the layer already match value; otherwise sets the button and
    /// makes the layer follow the button's state.
    /// </summary>
    protected void SetHeatmapVisibility(bool value) {
      if (topShowHeatmap.Checked == value && heatmapLayer.Visible == value) {
        return;
      }

      topShowHeatmap.Checked = value;
      heatmapLayer.Visible = topShowHeatmap.Checked;
      Invalidate();
    }

    protected virtual void OnTabChanged(Tab newTab) { }

    /// <summary>
    /// Overrides should call the base method, so the editing tool is cleared before each tab
    /// change.
    /// </summary>
    protected virtual void OnBeforeTabChanged(Tab newTab) {
      ClearEditingTool();
    }

    /// <summary>
    /// Renders the active ROI (trainedRoi on Results, roi elsewhere) into a region the size of the
    /// image and imports its complement into the mask layer. With a null ROI the empty region is
    /// imported, so nothing is shaded.
    /// </summary>
    protected void ShowRoiLayer() {
      if (!(canvas.Image?.Valid ?? false)) {
        return;
      }

      int imgWidth = canvas.Image.Width;
      int imgHeight = canvas.Image.Height;
      RoiShape currentRoi = roi;

      if (CurrentTab == Tab.Results) {
        currentRoi = trainedRoi;
      }

      using (var roiRegion = new BravaRex.Region()) {
        using (var roiComplementRegion = new BravaRex.Region()) {
          if (currentRoi != null) {
            currentRoi.Render(imgWidth, imgHeight, roiRegion);
            BravaRexKit.SELRIREN.RegionComplement(roiRegion, roiComplementRegion);
            roiLayer.Import(roiComplementRegion);
          } else {
            roiLayer.Import(roiComplementRegion);
          }
        }
      }
    }

    /// <summary>
    /// Pushes the current state as an undoable change and then resets the undo history.
    /// </summary>
    protected void ClearHistory() {
      canvas.PushUndoableChange();
      canvas.ResetUndo();
    }

    /// <summary>
    /// Null clears the heatmap; otherwise the image is converted to a bitmap for the layer.
    /// </summary>
    public void SetHeatmapLayer(BravaRex.Image img) {
      if (img == null) {
        heatmapLayer.Clear();
        return;
      }
      var bitmap = ImageHelpers.ConvertBravarexImageToBitmap(img);
      heatmapLayer.SetBitmap(bitmap);
      canvas.Invalidate();
    }

    /// <summary>
    /// Passes the stored background to the base SetBackground with both flags false.
    /// </summary>
    public void UpdateBackground() {
      SetBackground(currentBackground, false, false);
    }

    /// <summary>
    /// Takes ownership of image and disposes the previous background. Null clears the canvas image.
    /// The canvas is re-adjusted only when the size changes: 640x480 followed by 640x480 keeps the
    /// view, while the first image compares against 0x0 and always adjusts. The primary region is
    /// cleared on each call.
    /// </summary>
    public void SetBackground(BravaRex.Image image) {
      if (image == null) {
        currentBackground?.Dispose();
        currentBackground = null;
        canvas.Image = null;
        return;
      }

      // The old size is read before the previous image is disposed.
      var oldSize = new System.Drawing.Size(currentBackground?.Width ?? 0, currentBackground?.Height ?? 0);
      currentBackground?.Dispose();
      currentBackground = image;
      UpdateBackground();
      regionLayer.Clear();
      var newSize = new System.Drawing.Size(canvas.Image.Width, canvas.Image.Height);
      if (newSize != oldSize) {
        AdjustCanvas();
      }
      roiLayer.Size = newSize;
      regionLayer.Size = newSize;
      heatmapLayer.Size = newSize;
      layers.Size = newSize;
      ShowRoiLayer();
    }

    /// <summary>
    /// When disabling with a selection present, pan and zoom stay usable. roiSelectorButton is
    /// enabled only on the Roi tab with a selection.
    /// </summary>
    public void SetToolsPanelEnabled(bool enabled) {
      try {
        foreach (var control in toolsPanel.Controls) {
          ((Control)control).Enabled = enabled;
        }

        if (!enabled && IsAnyElementSelected) {
          panToolButton.Enabled = true;
          zoomToolButton.Enabled = true;
        }

        roiSelectorButton.Enabled = currentTab == Tab.Roi && IsAnyElementSelected;
      } catch {
        // ignored
      }
    }

    /// <summary>
    /// Replaces the secondary layers with regions paired with the given colours.
    /// </summary>
    public void ImportLayers(IEnumerable<BravaRex.Region> regions, Color[] colors) {
      layers.Import(regions, colors);
    }

    public void ClearLayers() {
      layers.Clear();
      base.Invalidate();
    }

    /// <summary>
    /// Both evaluate buttons clear the heatmap and repaint at once with Refresh before raising
    /// their event, so the old heatmap disappears before evaluation starts.
    /// </summary>
    private void PrepareResults() {
      resultSeparator = new ToolStripImageSeparator();
      toolStrip.Items.Add(resultSeparator);
      resultLabel = new ToolStripLabel(Translator.Tr("Evaluate") + ":");
      toolStrip.Items.Add(resultLabel);
      resultClassifyButton = new ToolStripButton(Translator.Tr("This Image"));
      resultClassifyButton.ToolTipText = Translator.Tr("Evaluate selected image.");
      resultClassifyButton.Image = Resources.classify;
      resultClassifyButton.Visible = false;
      toolStrip.Items.Add(resultClassifyButton);
      resultClassifyButton.Click += (sender, args) => {
        ClearHeatmap();
        Invalidate();
        this.Refresh();
        ClassifyClicked?.Invoke(this, EventArgs.Empty);
      };
      resultClassifyAllButton = new ToolStripButton(Translator.Tr("All Images"));
      resultClassifyAllButton.ToolTipText = Translator.Tr("Evaluate all images in dataset.");
      resultClassifyAllButton.Image = Resources.classify;
      resultClassifyAllButton.Visible = false;
      toolStrip.Items.Add(resultClassifyAllButton);
      resultClassifyAllButton.Click += (sender, args) => {
        ClearHeatmap();
        Invalidate();
        this.Refresh();
        ClassifyAllClicked?.Invoke(this, EventArgs.Empty);
      };

      VisibilityManager.AddItem(resultClassifyAllButton, Tab.Results);
      VisibilityManager.AddItem(resultLabel, Tab.Results);
      VisibilityManager.AddItem(resultClassifyButton, Tab.Results);
      VisibilityManager.AddItem(resultSeparator, Tab.Results);
    }

    /// <summary>
    /// Removes the four evaluate items and adds them back at the end of the strip in the order
    /// separator, label, This Image, All Images.
    /// </summary>
    protected void MoveResultsToEnd() {
      toolStrip.Items.Remove(resultLabel);
      toolStrip.Items.Remove(resultClassifyAllButton);
      toolStrip.Items.Remove(resultClassifyButton);
      toolStrip.Items.Remove(resultSeparator);
      toolStrip.Items.Add(resultSeparator);
      toolStrip.Items.Add(resultLabel);
      toolStrip.Items.Add(resultClassifyButton);
      toolStrip.Items.Add(resultClassifyAllButton);
    }

    public void ClearHeatmap() {
      heatmapLayer.Clear();
    }

    /// <summary>
    /// Replaces the primary region and resets undo history, so the imported region is the new
    /// starting point.
    /// </summary>
    public void ImportActiveLayer(BravaRex.Region activeRegion) {
      SampleRegionLayer.Import(activeRegion);
      ClearHistory();
    }

    public BravaRex.Region GetCurrentLayer() {
      return SampleRegionLayer.ExportRegion();
    }

    /// <summary>
    /// Switches tabs through the breadcrumb strip rather than CurrentTab, so the displayed crumb
    /// changes as well.
    /// </summary>
    public void ShowResultTab() {
      breadcrumbsStrip.ChangeTab(Tab.Results);
    }

    /// <summary>
    /// isAutomaticSelection is set while the tool's button is clicked programmatically and is reset
    /// in the finally block. Nothing is restored without a selection, and an EraserTool returns
    /// right after its own restore.
    /// </summary>
    protected virtual void RestoreTool(ITool currentTool) {
      isAutomaticSelection = true;
      try {
        if (!IsAnyElementSelected) {
          return;
        }

        if (currentTool is EraserTool) {
          eraserToolButton.PerformClick();
          currentTool.Reset();
          currentTool.Activate();
          return;
        }

        if (currentTool is RegionBrushTool) {
          brushToolButton.PerformClick();
          currentTool.Reset();
          currentTool.Activate();
        }

        if (currentTool is RegionFreeHandPolygonTool) {
          freeHandPolygonToolButton.PerformClick();
          currentTool.Reset();
          currentTool.Activate();
        }

        if (currentTool is RegionRectangleCreatorTool) {
          rectToolButton.PerformClick();
          currentTool.Reset();
          currentTool.Activate();
        }
      } finally {
        isAutomaticSelection = false;
      }
    }

    /// <summary>
    /// Clears the canvas and its image, hides the ROI editor and removes associated ROI shapes;
    /// undo and redo are disabled first.
    /// </summary>
    protected virtual void ClearEditor() {
      redoButton.Enabled = false;
      undoButton.Enabled = false;
      canvas.Clear();
      canvas.Image = null;
      HideRoiEditor();
      ClearAssociatedRois();
    }

    protected virtual void UpdateToolsPanelState() { }

    /// <summary>
    /// Remembers the active tool so OnElementChanged can restore it on the new sample through
    /// RestoreTool.
    /// </summary>
    public void OnBeforeElementChanged() {
      previousTool = canvas.CurrentTool;
      DeactivateCurrentTool();
    }

    /// <summary>
    /// Refreshes button states from the data set and selection, then takes one of three paths:
    /// empty data set or no selection clears the editor; on the Roi tab the ROI editor is shown;
    /// otherwise the previous tool is restored.
    /// </summary>
    public virtual void OnElementChanged() {
      resultClassifyAllButton.Enabled = IsAnyElementInDataSet;
      resultClassifyButton.Enabled = IsAnyElementSelected && IsAnyElementInDataSet;

      AllElementsToolsEnabled = IsAnyElementInDataSet;
      RoiElementToolsEnabled = IsAnyElementSelected;
      if (useHeatmap) {
        topShowHeatmap.Enabled = IsAnyElementSelected;
      }

      topShowPreprocessing.Enabled = IsAnyElementSelected;

      UpdateToolsPanelState();

      ClearHistory();

      if (!IsAnyElementInDataSet) {
        ClearEditor();
        ResetToolToDefault();
        return;
      }

      // At this point IsAnyElementInDataSet is already true, so this branch covers a non-empty
      // data set with nothing selected.
      if (IsAnyElementInDataSet && !IsAnyElementSelected) {
        ClearEditor();
        ResetToolToDefault();
        return;
      }

      if (currentTab == Tab.Roi) {
        ShowRoiEditor();
      } else {
        RestoreTool(previousTool);
      }
    }

    /// <summary>
    /// Shows the ROI editor for a newly displayed sample, only on the Roi tab and only when its
    /// image is valid.
    /// </summary>
    public void OnElementShown() {
      if (currentTab == Tab.Roi) {
        if (canvas.Image?.Valid ?? false) {
          ShowRoiEditor();
        }
      }
    }

    protected void ClearRegion() {
      regionLayer.Clear();
    }

    /// <summary>
    /// Draws the path twice, first as a 4-pixel shadow line and then as a 2-pixel line on top,
    /// closed as a polygon when path.Closed is set. Points are scaled and mapped to control
    /// coordinates: (10, 20) with scaleX 2 becomes shape point (20, 20) before mapping. Paths with
    /// zero or one point are skipped.
    /// </summary>
    protected void DrawPath(Graphics g,
                          Path path,
                          float scaleX = 1, float scaleY = 1,
                          Color? baseColor = null,
                          Color? shadowColor = null) {
      if (path.Empty || path.Size == 1) {
        return;
      }

      g.CompositingMode = CompositingMode.SourceOver;
      var oldTransform = g.Transform;
      g.ResetTransform();

      var points = new PointF[path.Size];
      for (var i = 0; i < path.Size; i++) {
        var pt = path[i];
        points[i] = canvas.ShapeToControl(pt.X * scaleX, pt.Y * scaleY);
      }

      using (var pen = new Pen(shadowColor ?? Color.Gray, 4)) {
        if (path.Closed) {
          g.DrawPolygon(pen, points);
        } else {
          g.DrawLines(pen, points);
        }
      }

      using (var pen = new Pen(baseColor ?? Color.White, 2)) {
        if (path.Closed) {
          g.DrawPolygon(pen, points);
        } else {
          g.DrawLines(pen, points);
        }
      }

      g.Transform = oldTransform;
    }

    /// <summary>
    /// Replaces all associated shapes. Each one is drawn in its element's class colour at alpha
    /// 200, with a half-intensity shadow at alpha 0x7A. A None ROI becomes a rectangle the size of
    /// the element's image. Visibility follows the same tab and IsActual rule as
    /// SetAssociatedRoisVisible.
    /// </summary>
    public void ShowAssociatedRois(IEnumerable<AssociatedRoi> rois) {
      foreach (var roi in associatedRoiShapes) {
        shapesManager.RemoveShape(roi);
      }
      associatedRoiShapes.Clear();

      foreach (var associatedRoi in rois) {
        var roi = associatedRoi.Shape;
        AssociatedRoiShape assocShape = null;
        Color color = Color.FromArgb(200, associatedRoi.Element.ActualClass.AsColor);
        Color shadowColor = Color.FromArgb(0x7A, RGBColor.Scale(color, 0.5f));
        if (roi.CurrentType == RoiShape.Type.Ellipse) {
          throw new NotImplementedException();
        }

        if (roi.CurrentType == RoiShape.Type.Rectangle) {
          assocShape = new AssociatedRoiShape(canvas, color, shadowColor, associatedRoi) {
          };
          assocShape.Import(roi.Rectangle);
        } else if (roi.CurrentType == RoiShape.Type.None) {
          assocShape = new AssociatedRoiShape(canvas, color, shadowColor, associatedRoi) {
          };
          assocShape.Import(new Rectangle2D(0, 0, 0, associatedRoi.Element.ImageSize.Width,
                                            associatedRoi.Element.ImageSize.Height));
        }

        if (assocShape != null) {
          associatedRoiShapes.Add(assocShape);
          shapesManager.AddShape(assocShape);
          var hidden = currentTab != Tab.Roi && currentTab != Tab.Results;
          assocShape.Hidden = hidden;
          if (!hidden) {
            if (currentTab == Tab.Roi) {
              assocShape.Hidden = !assocShape.Roi.IsActual;
            } else {
              assocShape.Hidden = assocShape.Roi.IsActual;
            }
          }
        }
      }
    }

    protected void OnAddNewRoiRequested(Rectangle2D roi) {
      AddNewRoiRequested?.Invoke(roi);
    }

    protected void OnAutoMarkRequested(bool advanced) {
      AutoMarkingRequested?.Invoke(advanced);
    }

    public virtual void OnNewElementsAdded(List<TrainingElement> elements) { }

    /// <summary>
    /// Adds a plain Auto Label button and separator for the given tab; a click requests
    /// non-advanced auto marking.
    /// </summary>
    protected void InitAutoLabelButton(Tab tab) {
      autoMarkSeparator = new ToolStripSeparator();
      toolStrip.Items.Add(autoMarkSeparator);
      autoLabelButton = new ToolStripButton {
        Text = Translator.Tr("Auto Label"),
        Image = Dialogs.Properties.Resources.auto_mark
      };
      autoLabelButton.Click += (sender, args) => { OnAutoMarkRequested(false); };
      autoLabelButton.ToolTipText = Translator.Tr(
          "Use already trained model to automatically label current images.");
      autoLabelButton.Overflow = ToolStripItemOverflow.Never;
      toolStrip.Items.Add(autoLabelButton);
      VisibilityManager.AddItem(autoLabelButton, tab);
      VisibilityManager.AddItem(autoMarkSeparator, tab);
    }

    /// <summary>
    /// Adds the Auto Assign Sets button and separator, visible only on the given tab.
    /// </summary>
    protected void InitAutoAssignSetsButton(Tab tab) {
      autoAssignSetsSeparator = new ToolStripSeparator();
      toolStrip.Items.Add(autoAssignSetsSeparator);
      autoAssignSetsButton = new ToolStripButton {
        Text = Translator.Tr("Auto Assign Sets"),
        Image = Dialogs.Properties.Resources.export2
      };
      autoAssignSetsButton.Click += (sender, args) => { AutoAssignSetsRequested?.Invoke(); };
      autoAssignSetsButton.ToolTipText = Translator.Tr("Automatically select validation images from the training set.");
      toolStrip.Items.Add(autoAssignSetsButton);
      VisibilityManager.AddItem(autoAssignSetsButton, tab);
      VisibilityManager.AddItem(autoAssignSetsSeparator, tab);
    }

    /// <summary>
    /// Split-button variant that fills the same fields as InitAutoLabelButton. A press on the
    /// drop-down arrow is ignored by the main handler, and the Configure item requests advanced
    /// marking.
    /// </summary>
    protected void InitAutoAdvancedLabelButton(Tab tab) {
      autoMarkSeparator = new ToolStripSeparator();
      toolStrip.Items.Add(autoMarkSeparator);
      ToolStripSplitButton autoLabelSplit = new ToolStripSplitButton();
      autoLabelSplit.Text = Translator.Tr("Auto Label");
      autoLabelSplit.Image = Resources.auto_mark;
      autoLabelSplit.Click += (sender, args) => {
        if (autoLabelSplit.DropDownButtonPressed) {
          return;
        }

        OnAutoMarkRequested(false);
      };
      var dropDownItem = autoLabelSplit.DropDownItems.Add(Translator.Tr("Configure") + "...");
      dropDownItem.Click += (sender, args) => { OnAutoMarkRequested(true); };
      autoLabelButton = autoLabelSplit;
      autoLabelButton.Overflow = ToolStripItemOverflow.Never;
      toolStrip.Items.Add(autoLabelButton);
      VisibilityManager.AddItem(autoLabelButton, tab);
      VisibilityManager.AddItem(autoMarkSeparator, tab);
      autoLabelButton.ToolTipText = Translator.Tr(
          "Use already trained model to automatically label current images.");
      dropDownItem.ToolTipText = Translator.Tr(
          "Change options of automatic labeling.");
    }

    /// <summary>
    /// Base editors report a default heatmap state; subclasses that show heatmaps override this.
    /// </summary>
    public virtual ViewHeatmapState GetVisibleHeatmapState() {
      return new ViewHeatmapState();
    }

    /// <summary>
    /// Reports Preprocessed mode only when the pre-processing button is checked; otherwise the
    /// state keeps its default mode.
    /// </summary>
    public ViewImageState GetVisibleImageState() {
      ViewImageState vis = new ViewImageState();
      if (topShowPreprocessing.Checked) {
        vis.Mode = ViewImageState.ImageMode.Preprocessed;
      }
      return vis;
    }

    protected virtual void classSelector_ClassesEditorButtonPressed(object sender, EventArgs e) { }

    protected virtual void classSelector_ClassChanged(string name, Color color) { }

    public virtual void ClearAnnotations() { }

    /// <summary>
    /// Builds the message that CanvasOnPaint overlays on the Results tab. HeatmapFound is compared
    /// to false, so a null value after Success adds no message. RebuildNeeded is handled after the
    /// switch: with heatmaps, results count as available only when HeatmapFound is true.
    /// </summary>
    public virtual void ShowElementStatistics(ElementStatistics elementStatistics) {
      elementResultsAvailable = elementStatistics.Computed == ComputedState.Success;
      elementResultsProblemMessage = "";
      switch (elementStatistics.Computed) {
        case ComputedState.Failed:
          elementResultsProblemMessage = Translator.Tr("Results are not available yet.");
          break;
        case ComputedState.Success:
          if (elementStatistics.HeatmapFound == false) {
            elementResultsProblemMessage = Translator.Tr("Results were computed, but no heatmap file was found.\nPlease perform classification once again.");
          }
          break;
        case ComputedState.Error:
          elementResultsProblemMessage = Translator.Tr("Error occurred during computing results.");
          break;
      }

      if (elementStatistics.Computed == ComputedState.RebuildNeeded) {
        if (useHeatmap) {
          elementResultsAvailable = elementStatistics.HeatmapFound == true;
          elementResultsProblemMessage = Translator.Tr("Results are not available yet.");
        } else {
          elementResultsAvailable = true;
        }
      }
    }

    protected virtual void OnUpdateAlgorithmSpecificSettingsRequested(AlgorithmSpecificSettings settings) {
      UpdateAlgorithmSpecificSettingsRequested?.Invoke(settings);
    }

    protected void OnUpdateViewRequested() {
      UpdateViewRequested?.Invoke();
    }

    /// <summary>
    /// Besides the designer components, disposes the ROI outlines, layers, canvas, background, font
    /// and both ROIs owned by this editor.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }

      rectangle?.Dispose();
      ellipse?.Dispose();
      heatmapLayer?.Dispose();
      canvas?.Dispose();
      regionLayer?.Dispose();
      currentBackground?.Dispose();
      resultsFont?.Dispose();
      TrainedRoi?.Dispose();
      Roi?.Dispose();
      base.Dispose(disposing);
    }
    /// <summary>
    /// Creates the right-docked classificationPanel and the header strip with its results label,
    /// and sets the canvas drawing flags that PrepareCanvas sets again.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.classificationPanel = new System.Windows.Forms.Panel();
      this.resultsLabel = new System.Windows.Forms.ToolStripLabel();
      this.headerStrip = new WelreVio.Controls.ToolStrip();
      this.classificationPanel.SuspendLayout();
      this.headerStrip.SuspendLayout();
      // 
      // AutoScaleMode
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      // 
      // canvas
      // 
      this.canvas.DrawBackgroundGrid = true;
      this.canvas.DrawRegionFrame = false;
      this.canvas.DrawBackgroundFrame = false;
      this.canvas.CoordinateSystemVisible = false;
      // 
      // classificationPanel
      // 
      this.classificationPanel.Dock = System.Windows.Forms.DockStyle.Right;
      this.classificationPanel.Location = new System.Drawing.Point(550, 0);
      this.classificationPanel.Name = "classificationPanel";
      this.classificationPanel.Size = new System.Drawing.Size(250, 570);
      this.classificationPanel.TabIndex = 3;
      this.headerStrip.AutoSize = false;
      this.headerStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resultsLabel});
      this.headerStrip.Location = new System.Drawing.Point(0, 0);
      this.headerStrip.Name = "headerStrip";
      this.headerStrip.Size = new System.Drawing.Size(236, 40);
      this.headerStrip.TabIndex = 2;
      this.headerStrip.Text = "toolStrip1";
      // 
      // resultsLabel
      // 
      this.resultsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
      this.resultsLabel.Name = "resultsTitle";
      this.resultsLabel.Size = new System.Drawing.Size(86, 37);
      this.resultsLabel.Text = "Results Analysis";
      // 
      // This
      // 
      this.Controls.Add(this.classificationPanel);
      this.Controls.SetChildIndex(this.classificationPanel, 0);
      this.headerStrip.ResumeLayout(false);
      this.headerStrip.PerformLayout();
      this.classificationPanel.ResumeLayout(false);
      this.classificationPanel.PerformLayout();

    }

    /// <summary>
    /// Secondary layers filled by ImportLayers and cleared by ClearLayers.
    /// </summary>
    protected readonly RegionShapeArray layers;
    private readonly RegionShape regionLayer;

    protected ToolStripLabel topLabel;

    protected ToolStripButton openGridSearchTool;
    protected ToolStripImageSeparator topSeparator;

    /// <summary>
    /// Holds the ROI outlines and associated shapes; CanvasOnPaint paints them and the modifier
    /// tool edits them.
    /// </summary>
    protected readonly ShapesManager shapesManager;
    private ITool previousTool;
    /// <summary>
    /// Maps toolbar items to tabs; ChangeTab asks it to show the items registered for the new tab.
    /// </summary>
    protected readonly VisibilityManager VisibilityManager = new VisibilityManager();
    private bool useHeatmap;
    private bool showHeatmapByDefault;
    private RoiShape.Type currentRoiType;
    /// <summary>
    /// Font and translucent grey brush used by the results-problem overlay in CanvasOnPaint.
    /// </summary>
    private Font resultsFont = new Font(SystemFonts.DefaultFont.FontFamily, 12, FontStyle.Bold);
    private Brush resultsBrush = new SolidBrush(Color.FromArgb(180, Color.Gray));
    private bool elementResultsAvailable;
    /// <summary>
    /// Empty when the results have no problem; ShowElementStatistics resets it for each element.
    /// </summary>
    private string elementResultsProblemMessage;
    private System.ComponentModel.IContainer components;
    protected ToolStripContainer toolsContainer;
    protected ClassSelectorPanel classSelector;
    protected Panel classificationPanel;

    protected WelreVio.Controls.ToolStrip headerStrip;
    protected ToolStripLabel resultsLabel;

    /// <summary>
    /// Coloured rectangle that carries the AssociatedRoi it was built from, so a selected shape can
    /// be traced back to its ROI and element.
    /// </summary>
    private class AssociatedRoiShape : ColorRectangle
    {
      public AssociatedRoi Roi { get; private set; }
      public AssociatedRoiShape(IDisplay display, Color color, Color shadowColor, AssociatedRoi roi) : base(
          display, color, shadowColor) {
        Roi = roi;
      }
    }

    /// <summary>
    /// Separator made from a fixed 6x20 label that shows the separator image centred.
    /// </summary>
    internal class ToolStripImageSeparator : ToolStripLabel
    {
      public ToolStripImageSeparator() {
        AutoSize = false;
        DisplayStyle = ToolStripItemDisplayStyle.Image;
        Image = Dialogs.Properties.Resources.separator;
        Width = 6;
        Height = 20;
        Padding = new Padding(2);
        Margin = new Padding(2);
        ImageAlign = ContentAlignment.MiddleCenter;
      }
    }
  }
}
