/*
 * Provides the editing surface for labeling images with rectangles for object localization, and
 * shows trained and predicted rectangles next to the ones the user marked. Each call to
 * ShowElementStatistics rebuilds three shape lists from the statistics it receives, and the active
 * tab then decides which of them are visible or frozen. The editor never changes the data itself:
 * adding, moving, resizing and deleting a rectangle all raise requests through base-class methods,
 * and the caller is expected to reply with fresh statistics. The selection tool, the create/edit
 * tool and the removal tool share one shapes manager. When a rectangle is selected, the editor
 * asks a subscriber for template edge paths and paints them, scaled to the rectangle, as a
 * translucent ghost.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using TallaRo.Data.Dialogs.ShapesEditor.Tools;
using BravaRex;
using BravaRexKit;
using System.Globalization;
using ZENLEVIO.Common;
using TallaRo.Colors;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Builds on the shared location editor and adds the rectangle tools, the results panel and the
    /// ghost overlay.
    /// </summary>
    internal sealed class ObjectLocalizationEditor : ObjectLocationBaseEditor, IObjectLocalizationEditor
    {
        private Data.Dialogs.Tools.ToolButton addRectangleToolButton;
        private Data.Dialogs.Tools.ToolButton removeRectangleToolButton;
        private Data.Dialogs.Tools.ToolButton rectangleSelectorToolButton;

        /// <summary>
        /// Configurator behind the add button. It is separate from the CreatorTool inside
        /// rectangleCreatingEditingTool, but both report completion to
        /// OnConfiguratorToolOnFinished.
        /// </summary>
        private ShapeConfiguratorTool configuratorTool;

        private RectangleRemovalTool rectangleRemovalTool;
        /// <summary>
        /// Default tool. It is assigned to editToolButton and to the selector button that replaces
        /// editToolButton.
        /// </summary>
        private RectangleEditingTool shapeModifierTool;
        private RectangleCreatingEditingTool rectangleCreatingEditingTool;

        private ToolStripButton showTrainedObjects;
        private ToolStripButton showTemplateGhost;

        private System.Windows.Forms.Panel pointsPanel;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel mapPanel;
        private System.Windows.Forms.PictureBox helpBox;
        private MeanAveragePresenter predictionsGrid;
        private System.Windows.Forms.Label mapLabel;

        /// <summary>
        /// These three lists hold the same shape instances that are registered in shapesManager, so
        /// removing a shape from the manager needs the matching list to be updated as well.
        /// </summary>
        private readonly List<EditorRectangle> actualObjects = new List<EditorRectangle>();
        private readonly List<EditorRectangle> trainedObjects = new List<EditorRectangle>();
        private readonly List<EditorRectangle> predictedObjects = new List<EditorRectangle>();

        public ObjectLocalizationEditor()
        {
            InitializeComponent();
            PrepareTopTools();
            PrepareEditorTools();
            PrepareViewTools();

            UndoToolsVisible = false;
            PrepareThreeTabs(Translator.Tr("Labeling Rectangles"), Properties.Resources.label_classes, Tab.Work);

            // we need to modify the panel that is already located on tabPage2, so move it
            mapPanel.Parent.Controls.Remove(mapPanel);
            // Removing tabControl1 takes its pages and pointsPanel off the form; only mapPanel
            // stays in use, now hosted directly in classificationPanel.
            tabControl1.Parent.Controls.Remove(tabControl1);
            pointsPanel.Dock = DockStyle.None;
            mapPanel.Dock = DockStyle.None;

            // Removing headerStrip and adding it again after mapPanel puts it later in the control
            // collection. The header therefore keeps its docked strip, and the Fill panel takes
            // the space that remains.
            classificationPanel.Controls.Remove(headerStrip);
            classificationPanel.Controls.Add(mapPanel);
            classificationPanel.Controls.Add(headerStrip);

            pointsPanel.Dock = DockStyle.Fill;
            mapPanel.Dock = DockStyle.Fill;
            mapPanel.PerformLayout();
            predictionsGrid.PerformLayout();
            // Bringing mapPanel to the front makes it the last control laid out by docking, so
            // Fill covers only the area the header leaves free.
            mapPanel.BringToFront();

            UsesClassSelectorPanel = true;

            // The ghost template overlay is drawn through this subscription, after the base
            // painting.
            canvas.Paint += CanvasOnPaint;

            Retranslate();

            InitAccessibleNames();

            InitAutoLabelButton(Tab.Work);
            InitAutoAssignSetsButton(Tab.Work);
        }

        private void InitAccessibleNames()
        {
            AccessibleName = "#ObjectLocalizationEditor_Editor";
            showTrainedObjects.AccessibleName = "#ObjectLocalizationEditor_ShowTrainedObjectsButton";
            predictionsGrid.AccessibleName = "#ObjectLocalizationEditor_PredictionGrid";
            rectangleSelectorToolButton.AccessibleName = "#ObjectLocalizationEditor_RectangleSelectorButton";
            addRectangleToolButton.AccessibleName = "#ObjectLocalizationEditor_AddRectangleButton";
            removeRectangleToolButton.AccessibleName = "#ObjectLocalizationEditor_RemoveRectangleButton";
        }

        private void PrepareViewTools()
        {
            // The toggle starts hidden; VisibilityManager ties it to the Results tab.
            showTrainedObjects = new ToolStripButton
            {
                Text = Translator.Tr("Labels"),
                CheckOnClick = true,
                Image = Properties.Resources.heatmap_contour,
                ToolTipText = Translator.Tr("Show rectangles used for training."),
                Visible = false
            };
            // Checking or unchecking only re-runs the visibility rules for trained rectangles; the
            // shapes themselves are not rebuilt.
            showTrainedObjects.Click += (o, a) =>
            {
                UpdateObjectsVisibility(CurrentTab);
                canvas.Invalidate();
            };

            showTemplateGhost = new ToolStripButton
            {
                Text = Translator.Tr("Show template"),
                CheckOnClick = true,
                Checked = true,
                Image = Data.Dialogs.Properties.Resources.ghost_contour,
                ToolTipText = Translator.Tr("Show first marked objects edges as template."),
                Visible = true
            };
            showTemplateGhost.Click += (sender, args) => canvas.Invalidate();

            // Both buttons are inserted at the same index, so showTemplateGhost, inserted second,
            // ends up just before showTrainedObjects, and both follow topShowPreprocessing.
            int pos = toolStrip.Items.IndexOf(topShowPreprocessing) + 1;

            toolStrip.Items.Insert(pos, showTrainedObjects);
            toolStrip.Items.Insert(pos, showTemplateGhost);

            VisibilityManager.AddItem(showTrainedObjects, Tab.Results, false);
            VisibilityManager.AddItem(showTemplateGhost, Tab.Work, false);
        }

        /// <summary>
        /// Draws the template ghost over the rectangle that is currently being drawn or edited. The
        /// base paint runs first, so the ghost lies on top of everything else.
        /// </summary>
        protected override void CanvasOnPaint(object sender, PaintEventArgs paintEventArgs)
        {
            base.CanvasOnPaint(sender, paintEventArgs);

            // Any exception raised while drawing the ghost is discarded, so the base painting that
            // has already run stays on screen.
            try
            {
                EditorRectangle rectangle = null;

                // With the create/edit tool active, the shape still being drawn takes priority; if
                // none is being drawn, the first selected rectangle is used instead.
                RectangleCreatingEditingTool tool = canvas.CurrentTool as RectangleCreatingEditingTool;
                if (tool != null)
                {
                    rectangle = tool.CreatorTool.Shape as EditorRectangle;
                    if (rectangle == null)
                    {
                        rectangle = shapesManager.SelectedShapes.OfType<EditorRectangle>().FirstOrDefault();
                    }
                }

                if (canvas.CurrentTool is RectangleEditingTool)
                {
                    rectangle = shapesManager.SelectedShapes.OfType<EditorRectangle>().FirstOrDefault();
                }

                // With the ghost toggle off or no target rectangle, nothing extra is painted.
                if (rectangle == null || showTemplateGhost.Checked == false)
                {
                    return;
                }

                // A single output path is reused for every template path, and AlignPath writes
                // into it before each DrawPath call.
                using (var pxRect = new Path())
                {
                    var coordSys = default(CoordinateSystem2D);
                    foreach (var path in PreviewPaths)
                    {
                        BravaRexKit.SELRIREN.CreateCoordinateSystemFromRectangle(rectangle.Rectangle2D, Anchor2D.TopLeft, 0, 1, 1,
                                                                          ref coordSys);
                        var rr = rectangle.Rectangle2D;

                        // Template paths are measured in PathsSize units and are scaled to the
                        // rectangle's size. For example, paths of size 100×50 fitted to a 200×100
                        // rectangle give scales of 2 and 2, so a point at (10,5) becomes (20,10)
                        // before it is aligned.
                        var scaleX = rr.Width /PathsSize.Width;
                        var scaleY = rr.Height /PathsSize.Height;

                        using (var normPath = new Path(path.Closed))
                        {
                            for (var j = 0; j < path.Size; j++)
                                normPath.Add(new Point2D(path[j].X * scaleX, path[j].Y * scaleY));
                            // Alignment places the scaled path in the coordinate system anchored
                            // at the rectangle's top-left corner, with no rotation and unit scale.
                            BravaRexKit.SELRIREN.AlignPath(normPath, coordSys, false, pxRect);
                        }
                        DrawPath(paintEventArgs.Graphics, pxRect, 1, 1, Color.Yellow.SetTransparency(80),
                                 Color.Goldenrod.SetTransparency(80));
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Matches the training object by == against each marked rectangle's RectangleObject. If
        /// none matches, the call does nothing. Otherwise it marks the rectangle selected and
        /// switches to the editing tool.
        /// </summary>
        public void SelectObject(TrainingObject trainingObject)
        {
            var ao = actualObjects.FirstOrDefault(a => a.RectangleObject == trainingObject);
            if (ao == null)
            {
                return;
            }

            ao.Selected = true;
            ToolsManager.ActivateTool(shapeModifierTool);
        }

        /// <summary>
        /// Rebuilds every rectangle shape from the statistics for the current element. The cast
        /// expects ObjectLocalizationElementStatistics and throws for any other statistics type.
        /// </summary>
        public override void ShowElementStatistics(ElementStatistics elementStatistics)
        {
            var statistics = (ObjectLocalizationElementStatistics) elementStatistics;
            base.ShowElementStatistics(elementStatistics);

            // When leaving the Work tab, the current tool is deactivated unless it is the removal
            // tool or a shape configurator.
            var needSeq = canvas.CurrentTool is RectangleRemovalTool || canvas.CurrentTool is ShapeConfiguratorTool;
            if (CurrentTab != Tab.Work && !needSeq)
            {
                DeactivateCurrentTool();
            }

            shapesManager.ClearSelection();

            predictionsGrid.ShowStatistics(statistics,
                                           statistics.Classes.Select(ci => ci.Name).ToList());

            // Shape-set events and undo recording are suspended while the three sets are replaced,
            // so the rebuild does not appear as a chain of individual edits.
            shapesManager.SuspendShapeSetEvents();
            shapesManager.SuspendUndoChanges();

            // Old shapes are unregistered from the manager before the lists are cleared; otherwise
            // they would remain on the canvas with no list tracking them.
            shapesManager.RemoveShapes(actualObjects);
            shapesManager.RemoveShapes(predictedObjects);
            shapesManager.RemoveShapes(trainedObjects);
            actualObjects.Clear();
            predictedObjects.Clear();
            trainedObjects.Clear();

            // Only masks that are RectangleObject become marked rectangles; any other mask types
            // are skipped.
            foreach (var mask in statistics.Masks.OfType<RectangleObject>())
            {
                var shape = CreateEditorRectangle(mask);
                shape.Type = EditorRectangle.SetType.Actual;
                actualObjects.Add(shape);
                shapesManager.AddShape(shape);
            }

            foreach (var mask in statistics.Trained)
            {
                var shape = CreateEditorRectangle(mask);
                shape.Type = EditorRectangle.SetType.Trained;
                trainedObjects.Add(shape);
                shapesManager.AddShape(shape);
            }

            foreach (var bo in statistics.Results.OfType<RectangleObject>())
            {
                var shape = CreateEditorRectangle(bo);
                shape.Type = EditorRectangle.SetType.Predicted;
                // Scores are converted to percent for display; a score of 0.8734 becomes 87.34.
                shape.Score = bo.Score * 100;
                predictedObjects.Add(shape);
                shapesManager.AddShape(shape);
            }

            // Visibility is applied before events resume, so newly added shapes follow the current
            // tab rules from the start.
            UpdateObjectsVisibility(CurrentTab);

            shapesManager.ResumeShapeSetEvents(false);
            shapesManager.ResumeUndoChanges(true);

            canvas.Invalidate();
        }

        /// <summary>
        /// Wraps one rectangle record as a canvas shape and keeps the record, so later edits and
        /// removals can refer back to it.
        /// </summary>
        private EditorRectangle CreateEditorRectangle(RectangleObject rectangleData)
        {
            var newShape = new EditorRectangle(canvas);
            newShape.Import(rectangleData.Rectangle);
            newShape.RectangleObject = rectangleData;
            newShape.Class = rectangleData.Class;
            // Only a change to selected raises OnSelectedObjectChanged; deselection raises
            // nothing.
            newShape.SelectedChanged += (obj, args) =>
            {
                if (newShape.Selected)
                {
                    OnSelectedObjectChanged(newShape.RectangleObject);
                }
            };
            return newShape;
        }

        public void ShowSpecificSettings(AlgorithmSpecificSettings settings)
        {
        }

        public void UpdateGeneralStatistics(GeneralStatistics statistics)
        {
        }

        /// <summary>
        /// Sets the user-visible texts through Translator, replacing the designer texts.
        /// </summary>
        private void Retranslate()
        {
            toolTip1.SetToolTip(helpBox, Translator.Tr("Average Precision is a measure of how the instances found after\n" +
                                                           " a training match the instances marked by a user (Ground Truth)."));
            mapLabel.Text = Translator.Tr("Training Average Precision") + ":";
            label.Text = Translator.Tr("Selected Rectangles") + ":";
        }

        /// <summary>
        /// Reshapes the inherited tool panel for rectangles only. It removes the painting buttons,
        /// builds the editing, create/edit and removal tools, and adds their buttons.
        /// </summary>
        private void PrepareEditorTools()
        {
            toolsPanel.SuspendLayout();

            colorSwitch.Visible = false;
            // The three remaining base buttons move up by 56 pixels.
            editToolButton.Top -= 56;
            panToolButton.Top -= 56;
            zoomToolButton.Top -= 56;

            toolsPanel.Controls.Remove(freeHandPolygonToolButton);
            toolsPanel.Controls.Remove(brushToolButton);
            toolsPanel.Controls.Remove(eraserToolButton);
            toolsPanel.Controls.Remove(polygonToolButton);
            toolsPanel.Controls.Remove(ellipseToolButton);
            toolsPanel.Controls.Remove(rectToolButton);
            toolsPanel.Controls.Remove(bucketFillToolButton);

            // The factory gives the configurator a fresh plain Rectangle shape each time; the last
            // two arguments are passed through as given.
            configuratorTool = new ShapeConfiguratorTool(() => new TallaRo.Shapes.Rectangle(canvas),
                                                         canvas, Translator.Tr("Rectangle"),
                                                         Translator.Tr("Creates a new rectangle."), 2, 2);
            configuratorTool.Finished += OnConfiguratorToolOnFinished;

            // Each editing tool gets its own modifier instance, and both modifier instances work
            // on the same shapesManager.
            var modifier = new BoundingBoxModifierWithoutTools(canvas, shapesManager);
            shapeModifierTool = new RectangleEditingTool(canvas, shapesManager, new[] { modifier });
            shapeModifierTool.ContextMenuOpened += ShapeModifierTool_ContextMenuOpened;
            // Any selection change refreshes the template paths, so the ghost follows the newly
            // selected rectangle.
            shapesManager.SelectionChanged += (sender, args) => UpdateTemplatePaths();
            modifier.PropertyContextMenuValueChanged += (sender, args) => OnShapeModifierToolOnChangeCommitted();
            // After a Delete key press, each removed EditorRectangle raises a removal request, and
            // then the default tool is restored.
            shapeModifierTool.ShapesRemoved += (list) =>
            {
                foreach (var obj in list.OfType<EditorRectangle>())
                {
                    RemoveRectangle(obj);
                }
                ResetToolToDefault();
            };
            SetDefaultTool(shapeModifierTool);

            editToolButton.Tool = shapeModifierTool;

            shapeModifierTool.ChangeCommitted += OnShapeModifierToolOnChangeCommitted;

            addRectangleToolButton = new Data.Dialogs.Tools.ToolButton();
            addRectangleToolButton.Appearance = Appearance.Button;
            addRectangleToolButton.Image = Properties.Resources.rectangle_add.ScaleImage();
            addRectangleToolButton.Size = panToolButton.Size;
            // The add button sits 6 pixels below the zoom button; the remove button is placed 6
            // pixels below the add button.
            addRectangleToolButton.Top = zoomToolButton.Bottom + 6;
            addRectangleToolButton.Left = zoomToolButton.Left;
            addRectangleToolButton.Tool = configuratorTool;
            toolsPanel.Controls.Add(addRectangleToolButton);

            InitToolButton(addRectangleToolButton);

            var modifier2 = new BoundingBoxModifierWithoutTools(canvas, shapesManager);
            rectangleCreatingEditingTool = new RectangleCreatingEditingTool(canvas, shapesManager, new[] { modifier2 });
            rectangleCreatingEditingTool.ContextMenuOpened += ShapeModifierTool_ContextMenuOpened;
            modifier2.PropertyContextMenuValueChanged += (sender, args) => OnShapeModifierToolOnChangeCommitted();
            InitTool(rectangleCreatingEditingTool);

            // This creator is separate from configuratorTool. The create/edit tool hands control
            // to it when a press lands on empty space, and its Finished event leads back to the
            // create/edit tool.
            rectangleCreatingEditingTool.CreatorTool = new ShapeConfiguratorTool(() => new TallaRo.Shapes.Rectangle(canvas), canvas,
                                                                                 Translator.Tr("Rectangle"),
                                                                                 Translator.Tr("Creates a new rectangle."), 2, 2);
            rectangleCreatingEditingTool.ChangeCommitted += OnShapeModifierToolOnChangeCommitted;
            rectangleCreatingEditingTool.CreatorTool.Finished += OnConfiguratorToolOnFinished;
            rectangleCreatingEditingTool.ShapesRemoved += (list) =>
            {
                foreach (var obj in list.OfType<EditorRectangle>())
                {
                    RemoveRectangle(obj);
                }
                ResetToolToDefault();
            };

            rectangleRemovalTool = new RectangleRemovalTool(canvas, shapesManager);
            rectangleRemovalTool.ShapeRemoved += RectangleRemovalToolOnShapeRemoved;

            removeRectangleToolButton = new Data.Dialogs.Tools.ToolButton();
            removeRectangleToolButton.Appearance = Appearance.Button;
            removeRectangleToolButton.Image = Properties.Resources.rectangle_remove.ScaleImage();
            removeRectangleToolButton.Size = panToolButton.Size;
            removeRectangleToolButton.Top = addRectangleToolButton.Bottom + 6;
            removeRectangleToolButton.Left = zoomToolButton.Left;
            removeRectangleToolButton.Tool = rectangleRemovalTool;
            toolsPanel.Controls.Add(removeRectangleToolButton);

            InitToolButton(removeRectangleToolButton);

            // The selector button copies editToolButton's size and position and takes its place.
            // editToolButton is then removed from the panel, though it is still used for size
            // values afterwards.
            rectangleSelectorToolButton = new Data.Dialogs.Tools.ToolButton();
            rectangleSelectorToolButton.Size = editToolButton.Size;
            rectangleSelectorToolButton.Appearance = Appearance.Button;
            rectangleSelectorToolButton.Location = editToolButton.Location;
            rectangleSelectorToolButton.Tool = shapeModifierTool;
            rectangleSelectorToolButton.Image = Properties.Resources.Arrow.ScaleImage();
            toolsPanel.Controls.Remove(editToolButton);
            InitToolButton(rectangleSelectorToolButton);
            toolsPanel.Controls.Add(rectangleSelectorToolButton);
            // roiSelectorButton is placed at the same spot as the rectangle selector.
            roiSelectorButton.Location = rectangleSelectorToolButton.Location;
            roiSelectorButton.Size = editToolButton.Size;

            toolsPanel.ResumeLayout();
        }

        /// <summary>
        /// Refreshes PreviewPaths for the selected rectangle, but only while one of the rectangle
        /// editing or creating tools is current.
        /// </summary>
        private void UpdateTemplatePaths()
        {
            if (canvas.CurrentTool != shapeModifierTool && canvas.CurrentTool != rectangleCreatingEditingTool &&
                canvas.CurrentTool != rectangleCreatingEditingTool.CreatorTool)
            {
                return;
            }

            // With the ghost off, the paths are disposed and set to null instead of an empty list.
            if (showTemplateGhost.Checked == false)
            {
                PreviewPaths?.Dispose();
                PreviewPaths = null;
                return;
            }

            var selectedShape = shapesManager.SelectedShapes.FirstOrDefault() as EditorRectangle;

            // With nothing selected, the old paths are replaced by an empty list, so the paint
            // loop has nothing to draw.
            if (selectedShape == null)
            {
                PreviewPaths?.Dispose();
                PreviewPaths = new SafeList<Path>();
            }

            if (selectedShape == null)
            {
                return;
            }

            // The subscriber fills Paths and Size for the selected record. If no subscriber is
            // attached, the list stays empty and Size stays at its default.
            var param = new PathsSizePair();
            param.Paths = new SafeList<Path>();
            param.RectangleObject = selectedShape.RectangleObject;
            // The previous paths are disposed only after the request, and the new list takes their
            // place.
            TemplateEdgesRequested?.Invoke(param);
            PreviewPaths?.Dispose();
            PreviewPaths = param.Paths;
            PathsSize = param.Size;
        }

        /// <summary>
        /// Raises a removal request for the rectangle's record and clears the selection. The shape
        /// itself is removed later, when new statistics arrive.
        /// </summary>
        private void RemoveRectangle(EditorRectangle item)
        {
            OnRemoveSelectedObjectRequested(item.RectangleObject);

            shapesManager.ClearSelection();
        }

        /// <summary>
        /// Supplies the right-click items for a marked rectangle: Delete, then the change-class
        /// entry. Both editing tools use it.
        /// </summary>
        private IEnumerable<ToolStripItem> ShapeModifierTool_ContextMenuOpened(EditorRectangle currentItem)
        {
            var toolStripMenuItem = new ToolStripMenuItem(Translator.Tr("Delete"));
            toolStripMenuItem.Click += (s, a) => RemoveRectangle(currentItem);
            toolStripMenuItem.Image = Data.Dialogs.Properties.Resources.delete_16px;
            yield return toolStripMenuItem;
            yield return CreateChangeClassToolStripMenuItem();
        }

        /// <summary>
        /// Sends the geometry of the first selected rectangle as an update for its record. The
        /// temporary data object is disposed right after the call, so a handler must copy it if it
        /// needs it later.
        /// </summary>
        private void OnShapeModifierToolOnChangeCommitted()
        {
            var ec = shapesManager.SelectedShapes.FirstOrDefault() as EditorRectangle;
            if (ec == null)
            {
                return;
            }

            using (var rect = new RectangleObjectData(ec.Rectangle2D))
            {
                OnObjectUpdateRequested(rect, ec.RectangleObject);
            }
        }

        /// <summary>
        /// Handles completion for both configurators, so the sender's type decides which one is
        /// reset.
        /// </summary>
        private void OnConfiguratorToolOnFinished(object s, EventArgs e)
        {
            var configurator = (ShapeConfiguratorTool) s;

            try
            {
                // Tool switching is blocked while the add request runs, and finally re-enables it
                // even if a handler throws.
                ToolsManager.DisableToolChange();
                using (var rect = new RectangleObjectData(((TallaRo.Shapes.Rectangle) configurator.Shape).Rectangle2D))
                {
                    OnAddNewObjectRequested(rect);
                }
            }
            finally
            {
                ToolsManager.EnableToolChange();
            }


            // After each new rectangle, the creator is reset and control returns to the
            // create/edit tool, so the user can draw the next rectangle or adjust this one at
            // once.
            configurator.Reset();
            ToolsManager.DeactivateTool(configurator);
            canvas.CurrentTool = rectangleCreatingEditingTool;
            ToolsManager.ActivateTool(rectangleCreatingEditingTool);
        }

        /// <summary>
        /// Non-EditorRectangle shapes are ignored. For a marked rectangle, a removal request is
        /// raised while tool changes are blocked.
        /// </summary>
        private void RectangleRemovalToolOnShapeRemoved(TallaRo.Shapes.IShape obj)
        {
            var rr = obj as EditorRectangle;
            if (rr == null)
            {
                return;
            }

            try
            {
                ToolsManager.DisableToolChange();
                OnRemoveSelectedObjectRequested(rr.RectangleObject);
                shapesManager.ClearSelection();
            }
            finally
            {
                ToolsManager.EnableToolChange();
            }

            // Reactivating the removal tool keeps the user in eraser mode for further clicks.
            ToolsManager.ActivateTool(rectangleRemovalTool);
        }

        /// <summary>
        /// The add, remove and selector buttons work only on the Work tab with an element loaded.
        /// The selector also needs at least one shape on the canvas.
        /// </summary>
        protected override void UpdateToolsPanelState()
        {
            toolsPanel.Enabled = IsAnyElementSelected;
            rectangleSelectorToolButton.Enabled = shapesManager.Shapes.Any() && CurrentTab == Tab.Work;
            // The null checks let this run while these buttons are not yet created.
            if (removeRectangleToolButton != null)
            {
                removeRectangleToolButton.Enabled = IsAnyElementSelected && CurrentTab == Tab.Work;
            }

            if (addRectangleToolButton != null)
            {
                addRectangleToolButton.Enabled = IsAnyElementSelected && CurrentTab == Tab.Work;
            }

            if (showTrainedObjects != null)
            {
                showTrainedObjects.Enabled = IsAnyElementSelected;
            }

            panToolButton.Enabled = IsAnyElementSelected;
            zoomToolButton.Enabled = IsAnyElementSelected;

            base.UpdateToolsPanelState();
        }

        /// <summary>
        /// Undo history is cleared on every tab switch. Selection is kept only when switching to
        /// the Roi tab.
        /// </summary>
        protected override void OnTabChanged(Tab newTab)
        {
            ClearHistory();
            UpdateObjectsVisibility(newTab);
            predictionsGrid.Enabled = newTab == Tab.Results;
            resultsLabel.Text = Translator.Tr("Results Analysis");

            if (newTab != Tab.Roi)
            {
                shapesManager.ClearSelection();
            }

            UpdateToolsPanelState();
        }

        /// <summary>
        /// Tab rules for the three sets, checked case by case. Predicted rectangles show only on
        /// Results and are always frozen. Marked rectangles hide on Results and freeze on Roi.
        /// Trained rectangles show only on Results with the toggle checked, and are always frozen.
        /// </summary>
        private void UpdateObjectsVisibility(Tab newTab)
        {
            foreach (var shape in predictedObjects)
            {
                shape.Hidden = !(newTab == Tab.Results);
                shape.Frozen = true;
            }

            foreach (var shape in actualObjects)
            {
                shape.Hidden = newTab == Tab.Results;
                shape.Frozen = newTab == Tab.Roi;
            }

            // Trained visibility reads CurrentTab rather than the newTab argument.
            foreach (var shape in trainedObjects)
            {
                shape.Hidden = CurrentTab != Tab.Results || !showTrainedObjects.Checked;
                shape.Frozen = true;
            }
        }

        /// <summary>
        /// Restores the default tool before unregistering all three sets from the manager; the
        /// lists themselves are left as they are.
        /// </summary>
        protected override void ClearEditor()
        {
            base.ClearEditor();

            ResetToolToDefault();

            shapesManager.RemoveShapes(predictedObjects);
            shapesManager.RemoveShapes(actualObjects);
            shapesManager.RemoveShapes(trainedObjects);
        }

        protected override void classSelector_ClassChanged(string name, Color color)
        {
            OnSelectedClassChanged(name);
        }

        /// <summary>
        /// Leaves the current tool before the class editor opens.
        /// </summary>
        protected override void classSelector_ClassesEditorButtonPressed(object sender, EventArgs e)
        {
            ResetToolToDefault();
            OnClassesEditorButtonPressed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Auto-labeling is offered only when an element is loaded.
        /// </summary>
        public override void OnElementChanged()
        {
            base.OnElementChanged();
            autoLabelButton.Enabled = IsAnyElementSelected;
        }

        #region ISamplesEditor Members

        /// <summary>
        /// Explicit interface members forward to the base control unchanged.
        /// </summary>
        Color ISamplesEditor.LayerColor
        {
            get { return base.LayerColor; }
            set { base.LayerColor = value; }
        }

        void ISamplesEditor.Invalidate()
        {
            base.Invalidate();
        }

        bool ISamplesEditor.Focus()
        {
            return base.Focus();
        }

        #endregion

        /// <summary>
        /// Raised with an empty PathsSizePair; a handler fills in Paths and Size for the given
        /// record.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public event Action<PathsSizePair> TemplateEdgesRequested;
        public SizeF PathsSize { get; set; }
        /// <summary>
        /// Holds the ghost template paths and is replaced or disposed by UpdateTemplatePaths. It
        /// can be null after the ghost has been switched off.
        /// </summary>
        public SafeList<Path> PreviewPaths = new SafeList<Path>();

        /// <summary>
        /// Disposes the tools this editor created, including the creator nested inside the
        /// create/edit tool, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }

            if (shapeModifierTool != null)
            {
                shapeModifierTool.Dispose();
            }
            if (rectangleRemovalTool != null)
            {
                rectangleRemovalTool.Dispose();
            }
            if (rectangleCreatingEditingTool != null)
            {
                if (rectangleCreatingEditingTool.CreatorTool != null)
                {
                    rectangleCreatingEditingTool.CreatorTool.Dispose();
                }
                rectangleCreatingEditingTool.Dispose();
            }
            if (rectangleSelectorToolButton != null)
            {
                rectangleSelectorToolButton.Dispose();
            }
            if (configuratorTool != null)
            {
                configuratorTool.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.pointsPanel = new System.Windows.Forms.Panel();
            this.label = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.mapPanel = new System.Windows.Forms.Panel();
            this.helpBox = new System.Windows.Forms.PictureBox();
            this.predictionsGrid = new MeanAveragePresenter();
            this.mapLabel = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolsContainer.ContentPanel.SuspendLayout();
            this.toolsContainer.SuspendLayout();
            this.toolsPanel.SuspendLayout();
            this.canvasHolder.SuspendLayout();
            this.leftPanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.pointsPanel.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.mapPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.helpBox)).BeginInit();
            this.SuspendLayout();

            this.toolsContainer.ContentPanel.Size = new System.Drawing.Size(1022, 602);
            this.toolsContainer.Size = new System.Drawing.Size(1022, 690);
            this.canvasHolder.Size = new System.Drawing.Size(968, 602);
            this.canvas.Size = new System.Drawing.Size(958, 592);
            this.leftPanel.Size = new System.Drawing.Size(54, 602);

            this.classificationPanel.Controls.Add(this.tabControl1);
            this.classificationPanel.Controls.Add(this.headerStrip);
            this.classificationPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.classificationPanel.Location = new System.Drawing.Point(1022, 0);
            this.classificationPanel.Name = "classificationPanel";
            this.classificationPanel.Size = new System.Drawing.Size(220, 660);
            this.classificationPanel.TabIndex = 3;

            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 40);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(220, 620);
            this.tabControl1.TabIndex = 11;

            this.tabPage1.Controls.Add(this.pointsPanel);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(212, 594);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Points&&Roi";
            this.tabPage1.UseVisualStyleBackColor = true;

            this.label.Location = new System.Drawing.Point(5, 4);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(100, 18);
            this.label.TabIndex = 0;
            this.label.Text = "Selected Rectangles:";

            this.tabPage2.Controls.Add(this.mapPanel);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(212, 594);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Results";
            this.tabPage2.UseVisualStyleBackColor = true;

            this.mapPanel.Controls.Add(this.helpBox);
            this.mapPanel.Controls.Add(this.predictionsGrid);
            this.mapPanel.Controls.Add(this.mapLabel);
            this.mapPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mapPanel.Location = new System.Drawing.Point(3, 3);
            this.mapPanel.Name = "mapPanel";
            this.mapPanel.Size = new System.Drawing.Size(206, 588);
            this.mapPanel.TabIndex = 9;

            this.helpBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBox.Image = Data.Dialogs.Properties.Resources.help_16px;
            this.helpBox.Location = new System.Drawing.Point(182, 4);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(16, 16);
            this.helpBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.helpBox.TabIndex = 9;
            this.helpBox.TabStop = false;

            this.predictionsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                               | System.Windows.Forms.AnchorStyles.Right)));
            this.predictionsGrid.Enabled = false;
            this.predictionsGrid.Location = new System.Drawing.Point(3, 27);
            this.predictionsGrid.Name = "predictionsGrid";
            this.predictionsGrid.Size = new System.Drawing.Size(198, 262);
            this.predictionsGrid.TabIndex = 3;

            this.mapLabel.Location = new System.Drawing.Point(3, 6);
            this.mapLabel.Name = "mapLabel";
            this.mapLabel.Size = new System.Drawing.Size(143, 18);
            this.mapLabel.TabIndex = 8;
            this.mapLabel.Text = "Training Average Precision:";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ObjectLocalizationEditor";
            this.Size = new System.Drawing.Size(1242, 690);
            this.toolsContainer.ContentPanel.ResumeLayout(false);
            this.toolsContainer.ResumeLayout(false);
            this.toolsContainer.PerformLayout();
            this.toolsPanel.ResumeLayout(false);
            this.canvasHolder.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.pointsPanel.ResumeLayout(false);
            this.pointsPanel.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.mapPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.helpBox)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Canvas shape for one rectangle record. It carries which set the rectangle belongs to,
        /// its class, its score and its hover state for drawing.
        /// </summary>
        internal class EditorRectangle : TallaRo.Shapes.Rectangle
        {
            public enum SetType
            {
                Actual,
                Predicted,
                Trained
            }

            [Browsable(false)]
            public SetType Type { get; set; }
            [Browsable(false)]
            public TrainingClass Class { get; set; }
            [Browsable(false)]
            public RectangleObject RectangleObject { get; set; }
            /// <summary>
            /// Percent score shown for predicted rectangles; null means no label is drawn.
            /// </summary>
            [Browsable(false)]
            public float? Score { get; set; }
            [Browsable(false)]
            public bool Hovered { get; set; }

            public EditorRectangle(TallaRo.Data.IDisplay display)
                : base(display)
            {
            }

            /// <summary>
            /// The class colour is darkened for predicted rectangles and lightened when selected or
            /// hovered. A rectangle that is both selected and hovered is lightened twice.
            /// </summary>
            public override void Paint(PaintEventArgs e, WelreVio.Data.CoordinateSystemResource system)
            {
                System.Drawing.Color color = Class.AsColor;
                if (Type == SetType.Predicted)
                {
                    color = color.Blend(Color.Black, 0.7f);
                }

                if (Selected)
                {
                    color = color.Blend(Color.White, 0.6f);
                }

                if (Hovered)
                {
                    color = color.Blend(Color.White, 0.6f);
                }
                
                var outlineColor = color.Blend(Color.Black, 0.6f);

                using (var p = new Pen(color, 2))
                using (var o = new Pen(outlineColor, 3))
                {
                    // A 3-pixel dark outline drawn first, with the 2-pixel coloured stroke on top,
                    // gives the border contrast on any background.
                    Paint(e, o, system);
                    Paint(e, p, system);

                    // The transform is reset so labels and dots are drawn in view pixels,
                    // unaffected by zoom. The saved state is restored afterwards, so later shapes
                    // keep the original transform.
                    var state = e.Graphics.Save();
                    e.Graphics.ResetTransform();
                    if (Type == SetType.Predicted)
                    {
                        // The label is anchored at the top-left of the record's bounding box,
                        // converted to view coordinates.
                        var rr = default(Box);
                        BravaRexKit.SELRIREN.RectangleBoundingBox(RectangleObject.Rectangle, out rr);
                        var point = Display.ShapeSpaceToView(new System.Drawing.PointF(rr.X, rr.Y));
                        // Invariant two-decimal format: a score of 87.3412 shows as "87.34%",
                        // behind a translucent dark box the size of the measured text.
                        string score = Score?.ToString("F2", CultureInfo.InvariantCulture);
                        if (score != null)
                        {
                            score = score + "%";
                            var size = e.Graphics.MeasureString(score, SystemFonts.DefaultFont);
                            using (var br = new SolidBrush(Color.Black.SetTransparency(90)))
                            {
                                e.Graphics.FillRectangle(br, point.X, point.Y, size.Width, size.Height);
                            }

                            using (var br = new SolidBrush(Class.AsColor))
                            {
                                e.Graphics.DrawString(score, SystemFonts.DefaultFont, br,
                                    point);
                            }
                        }
                    }
                    else
                    {
                        // Marked rectangles get a 4-pixel dot at their centre; trained rectangles
                        // get no extra mark.
                        if (Type == SetType.Actual)
                        {
                            var c = default(Point2D);
                            BravaRexKit.SELRIREN.RectangleCharacteristicPoint(RectangleObject.Rectangle, Anchor2D.MiddleCenter, ref c);
                            var actualCenter = Display.ShapeSpaceToView(c.ToPointF());
                            using (var br = new SolidBrush(color.Blend(Color.Transparent, 0.7f)))
                            {
                                e.Graphics.FillEllipse(br, actualCenter.X - 2, actualCenter.Y - 2, 4, 4);
                            }
                        }
                    }

                    e.Graphics.Restore(state);
                }
            }

            /// <summary>
            /// True when the point lies strictly closer than range to the rectangle, measured in
            /// native coordinates.
            /// </summary>
            public bool IsInRange(System.Drawing.PointF nativePoint, float range)
            {
                BravaRexKit.SELRIREN.PointToRectangleDistance(nativePoint.ToPoint2D(), Rectangle2D, 1, true, out var dist, out _);
                return dist < range;
            }
        }

        /// <summary>
        /// Eraser that picks the nearest marked rectangle under the cursor and reports it through
        /// ShapeRemoved. It does not remove the shape itself.
        /// </summary>
        internal class RectangleRemovalTool : Data.Dialogs.Tools.ToolBase
        {
            private readonly TallaRo.Shapes.ShapesManager manager;

            public event Action<TallaRo.Shapes.IShape> ShapeRemoved;

            public override string Description
            {
                get { return Translator.Tr("Removes region under the cursor."); }
            }

            public override string Name
            {
                get { return Translator.Tr("Eraser"); }
            }

            public override Cursor DefaultCursor
            {
                get { return TallaRo.Studio.Cursors.Delete; }
            }

            public RectangleRemovalTool(ViewPanel viewPanel, TallaRo.Shapes.ShapesManager manager) : base(viewPanel)
            {
                this.manager = manager;
            }

            /// <summary>
            /// Starting the eraser clears the selection, so selection highlights do not mix with
            /// hover highlights.
            /// </summary>
            protected override void OnActivate()
            {
                base.OnActivate();
                manager.ClearSelection();
            }

            /// <summary>
            /// Only a left-button release removes anything; other buttons go straight to the base.
            /// </summary>
            public override bool OnMouseUp(MouseEventArgs e)
            {
                if (e.Button != MouseButtons.Left)
                {
                    return base.OnMouseUp(e);
                }

                var nativePoint = viewPanel.GetNativePoint(e.Location, true, true);
                var tempO = viewPanel.GetNativePoint(0, 0, true, true);
                var tempX = viewPanel.GetNativePoint(1, 0, true, true);
                // unit is the native length of one view pixel, so 20*unit is a 20-pixel pick
                // radius at any zoom. At 2× zoom, unit is 0.5 and the radius is 10 native units.
                var unit = TallaRo.Geometry.PointToPointDistance(tempO, tempX);
                // Only marked rectangles can be picked; predicted and trained rectangles are never
                // matched.
                var shape = manager.Shapes.OfType<EditorRectangle>().FirstOrDefault(s => s.Type == EditorRectangle.SetType.Actual && s.IsInRange(nativePoint, 20*unit));

                if (shape != null)
                {
                    ShapeRemoved?.Invoke(shape);
                }

                return base.OnMouseUp(e);
            }

            /// <summary>
            /// Keeps at most one rectangle in the hovered state and invalidates only when the
            /// hovered rectangle changes.
            /// </summary>
            public override bool OnMouseMove(MouseEventArgs e)
            {
                var nativePoint = viewPanel.GetNativePoint(e.Location, true, true);
                var tempO = viewPanel.GetNativePoint(0, 0, true, true);
                var tempX = viewPanel.GetNativePoint(1, 0, true, true);
                var unit = TallaRo.Geometry.PointToPointDistance(tempO, tempX);
                var shape = manager.Shapes.OfType<EditorRectangle>().FirstOrDefault(s => s.Type == EditorRectangle.SetType.Actual && s.IsInRange(nativePoint, 20*unit));

                var hovered = manager.Shapes.OfType<EditorRectangle>().FirstOrDefault(s => s.Hovered);

                // The cursor has left every marked rectangle, so the previous hover is cleared.
                if (hovered != null && shape == null)
                {
                    hovered.Hovered = false;
                    viewPanel.Invalidate();
                }
                else
                {
                    if (hovered != shape)
                    {
                        shape.Hovered = true;
                        if (hovered != null)
                        {
                            hovered.Hovered = false;
                        }
                        viewPanel.Invalidate();
                    }
                }

                return base.OnMouseMove(e);
            }

            protected override void Dispose(bool disposing)
            {
            }
        }

        /// <summary>
        /// Editing tool that puts rectangle-specific context items ahead of the base items and
        /// turns the Delete key into a removal event.
        /// </summary>
        internal class RectangleEditingTool : CommitingChangesModifierTool
        {
            public RectangleEditingTool(TallaRo.Data.IDisplay display, TallaRo.Shapes.ShapesManager shapesManager,
                                           ICollection<IShapeModifier> supportedModifiers)
                : base(display, shapesManager, supportedModifiers)
            {
            }

            public override IEnumerable<ToolStripItem> GetContextMenuItems(System.Drawing.Point location)
            {
                foreach (var toolStripItem in GetRectangleEditTools())
                {
                    yield return toolStripItem;
                }
                foreach (var toolStripItem in base.GetContextMenuItems(location))
                {
                    yield return toolStripItem;
                }
            }

            /// <summary>
            /// Takes the first selected marked rectangle and asks the ContextMenuOpened subscriber
            /// for items. It yields nothing when there is no such rectangle or no subscriber.
            /// </summary>
            public IEnumerable<ToolStripItem> GetRectangleEditTools()
            {
                var ers = shapesManager.SelectedShapes.OfType<EditorRectangle>().Where(er => er.Type == EditorRectangle.SetType.Actual).ToArray();
                if (!ers.Any())
                {
                    yield break;
                }
                var result = ContextMenuOpened?.Invoke(ers.First());
                if (result == null)
                {
                    yield break;
                }
                foreach (var item in result)
                {
                    yield return item;
                }
            }

            /// <summary>
            /// Every selected shape is removed from the manager first. The same list is then passed
            /// to ShapesRemoved, so handlers see the shapes that were removed.
            /// </summary>
            public override void OnKeyDown(KeyEventArgs e)
            {
                if (e.KeyData == Keys.Delete)
                {
                    var list = shapesManager.SelectedShapes.ToList();
                    shapesManager.RemoveShapes(list);
                    ShapesRemoved?.Invoke(list);
                }
            }

            public event Func<EditorRectangle, IEnumerable<ToolStripItem>> ContextMenuOpened;

            public event Action<List<TallaRo.Shapes.IShape>> ShapesRemoved;
        }

        /// <summary>
        /// Editing tool that starts a new rectangle whenever a press misses the selected rectangle
        /// and its handles.
        /// </summary>
        internal class RectangleCreatingEditingTool : RectangleEditingTool
        {
            public override Cursor DefaultCursor
            {
                get { return System.Windows.Forms.Cursors.Cross; }
            }

            /// <summary>
            /// Only one rectangle can be selected at a time while creating.
            /// </summary>
            public override bool MultipleSelect
            {
                get { return false; }
            }

            public ShapeConfiguratorTool CreatorTool { get; set; }

            public RectangleCreatingEditingTool(TallaRo.Data.IDisplay display, TallaRo.Shapes.ShapesManager shapesManager,
                                                   ICollection<IShapeModifier> supportedModifiers)
                : base(display, shapesManager, supportedModifiers)
            {
            }

            /// <summary>
            /// Over empty space with no button held, it shows the cross cursor and skips the base
            /// handling.
            /// </summary>
            public override bool OnMouseMove(MouseEventArgs e)
            {
                if (!IsObjectUnderCursor(e) && e.Button == MouseButtons.None)
                {
                    Cursor = DefaultCursor;
                    return false;
                }

                return base.OnMouseMove(e);
            }

            /// <summary>
            /// Decides whether a press should edit rather than create.
            /// </summary>
            private bool IsObjectUnderCursor(MouseEventArgs e)
            {
                var point = display.ViewToShapeSpace(e.Location);
                var modifier = GetModifierAtLocation(point);
                var objectUnderCursor = false;
                if (modifier != null)
                {
                    // A handle is under the cursor when the modifier reports a cursor other than
                    // the cross.
                    objectUnderCursor = modifier.GetCursorAt(point) != DefaultCursor;
                }
                else
                {
                    var shape = FindHoveredShape(point);
                    if (shape != null)
                    {
                        objectUnderCursor = true;
                        // A hovered shape counts only if some selected marked rectangle contains
                        // the point. Pressing inside an unselected rectangle therefore starts a
                        // new rectangle instead of selecting it.
                        if (!shapesManager.Shapes.Where(s => s is EditorRectangle && ((EditorRectangle) s).Type == EditorRectangle.SetType.Actual && s.ContainsPoint(point))
                                         .Cast<EditorRectangle>().Any(s => s.Selected))
                        {
                            objectUnderCursor = false;
                        }
                    }
                }

                return objectUnderCursor;
            }

            /// <summary>
            /// Presses that hit a handle or the selected rectangle are edits; any other press hands
            /// control to CreatorTool.
            /// </summary>
            public override bool OnMouseDown(MouseEventArgs e)
            {
                if (IsObjectUnderCursor(e))
                {
                    return base.OnMouseDown(e);
                }

                ((ViewPanel)display).CurrentTool.Deactivate();
                // The selection is cleared before the creator takes over, so the ghost and the
                // edits target only the new rectangle.
                shapesManager.ClearSelection();
                CreatorTool.Activate();
                ((ViewPanel)display).CurrentTool = CreatorTool;
                // Forwarding the same press lets the new rectangle's drag begin at this point
                // without a second click.
                CreatorTool.OnMouseDown(e);

                return true;
            }
        }
    }
}
