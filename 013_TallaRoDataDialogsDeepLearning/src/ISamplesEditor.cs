/*
 * Shared contract for editors that show one sample image. Classify, ROI and auto-marking events
 * flow out of the editor. The background image, heatmap, region layers, ROIs and statistics are
 * pushed in. Region layers are set one at a time with ImportActiveLayer, or all together with
 * ImportLayers, which takes the regions and a Color array.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using BravaRex;
using System;
using System.Collections.Generic;
using System.Drawing;
using Rectangle2D = BravaRex.Rectangle2D;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    interface ISamplesEditor
    {
        /// <summary>
        /// This one declaration holds three EventHandler events: classify all, classify current and
        /// ROI change.
        /// </summary>
        event EventHandler ClassifyAllClicked, ClassifyClicked, RoiChanged;
        event EventHandler SetRoiToAllClicked;
        event Action<bool> AutoMarkingRequested;
        event Action AutoAssignSetsRequested;
        event Action OpenGridSearchClicked;
        /// <summary>
        /// The rectangle is nullable, so a request may arrive without one.
        /// </summary>
        event Action<Nullable<Rectangle2D>> AddNewRoiRequested;
        event Action<RoiShape> AssociatedShapeSelected;

        event Action GenerateReportClicked;
        event Action<AlgorithmSpecificSettings> UpdateAlgorithmSpecificSettingsRequested;

        event Action UpdateViewRequested;


        ISelectionManagerReadOnly SelectionManager { get; set; }


        RoiShape Roi { get; set; }
        RoiShape TrainedRoi { get; set; }
        Color LayerColor { get; set; }
        void ClearHeatmap();
        void ClearLayers();
        void ImportActiveLayer(BravaRex.Region activeRegion);
        void ImportLayers(IEnumerable<BravaRex.Region> regions, Color[] colors);
        void SetBackground(BravaRex.Image image);
        void SetHeatmapLayer(BravaRex.Image bitmap);

        void ShowElementStatistics(ElementStatistics elementStatistics);
        void ShowSpecificSettings(AlgorithmSpecificSettings settings);

        void UpdateGeneralStatistics(GeneralStatistics statistics);
        void OnElementChanged();
        void Invalidate();
        void Refresh();
        void ShowResultTab();
        void OnBeforeElementChanged();

        void OnElementShown();
        bool Focus();
        void ShowAssociatedRois(IEnumerable<AssociatedRoi> rois);

        void OnNewElementsAdded(List<Config.TrainingElement> elements);

        /// <summary>
        /// These getters report the heatmap and image state currently visible, matching the getters
        /// of the same names on IDeepLearningPluginView.
        /// </summary>
        ViewHeatmapState GetVisibleHeatmapState();
        ViewImageState GetVisibleImageState();


        void ClearAnnotations();
    }
}
