/*
 * Contract between the deep-learning plugin window and its DeepLearningController. The view turns
 * user actions into events, and the controller pushes state back through the Show, Set and Update
 * methods. Most events carry the data a handler needs, such as elements, classes, regions or
 * shapes. A few are Func delegates that return a value to the view. The view also creates every
 * secondary dialog and window, and each is returned as an interface rather than a concrete form.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Windows;
using TallaRo.Data.Dialogs.DeepLearning.Windows.AutoControlWindow;
using BravaRex;
using ZENLEVIO.Forms;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Rectangle2D = BravaRex.Rectangle2D;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Supports the user interaction with heavy narrow-casts of the DL plugin view.
    /// </summary>
    public interface IDeepLearningPluginView : IDisposable
    {
        /// <summary>
        /// The elements come as a list, so one request can cover several selected elements.
        /// </summary>
        event Action<List<IElement>> RemoveElementsRequested;
        event Action<DialogResult> WindowClosed;
        /// <summary>
        /// A Func-typed event: the handler receives the closing arguments and a DialogResult and
        /// returns a DialogResult to the view. When several handlers are subscribed, the raiser
        /// gets only the last handler's return value.
        /// </summary>
        event Func<FormClosingEventArgs, DialogResult, DialogResult> BeforeWindowClosed;
        event Action<Region> MarkedRegionChangeRequested;
        /// <summary>
        /// The handler receives a string key and an object value and returns a
        /// PropertyChangedResult to the view. As with any Func event, only the last subscriber's
        /// result reaches the view.
        /// </summary>
        event Func<string, object, PropertyChangedResult> ConfigPropertyChanged;
        event Action SolveAllElementsRequested;
        event Action SolveSelectedElementsRequested;
        /// <summary>
        /// Starting and continuing training share one delegate type, so one handler signature
        /// serves both events.
        /// </summary>
        event TrainingRequestedEventHadler TrainingStartRequested;
        event TrainingRequestedEventHadler TrainingContinueRequested;
        event Action ModelDetailsRequested;
        event Action<RoiShape> RoiSetToAllRequested;
        event Action<RoiShape> RoiChangeRequested;
        event Action<AlgorithmSpecificSettings> AlgorithmSettingsUpdateRequested;
        event Action<IElement, bool> SelectElementRequested;
        event Action<System.Collections.Generic.HashSet<IElement>> SelectMultipleElementsRequested;
        event Action<List<TrainingElement>, TrainingClass> ElementClassChangeRequested;
        event Action<List<TrainingElement>, TypeOfSet> ElementTypeOfSetChangeRequested;
        event Action ImportMaskRequested;
        event Action ExportMaskRequested;
        event Action CurrentElementImportPointsRequested;
        event Action ImportDataFromFilesRequested;
        event Action<string> ImportDataFromZillinRequested;
        event Action ExportDataToZillinRequested;
        event Action<ExportSelectionType> ExportPointsRequested;
        event Action RegionViewModeChanged;
        event Action<TrainingClass> OpenAddImageDialogRequested;
        event Action OpenAddImagesAndMasksDialogRequested;
        event Action<List<TrainingElement>> ExportImagesAndMasksRequested;
        event Action<List<string>> AddImagesDragAndDropRequested;
        /// <summary>
        /// The view supplies the filter itself as a predicate over IElement, not as filter
        /// settings.
        /// </summary>
        event Action<Func<IElement, bool>> ChangeFilterRequested;
        event Action<TrainingObject> SelectedObjectChanged;
        event Action<TrainingObjectData> AddNewObjectRequested;
        event Action<TrainingObject> RemoveSelectedObjectRequested;
        event Action<TrainingClass> SetCurrentObjectClassRequested;
        event Action<TrainingObjectData, TrainingObject> ObjectUpdateRequested;
        event Action RedrawingThumbnailsRequested;
        event Action<TrainingElement> FirstVisibleElementChanged;
        event Action<TrainingObjectData> NewInstanceCreated;
        event Action<bool> DefaultThresholdRequested;
        /// <summary>
        /// The string returned by the handler comes back to the view, and only the last
        /// subscriber's value is used.
        /// </summary>
        event Func<string> SaveTrainingReportRequested;
        event Action ExportWholeProjectDataRequested;
        event Action CurrentInstanceSplitRequested;
        event Action NextElementSelectionRequested;
        event Action PreviousElementSelectionRequested;
        event Action DebugRequested;
        /// <summary>
        /// The rectangle is nullable, so handlers receive requests both with and without a
        /// rectangle.
        /// </summary>
        event Action<Nullable<Rectangle2D>> AddNewRoiRequested;
        event Action<TrainingElement> AssociatedRoiSelected;
        event Action RemoveCurrentElementRequested;
        event Action<bool> AutoMarkingRequested;
        event Action AutoAssignSetsRequested;
        event Action<List<AdditionalFilter>> AdditionalFilterRequested;
        event Action<List<AdditionalFilter>> AdditionalFilterChanged;
        event Action<IElement> ChangePathRequested;
        event Action<List<IElement>> TransformPathsRequested;

        event Action OpenVersionDetailsRequested;
        event Action<string> ChangeModelPathRequested;
        event Action ChangeMultipleImagesPathsRequested;
        event Action<PathsSizePair> TemplateEdgesRequested;
        event Action HeatmapAreaModified;
        event Action ViewRefreshRequested;
        event Action OptimizeHeatmapThresholdForTestRequested;
        event Action OptimizeHeatmapThresholdForAllRequested;
        event Action ViewShown;

        /// <summary>
        /// Holds the controller that drives this view. The view also reaches the controller through
        /// the events above.
        /// </summary>
        DeepLearningController Controller { get; set; }

        DialogResult ShowDialog(IWin32Window owner);
        DialogResult ShowMessageBox(MessageBoxParameters parameters);
        /// <summary>
        /// The factory methods below return interfaces. Several of them, such as ILocationCreator,
        /// IPathArrayEditorWindow and the file and folder dialogs through IDialog, derive from
        /// IDisposable, so the caller holds objects it can dispose.
        /// </summary>
        ILocationCreator CreateLocationSelector(TrainingMode trainingMode, string startDirectory, string selectedPath);
        IProgressbarDialog CreateProgressBarWindow(string title, string message, string cancelingText, bool marque);
        IOpenFileDialog CreateOpenFileDialog();
        ISaveFileDialog CreateSaveFileDialog();
        IFolderBrowserDialog CreateFolderBrowserDialog();
        IImagesWithMasksSelectorDialog CreateImagesWithMasksSelectorDialog();
        IWaitForm CreateWaitForm(string title, string header, string message);
        /// <summary>
        /// The iterations argument is nullable, so a progress form can be created without a fixed
        /// iteration count.
        /// </summary>
        ITrainingProgressForm CreateTrainingProgressForm(ScoreType scoreType, int? iterations, bool resume, bool automaticTraining);
        IModelsComparerForm CreateModelComparerForm();
        IMultiplePathSelectorWindow CreateMultiplePathSelectorWindow();
        IPathArrayEditorWindow CreatePathEditorWindow();
        IAutoControlWindow CreateAutoControlWindow();

        void ShowGeneralStatistics(GeneralStatistics statistics);
        void OnElementChanged();
        void ShowImage(BravaRex.Image image);
        void SetRoi(RoiShape getRoi);
        void SetTrainedRoi(RoiShape getRoi);
        void SetHeatmap(BravaRex.Image heatmap);
        void ShowRegionLayers(List<MarkedRegion> elementRegions, MarkedRegion activeRegion);
        void SetRegion(MarkedRegion activeRegion);
        void ShowElementStatistics(ElementStatistics elementStatistics);
        void UpdateProjectChangesIndicator(bool isChanged);
        void UpdateServiceStatus(StatusChangedEventArgs args);
        /// <summary>
        /// These methods form Before and After pairs for training and for solving, named to be
        /// called around the operation in that order.
        /// </summary>
        void UpdateFormBeforeTraining();
        void UpdateFormAfterTraining();
        void UpdateUiAfterSolving();
        void UpdateUiBeforeSolving();
        /// <summary>
        /// One overload takes the DialogResult to close with. The other takes none and leaves the
        /// result to the view.
        /// </summary>
        void Close(DialogResult dialogResult);
        void Close();
        Control Form { get; }
        Control CurrentTopForm { get; }
        ISelectionManagerReadOnly SelectionManager { get; set; }
        void ShowAlgorithmSpecificSettings(AlgorithmSpecificSettings algorithmSpecificSettings);
        void SelectObject(TrainingObject o);
        void FillPlugin();
        void BeginShowElement();
        void EndShowElement();
        void UpdateClasses(int currentClass);
        /// <summary>
        /// Returns a disposable IClassesEditor for the given config. After its dialog closes, its
        /// NeedsThumbnailRepaint property tells whether thumbnails must be redrawn.
        /// </summary>
        IClassesEditor CreateClassEditor(TrainingConfig model);
        void ThumbnailUpdated(bool force);
        void SetConfig(TrainingConfig model);
        void OnBeforeElementChanged();
        void OnConfigParametersChanged();
        /// <summary>
        /// The two scores are nullable, so a finished run can be reported without either score. The
        /// run also reports whether the user cancelled and whether it ended gracefully.
        /// </summary>
        void AutomaticTrainingFinished(float? overallScore, float? testsetScore, bool userCanceled, bool graceful);
        void InitCustomOptions(List<CustomAttribute> options);
        void SetAssociatedRois(List<AssociatedRoi> list);
        IZillinImportDialog CreateZillinImportDialog();
        IZillinExportDialog CreateZillinExportDialog();
        /// <summary>
        /// Takes the image path, its heatmap and the current options, and returns an
        /// AutoMarkingOptions value for the caller to use from then on.
        /// </summary>
        AutoMarkingOptions RequestAutoMarkThreshold(string fullPath, BravaRex.Image heatmap, AutoMarkingOptions currentOptions);
        void OnNewElementsAdded(List<TrainingElement> elements);
        /// <summary>
        /// Both state getters repeat the methods of the same names on ISamplesEditor.
        /// </summary>
        ViewHeatmapState GetVisibleHeatmapState();
        ViewImageState GetVisibleImageState();
        void ReportAutomaticTrainingProblem(string errorMessage);
        void CancelAutomaticTraining(bool userCanceled);
        void NavigateToFile(string path);
        IImagePathSelector CreateImagePathSelector(string path);
        void ParseWelcomeMessage(Communication.WelcomeMessage welcomeMessage);
        void UpdateModelsList(List<ModelDescription> getModelsList);
        /// <summary>
        /// The returned context matches the SynchronizationContext argument that
        /// IServerCommunication.Start takes.
        /// </summary>
        SynchronizationContext GetSynchronizationContext();
        IModelSelectorWindow CreateModelVersionSelector();
        void ShowMissingImagesNotification(bool anyImageIsMissing);
        void ClearAnnotations();
        void ClearAdditionalFilters();
        void AutomaticTrainingShowWindow();
    }
}
