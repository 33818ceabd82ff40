/*
 * Builds the classification version of the sample editor: it hides the region-painting tools, adds
 * a rectangle tool for new objects and a button that asks for the class editor, and places the
 * canvas tools and a results panel side by side in a split container. Callers push data in through
 * ShowElementStatistics, UpdateGeneralStatistics, ShowProbabilities and ShowConfusionMatrix, which
 * fill the predictions grid, the entropy and accuracy labels and the confusion matrix.
 * ShowElementStatistics also stores the actual and trained class colors that Canvas_Paint uses to
 * outline the current object or image. User requests leave only as events or base-class calls:
 * ClassesEditorButtonPressed, RemoveCurrentElementRequested on Delete, and finished rectangles
 * passed to OnAddNewRoiRequested.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.Tools;
using WelreVio.Data;
using BravaRex;
using ClassificationStatistics = TallaRo.Data.Dialogs.DeepLearning.Config.ClassificationGeneralStatistics;
using TallaRo.Controls;
using ZENLEVIO.Common;
using TallaRo.Colors;
using Size = System.Drawing.Size;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal class ClassificationEditor : SampleEditorBase, IClassificationEditor, ISamplesEditor
    {
        /// <summary>
        /// Rectangle-drawing tool button that creates new objects; it is created in InitTools and
        /// enabled only on the Roi tab.
        /// </summary>
        private ToolButton roiCreatorButton;

        private ToolStripButton classesEditButton;
        private ToolStripImageSeparator classesEditSeparator;

        private SplitContainer rightSplitPanel;
        private ConfusionMatrixControl confusionMatrixControl;
        private Label confusionMatrixLabel;
        private Label currentElementLabel;
        private DataGridView predictionsGrid;
        private DataGridViewTextBoxColumn Class;
        private DataGridViewTextBoxColumn Probability;
        private Label entropyLabel;
        private Label entropyValueLabel;
        private Label accuracyLabel;
        private Label accuracyValueLabel;
        private Label averageEntropyLabel;
        private Label averageEntropyValueLabel;

        /// <summary>
        /// Shared bold row style, built in PrepareClassificationPanel, that marks the current or
        /// trained class row in the predictions grid.
        /// </summary>
        private DataGridViewCellStyle boldStyleRow;
        /// <summary>
        /// Colors set by ShowElementStatistics and read by Canvas_Paint: the actual class color
        /// outlines the object on the Roi tab, and the trained class color is used on the other
        /// tabs.
        /// </summary>
        private Color currentClassColor;
        private Color trainedClassColor;

        public event EventHandler ClassesEditorButtonPressed;

        /// <summary>
        /// Raised when Delete is pressed on the Roi tab; the editor leaves the actual removal to
        /// the subscriber.
        /// </summary>
        public event Action RemoveCurrentElementRequested;

        public ClassificationEditor() : base()
        {
            InitializeComponent();

            // The selector button is placed exactly over the edit button, and
            // UpdateToolsPanelState brings it to the front so it covers the edit button.
            this.roiSelectorButton.Location = this.editToolButton.Location;
            this.roiSelectorButton.Size = this.editToolButton.Size;

            this.UsesHeatmap = true;
            UseRoiDuplicate = true;

            PrepareTopTools();

            // PrepareClasses must run before the VisibilityManager registrations and the toolbar
            // inserts below, because it creates classesEditButton and classesEditSeparator.
            PrepareClasses();

            PrepareTwoTabs(Translator.Tr("Labeling Classes"), DeepLearning.Properties.Resources.classes_tool);
            PrepareClassificationPanel();

            UndoToolsVisible = false;
            leftPanel.Visible = true;

            HideRegionTools();

            // InitTools relies on brushToolButton's position, and HideRegionTools above has
            // already hidden that button, so the new rectangle tool takes its slot.
            this.InitTools();

            classesEditButton.Visible = true;
            classesEditButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

            this.CurrentTab = Tab.Roi;

            VisibilityManager.AddItem(classesEditButton, Tab.Roi, false);
            VisibilityManager.AddItem(classesEditSeparator, Tab.Roi, false);

            this.HideRoiShapeSelector = true;

            // Runs after InitializeComponent so that the translated texts replace the designer's
            // English defaults.
            Retranslate();

            this.canvas.Paint += Canvas_Paint;

            // Inserts the separator and the classes button right after the preprocessing toggle;
            // if that item is not in the strip, IndexOf returns -1 and they go to position 0.
            int i = this.toolStrip.Items.IndexOf(topShowPreprocessing) + 1;
            this.toolStrip.Items.Insert(i, classesEditSeparator);
            this.toolStrip.Items.Insert(i + 1, classesEditButton);

            // Undo recording is suspended on the shapes manager, matching the undo tools hidden
            // above.
            this.shapesManager.SuspendUndoChanges();

            this.SuspendLayout();

            var rightSplitContainer = new SplitContainer();
            ((System.ComponentModel.ISupportInitialize)rightSplitContainer).BeginInit();
            rightSplitContainer.SuspendLayout();

            // The classification panel and the tools container are detached from the editor and
            // re-parented into a new split container: tools on the left, results on the right.
            this.Controls.Remove(classificationPanel);
            this.Controls.Remove(this.toolsContainer);

            rightSplitContainer.Panel2MinSize = HighDPIHelper.Rescale(230);
            rightSplitContainer.Panel1MinSize = HighDPIHelper.Rescale(130);
            rightSplitContainer.Panel2.Controls.Add(classificationPanel);
            rightSplitContainer.Panel1.Controls.Add(this.toolsContainer);

            rightSplitContainer.Dock = DockStyle.Fill;
            // Fixing Panel2 keeps the results panel's width when the editor is resized, so only
            // the canvas side grows or shrinks; both minimum widths are DPI-rescaled.
            rightSplitContainer.FixedPanel = FixedPanel.Panel2;
            rightSplitContainer.Size = new Size(800, 450);
            rightSplitContainer.SplitterDistance = HighDPIHelper.Rescale(550);
            classificationPanel.Dock = DockStyle.Fill;

            this.Controls.Add(rightSplitContainer);

            ((System.ComponentModel.ISupportInitialize)rightSplitContainer).EndInit();
            rightSplitContainer.ResumeLayout(false);
            this.ResumeLayout();

            this.predictionsGrid.Paint += PredictionsGrid_Paint;
        }



        /// <summary>
        /// When the grid is disabled, for example because its parent results panel is disabled
        /// outside the Results tab, paints a half-transparent (alpha 128 of 255) control-colored
        /// layer over it so it looks dimmed.
        /// </summary>
        private void PredictionsGrid_Paint(object sender, PaintEventArgs e)
        {
            if (!this.predictionsGrid.Enabled)
            {
                using (var br = new System.Drawing.SolidBrush(Color.FromArgb(128, SystemColors.Control)))
                {
                    e.Graphics.FillRectangle(br, 0, 0, this.predictionsGrid.Width, this.predictionsGrid.Height);
                }
            }
        }

        /// <summary>
        /// Creates the rectangle tool that adds new objects and moves the remaining tool buttons
        /// up. The edit, selector, zoom and pan buttons move 30 pixels and the new button moves 60.
        /// </summary>
        private void InitTools()
        {
            this.toolsPanel.SuspendLayout();

            this.roiCreatorButton = new ToolButton();
            // The factory always produces a TallaRo.Shapes.Rectangle, which is what lets the
            // Finished handler below cast the tool's shape to that type.
            var shapeConfiguratorTool = new TallaRo.Shapes.ShapeConfiguratorTool(() => new TallaRo.Shapes.Rectangle(canvas),
                canvas, Translator.Tr("Object"), Translator.Tr("Adds a new object."), 2, 2);

            this.roiCreatorButton.Location = brushToolButton.Location;
            this.roiCreatorButton.Size = brushToolButton.Size;
            this.roiCreatorButton.Tool = shapeConfiguratorTool;
            this.roiCreatorButton.Image = DeepLearning.Properties.Resources.Rectangle;

            InitToolButton(this.roiCreatorButton);

            // On completion, the drawn rectangle's geometry is passed to OnAddNewRoiRequested. The
            // tool is then reset to the default and the creator button is clicked again.
            shapeConfiguratorTool.Finished += (s, e) =>
            {
                var rectangle = ((s as ShapeConfiguratorTool).Shape as TallaRo.Shapes.Rectangle);
                OnAddNewRoiRequested(rectangle.Rectangle2D);
                ResetToolToDefault();
                this.roiCreatorButton.PerformClick();
            };

            this.toolsPanel.Controls.Add(this.roiCreatorButton);

            this.editToolButton.Top -= 30;
            this.roiSelectorButton.Top -= 30;
            this.zoomToolButton.Top -= 30;
            this.panToolButton.Top -= 30;

            this.roiCreatorButton.Top -= 60;

            this.toolsPanel.ResumeLayout(true);
        }

        private void HideRegionTools()
        {
            freeHandPolygonToolButton.Visible = false;
            brushToolButton.Visible = false;
            eraserToolButton.Visible = false;
            polygonToolButton.Visible = false;
            ellipseToolButton.Visible = false;
            rectToolButton.Visible = false;
            bucketFillToolButton.Visible = false;
            colorSwitch.Visible = false;
        }

        /// <summary>
        /// Outlines the area the current element refers to, but only when an element is selected
        /// and the canvas has an image. By default the outline is the whole image in a
        /// white-blended trained class color, or the trained ROI's rectangle if it is a rectangle.
        /// On the Roi tab it switches to the current ROI in the actual class color.
        /// </summary>
        private void Canvas_Paint(object sender, PaintEventArgs e)
        {
            if (!IsAnyElementSelected)
                return;

            if (canvas.Image == null)
                return;

            Color color = RGBColor.Blend(Color.White, trainedClassColor, 0.5f);
            int penWidth = 2;

            Rectangle2D rectangle = new Rectangle2D(0, 0, 0, canvas.Image.Width, canvas.Image.Height);

            if (trainedRoi?.CurrentType == RoiShape.Type.Rectangle)
                rectangle = trainedRoi.Rectangle;

            var corners = Geometry.GetRectangleCorners(rectangle.X, rectangle.Y, rectangle.Angle, rectangle.Width, rectangle.Height);

            if (CurrentTab == Tab.Roi)
            {
                color = currentClassColor;
                penWidth = 2;
                corners = Geometry.GetRectangleCorners(roi.Rectangle.X, roi.Rectangle.Y, roi.Rectangle.Angle, roi.Rectangle.Width, roi.Rectangle.Height);
            }

            // The corners are converted from shape space to view coordinates, so the graphics
            // transform is cleared for the drawing and restored afterwards; otherwise the polygon
            // would be transformed twice.
            var polygon = ((IDisplay)canvas).ShapeSpaceToView(corners);

            System.Drawing.Drawing2D.Matrix savedTransform = e.Graphics.Transform;
            e.Graphics.ResetTransform();
            using (var pen = new Pen(color, HighDPIHelper.Rescale(penWidth)))
            {
                e.Graphics.DrawPolygon(pen, polygon);
            }

            e.Graphics.Transform = savedTransform;
        }

        void Retranslate()
        {
            Class.HeaderText = Translator.Tr("Class");
            Probability.HeaderText = Translator.Tr("Probability");
            topShowHeatmap.ToolTipText = Translator.Tr("Show relevance heatmap computed by the neural network.");
            topShowHeatmap.Text = Translator.Tr("Relevance Heatmap");
            accuracyLabel.Text = Translator.Tr("Accuracy") + ":";
            averageEntropyLabel.Text = Translator.Tr("Average entropy") + ":";
            currentElementLabel.Text = Translator.Tr("Predictions for selected image") + ":";
            entropyLabel.Text = Translator.Tr("Entropy") + ":";
            resultsLabel.Text = Translator.Tr("Results Analysis");
            confusionMatrixLabel.Text = Translator.Tr("Confusion matrix") + ":";
        }

        /// <summary>
        /// Grays the prediction text while the editor is disabled and restores it to black when the
        /// editor is enabled again.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            predictionsGrid.ForeColor = Enabled ? Color.Black : Color.Gray;
        }

        /// <summary>
        /// Creates the classes button but does not place it; the constructor inserts it into the
        /// toolbar. Clicking it first resets the active tool so no half-finished drawing remains,
        /// then raises ClassesEditorButtonPressed.
        /// </summary>
        private void PrepareClasses()
        {
            classesEditSeparator = new ToolStripImageSeparator();
            classesEditButton = new ToolStripButton();
            classesEditButton.Image = DeepLearning.Properties.Resources.draw;
            classesEditButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            classesEditButton.Click += (sender, events) =>
            {
                ResetToolToDefault();
                ClassesEditorButtonPressed?.Invoke(this, EventArgs.Empty);
            };
            classesEditButton.Text = Translator.Tr("Add/Remove Classes") + "...";

            InitAutoLabelButton(Tab.Roi);
            InitAutoAssignSetsButton(Tab.Roi);
        }

        /// <summary>
        /// Makes selected cells use the normal colors, so a selection is never visible. It also
        /// splits the width evenly between the two columns and prepares the bold style used by
        /// ShowProbabilities and ClearProbabilities; it must therefore run before either of them.
        /// </summary>
        private void PrepareClassificationPanel()
        {
            predictionsGrid.DefaultCellStyle.SelectionBackColor = predictionsGrid.DefaultCellStyle.BackColor;
            predictionsGrid.DefaultCellStyle.SelectionForeColor = predictionsGrid.DefaultCellStyle.ForeColor;
            var column1 = this.predictionsGrid.Columns[0];
            var column2 = this.predictionsGrid.Columns[1];
            column1.Width = column2.Width = predictionsGrid.Width / 2;
            this.predictionsGrid.ColumnHeadersHeight = HighDPIHelper.Rescale(this.predictionsGrid.ColumnHeadersHeight);
            boldStyleRow = new DataGridViewCellStyle();
            boldStyleRow.Font = new System.Drawing.Font(this.predictionsGrid.Font, System.Drawing.FontStyle.Bold);
        }

        /// <summary>
        /// When nothing is selected, only leftPanel and the auto-label button are disabled and the
        /// individual tool buttons keep their last state. When something is selected, the creator
        /// button is enabled only on the Roi tab.
        /// </summary>
        protected override void UpdateToolsPanelState()
        {
            leftPanel.Enabled = IsAnyElementSelected;
            autoLabelButton.Enabled = IsAnyElementSelected;

            if (IsAnyElementSelected)
            {
                panToolButton.Enabled = true;
                zoomToolButton.Enabled = true;
                roiCreatorButton.Enabled = CurrentTab == Tab.Roi;
                roiSelectorButton.Enabled = IsAnyElementSelected;
                roiSelectorButton.BringToFront();
            }
        }

        /// <summary>
        /// Besides the base reset, empties the predictions grid and resets the per-image entropy to
        /// "-".
        /// </summary>
        protected override void ClearEditor()
        {
            base.ClearEditor();
            this.predictionsGrid.Rows.Clear();
            this.entropyValueLabel.Text = "-";
        }

        /// <summary>
        /// Lists the confidences from highest to lowest, bolding the row whose class Name equals
        /// currentClass. The list is copied before sorting, so the caller's order is left
        /// unchanged. The row shows ShortClassName, or "Unknown" when that is null. For example, a
        /// Value of 0.8734 appears as "87.3%".
        /// </summary>
        public void ShowProbabilities(List<Confidence> confidences, string currentClass)
        {
            predictionsGrid.Rows.Clear();
            List<Confidence> classes = confidences.ToList();
            classes.Sort(ConfidenceComparison);

            foreach (var item in classes)
            {
                int index = predictionsGrid.Rows.Add();
                DataGridViewRow row = predictionsGrid.Rows[index];
                row.Cells[0].Value = item.Class.ShortClassName ?? Translator.Tr("Unknown");
                row.Cells[1].Value = (item.Value * 100.0f).ToString("F1") + "%";
                if (item.Class.Name == currentClass)
                {
                    row.DefaultCellStyle = boldStyleRow;
                }
            }

            predictionsGrid.ClearSelection();
        }

        /// <summary>
        /// Compares b to a so the sort is descending; for values 0.2 and 0.7, the 0.7 entry comes
        /// first.
        /// </summary>
        private int ConfidenceComparison(Confidence a, Confidence b)
        {
            return b.Value.CompareTo(a.Value);
        }

        /// <summary>
        /// Shows one row per class name with "-" as the probability, used when there are no
        /// predictions. With currentClass left null, no row is bolded.
        /// </summary>
        public void ClearProbabilities(List<string> classes, string currentClass = null)
        {
            predictionsGrid.Rows.Clear();

            foreach (var clsName in classes)
            {
                int index = predictionsGrid.Rows.Add();
                DataGridViewRow row = predictionsGrid.Rows[index];
                row.Cells[0].Value = clsName;
                row.Cells[1].Value = "-";
                if (clsName == currentClass)
                {
                    row.DefaultCellStyle = boldStyleRow;
                }
            }

            predictionsGrid.ClearSelection();
        }

        /// <summary>
        /// Sets labels and values first, then the integer display mode, and calls UpdateData last
        /// so the control redraws with the complete data.
        /// </summary>
        public void ShowConfusionMatrix(List<string> classes, List<List<ConfusionMatrixControl.Cell>> probabilities)
        {
            this.confusionMatrixControl.Labels = classes;
            this.confusionMatrixControl.Values = probabilities;
            this.confusionMatrixControl.DisplayMode = ConfusionMatrixControl.DisplayModeEnum.Integer;
            this.confusionMatrixControl.UpdateData();
        }

        /// <summary>
        /// Only classification statistics are handled; any other GeneralStatistics type is ignored.
        /// Missing values show "-". Accuracy uses a one-decimal percentage, so 0.923 becomes about
        /// 92.3 %, and average entropy uses three decimals, for example 0.412.
        /// </summary>
        public void UpdateGeneralStatistics(GeneralStatistics statistics)
        {
            if (statistics is ClassificationStatistics)
            {
                ClassificationStatistics classificationStatistics = (ClassificationStatistics)statistics;

                ShowConfusionMatrix(classificationStatistics.Classes, classificationStatistics.Cells);

                accuracyValueLabel.Text = classificationStatistics.Accuracy.HasValue ? classificationStatistics.Accuracy.Value.ToString("P1") : "-";
                averageEntropyValueLabel.Text = classificationStatistics.AverageEntropy.HasValue ? classificationStatistics.AverageEntropy.Value.ToString("F3") : "-";
            }
        }

        /// <summary>
        /// Expects classification element statistics; the direct cast throws InvalidCastException
        /// for any other type.
        /// </summary>
        public override void ShowElementStatistics(ElementStatistics elementStatistics)
        {
            var classificationStats = (Config.ClassificationElementStatistics)elementStatistics;

            base.ShowElementStatistics(elementStatistics);

            // Real probabilities are shown only when there is an element and at least one
            // confidence. Otherwise every class is listed with "-", bolding the element's trained
            // class if there is one.
            if (classificationStats.Element != null && (classificationStats.Confidences.Count > 0))
            {
                ShowProbabilities(classificationStats.Confidences, classificationStats.Element.TrainedClass.Name);
            }
            else
            {
                ClearProbabilities(classificationStats.Classes.Select(c => c.Name).ToList(),
                    classificationStats.Element?.TrainedClass?.Name);
            }
            entropyValueLabel.Text = classificationStats.Entropy.HasValue ? classificationStats.Entropy.Value.ToString("F3") : "-";

            // The canvas is invalidated only when a color actually changes, except that a missing
            // trained class always falls back to the None class color and always repaints.
            if (classificationStats.Element != null)
            {
                if (this.currentClassColor != classificationStats.Element.ActualClass.AsColor)
                {
                    this.currentClassColor = classificationStats.Element.ActualClass.AsColor;
                    this.canvas.Invalidate();
                }
                if (classificationStats.Element.TrainedClass != null)
                {
                    if (this.trainedClassColor != classificationStats.Element.TrainedClass.AsColor)
                    {
                        this.trainedClassColor = classificationStats.Element.TrainedClass.AsColor;
                        this.canvas.Invalidate();
                    }
                }
                else
                {
                    this.trainedClassColor = Config.TrainingClass.None.AsColor;
                    this.canvas.Invalidate();
                }
            }
        }

        public void ShowSpecificSettings(AlgorithmSpecificSettings settings)
        {
        }

        /// <summary>
        /// The results panel is usable only on the Results tab; tool states are refreshed because
        /// the creator button depends on the tab.
        /// </summary>
        protected override void OnTabChanged(Tab newTab)
        {
            base.OnTabChanged(newTab);
            classificationPanel.Enabled = newTab == Tab.Results;
            UpdateToolsPanelState();
        }

        /// <summary>
        /// Delete on the Roi tab is consumed by returning true after raising
        /// RemoveCurrentElementRequested. Other keys, other tabs and modified keys such as
        /// Shift+Delete go to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete)
            {
                if (this.CurrentTab == Tab.Roi)
                {
                    RemoveCurrentElementRequested?.Invoke();
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Lays out the results side: a horizontal split with the confusion matrix in the fixed top
        /// panel, and the accuracy, average entropy, predictions grid and entropy labels in a
        /// scrollable bottom panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.rightSplitPanel = new System.Windows.Forms.SplitContainer();

            this.confusionMatrixControl = new TallaRo.Data.Dialogs.DeepLearning.ConfusionMatrixControl();
            this.confusionMatrixLabel = new System.Windows.Forms.Label();
            this.currentElementLabel = new System.Windows.Forms.Label();
            this.predictionsGrid = new System.Windows.Forms.DataGridView();
            this.Class = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Probability = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.entropyLabel = new System.Windows.Forms.Label();
            this.entropyValueLabel = new System.Windows.Forms.Label();
            this.accuracyLabel = new System.Windows.Forms.Label();
            this.accuracyValueLabel = new System.Windows.Forms.Label();
            this.averageEntropyLabel = new System.Windows.Forms.Label();
            this.averageEntropyValueLabel = new System.Windows.Forms.Label();

            this.toolsContainer.ContentPanel.SuspendLayout();
            this.toolsContainer.SuspendLayout();
            this.toolsPanel.SuspendLayout();
            this.canvasHolder.SuspendLayout();
            this.leftPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightSplitPanel)).BeginInit();
            this.rightSplitPanel.Panel1.SuspendLayout();
            this.rightSplitPanel.Panel2.SuspendLayout();
            this.rightSplitPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.predictionsGrid)).BeginInit();
            this.SuspendLayout();

            this.toolsContainer.ContentPanel.Size = new System.Drawing.Size(550, 482);
            this.toolsContainer.Size = new System.Drawing.Size(550, 570);
            this.canvasHolder.Size = new System.Drawing.Size(496, 482);
            this.canvas.Size = new System.Drawing.Size(486, 472);
            this.leftPanel.Size = new System.Drawing.Size(54, 482);

            this.classificationPanel.Controls.Add(this.rightSplitPanel);
            this.classificationPanel.Controls.Add(this.headerStrip);
            // 
            // rightSplitPanel
            // 
            this.rightSplitPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightSplitPanel.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.rightSplitPanel.Panel1MinSize = 100;
            this.rightSplitPanel.Panel2MinSize = 100;
            this.rightSplitPanel.Location = new System.Drawing.Point(0, 40);
            this.rightSplitPanel.Name = "rightSplitPanel";
            this.rightSplitPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // rightSplitPanel.Panel1
            // 
            this.rightSplitPanel.Panel1.Controls.Add(this.confusionMatrixControl);
            this.rightSplitPanel.Panel1.Controls.Add(this.confusionMatrixLabel);
            // 
            // rightSplitPanel.Panel2
            // 
            this.rightSplitPanel.Panel2.AutoScroll = true;
            this.rightSplitPanel.Panel2.AutoScrollMinSize = new System.Drawing.Size(160, 300);
            this.rightSplitPanel.Panel2.Controls.Add(this.currentElementLabel);
            this.rightSplitPanel.Panel2.Controls.Add(this.predictionsGrid);
            this.rightSplitPanel.Panel2.Controls.Add(this.entropyLabel);
            this.rightSplitPanel.Panel2.Controls.Add(this.entropyValueLabel);
            this.rightSplitPanel.Panel2.Controls.Add(this.accuracyLabel);
            this.rightSplitPanel.Panel2.Controls.Add(this.accuracyValueLabel);
            this.rightSplitPanel.Panel2.Controls.Add(this.averageEntropyLabel);
            this.rightSplitPanel.Panel2.Controls.Add(this.averageEntropyValueLabel);
            this.rightSplitPanel.Panel2MinSize = 200;
            this.rightSplitPanel.Size = new System.Drawing.Size(250, 530);
            this.rightSplitPanel.SplitterDistance = 265;
            this.rightSplitPanel.TabIndex = 11;
            // 
            // confusionMatrixControl
            // 
            this.confusionMatrixControl.DisplayMode = TallaRo.Data.Dialogs.DeepLearning.ConfusionMatrixControl.DisplayModeEnum.Integer;
            this.confusionMatrixControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.confusionMatrixControl.Labels = null;
            this.confusionMatrixControl.Location = new System.Drawing.Point(0, 19);
            this.confusionMatrixControl.Name = "confusionMatrixControl";
            this.confusionMatrixControl.Size = new System.Drawing.Size(250, 246);
            this.confusionMatrixControl.TabIndex = 3;
            this.confusionMatrixControl.UseVerticalHeader = true;
            this.confusionMatrixControl.Values = null;
            // 
            // confusionMatrixLabel
            // 
            this.confusionMatrixLabel.AutoSize = true;
            this.confusionMatrixLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.confusionMatrixLabel.Location = new System.Drawing.Point(0, 0);
            this.confusionMatrixLabel.Name = "confusionMatrixLabel";
            this.confusionMatrixLabel.Padding = new System.Windows.Forms.Padding(3);
            this.confusionMatrixLabel.Size = new System.Drawing.Size(93, 19);
            this.confusionMatrixLabel.TabIndex = 2;
            this.confusionMatrixLabel.Text = "Confusion matrix:";
            // 
            // currentElementLabel
            // 
            this.currentElementLabel.AutoSize = true;
            this.currentElementLabel.Location = new System.Drawing.Point(5, 47);
            this.currentElementLabel.Name = "currentElementLabel";
            this.currentElementLabel.Size = new System.Drawing.Size(151, 13);
            this.currentElementLabel.TabIndex = 10;
            this.currentElementLabel.Text = "Predictions for selected image:";
            // 
            // predictionsGrid
            // 
            this.predictionsGrid.AllowUserToAddRows = false;
            this.predictionsGrid.AllowUserToResizeColumns = false;
            this.predictionsGrid.AllowUserToResizeRows = false;
            this.predictionsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.predictionsGrid.BackgroundColor = System.Drawing.Color.White;
            this.predictionsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Class,
            this.Probability});
            this.predictionsGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.predictionsGrid.Location = new System.Drawing.Point(6, 66);
            this.predictionsGrid.MultiSelect = false;
            this.predictionsGrid.Name = "predictionsGrid";
            this.predictionsGrid.ReadOnly = true;
            this.predictionsGrid.RowHeadersVisible = false;
            this.predictionsGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.predictionsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.predictionsGrid.Size = new System.Drawing.Size(240, 150);
            this.predictionsGrid.TabIndex = 11;
            // 
            // Class
            // 
            this.Class.HeaderText = "Class";
            this.Class.Name = "Class";
            this.Class.ReadOnly = true;
            this.Class.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Class.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Probability
            // 
            this.Probability.HeaderText = "Probability";
            this.Probability.Name = "Probability";
            this.Probability.ReadOnly = true;
            this.Probability.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Probability.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Probability.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            // 
            // entropyLabel
            // 
            this.entropyLabel.AutoSize = true;
            this.entropyLabel.Location = new System.Drawing.Point(5, 221);
            this.entropyLabel.Name = "entropyLabel";
            this.entropyLabel.Size = new System.Drawing.Size(46, 13);
            this.entropyLabel.TabIndex = 12;
            this.entropyLabel.Text = "Entropy:";
            // 
            // entropyValueLabel
            // 
            this.entropyValueLabel.AutoSize = true;
            this.entropyValueLabel.Location = new System.Drawing.Point(130, 220);
            this.entropyValueLabel.Name = "entropyValueLabel";
            this.entropyValueLabel.Size = new System.Drawing.Size(10, 13);
            this.entropyValueLabel.TabIndex = 13;
            this.entropyValueLabel.Text = "-";
            // 
            // accuracyLabel
            // 
            this.accuracyLabel.AutoSize = true;
            this.accuracyLabel.Location = new System.Drawing.Point(5, 6);
            this.accuracyLabel.Name = "accuracyLabel";
            this.accuracyLabel.Size = new System.Drawing.Size(55, 13);
            this.accuracyLabel.TabIndex = 14;
            this.accuracyLabel.Text = "Accuracy:";
            // 
            // accuracyValueLabel
            // 
            this.accuracyValueLabel.AutoSize = true;
            this.accuracyValueLabel.Location = new System.Drawing.Point(130, 6);
            this.accuracyValueLabel.Name = "accuracyValueLabel";
            this.accuracyValueLabel.Size = new System.Drawing.Size(10, 13);
            this.accuracyValueLabel.TabIndex = 15;
            this.accuracyValueLabel.Text = "-";
            // 
            // averageEntropyLabel
            // 
            this.averageEntropyLabel.AutoSize = true;
            this.averageEntropyLabel.Location = new System.Drawing.Point(5, 24);
            this.averageEntropyLabel.Name = "averageEntropyLabel";
            this.averageEntropyLabel.Size = new System.Drawing.Size(88, 13);
            this.averageEntropyLabel.TabIndex = 16;
            this.averageEntropyLabel.Text = "Average entropy:";
            // 
            // averageEntropyValueLabel
            // 
            this.averageEntropyValueLabel.AutoSize = true;
            this.averageEntropyValueLabel.Location = new System.Drawing.Point(130, 24);
            this.averageEntropyValueLabel.Name = "averageEntropyValueLabel";
            this.averageEntropyValueLabel.Size = new System.Drawing.Size(10, 13);
            this.averageEntropyValueLabel.TabIndex = 17;
            this.averageEntropyValueLabel.Text = "-";
            // 
            // ClassificationEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ClassificationEditor";
            this.StatusBarVisible = false;
            this.Controls.SetChildIndex(this.toolsContainer, 0);
            this.toolsContainer.ContentPanel.ResumeLayout(false);
            this.toolsContainer.ResumeLayout(false);
            this.toolsContainer.PerformLayout();
            this.toolsPanel.ResumeLayout(false);
            this.canvasHolder.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            this.rightSplitPanel.Panel1.ResumeLayout(false);
            this.rightSplitPanel.Panel1.PerformLayout();
            this.rightSplitPanel.Panel2.ResumeLayout(false);
            this.rightSplitPanel.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightSplitPanel)).EndInit();
            this.rightSplitPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.predictionsGrid)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Explicit ISamplesEditor members that forward to the control's own LayerColor, Invalidate
        /// and Focus.
        /// </summary>
        Color ISamplesEditor.LayerColor { get => LayerColor; set => LayerColor = value; }

        void ISamplesEditor.Invalidate() { Invalidate(); }

        bool ISamplesEditor.Focus() { return Focus(); }
    }
}
