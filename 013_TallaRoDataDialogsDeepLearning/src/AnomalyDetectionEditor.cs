/*
 * A WinForms editor for anomaly detection samples that draws overlays on the base canvas: a patch
 * or max-translation indicator, a frame showing the prediction, and outlines of heatmap areas. It
 * also hosts a results panel with two threshold histograms, heatmap statistics and a ROC graph.
 * The constructor builds the two indicator presenters, attaches them to canvas events, adds an
 * overlay checkbox for the element's actual label and forwards the results panel's requests as
 * this editor's events. A threshold edit in either histogram or in the heatmap statistics ends in
 * UpdateAlgorithmSpecificSettings, which sends all three current thresholds to the base class
 * together. Data flows back in through three paths: UpdateGeneralStatistics fills the histograms
 * and the ROC graph, ShowElementStatistics stores the per-element state that CanvasOnPaint reads,
 * and ShowSpecificSettings restores saved thresholds.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Controls.SampleEditor.Indicators;
using TallaRo.Data.Dialogs.DeepLearning.Properties;
using BravaRex;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Translator = ZENLEVIO.Common.Translator;
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;
using Size = System.Drawing.Size;
using Matrix = System.Drawing.Drawing2D.Matrix;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal class AnomalyDetectionEditor : SampleEditorBase, IAnomalyDetectionEditor, ISamplesEditor
    {
        /// <summary>
        /// Three-state label box placed at the canvas's top right: null means unlabeled, true good,
        /// false bad. A click or the Space key changes it and raises the matching label event.
        /// </summary>
        private readonly ElementsPresenterControl.ImageCheckBox actualCheckBox;
        /// <summary>
        /// Taken from the last element statistics shown; while it is null, no area outlines are
        /// painted.
        /// </summary>
        private List<IHeatmapAreaRegion> heatmapAreas;
        private readonly TilePresenter tilePresenter;
        private readonly MaxTranslationPresenter maxTranslationPresenter;

        /// <summary>
        /// The initializer does not run the IndicatorMode setter, so presenter visibility follows
        /// the mode only once the property is assigned.
        /// </summary>
        private IndicatorMode indicatorMode = IndicatorMode.Patch;
        /// <summary>
        /// Read by CanvasOnPaint to choose the frame colour; it stays null until
        /// ShowElementStatistics accepts unsupervised statistics.
        /// </summary>
        private UnsupervisedElementStatistics currentElementStats;
        /// <summary>
        /// Created in InitializeComponent. The constructor dereferences it later, so
        /// InitializeComponent must run first.
        /// </summary>
        private AnomalyDetectionResults resultTable;
       

        /// <summary>
        /// Presenters in editor used to indicate inspected areas.
        /// </summary>
        public IndicatorMode IndicatorMode
        {
            get { return indicatorMode; }
            set
            {
                indicatorMode = value;

                // Only the presenter that matches the mode stays visible; a mode other than Patch
                // or MaxTranslation hides both.
                tilePresenter.Visible = indicatorMode == IndicatorMode.Patch;
                maxTranslationPresenter.Visible = indicatorMode == IndicatorMode.MaxTranslation;

                Invalidate();
            }
        }


        public event EventHandler LabelAsGoodClicked;

        public event Action OptimizeHeatmapThresholdForTestRequested;
        public event Action OptimizeHeatmapThresholdForAllRequested;

        private void HeatmapStatistics_VisualisationChanged()
        {
            OnUpdateViewRequested();
        }

        private void HeatmapStatisticsControlOnThresholdChanged()
        {
            UpdateAlgorithmSpecificSettings();
        }

        private void HeatmapStatisticsControlOnHeatmapAreasRegionChanged()
        {
            AreaChangeRequested?.Invoke();
        }

       
        public event EventHandler LabelAsBadClicked;

        public event Action<bool> DefaultThresholdRequested;        
        public event Action AreaChangeRequested;
        public event Action LabelAsBadAndGoNextRequested;
        public event Action LabelAsGoodAndGoNextRequested;

        [DefaultValue(false)]
        [Browsable(false)]
        public bool FeatureSizeIndicatorVisible
        {
            // This toggles the same presenter visibility that IndicatorMode sets, so whichever of
            // the two is assigned last wins.
            get { return tilePresenter.Visible; }
            set
            {
                tilePresenter.Visible = value;
                canvas.Invalidate();
            }
        }

        [DefaultValue(0)]
        [Browsable(false)]
        public int PatchSize
        {
            get { return tilePresenter.Size; }
            set
            {
                // Both presenters get the same size, so switching the indicator mode keeps the
                // indicated patch size.
                tilePresenter.Size = value;
                maxTranslationPresenter.Size = value;
                canvas.Invalidate();
            }
        }

        public float MaxTranslation
        {
            get { return maxTranslationPresenter.MaxTranslation; }
            // No invalidate happens here, so a new value shows only on the next repaint.
            set { maxTranslationPresenter.MaxTranslation = value; }
        }


        public AnomalyDetectionEditor()
        {
            InitializeComponent();

            shapesManager.SuspendUndoChanges();
            tilePresenter = new TilePresenter(canvas);
            // Each presenter needs MouseMove, LostFocus and MouseUpChain to follow the pointer and
            // to hide or finish its indicator.
            canvas.MouseMove += tilePresenter.MouseMove;
            canvas.LostFocus += tilePresenter.LostFocus;
            canvas.MouseUpChain += tilePresenter.MouseUpChain;
            
            tilePresenter.Margin = 0.15f;

            maxTranslationPresenter = new MaxTranslationPresenter(canvas);
            canvas.MouseMove += maxTranslationPresenter.MouseMove;
            canvas.LostFocus += maxTranslationPresenter.LostFocus;
            canvas.MouseUpChain += maxTranslationPresenter.MouseUpChain;

            UsesHeatmap = true;
            ShowHeatmapByDefault = true;

            PrepareTopTools();
            PrepareAnomaliesPanel();
            PrepareThreeTabs(Translator.Tr("Labeling Anomalies"), Resources.label_classes, Tab.LabelingAnomalies);

            leftPanel.Visible = false;
            UndoToolsVisible = false;

            topLabel.Visible = true;

            // simplified roi gui
            VisibilityManager.Remove(roiSetRoiToAll);
            roiSetRoiToAll.Visible = false;

            actualCheckBox = new ElementsPresenterControl.ImageCheckBox();
            // The sizes are scaled for DPI, and Left is computed from the current canvas width. If
            // Rescale leaves values unchanged, a 500-wide canvas gives Left = 500 - 50 - 10 = 440.
            // The right anchor keeps that distance when the canvas resizes.
            actualCheckBox.Width = TallaRo.Controls.HighDPIHelper.Rescale(50);
            actualCheckBox.Height = TallaRo.Controls.HighDPIHelper.Rescale(50);
            actualCheckBox.Left = canvas.Width - actualCheckBox.Width - TallaRo.Controls.HighDPIHelper.Rescale(10);
            actualCheckBox.Top = TallaRo.Controls.HighDPIHelper.Rescale(10);
            // The box stays hidden until OnElementChanged finds a selected element.
            actualCheckBox.Visible = false;
            actualCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            actualCheckBox.BackColor = Color.Transparent;
            actualCheckBox.Click += ActualCheckBox_Click;
            canvas.Controls.Add(actualCheckBox);
            canvas.BringToFront();

            // init autolabel button
            InitAutoLabelButton(Tab.LabelingAnomalies);
            InitAutoAssignSetsButton(Tab.LabelingAnomalies);

            Retranslate();

            // These subscriptions need resultTable, which exists only after InitializeComponent.
            resultTable.HeatmapStatistics.HeatmapAreaRegionChanged += HeatmapStatisticsControlOnHeatmapAreasRegionChanged;
            resultTable.HeatmapStatistics.VisualisationChanged += HeatmapStatistics_VisualisationChanged;
            resultTable.HeatmapAreasThresholdChanged += HeatmapStatisticsControlOnThresholdChanged;

            // The lambdas re-raise the results panel's requests through this editor's events. The
            // null-conditional call makes a missing subscriber harmless.
            resultTable.OptimizeHeatmapThresholdForAllRequested += () => { OptimizeHeatmapThresholdForAllRequested?.Invoke(); };
            resultTable.OptimizeHeatmapThresholdForTestRequested += () => { OptimizeHeatmapThresholdForTestRequested?.Invoke(); };
            resultTable.RestoreDefaultThreshold += isTest => { DefaultThresholdRequested?.Invoke(isTest); };
        }

        private void Retranslate()
        {
            tilePresenter.Tooltip = Translator.Tr("Indicator shows selected feature size.");
            maxTranslationPresenter.Tooltip = Translator.Tr("Indicator show inspection filed (orange) and anomaly detection range (blue).");
            resultsLabel.Text = Translator.Tr("Results Analysis");
        }

        private void ActualCheckBox_Click(object sender, EventArgs e)
        {
            // Transitions are null to true (good), true to false (bad) and false to true (good).
            // The label events are raised without a null check, so handlers must be attached
            // before the box can be clicked.
            if (actualCheckBox.Checked == null)
            {
                actualCheckBox.Checked = true;
                LabelAsGoodClicked(null, EventArgs.Empty);
            }
            else if (actualCheckBox.Checked == true)
            {
                actualCheckBox.Checked = false;
                LabelAsBadClicked(null, EventArgs.Empty);
            }
            else if (actualCheckBox.Checked == false)
            {
                actualCheckBox.Checked = true;
                LabelAsGoodClicked(null, EventArgs.Empty);
            }
            actualCheckBox.Invalidate();
        }

        /// <summary>
        /// All three thresholds are read fresh on every call. Whichever one changed, the settings
        /// sent always hold the current T1, T2 and heatmap threshold together.
        /// </summary>
        private void UpdateAlgorithmSpecificSettings()
        {
            var settings = new UnsupervisedAlgorithmSpecificSettings();
            settings.T1 = T1;
            settings.T2 = T2;
            settings.HeatmapThreshold = resultTable.HeatmapStatistics.Threshold;

            OnUpdateAlgorithmSpecificSettingsRequested(settings);
        }

        private void PrepareAnomaliesPanel()
        {
            // Empty lists are installed here so that the later Clear and AddRange calls in
            // ResetHistograms and SetHistograms operate on existing lists.
            resultTable.thresholdSelector.Histogram1.DataTraining = new List<int>();
            resultTable.thresholdSelector.Histogram2.DataTraining = new List<int>();
            resultTable.thresholdSelector.Histogram1.DataTest = new List<int>();
            resultTable.thresholdSelector.Histogram2.DataTest = new List<int>();

            // This adapts the selector's EventHandler signature to
            // UpdateAlgorithmSpecificSettings; the sender and arguments are ignored.
            Action<object, ThresholdChangedArgs> Update = (sender, args) =>
            {
                UpdateAlgorithmSpecificSettings();
            };

            resultTable.thresholdSelector.ThresholdChanged +=
                new EventHandler<ThresholdChangedArgs>(Update);
        }

        public override void OnElementChanged()
        {
            base.OnElementChanged();
            // The label box and the auto-label button are usable only while an element is
            // selected.
            actualCheckBox.Visible = IsAnyElementSelected;
            autoLabelButton.Enabled = IsAnyElementSelected;
        }

        [DefaultValue(0.0f)]
        [Browsable(false)]
        public float T1
        {
            // T1 is the first histogram's threshold and T2 the second's. The setters repaint the
            // selector so its threshold markers move.
            get { return resultTable.thresholdSelector.Histogram1.Threshold; }
            set
            {
                resultTable.thresholdSelector.Histogram1.Threshold = value;
                resultTable.thresholdSelector.Invalidate();
            }
        }

        [DefaultValue(0.0f)]
        [Browsable(false)]
        public float T2
        {
            get { return resultTable.thresholdSelector.Histogram2.Threshold; }
            set
            {
                resultTable.thresholdSelector.Histogram2.Threshold = value;
                resultTable.thresholdSelector.Invalidate();
            }
        }

        protected override void CanvasOnPaint(object sender, PaintEventArgs paintEventArgs)
        {
            base.CanvasOnPaint(sender, paintEventArgs);

            // Without a valid image nothing is overlaid, neither indicators, frame nor areas.
            if (!(canvas.Image?.Valid ?? false))
                return;

            tilePresenter.Paint(paintEventArgs);
            maxTranslationPresenter.Paint(paintEventArgs);

            // The zoom and pan transform is saved and reset so that the frame is drawn in control
            // pixels around the whole canvas. It is then restored so the heatmap paths are drawn
            // in image coordinates.
            Matrix m = paintEventArgs.Graphics.Transform;
            paintEventArgs.Graphics.ResetTransform();

            // The frame is drawn only when a prediction exists. It is green for a true prediction
            // and red for a false one. A null prediction, or no statistics shown yet, leaves the
            // canvas without a frame.
            if (currentElementStats?.Predicted != null)
            {
                Color frameColor = Color.Green;
                if (currentElementStats.Predicted == false)
                    frameColor = Color.Red;

                // The pen is centred on the rectangle edge, so only about half of its width falls
                // inside the canvas.
                using (var framePen = new Pen(frameColor, TallaRo.Controls.HighDPIHelper.Rescale(14)))
                    paintEventArgs.Graphics.DrawRectangle(framePen, 0, 0, canvas.Width, canvas.Height);
            }

            paintEventArgs.Graphics.Transform = m;
            if (heatmapAreas != null)
                foreach (var area in heatmapAreas)
                {
                    DrawPath(paintEventArgs.Graphics, area.Path, 1.0f, 1.0f);
                }
        }

        public void ResetHistograms(bool forceRefresh)
        {
            // With no data, the selector falls back to a fixed range of 0 to 255.
            resultTable.thresholdSelector.Maximum = 255;
            resultTable.thresholdSelector.Minimum = 0;
            resultTable.thresholdSelector.Histogram1.DataTraining.Clear();
            resultTable.thresholdSelector.Histogram2.DataTraining.Clear();
            resultTable.thresholdSelector.Histogram1.DataTest.Clear();
            resultTable.thresholdSelector.Histogram2.DataTest.Clear();
            Invalidate();

            // Refresh paints at once; without forceRefresh the repaint waits for the next paint
            // message.
            if (forceRefresh)
                Refresh();
        }

        public void SetHistograms(Histogram positive, Histogram negative, Histogram testPositive, Histogram testNegative, float t1, float t2)
        {
            // The range comes only from the positive histogram, so the other three histograms are
            // read against that domain.
            resultTable.thresholdSelector.Maximum = positive.DomainEnd;
            resultTable.thresholdSelector.Minimum = positive.DomainStart;
            resultTable.thresholdSelector.Histogram1.DataTraining.Clear();
            resultTable.thresholdSelector.Histogram2.DataTraining.Clear();
            resultTable.thresholdSelector.Histogram1.DataTest.Clear();
            resultTable.thresholdSelector.Histogram2.DataTest.Clear();
            List<int> pos = new List<int>();
            List<int> neg = new List<int>();
            // The negative histogram is read with the positive histogram's indices, so it needs at
            // least positive.Size bins; the test pair follows the same rule. The int cast
            // truncates each bin, so 3.7 becomes 3.
            for (int i = 0; i < positive.Size; i++)
            {
                pos.Add((int)positive[i]);
                neg.Add((int)negative[i]);
            }

            List<int> testPos = new List<int>();
            List<int> testNeg = new List<int>();
            for (int i = 0; i < testPositive.Size; i++)
            {
                testPos.Add((int)testPositive[i]);
                testNeg.Add((int)testNegative[i]);
            }

            resultTable.thresholdSelector.Histogram1.DataTraining.AddRange(pos);
            resultTable.thresholdSelector.Histogram2.DataTraining.AddRange(neg);
            resultTable.thresholdSelector.Histogram1.DataTest.AddRange(testPos);
            resultTable.thresholdSelector.Histogram2.DataTest.AddRange(testNeg);
            resultTable.thresholdSelector.Histogram1.Threshold = t1;
            resultTable.thresholdSelector.Histogram2.Threshold = t2;
            resultTable.thresholdSelector.Invalidate();
        }

        public void UpdateGeneralStatistics(GeneralStatistics statistics)
        {
            // Any other statistics type is ignored and leaves the panel unchanged.
            if (!(statistics is UnsupervisedGeneralStatistics stats))
                return;

            ConfusionMatrixStatisticsForSet confusionMatrix = stats.AllImagesStatistics;

            resultTable.UpdateResults(stats);

            StringBuilder confusionMatrixText = new StringBuilder();
            if (confusionMatrix?.ConfusionTable != null)
            {
                confusionMatrixText.AppendLine($"Recall {confusionMatrix.ConfusionTable.Recall}");
                confusionMatrixText.AppendLine($"Precision {confusionMatrix.ConfusionTable.Precision}");
            }

            // The view is reset when there are no all-images statistics or both training
            // histograms are empty. If just one holds data, it is still plotted.
            if (confusionMatrix == null || confusionMatrix.NegativeHistogram.Empty && confusionMatrix.PositiveHistogram.Empty)
                ResetHistograms(false);
            else
                SetHistograms(confusionMatrix.PositiveHistogram, confusionMatrix.NegativeHistogram, confusionMatrix.TestPositiveHistogram, confusionMatrix.TestNegativeHistogram, stats.T1, stats.T2);

            // The histograms are disposed here, after SetHistograms has copied their bins into int
            // lists. They must not be used after this call.
            confusionMatrix?.NegativeHistogram?.Dispose();
            confusionMatrix?.PositiveHistogram?.Dispose();
            confusionMatrix?.TestPositiveHistogram?.Dispose();
            confusionMatrix?.TestNegativeHistogram?.Dispose();

            // When all-images statistics exist, TestImagesStatistics is read with no null check
            // and must also be present. BeginUpdate and EndUpdate wrap the clear and both series
            // so the graph redraws once.
            if (stats.AllImagesStatistics != null)
            {
                resultTable.rocGraph.BeginUpdate();
                resultTable.rocGraph.Clear();
                resultTable.rocGraph.SetPoints(stats.AllImagesStatistics.RocPoints, Color.Green, Translator.Tr("All Images"));
                resultTable.rocGraph.SetPoints(stats.TestImagesStatistics.RocPoints, Color.DarkBlue,
                    Translator.Tr("Test Images"));
                resultTable.rocGraph.EndUpdate();
            }
            else
                resultTable.rocGraph.Clear();
        }

        public override void ShowElementStatistics(ElementStatistics elementStatistics)
        {

            // Other statistics types return before the base call, so the base class never receives
            // them either.
            if (!(elementStatistics is UnsupervisedElementStatistics stats))
                return;

            base.ShowElementStatistics(elementStatistics);

            currentElementStats = stats;

            // The areas are outlined on the repaint that Invalidate requests below.
            heatmapAreas = stats.Areas;

            resultTable.SetElementStatistic(stats);
          
            // A null Actual leaves the box unlabeled, and the next click labels the element good.
            actualCheckBox.Checked = stats.Actual;
            Invalidate();
        }

        public void ShowSpecificSettings(AlgorithmSpecificSettings settings)
        {
            // The direct cast throws InvalidCastException for any other settings type.
            var specificSettings = (UnsupervisedAlgorithmSpecificSettings)settings;

            T1 = specificSettings.T1;
            T2 = specificSettings.T2;

            resultTable.HeatmapStatistics.SetThreshold(specificSettings.HeatmapThreshold);
        }

        protected override void OnTabChanged(Tab newTab)
        {
            base.OnTabChanged(newTab);
        }

        /// <summary>
        /// Process the command key.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="keyData">The key data.</param>
        /// <returns>
        /// True if the character was processed by the control; otherwise, false.
        /// </returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Space toggles only a labeled element; in the null state it does nothing but still
            // consumes the key. ProcessCmdKey runs before the focused child sees the key, so
            // Space, G and B are taken here even when a child control inside the editor has focus.
            if (keyData == Keys.Space)
            {
                if (actualCheckBox.Checked == true)
                {
                    actualCheckBox.Checked = false;
                    LabelAsBadClicked(null, EventArgs.Empty);
                }
                else if (actualCheckBox.Checked == false)
                {
                    actualCheckBox.Checked = true;
                    LabelAsGoodClicked(null, EventArgs.Empty);
                }
                
                return true;
            }
            else if (keyData == Keys.G)
            {
                LabelAsGoodAndGoNextRequested?.Invoke();
                return true;
            }

            else if (keyData == Keys.B)
            {
                LabelAsBadAndGoNextRequested?.Invoke();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        public override ViewHeatmapState GetVisibleHeatmapState()
        {
            // the following is done for anomaly detection only, as I don't know
            // what the segmentator would result in when viewing thresholded heatmap
            if (resultTable.HeatmapStatistics.ShowThresholdedHeatmap)
                return new ViewHeatmapState { Mode = UnsupervisedBaseTrainingConfig.HeatmapViewMode_Thresholded };

            return base.GetVisibleHeatmapState();
        }

        protected override void Dispose(bool disposing)
        {
            // The tile presenter is disposed before the base class releases the controls.
            tilePresenter.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the sizes are set, and resultTable is placed in the
        /// right-docked panel. That panel has AutoScroll enabled, so the 900-pixel-high results
        /// table can be scrolled in a 600-pixel-high panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.resultTable = new AnomalyDetectionResults();
            this.toolsContainer.ContentPanel.SuspendLayout();
            this.toolsContainer.SuspendLayout();
            this.toolsPanel.SuspendLayout();
            this.canvasHolder.SuspendLayout();
            this.leftPanel.SuspendLayout();
            this.classificationPanel.SuspendLayout();
            this.resultTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolsContainer
            // 
            this.toolsContainer.ContentPanel.Size = new Size(564, 512);
            this.toolsContainer.Size = new Size(564, 600);
            // 
            // canvasHolder
            // 
            this.canvasHolder.Size = new Size(510, 512);
            // 
            // canvas
            // 
            this.canvas.Size = new Size(500, 502);
            // 
            // classificationPanel
            // 
            this.classificationPanel.Controls.Add(this.resultTable);
            this.classificationPanel.Controls.Add(this.headerStrip);
            this.classificationPanel.Dock = DockStyle.Right;
            this.classificationPanel.Location = new Point(564, 0);
            this.classificationPanel.Name = "resultsPanel";
            this.classificationPanel.Size = new Size(250, 600);
            this.classificationPanel.TabIndex = 3;
            this.classificationPanel.AutoScroll = true;
            // 
            // resultTable
            // 
            this.resultTable.Dock = DockStyle.Top;
            this.resultTable.Location = new Point(0, 40);
            this.resultTable.Name = "resultTable";
            this.resultTable.Size = new Size(236, 900);
            this.resultTable.TabIndex = 0;
            // 
            // AnomalyDetectionEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Name = "AnomalyDetectionEditor";
            this.StatusBarVisible = false;
            this.toolsContainer.ContentPanel.ResumeLayout(false);
            this.toolsContainer.ResumeLayout(false);
            this.toolsContainer.PerformLayout();
            this.toolsPanel.ResumeLayout(false);
            this.canvasHolder.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            this.resultTable.ResumeLayout(false);
            this.classificationPanel.ResumeLayout(false);
            this.canvasHolder.ResumeLayout(false);
            this.canvasHolder.PerformLayout();
            this.ResumeLayout(false);
        }

        #region ISamplesEditor Members

        /// <summary>
        /// The explicit interface members forward to the base class's LayerColor, Invalidate and
        /// Focus.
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
    }
}
