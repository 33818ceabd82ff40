/*
 * Provides the instance-segmentation labeling editor. It lists the instance masks of the selected
 * training element, lets the user select and draw them with region tools, and on a results tab
 * shows trained result masks as frozen shapes or as contours. Data comes in through
 * ShowElementStatistics, which rebuilds the instance list, the result shapes, both instance layers
 * and the active region. Edits leave through the commit handler: it exports the primary layer and
 * either reports a new instance in automatic mode or raises ToolChangeCommitted, whose own
 * subscriber sends the mask as an update request. Most commands save the current tool, reset to
 * the default tool, issue a request and then try to restore the saved tool. The list's selection
 * handler is detached while the list is rebuilt or selected from code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Properties;
using TallaRo.Data.Dialogs.Tools;
using BravaRex;
using BravaRexKit;
using BravaRexAmr = BravaRex.Amr;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using SolidBrush = System.Drawing.SolidBrush;
using SystemColors = System.Drawing.SystemColors;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal class InstanceSegmentationEditor : ObjectLocationBaseEditor, IInstanceSegmentationEditor, IEditorWithInstances, IEditorWithClassSelection, IClassManager, ISamplesEditor
    {
        /// <summary>
        /// Records which shape tool produced the last intermediate data. A rectangle and an ellipse
        /// both arrive with the type name Rectangle2D, so the data alone cannot tell the
        /// sample-import commit which region builder to use.
        /// </summary>
        enum IntermediateDataType
        {
            Rectangle,
            Ellipse,
            Path
        }
        
        /// <summary>
        /// The two states of resultsSelector. Results shows the result shapes; ResultsAndConturs
        /// hides them, and Canvas_Paint then draws instanceContuours instead.
        /// </summary>
        private enum ResultsType
        {
            Results,
            ResultsAndConturs
        }

        /// <summary>
        /// Holds the result wrappers from the latest statistics. OnTabChanged makes it visible only
        /// on the Results tab.
        /// </summary>
        private readonly InstancesLayer resultsLayer;
        /// <summary>
        /// Holds every listed instance except the current mask. Its visibility follows the tab and
        /// the showAllInstances toggle.
        /// </summary>
        private readonly InstancesLayer instancesLayer;
        private ToolStripButton clearCurrentLayer;
        /// <summary>
        /// When true, the commit handler taking a CommitSource returns before doing any work.
        /// </summary>
        private bool ignoreRegionChanges;
        /// <summary>
        /// Shared by the change-class button and the list's right-click menu. UpdateClassesMenu
        /// refills it from classesItems before each show.
        /// </summary>
        private readonly ClassesMenu classesMenu = new ClassesMenu();
        private ToolStripButton classesImportButton;
        private ToolStripButton classesExportButton;
        /// <summary>
        /// Frame drawn around the bounding box of the active region; UpdateCurrentInstanceBox
        /// repositions it and OnTabChanged hides it outside the labeling tab.
        /// </summary>
        private TallaRo.Shapes.Rectangle currentInstance;
        private SampleEditorBase.ToolStripImageSeparator classesSeparator;
        private ToolStripLabel classesLabel;
        /// <summary>
        /// Result shapes added to shapesManager by ShowElementStatistics; ClearResultInstances
        /// removes and disposes them before each rebuild.
        /// </summary>
        private readonly List<ResultInstanceShape> segmentationResults = new List<ResultInstanceShape>();
        protected ToolButton instanceSelectorButton;
        protected ToolButton resultsSelectorButton;
        private InstanceSelectorTool instanceSelectorTool;
        private InstanceSelectorTool resultsSelectorTool;
        /// <summary>
        /// Set by EditWithBrush so that the next RegionDrawing commit returns to the default tool.
        /// Any tool change or tab change clears it.
        /// </summary>
        private bool restoreDefaultAfterEdit = false;
        /// <summary>
        /// Contours taken from the element statistics and painted in ResultsAndConturs mode. The
        /// previous list is disposed when a new one arrives.
        /// </summary>
        BravaRex.SafeList<BravaRex.Path> instanceContuours = new BravaRex.SafeList<BravaRex.Path>();
        private ZENLEVIO.Controls.CyclicValueSelector<ResultsType> resultsSelector = new ZENLEVIO.Controls.CyclicValueSelector<ResultsType>();
        /// <summary>
        /// Stays null until UpdateGeneralStatistics runs; the label then shows "-".
        /// </summary>
        private int? maximalObjectsCountOnSingleImage;
        private IntermediateDataType lastIntermediateDataType = IntermediateDataType.Rectangle;
        /// <summary>
        /// Last shape reported by a region creator tool. It is consumed, and set back to null, by
        /// the next sample-import commit in automatic mode.
        /// </summary>
        private Amr.Data lastIntermediateData;

        #region Software components

        private Panel mapPanel;
        private Label mapLabel;
        private MeanAveragePresenter mapPresenter;
        private ListBoxWithColors objectsListBox;
        private Panel instancesPanel;
        private Button addInstanceButton;
        private Button removeInstanceButton;
        private Button changeInstanceClassButton;
        private Label labelClasses;
        private Label label;
        private CheckBox automaticCreationBox;
        private System.ComponentModel.IContainer components;
        private PictureBox helpBox;
        private ToolTip toolTip1;
        private Label optionsLabel;
        private Button splitButton;
        private CheckBox showAllInstances;
        private Panel maxObjectsCountPanel;
        private PictureBox maxObjectsCountImageTip;
        private Label maxObjectsCountText;
        private readonly Font boldFont = new Font(Control.DefaultFont, FontStyle.Bold);        
        #endregion

        /// <summary>
        /// Wrappers for the current results, hit-tested by the results selector tool and imported
        /// into resultsLayer.
        /// </summary>
        List<TrainingObjectWrapper> resultsWrappers = new List<TrainingObjectWrapper>();

        private bool IsObjectSelected => objectsListBox.SelectedItem != null;

        /// <summary>
        /// True only on the Results tab while the selector is in plain Results mode; in contour
        /// mode it is false even on that tab.
        /// </summary>
        private bool IsResultVisible => resultsSelector.Value == ResultsType.Results && CurrentTab == Tab.Results;

        // public delegates
        public event Action CurrentInstanceSplitRequested;
        public event Action ToolChangeCommitted;
        /// <summary>
        /// Receives an ObjectMaskData that is disposed as soon as the invocation returns, so
        /// handlers must take what they need during the call.
        /// </summary>
        public event Action<TrainingObjectData> NewInstanceCreated;

        public InstanceSegmentationEditor()
        {
            InitializeComponent();

            // The ROI selector and both instance selector buttons are placed where the edit button
            // was; OnTabChanged brings the right one to the front.
            roiSelectorButton.Location = editToolButton.Location;
            roiSelectorButton.Size = editToolButton.Size;

            resultsLayer = new InstancesLayer();
            resultsLayer.LayerName = "Result instances";

            instancesLayer = new InstancesLayer();
            instancesLayer.LayerName = "Instances";
            resultsLayer.Visible = false;
            instancesLayer.Visible = true;

            canvas.AddLayer(resultsLayer);
            canvas.AddLayer(instancesLayer);

            canvas.SuspendUndoChanges();
            shapesManager.SuspendUndoChanges();

            this.UsesClassSelectorPanel = true;

            PrepareClasses();
            PrepareTopTools();

            PrepareObjectSegmentationPanel();

            PrepareThreeTabs(
                Translator.Tr("Labeling Objects"),
                Resources.label_classes,
                Tab.InstanceLabeling);

            // Canvas commits are routed to OnToolChangeCommitted, which turns them into new
            // instances or updates depending on the mode and the commit source.
            canvas.ChangesCommitted += OnToolChangeCommitted;

            classesMenu.ClassSelected += ClassesMenuOnClassSelected;
            classesMenu.Menu.ShowCheckMargin = false;
            // Subscribing to its own event means that every raise of ToolChangeCommitted, from
            // ordinary commits and from the Clear button, also exports the primary layer and sends
            // it through OnObjectUpdateRequested.
            ToolChangeCommitted += OnToolChangeCommitted;

            ((RegionBrushTool)brushToolButton.Tool).BeforeEditionStart += BeforeEditionStart;
            ((RegionBrushTool)eraserToolButton.Tool).BeforeEditionStart += BeforeEditionStart;
            ((RegionFreeHandPolygonTool)freeHandPolygonToolButton.Tool).BeforeEditionStart += BeforeEditionStart;

            // Every RegionShapeCreatorBase tool reports its intermediate shape.
            // Tools_IntermediateDataChanged throws NotImplementedException for any sender other
            // than the rectangle, polygon and ellipse creators.
            foreach (var tool in ToolsManager.Tools)
            {
                if (tool is RegionShapeCreatorBase rectTool)
                {
                    rectTool.IntermediateDataChanged += Tools_IntermediateDataChanged;
                }
            }

            CurrentTab = Tab.InstanceLabeling;
            layers.SetLayerTransparency(0.40f);
            
            this.classificationPanel.AutoScroll = true;
            this.classificationPanel.AutoScrollMargin = new System.Drawing.Size(0, 50);

            UpdateColorSwitchSize();
            Retranslate();
            
            // Places the results selector just after the preprocessing toggle. If that item is
            // absent, IndexOf returns -1 and the selector is inserted at index 0.
            int pos = toolStrip.Items.IndexOf(topShowPreprocessing);
            toolStrip.Items.Insert(pos + 1, resultsSelector);
            resultsSelector.Add(Translator.Tr("Results"), Resources.results_tool, ResultsType.Results);
            resultsSelector.Add(Translator.Tr("Results and Contours"), Resources.results_tool, ResultsType.ResultsAndConturs);
            resultsSelector.SetIndex(ResultsType.Results);
            // Switching modes shows or hides every result shape through IsResultVisible. In
            // contour mode the shapes are hidden and Canvas_Paint draws the contours instead.
            resultsSelector.ValueChanged += () =>
            {
                foreach (var shape in shapesManager.Shapes.OfType<ResultInstanceShape>())
                {
                    shape.Hidden = !IsResultVisible;
                }
                Invalidate();
            };

            // Starts hidden; VisibilityManager ties it to the Results tab.
            resultsSelector.Visible = false;
            resultsSelector.AutoSize = false;
            resultsSelector.AdjustSizeToContent();
            VisibilityManager.AddItem(resultsSelector, Tab.Results, false);

            // While helpBox is disabled, a fill of the control color with alpha 128 of 255 is
            // painted over it so it looks dimmed; when it is enabled nothing extra is drawn.
            helpBox.Paint += (object sender, PaintEventArgs args) =>
            {
                if (helpBox.Enabled) return;

                using (var zonbr = new SolidBrush(Color.FromArgb(128, SystemColors.Control)))
                {
                    args.Graphics.FillRectangle(zonbr, 0, 0, this.helpBox.Width, this.helpBox.Height);
                }
            };

            this.toolsPanel.SuspendLayout();

            // The labeling-tab selector hit-tests the listed instances through FindObjectXY.
            // Selecting an instance, editing it or opening a context menu on it is forwarded to
            // the list and the brush.
            instanceSelectorButton = new ToolButton();
            instanceSelectorTool = new InstanceSelectorTool(canvas);
            instanceSelectorTool.GetObjectUnderCursor += (int x, int y) =>
            {
                return FindObjectXY(x, y);
            };
            instanceSelectorTool.InstanceSelected += InstanceSelectorTool_InstanceSelected;
            instanceSelectorTool.InstanceEdited += InstanceSelectorTool_InstanceEdited;
            instanceSelectorTool.ContextMenuOpenedOnInstance += InstanceSelectorTool_ContextMenuOpenedOnInstance;
            instanceSelectorButton.Location = editToolButton.Location;
            instanceSelectorButton.Size = editToolButton.Size;
            instanceSelectorButton.Image = HighDPIHelper.ScaleImage(Resources.Arrow);
            instanceSelectorButton.Tool = instanceSelectorTool;
            InitToolButton(instanceSelectorButton);
            this.toolsPanel.Controls.Add(instanceSelectorButton);
            instanceSelectorButton.BringToFront();

            // The results-tab selector hit-tests resultsWrappers and only highlights result
            // shapes.
            resultsSelectorButton = new ToolButton();
            resultsSelectorTool = new InstanceSelectorTool(canvas);
            resultsSelectorTool.GetObjectUnderCursor += ResultsSelectorTool_GetObjectUnderCursor;
            resultsSelectorTool.InstanceSelected += ResultsSelectorTool_InstanceSelected;
            resultsSelectorButton.Location = editToolButton.Location;
            resultsSelectorButton.Size = editToolButton.Size;
            resultsSelectorButton.Image = HighDPIHelper.ScaleImage(Resources.Arrow);
            resultsSelectorButton.Tool = instanceSelectorTool;
            InitToolButton(resultsSelectorButton);
            this.toolsPanel.Controls.Add(resultsSelectorButton);
            // Sent to the back so the instance selector button is the one visible on start-up.
            resultsSelectorButton.SendToBack();

            editToolButton.Visible = true;
            // The edit button is taken off the panel; its location was already used above to place
            // the selector buttons.
            this.toolsPanel.Controls.Remove(editToolButton);

            this.toolsPanel.ResumeLayout(true);

            // The instance selector becomes the default tool, and the click activates it right
            // away.
            SetDefaultTool(instanceSelectorTool);
            instanceSelectorButton.PerformClick();

            canvas.Paint += Canvas_Paint;
            canvas.CurrentToolChanged += Canvas_CurrentToolChanged;

            // These controls get the dimming overlay from enabledDrawing while they are disabled.
            splitButton.Paint += enabledDrawing;
            removeInstanceButton.Paint += enabledDrawing;
            addInstanceButton.Paint += enabledDrawing;
            changeInstanceClassButton.Paint += enabledDrawing;
            showAllInstances.Paint += enabledDrawing;
        }

        /// <summary>
        /// Stores the sender's shape kind together with the data, because the sample-import commit
        /// needs both to choose between rectangle, ellipse and polygon regions. A sender of any
        /// other type throws before lastIntermediateData is replaced.
        /// </summary>
        private void Tools_IntermediateDataChanged(object sender, Amr.Data e)
        {
            if (sender is RegionRectangleCreatorTool)
            {
                lastIntermediateDataType = IntermediateDataType.Rectangle;
            }
            else if (sender is RegionPolygonCreatorTool)
            {
                lastIntermediateDataType = IntermediateDataType.Path;
            }
            else if (sender is RegionEllipseCreatorTool)
            {
                lastIntermediateDataType = IntermediateDataType.Ellipse;
            }
            else
            {
                throw new NotImplementedException();
            }
            lastIntermediateData = e.CloneDepth();
        }

        /// <summary>
        /// Dims disabled controls by painting their own back color with alpha 210 of 255 over them.
        /// Enabled controls, and senders that are not Controls, are left as drawn.
        /// </summary>
        private void enabledDrawing(object sender, PaintEventArgs args)
        {
            var control = sender as Control;
            if (control == null) return;
            if (control.Enabled) return;

            using (var zonbr = new SolidBrush(Color.FromArgb(210, control.BackColor)))
            {
                args.Graphics.FillRectangle(zonbr, 0, 0, control.Width, control.Height);
            }
        }

        /// <summary>
        /// Marks the result shape whose wrapper equals obj as selected and clears the selection on
        /// all the others.
        /// </summary>
        private void ResultsSelectorTool_InstanceSelected(TrainingObjectWrapper obj)
        {
            foreach(var instance in shapesManager.Shapes.OfType<ResultInstanceShape>())
            {
                instance.Selected = (instance.Wrapper == obj);
            }
        }

        /// <summary>
        /// Converts the mouse position to native image coordinates and returns every result wrapper
        /// containing that point, so overlapping results all appear. With no element selected it
        /// returns an empty list.
        /// </summary>
        List<TrainingObjectWrapper> ResultsSelectorTool_GetObjectUnderCursor(int x, int y)
        {
            var result = new List<TrainingObjectWrapper>();
            var pt = this.canvas.GetNativePoint(x, y, true, true);
            if (!IsAnyElementSelected) return result;
            foreach (var wr in resultsWrappers)
            {
                if (wr.ContainsPoint(pt.X, pt.Y))
                {
                    result.Add(wr);
                }
            }

            return result;
        }

        /// <summary>
        /// Any tool switch, including one the user makes by hand, cancels the pending return to the
        /// default tool.
        /// </summary>
        private void Canvas_CurrentToolChanged(object sender, EventArgs e)
        {
            restoreDefaultAfterEdit = false;
        }

        /// <summary>
        /// Draws contours only on the Results tab while the result shapes are hidden, which means
        /// in ResultsAndConturs mode.
        /// </summary>
        private void Canvas_Paint(object sender, PaintEventArgs e)
        {
            if (CurrentTab != Tab.Results) return;
            if (IsResultVisible) return;
            foreach (var contour in instanceContuours)
            {
                DrawPath(e.Graphics, contour, 1, 1);
            }
        }

        /// <summary>
        /// Adds the brush-edit, delete, change-class and split items only in manual mode; in
        /// automatic mode the menu is left unchanged. The brush item mirrors the brush button's
        /// enabled state.
        /// </summary>
        private void InstanceSelectorTool_ContextMenuOpenedOnInstance(TrainingObjectWrapper obj, ContextMenuStrip menu, Point position)
        {
            if (FastInstanceCreationEnabled) return;

            var editWithBrushItem = new ToolStripMenuItem(Translator.Tr("Edit with Brush"));
            editWithBrushItem.Click += (object sender, EventArgs args) => { EditWithBrush(); };
            editWithBrushItem.Image = Resources.Brush;
            editWithBrushItem.Font = boldFont;
            editWithBrushItem.Enabled = brushToolButton.Enabled;
            menu.Items.Add(editWithBrushItem);

            menu.Items.Add("-");

            var remInstanceItem = new ToolStripMenuItem(Translator.Tr("Delete"));
            remInstanceItem.Click += (object sender, EventArgs args) => { RemoveInstance(); };
            remInstanceItem.Image = Resources.delete;
            menu.Items.Add(remInstanceItem);

            var changeClassItm = CreateChangeClassToolStripMenuItem();
            menu.Items.Add(changeClassItm);

            var modifyItem = new ToolStripMenuItem(Translator.Tr("Split into separate Instances"));
            modifyItem.Click += (object sender, EventArgs args) => { SplitInstance(); };
            modifyItem.Image = Resources.split;
            menu.Items.Add(modifyItem);
        }

        /// <summary>
        /// A direct edit on an instance selects it in the list, which runs SelectInstance, and then
        /// switches to the brush.
        /// </summary>
        private void InstanceSelectorTool_InstanceEdited(TrainingObjectWrapper obj)
        {
            objectsListBox.SelectedItem = obj;
            EditWithBrush();
        }

        private void InstanceSelectorTool_InstanceSelected(TrainingObjectWrapper obj)
        {
            objectsListBox.SelectedItem = obj;
        }

        /// <summary>
        /// Returns every listed instance whose mask contains the point, in list order, after
        /// converting the position to native image coordinates.
        /// </summary>
        private List<TrainingObjectWrapper> FindObjectXY(int x, int y)
        {
            var pt = this.canvas.GetNativePoint(x, y, true, true);
            var result = new List<TrainingObjectWrapper>();
            foreach (var element in objectsListBox.Items.OfType<TrainingObjectWrapper>())
            {
                if (element.ContainsPoint(pt.X, pt.Y))
                {
                    result.Add(element);
                }
            }
            return result;
        }

        private void Retranslate()
        {
            mapLabel.Text = Translator.Tr("Training Average Precision") + ":";
            this.resultsLabel.Text = Translator.Tr("Tools");
            this.toolTip1.SetToolTip(helpBox, Translator.Tr("Average Precision is a measure of how the instances found after\n a training match the instances marked by a user (Ground Truth)."));
            this.label.Text = Translator.Tr("Marked Instances:");
            this.toolTip1.SetToolTip(this.addInstanceButton, Translator.Tr("Add Instance. (Space)"));
            this.toolTip1.SetToolTip(this.removeInstanceButton, Translator.Tr("Remove Instance."));
            this.toolTip1.SetToolTip(this.changeInstanceClassButton, Translator.Tr("Change Class") + "...");
            this.toolTip1.SetToolTip(this.automaticCreationBox, Translator.Tr("Creates a new instance for each brush stroke."));
            this.toolTip1.SetToolTip(this.splitButton, Translator.Tr("Splits selected instance mask blobs into new instances. (S)"));
            this.toolTip1.SetToolTip(this.showAllInstances, Translator.Tr("Hide all instances except active instance."));
            this.automaticCreationBox.Text = Translator.Tr("Automatic Instance Creation");

            this.toolTip1.SetToolTip(maxObjectsCountImageTip, Translator.Tr(
                "Number of objects marked during training will be\n" +
                "used as 'Auto' value on inMaxObjectsCount input.\n" +
                "\n" +
                "If you are expecting that number of object during\n" +
                "inspection may be higher modify this value on\n" +
                "the filter's input. "
            ));
            // Rebuilds the max-objects label so that its translated prefix follows the current
            // language.
            UpdateObjectNumberLabel();
        }

        private void UpdateObjectNumberLabel()
        {
            // For example, a value of 7 gives the prefix followed by "7"; a null value gives "-".
            maxObjectsCountText.Text = Translator.Tr("Maximal number of objects marked\non a single image: ") + (maximalObjectsCountOnSingleImage?.ToString() ?? "-");    
        }

        /// <summary>
        /// Handles canvas commits. In automatic mode, drawing and sample-import commits each create
        /// a new instance and interface commits are dropped; every other case refreshes the list
        /// and the frame and raises ToolChangeCommitted.
        /// </summary>
        protected void OnToolChangeCommitted(CommitSource source)
        {
            if (ignoreRegionChanges) return;

            if (source == CommitSource.Interface && FastInstanceCreationEnabled)
            {
                return;
            }

            // In automatic mode the primary layer holds only the new stroke, because
            // BeforeEditionStart moved the previous region into layers and cleared it. That stroke
            // becomes the new instance, and the background layers are cleared first.
            if (FastInstanceCreationEnabled && source == CommitSource.RegionDrawing)
            {
                var toolV = canvas.CurrentTool;

                layers.Clear();


                using (var newInstance = new ObjectMaskData())
                {
                    // The exported region goes into an ObjectMaskData that the using block
                    // disposes after NewInstanceCreated returns.
                    newInstance.Region = ExportPrimaryLayer();
                    NewInstanceCreated?.Invoke(newInstance);
                }
                objectsListBox.Invalidate();

                // The frame is recomputed from a second export of the primary layer, which is
                // disposed afterwards.
                using (var region = ExportPrimaryLayer())
                {
                    UpdateCurrentInstanceBox(region);
                }
                RestoreTool(toolV);
            }
            else if (FastInstanceCreationEnabled && source == CommitSource.SampleImport)
            {
                if (lastIntermediateData == null) return;

                var toolV = canvas.CurrentTool;

                layers.Clear();

                using (var newInstance = new ObjectMaskData())
                {
                    var frameSize = canvas.RegionFrameSize;
                    var newRegion = new BravaRex.Region(frameSize.Width, frameSize.Height);
                    var typeName = lastIntermediateData.TypeName;
                    // The type name and the recorded kind must agree. For example, the ellipse
                    // tool sends Rectangle2D data with kind Ellipse, so the ellipse is drawn into
                    // its bounding rectangle. A Path with kind Rectangle, or any other mismatch,
                    // throws NotImplementedException.
                    if (typeName == "Rectangle2D" && lastIntermediateDataType == IntermediateDataType.Rectangle)
                    {
                        SELRIREN.CreateRectangleRegion(BravaRex.Amr.Convert.ToRectangle2D(lastIntermediateData), frameSize.Width, frameSize.Height, newRegion);
                    }
                    else if (typeName == "Rectangle2D" && lastIntermediateDataType == IntermediateDataType.Ellipse)
                    {
                        SELRIREN.CreateEllipseRegion(BravaRex.Amr.Convert.ToRectangle2D(lastIntermediateData), frameSize.Width, frameSize.Height, newRegion);
                    }
                    else if (typeName == "Path" && lastIntermediateDataType == IntermediateDataType.Path)
                    {
                        SELRIREN.CreatePolygonRegion(BravaRexAmr.Convert.ToPath(lastIntermediateData, true), 
                            frameSize.Width, frameSize.Height, newRegion);
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }

                    newInstance.Region = newRegion;
                    // Cleared so the same shape cannot be imported twice; a later sample import
                    // with no new shape returns early.
                    lastIntermediateData = null;

                    NewInstanceCreated?.Invoke(newInstance);
                }

                objectsListBox.Invalidate();
                using (var region = ExportPrimaryLayer())
                {
                    UpdateCurrentInstanceBox(region);
                }

                RestoreTool(toolV);
            }
            else
            {
                // update instances
                objectsListBox.Invalidate();

                using (var region = ExportPrimaryLayer())
                {
                    UpdateCurrentInstanceBox(region);
                }

                ToolChangeCommitted?.Invoke();
            }

            // After EditWithBrush, the first drawing commit ends the brush edit and returns to the
            // default tool.
            if (source == CommitSource.RegionDrawing && restoreDefaultAfterEdit)
            {
                restoreDefaultAfterEdit = false;
                ResetToolToDefault();
            }
        }

        private void PrepareObjectSegmentationPanel()
        {
            // The frame's fill and outline colors both use alpha 120.
            currentInstance = new FrameRectangle(canvas, Color.FromArgb(120, Color.Silver), Color.FromArgb(120, Color.DimGray));
            shapesManager.AddShape(currentInstance);

            objectsListBox.SelectedValueChanged += OnObjectsListBoxOnSelectedValueChanged;

            objectsListBox.MouseDown += OnObjectsListBoxOnMouseDown;

            addInstanceButton.Click += (object sender, EventArgs args) => { CreateNewInstance(); };

            removeInstanceButton.Click += (object sender, EventArgs args) => { RemoveInstance();};

            changeInstanceClassButton.Click += (object sender, EventArgs args) =>
            {
                OpenChangeClassMenu(this.classificationPanel, changeInstanceClassButton.Left, changeInstanceClassButton.Bottom);
            };
        }

        /// <summary>
        /// Deactivates the current tool and resets to the default tool, requests a new object with
        /// a null argument, then tries to bring back the previous tool. RestoreTool skips that step
        /// in manual mode when no instance is selected.
        /// </summary>
        private void CreateNewInstance()
        {
            var toolV = canvas.CurrentTool;
            DeactivateCurrentTool();
            ResetToolToDefault();
            OnAddNewObjectRequested(null);
            RestoreTool(toolV);
        }

        /// <summary>
        /// Refreshes the class list first so the menu reflects any class edits, then shows it at
        /// (x, y) in the parent's client coordinates.
        /// </summary>
        private void OpenChangeClassMenu(Control parent, int x, int y)
        {
            UpdateClassesMenu();
            classesMenu.Menu.Show(parent, new Point(x, y));
        }

        /// <summary>
        /// Acts only on a right-click over an existing item. Setting SelectedIndex selects that
        /// instance through the normal selection handler before the menu opens.
        /// </summary>
        private void OnObjectsListBoxOnMouseDown(object sender, MouseEventArgs args)
        {
            if (objectsListBox.Items.Count == 0) return;
            if (args.Button != MouseButtons.Right) return;

            var index = objectsListBox.IndexFromPoint(args.Location);
            if (index == -1) return;

            objectsListBox.SelectedIndex = index;

            var menu = new WelreVio.Controls.ContextMenuStrip();

            var remItem = new ToolStripMenuItem(Translator.Tr("Remove Instance."));
            remItem.Click += (object o, EventArgs eventArgs) => { RemoveInstance();};
            menu.Items.Add(remItem);
            menu.Items.Add(new ToolStripSeparator());

            UpdateClassesMenu();

            // Adding a ToolStripItem to another strip takes it away from its previous owner, so
            // the class items are copied into a list first to avoid changing the collection being
            // enumerated. UpdateClassesMenu fills the shared menu again before its next use.
            foreach (var item in classesMenu.Menu.Items.Cast<ToolStripMenuItem>().ToList())
            {
                menu.Items.Add(item);
            }
            menu.Show(objectsListBox, args.Location);
        }

        private void UpdateClassesMenu()
        {
            // Builds a TrainingClass from the name and color of each class combo item, passing
            // false as the third argument.
            var classes =
                classesItems.Select<ClassComboBoxItem, TrainingClass>(
                    i => new TrainingClass(i.Name, i.Color, false)).ToList();
            classesMenu.UpdateContent(null, classes);
        }

        /// <summary>
        /// A class picked from either menu is applied to the current instance between a reset to
        /// the default tool and a restore of the previous one.
        /// </summary>
        private void ClassesMenuOnClassSelected(TrainingClass obj)
        {
            var toolV = canvas.CurrentTool;

            ResetToolToDefault();

            OnSetCurrentObjectClassRequested(obj);

            RestoreTool(toolV);
        }

        private void OnObjectsListBoxOnSelectedValueChanged(object sender, EventArgs args)
        {
            SelectInstance(objectsListBox.SelectedItem as TrainingObjectWrapper);
        }

        /// <summary>
        /// Drawing is suspended while the selection switches and resumed in the finally block, even
        /// if the request throws. A null wrapper still resets and restores the tool but sends no
        /// selection request.
        /// </summary>
        private void SelectInstance(TrainingObjectWrapper wrapper)
        {
            DeactivateCurrentTool();
            WinTools.SuspendDrawing(this);
            try
            {
                var toolV = canvas.CurrentTool;

                ResetToolToDefault();

                if (wrapper != null) OnSelectedObjectChanged(wrapper.Object);

                RestoreTool(toolV);
            }
            finally
            {
                WinTools.ResumeDrawing(this);
            }
        }

        /// <summary>
        /// A null or zero-size region skips RegionBoundingBox, so the frame gets whatever a fresh
        /// Box holds. For a bounding box at X=10, Y=20 with width 30 and height 40, the frame
        /// becomes Rectangle2D(10, 20, 0, 30, 40).
        /// </summary>
        protected void UpdateCurrentInstanceBox(BravaRex.Region region)
        {
            var boundingBox = new BravaRex.Box();
            if(region != null && region.Size != 0) 
                SELRIREN.RegionBoundingBox(region, ref boundingBox);
            currentInstance.Import(new Rectangle2D(boundingBox.X, boundingBox.Y, 0, boundingBox.Width, boundingBox.Height));
        }

        /// <summary>
        /// Does nothing in automatic mode or while the brush button is disabled.
        /// </summary>
        private void EditWithBrush()
        {
            if (FastInstanceCreationEnabled) return;
            if (!brushToolButton.Enabled) return;

            brushToolButton.PerformClick();

            // The flag is set after the click, because the tool change caused by the click clears
            // it in Canvas_CurrentToolChanged.
            restoreDefaultAfterEdit = true;
        }

        /// <summary>
        /// When the list becomes empty after the removal, the previous tool is not restored and the
        /// default tool stays active.
        /// </summary>
        private void RemoveInstance()
        {
            var toolV = canvas.CurrentTool;
            DeactivateCurrentTool();
            ResetToolToDefault();
            OnRemoveSelectedObjectRequested(null);
            if (objectsListBox.Items.Count == 0) return;

            RestoreTool(toolV);
        }

        /// <summary>
        /// Unlike the other commands, it leaves the default tool active; the split itself is left
        /// to CurrentInstanceSplitRequested subscribers.
        /// </summary>
        private void SplitInstance()
        {
            DeactivateCurrentTool();
            ResetToolToDefault();

            CurrentInstanceSplitRequested?.Invoke();
        }

        /// <summary>
        /// Adds the mask import, export and clear buttons to the top strip and registers them with
        /// VisibilityManager for the labeling tab.
        /// </summary>
        private void PrepareClasses()
        {
            classesSeparator = new SampleEditorBase.ToolStripImageSeparator();
            toolStrip.Items.Add(classesSeparator);

            classesLabel = new ToolStripLabel(Translator.Tr("Mask") + ":");
            toolStrip.Items.Add(classesLabel);

            classesImportButton = new ToolStripButton();
            classesImportButton.Text = Translator.Tr("Import");
            classesImportButton.ToolTipText = Translator.Tr("Import mask from an image file...");
            classesImportButton.Image = Resources.import;
            classesImportButton.Click += (object sender, EventArgs args) => { OnImportButtonClicked(); };
            toolStrip.Items.Add(classesImportButton);

            classesExportButton = new ToolStripButton();
            classesExportButton.Text = Translator.Tr("Export");
            classesExportButton.ToolTipText = Translator.Tr("Export mask as an image file...");
            classesExportButton.Image = Resources.export;
            classesExportButton.Click += (object sender, EventArgs args) => { OnExportButtonClicked(ExportSelectionType.All); };
            toolStrip.Items.Add(classesExportButton);

            clearCurrentLayer = new ToolStripButton();
            clearCurrentLayer.Text = Translator.Tr("Clear");
            clearCurrentLayer.ToolTipText = Translator.Tr("Remove mask from selected image.");
            clearCurrentLayer.Image = Resources.clear;
            // Clear runs in this order: drop the tool, empty the region, push an undo step, report
            // the data change, collapse the frame, and raise ToolChangeCommitted, which sends the
            // now-empty mask as an update. The previous tool is restored last.
            clearCurrentLayer.Click += (object sender, EventArgs args) =>
            {
                var toolV = canvas.CurrentTool;

                DeactivateCurrentTool();
                ResetToolToDefault();

                Invalidate();

                ClearRegion();

                canvas.PushUndoableChange();

                OnRegionEditorDataChanged();

                UpdateCurrentInstanceBox(null);

                ToolChangeCommitted?.Invoke();

                RestoreTool(toolV);
            };
            toolStrip.Items.Add(clearCurrentLayer);

            InitAutoLabelButton(Tab.InstanceLabeling);
            InitAutoAssignSetsButton(Tab.InstanceLabeling);

            VisibilityManager.AddItem(classesImportButton, Tab.InstanceLabeling, false);
            VisibilityManager.AddItem(classesExportButton, Tab.InstanceLabeling, false);
            VisibilityManager.AddItem(clearCurrentLayer, Tab.InstanceLabeling, false);
            VisibilityManager.AddItem(classesSeparator, Tab.InstanceLabeling, false);
            VisibilityManager.AddItem(classesLabel, Tab.InstanceLabeling, false);
        }

        /// <summary>
        /// Write-only switch that enables or disables the import, export and clear buttons
        /// together.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        private bool LayerToolsEnabled
        {
            set
            {
                classesImportButton.Enabled = value;
                classesExportButton.Enabled = value;
                clearCurrentLayer.Enabled = value;
            }
        }

        /// <summary>
        /// Outside the labeling tab, or with no element selected, only panning remains, and only
        /// when an element is selected. In automatic mode a fixed set of drawing and navigation
        /// tools is enabled; in manual mode all tools need a selected instance, with pan always
        /// enabled.
        /// </summary>
        protected override void UpdateToolsPanelState()
        {
            if (CurrentTab != Tab.InstanceLabeling || !IsAnyElementSelected)
            {
                SetToolsPanelEnabled(false);
                if (IsAnyElementSelected) panToolButton.Enabled = true;
                return;
            }

            if (FastInstanceCreationEnabled)
            {
                SetToolsPanelEnabled(false);
                panToolButton.Enabled = true;
                editToolButton.Enabled = true;
                brushToolButton.Enabled = true;
                freeHandPolygonToolButton.Enabled = true;
                panToolButton.Enabled = true;
                zoomToolButton.Enabled = true;
                rectToolButton.Enabled = true;
                polygonToolButton.Enabled = true;
                ellipseToolButton.Enabled = true;

            }
            else
            {
                SetToolsPanelEnabled(IsObjectSelected); 
                panToolButton.Enabled = true;
            }
        }

        public override void OnElementChanged()
        {
            base.OnElementChanged();
            // Disables the add button when the data set is empty; UpdateElementTools then sets it
            // again from IsAnyElementSelected.
            if (!IsAnyElementInDataSet) addInstanceButton.Enabled = false;
            UpdateElementTools();
        }

        private void UpdateElementTools()
        {
            // Mask import, export and clear are offered only in manual mode with an instance
            // selected.
            LayerToolsEnabled = !FastInstanceCreationEnabled && IsObjectSelected;
            addInstanceButton.Enabled = IsAnyElementSelected;
            autoLabelButton.Enabled = IsAnyElementSelected;
        }

        protected bool FastInstanceCreationEnabled => automaticCreationBox.Checked;

        /// <summary>
        /// The default tool is chosen before the tab switch, so the ResetToolToDefault call in
        /// OnTabChanged for the Results tab picks the results selector.
        /// </summary>
        protected override void OnBeforeTabChanged(Tab newTab)
        {
            base.OnBeforeTabChanged(newTab);

            if (newTab == Tab.InstanceLabeling)
            {
                SetDefaultTool(instanceSelectorTool);
            }
            else
            {
                SetDefaultTool(resultsSelectorTool);
            }
        }

        /// <summary>
        /// Applies the per-tab visibility rules. The instance panel is visible on the ROI tab but
        /// enabled only on the labeling tab, and undo and redo are disabled on every other tab.
        /// </summary>
        protected override void OnTabChanged(Tab newTab)
        {
            currentInstance.Hidden = (newTab != Tab.InstanceLabeling);

            UpdateToolsPanelState();
            LayersVisible = (newTab == Tab.InstanceLabeling);
            RegionLayerVisible = (newTab == Tab.InstanceLabeling);
            resultsLayer.Visible = (newTab == Tab.Results);
            instancesLayer.Visible = (newTab == Tab.InstanceLabeling);
            instancesPanel.Enabled = (newTab == Tab.InstanceLabeling);
            // Making the toggle match the layer raises CheckedChanged, which writes the same value
            // back to instancesLayer.Visible.
            showAllInstances.Checked = instancesLayer.Visible;
            mapPanel.Enabled = (newTab == Tab.Results);
            if (newTab != Tab.InstanceLabeling)
            {
                undoButton.Enabled = false;
                redoButton.Enabled = false;
            }
            foreach(var instance in segmentationResults)
            {
                instance.Hidden = (newTab != Tab.Results || !IsResultVisible);
            }
            instancesPanel.Visible = (newTab == Tab.InstanceLabeling) || (newTab == Tab.Roi);
            mapPanel.Visible = (newTab == Tab.Results);
            resultsLabel.Text = (newTab == Tab.Results) ? Translator.Tr("Results Analysis") : Translator.Tr("Tools");
            if (newTab == Tab.Results) {
                ResetToolToDefault();
            }
            restoreDefaultAfterEdit = false;
            if (newTab == Tab.InstanceLabeling)
            {
                this.instanceSelectorButton?.BringToFront();
            }
            if (newTab == Tab.Results && resultsSelectorButton != null)
            {
                this.resultsSelectorButton.BringToFront();
                this.resultsSelectorButton.Enabled = IsAnyElementSelected;
            }
        }

        /// <summary>
        /// Each shape is taken out of shapesManager before it is disposed, so the manager holds no
        /// disposed shapes.
        /// </summary>
        private void ClearResultInstances()
        {
            foreach (var instance in segmentationResults)
            {
                shapesManager.RemoveShape(instance);
                instance.Dispose();
            }
            segmentationResults.Clear();
            resultsLayer.Clear();
        }

        /// <summary>
        /// Clears the base editor state, the active region, the frame, the instance list, the
        /// precision view and the result shapes, and disables the per-instance buttons.
        /// </summary>
        protected override void ClearEditor()
        {
            base.ClearEditor();
            UpdateCurrentInstanceBox(null);
            ClearRegion();
            ResetToolToDefault();

            objectsListBox.Items.Clear();

            mapPresenter.Clear();
            ClearResultInstances();

            UpdateInstanceButtonsState(false);
        }

        public void UpdateGeneralStatistics(GeneralStatistics statistics)
        {
            var segmentationStatistics = statistics as InstanceSegmentationGeneralConfig;
            // Keeps the count for the label; null shows as "-".
            maximalObjectsCountOnSingleImage = segmentationStatistics.MaximalObjectsCountOnSingleImage;

            UpdateObjectNumberLabel();
        }

        /// <summary>
        /// Rebuilds everything shown for one element from its statistics: precision view, instance
        /// list, result shapes, both layers, active region and contours.
        /// </summary>
        public override void ShowElementStatistics(ElementStatistics elementStatistics)
        {
            base.ShowElementStatistics(elementStatistics);

            ObjectDetectionElementStatistics segmentationStats = (ObjectDetectionElementStatistics)elementStatistics;
            mapPresenter.ShowStatistics(segmentationStats, segmentationStats.Classes.Select(ci => ci.Name).ToList());

            objectsListBox.BeginUpdate();
            // Detached while items and the selection are rewritten, so these changes do not start
            // tool resets and selection requests; the finally block attaches it again.
            objectsListBox.SelectedValueChanged -= OnObjectsListBoxOnSelectedValueChanged;

            var wrCurMask = objectsListBox.SelectedItem as TrainingObjectWrapper;
            // The previously selected object is kept so the same object can be selected again
            // after the list is rebuilt.
            var curMask = wrCurMask?.Object;

            try
            {
                var masks = segmentationStats.Masks.OfType<ObjectMask>().ToList();
                // Resizes the list to the mask count and then assigns the masks by position; with
                // 3 masks, items 0 to 2 get masks 0 to 2.
                objectsListBox.UpdateList(masks.Count);
                for (int i = 0; i < masks.Count; ++i)
                {
                    var element = (TrainingObjectWrapper)objectsListBox.Items[i];
                    element.Object = masks[i];
                }
                if (curMask != null && objectsListBox.Items.Count > 0)
                {
                    // If the old object is no longer among the masks, IndexOf returns -1 and
                    // assigning -1 clears the selection.
                    int maskIndex = segmentationStats.Masks.IndexOf(curMask);
                    objectsListBox.SelectedIndex = maskIndex;
                }
            }
            finally
            {
                objectsListBox.SelectedValueChanged += OnObjectsListBoxOnSelectedValueChanged;
                objectsListBox.EndUpdate();
            }

            // With no masks, or with nothing selected before, the active region and the frame are
            // cleared.
            if ((segmentationStats.Masks.Count == 0) || (curMask == null))
            {
                ClearRegion();
                UpdateCurrentInstanceBox(new BravaRex.Region());
            }

            ClearResultInstances();

            resultsWrappers.Clear();
            foreach (var instance in segmentationStats.Results)
            {
                var wrapper = new TrainingObjectWrapper(instance);
                var resultObjectMask = (ObjectMask)instance;
                var contours = new BravaRex.SafeList<BravaRex.Path>();
                // Traces the outer boundary and the holes of each result mask with eight-direction
                // connectivity. The frozen shape is colored by the result's class and carries its
                // score.
                SELRIREN.RegionContours(resultObjectMask.Mask.Region, RegionContourMode.PeripheryAndHoles, RegionConnectivity.EightDirections, contours);
                var resultInstance = new ResultInstanceShape(canvas, instance.Score, instance.Class.AsColor, contours);
                resultInstance.Hidden = !IsResultVisible;
                resultInstance.Frozen = true;
                resultInstance.Import(resultObjectMask.BoundingRectangle);
                resultInstance.Wrapper = wrapper;
                shapesManager.AddShape(resultInstance);
                segmentationResults.Add(resultInstance);
                resultInstance.Hidden = !IsResultVisible;
                resultsWrappers.Add(wrapper);
            }
            resultsLayer.ImportInstances(resultsWrappers);
            // The current mask is left out of instancesLayer because it is loaded into the active
            // layer below. The filter runs when ImportInstances enumerates it.
            var instanceWrappers = objectsListBox.Items
                .OfType<TrainingObjectWrapper>()
                .Where(w => w.Object != segmentationStats.CurrentMask);
            instancesLayer.ImportInstances(instanceWrappers);

            ObjectMask currentMask = (ObjectMask)segmentationStats.CurrentMask;
            if (currentMask != null)
            {
                // The layer color follows the class of the current mask before its region is
                // imported.
                if (currentMask.Class.AsColor != LayerColor)
                    LayerColor = currentMask.Class.AsColor;

                ImportActiveLayer(currentMask.Mask.Region);
            }
            else
            {
                ClearRegion();
            }

            // The old contour list is disposed before the statistics' list is taken over and drawn
            // from then on.
            instanceContuours?.Dispose();
            instanceContuours = segmentationStats.Contours;

            OnElementChanged();
            // The per-instance buttons are enabled exactly when the rebuilt list has a selection.
            UpdateInstanceButtonsState((objectsListBox.SelectedIndex != -1));
            this.Invalidate();
        }

        public void ShowSpecificSettings(AlgorithmSpecificSettings settings)
        {
            
        }

        /// <summary>
        /// Programmatic selection: the list handler is detached for the whole call, and undo
        /// history is cleared. The tool is reset to default on every tab except ROI. A null mask
        /// clears the selection and disables the per-instance buttons.
        /// </summary>
        public void SelectObject(TrainingObject mask)
        {
            try
            {
                objectsListBox.SelectedValueChanged -= OnObjectsListBoxOnSelectedValueChanged;
                ClearHistory();

                if (CurrentTab != Tab.Roi)
                {
                    ResetToolToDefault();
                }

                if (mask == null)
                {
                    UpdateInstanceButtonsState(false);
                    objectsListBox.SelectedIndex = -1;
                    return;
                }

                var region = (mask as ObjectMask).Mask.Region;
                UpdateCurrentInstanceBox(region);

                // The mask must already be wrapped in the list; if it is not, First throws
                // InvalidOperationException.
                var wrapper = objectsListBox.Items.OfType<TrainingObjectWrapper>().First(m => m.Object == mask);

                if (wrapper.Color != LayerColor)
                    LayerColor = wrapper.Color;

                // When the wrapper is already selected, it returns early and skips
                // OnElementChanged and the button updates.
                if (objectsListBox.SelectedItem == wrapper)
                    return;

                objectsListBox.SelectedItem = wrapper;

                this.OnElementChanged();
                UpdateInstanceButtonsState((objectsListBox.SelectedIndex != -1));

                UpdateInstanceButtonsState(true);
            }
            finally
            {
                objectsListBox.SelectedValueChanged += OnObjectsListBoxOnSelectedValueChanged;
            }
        }

        /// <summary>
        /// Covers the four controls that act on one instance; the add button is handled separately
        /// in UpdateElementTools.
        /// </summary>
        private void UpdateInstanceButtonsState(bool state)
        {
            removeInstanceButton.Enabled = state;
            changeInstanceClassButton.Enabled = state;
            splitButton.Enabled = state;
            showAllInstances.Enabled = state;
        }

        /// <summary>
        /// In automatic mode only: moves the current region into the background layers in the color
        /// switch's current color, updates the tool color, and clears the region and frame. The
        /// next stroke is then exported on its own as a new instance.
        /// </summary>
        private void BeforeEditionStart()
        {
            if (!FastInstanceCreationEnabled) return;
            layers.Clear();
            using (var region = ExportPrimaryLayer())
            {
                layers.AddLayer(region, colorSwitch.CurrentColor);
            }
            UpdateToolColor();

            ClearRegion();
            UpdateCurrentInstanceBox(null);
        }

        /// <summary>
        /// Takes the layer color from the class selected in the class selector.
        /// </summary>
        protected void UpdateToolColor()
        {
            LayerColor = classSelector.GetSelectedColor();
        }

        /// <summary>
        /// Sends the exported primary layer as an update of the current object. The region is
        /// disposed in the finally block even if the request throws.
        /// </summary>
        private void OnToolChangeCommitted()
        {
            var maskData = new ObjectMaskData();
            maskData.Region = ExportPrimaryLayer();
            try
            {
                OnObjectUpdateRequested(maskData, null);
            }
            finally
            {
                maskData.Region.Dispose();
            }
        }

        protected override void RestoreTool(ITool currentTool)
        {
            // In manual mode with no instance selected, the saved tool is not restored and the
            // default tool stays active.
            if (!IsObjectSelected && !FastInstanceCreationEnabled) return;
            base.RestoreTool(currentTool);
        }

        /// <summary>
        /// Turning automatic creation on activates the brush right away; turning it off returns to
        /// the default tool. OnElementChanged then recomputes which tools are enabled.
        /// </summary>
        private void AutomaticCreationBox_CheckedChanged(object sender, EventArgs e)
        {
            if (FastInstanceCreationEnabled)
                brushToolButton.PerformClick();
            else
                ResetToolToDefault();

            OnElementChanged();
        }

        private void SplitButton_Click(object sender, EventArgs e)
        {
            SplitInstance();
        }

        /// <summary>
        /// Delete, Space, S and D act only while an element is selected and return true, so neither
        /// the base class nor the focused control sees them. D is consumed even when the selector
        /// button is disabled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete && IsAnyElementSelected)
            {
                RemoveInstance();
                return true;
            }

            if (keyData == Keys.Space && IsAnyElementSelected)
            {
                CreateNewInstance();
                return true;
            }

            if (keyData == Keys.S && IsAnyElementSelected)
            {
                SplitInstance();
                return true;
            }


            if (keyData == Keys.D && IsAnyElementSelected)
            {
                if (instanceSelectorButton.Enabled) instanceSelectorButton.PerformClick();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ShowAllInstances_CheckedChanged(object sender, EventArgs e)
        {
            // Hides or shows all non-active instances; the active region stays visible either way.
            instancesLayer.Visible = showAllInstances.Checked;
            this.Invalidate();
        }

        /// <summary>
        /// In manual mode, adding elements switches to the brush when it is available.
        /// </summary>
        public override void OnNewElementsAdded(List<TrainingElement> elements)
        {
            if (FastInstanceCreationEnabled) return;
            if (!brushToolButton.Enabled) return;

            brushToolButton.PerformClick();
        }

        protected override  void classSelector_ClassChanged(string name, Color color)
        {
            // Only the class name is forwarded; the color argument is not used here.
            OnSelectedClassChanged(name);
        }

        protected override void classSelector_ClassesEditorButtonPressed(object sender, EventArgs e)
        {
            ResetToolToDefault();
            OnClassesEditorButtonPressed(this, EventArgs.Empty);
        }

        public override void ClearAnnotations()
        {
            // Clears only the instance list; the region, layers and results are left as they are.
            objectsListBox.Items.Clear();
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Releases the instance layer, class menu, precision presenter, bold font, instance
            // selector tool and each result shape, then disposes the base.
            instancesLayer?.Dispose();
            classesMenu?.Dispose();
            mapPresenter?.Dispose();
            boldFont?.Dispose();
            instanceSelectorTool?.Dispose();
            if (segmentationResults != null)
            {
                foreach (var r in segmentationResults)
                {
                    r.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Lays out the right-hand side: the instance panel, the precision panel and the
        /// max-objects panel are docked to the top of classificationPanel. The designer wires the
        /// handlers for showAllInstances, splitButton and automaticCreationBox; showAllInstances
        /// starts checked, and the add, remove, change-class and split buttons start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.maxObjectsCountPanel = new System.Windows.Forms.Panel();
            this.maxObjectsCountImageTip = new System.Windows.Forms.PictureBox();
            this.maxObjectsCountText = new System.Windows.Forms.Label();
            this.mapPanel = new System.Windows.Forms.Panel();
            this.helpBox = new System.Windows.Forms.PictureBox();
            this.mapLabel = new System.Windows.Forms.Label();
            this.mapPresenter = new TallaRo.Data.Dialogs.DeepLearning.Controls.MeanAveragePresenter();
            this.instancesPanel = new System.Windows.Forms.Panel();
            this.showAllInstances = new System.Windows.Forms.CheckBox();
            this.splitButton = new System.Windows.Forms.Button();
            this.optionsLabel = new System.Windows.Forms.Label();
            this.label = new System.Windows.Forms.Label();
            this.objectsListBox = new TallaRo.Data.Dialogs.DeepLearning.ListBoxWithColors();
            this.addInstanceButton = new System.Windows.Forms.Button();
            this.removeInstanceButton = new System.Windows.Forms.Button();
            this.changeInstanceClassButton = new System.Windows.Forms.Button();
            this.labelClasses = new System.Windows.Forms.Label();
            this.automaticCreationBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolsContainer.ContentPanel.SuspendLayout();
            this.toolsContainer.SuspendLayout();
            this.toolsPanel.SuspendLayout();
            this.canvasHolder.SuspendLayout();
            this.leftPanel.SuspendLayout();
            this.maxObjectsCountPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxObjectsCountImageTip)).BeginInit();
            this.mapPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.helpBox)).BeginInit();
            this.instancesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolsContainer
            // 
            // 
            // toolsContainer.ContentPanel
            // 
            this.toolsContainer.ContentPanel.Size = new System.Drawing.Size(744, 573);
            this.toolsContainer.Size = new System.Drawing.Size(744, 661);
            // 
            // canvasHolder
            // 
            this.canvasHolder.Size = new System.Drawing.Size(690, 573);
            // 
            // canvas
            // 
            this.canvas.Size = new System.Drawing.Size(680, 563);
            // 
            // leftPanel
            // 
            this.leftPanel.Size = new System.Drawing.Size(54, 573);
            // 
            // classificationPanel
            // 
            this.classificationPanel.Controls.Add(this.maxObjectsCountPanel);
            this.classificationPanel.Controls.Add(this.mapPanel);
            this.classificationPanel.Controls.Add(this.instancesPanel);
            this.classificationPanel.Controls.Add(this.headerStrip);
            this.classificationPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.classificationPanel.Location = new System.Drawing.Point(744, 0);
            this.classificationPanel.Name = "classificationPanel";
            this.classificationPanel.Size = new System.Drawing.Size(221, 691);
            this.classificationPanel.TabIndex = 3;
            // 
            // maxObjectsCountPanel
            // 
            this.maxObjectsCountPanel.Controls.Add(this.maxObjectsCountImageTip);
            this.maxObjectsCountPanel.Controls.Add(this.maxObjectsCountText);
            this.maxObjectsCountPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.maxObjectsCountPanel.Location = new System.Drawing.Point(0, 523);
            this.maxObjectsCountPanel.Name = "maxObjectsCountPanel";
            this.maxObjectsCountPanel.Size = new System.Drawing.Size(221, 41);
            this.maxObjectsCountPanel.TabIndex = 3;
            // 
            // maxObjectsCountImageTip
            // 
            this.maxObjectsCountImageTip.Image = global::TallaRo.Data.Dialogs.Properties.Resources.help_16px;
            this.maxObjectsCountImageTip.Location = new System.Drawing.Point(194, 5);
            this.maxObjectsCountImageTip.Name = "maxObjectsCountImageTip";
            this.maxObjectsCountImageTip.Size = new System.Drawing.Size(16, 16);
            this.maxObjectsCountImageTip.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.maxObjectsCountImageTip.TabIndex = 4;
            this.maxObjectsCountImageTip.TabStop = false;
            // 
            // maxObjectsCountText
            // 
            this.maxObjectsCountText.AutoSize = true;
            this.maxObjectsCountText.Location = new System.Drawing.Point(6, 5);
            this.maxObjectsCountText.Name = "maxObjectsCountText";
            this.maxObjectsCountText.Size = new System.Drawing.Size(170, 26);
            this.maxObjectsCountText.TabIndex = 5;
            this.maxObjectsCountText.Text = "Maximal number of objects marked\r\non a single image:";
            // 
            // mapPanel
            // 
            this.mapPanel.Controls.Add(this.helpBox);
            this.mapPanel.Controls.Add(this.mapLabel);
            this.mapPanel.Controls.Add(this.mapPresenter);
            this.mapPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mapPanel.Location = new System.Drawing.Point(0, 339);
            this.mapPanel.Name = "mapPanel";
            this.mapPanel.Size = new System.Drawing.Size(221, 184);
            this.mapPanel.TabIndex = 1;
            // 
            // helpBox
            // 
            this.helpBox.Image = global::TallaRo.Data.Dialogs.Properties.Resources.help_16px;
            this.helpBox.Location = new System.Drawing.Point(194, 3);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(16, 16);
            this.helpBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.helpBox.TabIndex = 2;
            this.helpBox.TabStop = false;
            // 
            // mapLabel
            // 
            this.mapLabel.AutoSize = true;
            this.mapLabel.Location = new System.Drawing.Point(3, 6);
            this.mapLabel.Name = "mapLabel";
            this.mapLabel.Size = new System.Drawing.Size(137, 13);
            this.mapLabel.TabIndex = 1;
            this.mapLabel.Text = "Training Average Precision:";
            // 
            // mapPresenter
            // 
            this.mapPresenter.Location = new System.Drawing.Point(4, 24);
            this.mapPresenter.Name = "mapPresenter";
            this.mapPresenter.Size = new System.Drawing.Size(212, 140);
            this.mapPresenter.TabIndex = 0;
            this.mapPresenter.Text = "mapPresenter";
            // 
            // instancesPanel
            // 
            this.instancesPanel.Controls.Add(this.showAllInstances);
            this.instancesPanel.Controls.Add(this.splitButton);
            this.instancesPanel.Controls.Add(this.optionsLabel);
            this.instancesPanel.Controls.Add(this.label);
            this.instancesPanel.Controls.Add(this.objectsListBox);
            this.instancesPanel.Controls.Add(this.addInstanceButton);
            this.instancesPanel.Controls.Add(this.removeInstanceButton);
            this.instancesPanel.Controls.Add(this.changeInstanceClassButton);
            this.instancesPanel.Controls.Add(this.labelClasses);
            this.instancesPanel.Controls.Add(this.automaticCreationBox);
            this.instancesPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.instancesPanel.Location = new System.Drawing.Point(0, 40);
            this.instancesPanel.Name = "instancesPanel";
            this.instancesPanel.Size = new System.Drawing.Size(221, 299);
            this.instancesPanel.TabIndex = 0;
            // 
            // showAllInstances
            // 
            this.showAllInstances.Appearance = System.Windows.Forms.Appearance.Button;
            this.showAllInstances.BackgroundImage = global::TallaRo.Data.Dialogs.Properties.Resources.select_multiple;
            this.showAllInstances.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.showAllInstances.Checked = true;
            this.showAllInstances.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showAllInstances.Location = new System.Drawing.Point(190, 219);
            this.showAllInstances.Name = "showAllInstances";
            this.showAllInstances.Size = new System.Drawing.Size(24, 24);
            this.showAllInstances.TabIndex = 12;
            this.showAllInstances.UseVisualStyleBackColor = true;
            this.showAllInstances.CheckedChanged += new System.EventHandler(this.ShowAllInstances_CheckedChanged);
            // 
            // splitButton
            // 
            this.splitButton.BackgroundImage = global::TallaRo.Data.Dialogs.Properties.Resources.split;
            this.splitButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.splitButton.Enabled = false;
            this.splitButton.Location = new System.Drawing.Point(82, 219);
            this.splitButton.Name = "splitButton";
            this.splitButton.Size = new System.Drawing.Size(24, 24);
            this.splitButton.TabIndex = 11;
            this.splitButton.Click += new System.EventHandler(this.SplitButton_Click);
            // 
            // optionsLabel
            // 
            this.optionsLabel.AutoSize = true;
            this.optionsLabel.Location = new System.Drawing.Point(6, 252);
            this.optionsLabel.Name = "optionsLabel";
            this.optionsLabel.Size = new System.Drawing.Size(46, 13);
            this.optionsLabel.TabIndex = 10;
            this.optionsLabel.Text = "Options:";
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(0, 0);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(95, 13);
            this.label.TabIndex = 0;
            this.label.Text = "Marked Instances:";
            // 
            // objectsListBox
            // 
            this.objectsListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.objectsListBox.IndexColumnVisible = true;
            this.objectsListBox.Location = new System.Drawing.Point(4, 19);
            this.objectsListBox.Name = "objectsListBox";
            this.objectsListBox.Size = new System.Drawing.Size(213, 198);
            this.objectsListBox.TabIndex = 1;
            // 
            // addInstanceButton
            // 
            this.addInstanceButton.BackgroundImage = global::TallaRo.Data.Dialogs.Properties.Resources.add;
            this.addInstanceButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.addInstanceButton.Enabled = false;
            this.addInstanceButton.Location = new System.Drawing.Point(4, 219);
            this.addInstanceButton.Name = "addInstanceButton";
            this.addInstanceButton.Size = new System.Drawing.Size(24, 24);
            this.addInstanceButton.TabIndex = 2;
            // 
            // removeInstanceButton
            // 
            this.removeInstanceButton.BackgroundImage = global::TallaRo.Data.Dialogs.Properties.Resources.del_image;
            this.removeInstanceButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.removeInstanceButton.Enabled = false;
            this.removeInstanceButton.Location = new System.Drawing.Point(30, 219);
            this.removeInstanceButton.Name = "removeInstanceButton";
            this.removeInstanceButton.Size = new System.Drawing.Size(24, 24);
            this.removeInstanceButton.TabIndex = 3;
            // 
            // changeInstanceClassButton
            // 
            this.changeInstanceClassButton.BackgroundImage = global::TallaRo.Data.Dialogs.Properties.Resources.label_classes;
            this.changeInstanceClassButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.changeInstanceClassButton.Enabled = false;
            this.changeInstanceClassButton.Location = new System.Drawing.Point(56, 219);
            this.changeInstanceClassButton.Name = "changeInstanceClassButton";
            this.changeInstanceClassButton.Size = new System.Drawing.Size(24, 24);
            this.changeInstanceClassButton.TabIndex = 4;
            // 
            // labelClasses
            // 
            this.labelClasses.AutoSize = true;
            this.labelClasses.Location = new System.Drawing.Point(27, 390);
            this.labelClasses.Name = "labelClasses";
            this.labelClasses.Size = new System.Drawing.Size(0, 13);
            this.labelClasses.TabIndex = 6;
            // 
            // automaticCreationBox
            // 
            this.automaticCreationBox.Location = new System.Drawing.Point(20, 270);
            this.automaticCreationBox.Name = "automaticCreationBox";
            this.automaticCreationBox.Size = new System.Drawing.Size(184, 30);
            this.automaticCreationBox.TabIndex = 8;
            this.automaticCreationBox.Text = "Automatic instance creation";
            this.automaticCreationBox.CheckedChanged += new System.EventHandler(this.AutomaticCreationBox_CheckedChanged);
            // 
            // InstanceSegmentationEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "InstanceSegmentationEditor";
            this.Size = new System.Drawing.Size(965, 691);
            this.StatusBarVisible = false;
            this.toolsContainer.ContentPanel.ResumeLayout(false);
            this.toolsContainer.ResumeLayout(false);
            this.toolsContainer.PerformLayout();
            this.toolsPanel.ResumeLayout(false);
            this.canvasHolder.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            this.maxObjectsCountPanel.ResumeLayout(false);
            this.maxObjectsCountPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxObjectsCountImageTip)).EndInit();
            this.mapPanel.ResumeLayout(false);
            this.mapPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.helpBox)).EndInit();
            this.instancesPanel.ResumeLayout(false);
            this.instancesPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region ISamplesEditor

        /// <summary>
        /// Explicit interface members that forward to the editor's own LayerColor, Invalidate and
        /// Focus.
        /// </summary>
        Color ISamplesEditor.LayerColor { get { return LayerColor; } set { LayerColor = value; } }
        void ISamplesEditor.Invalidate() { base.Invalidate(); }
        bool ISamplesEditor.Focus() { return base.Focus(); }

        #endregion
    }
}
