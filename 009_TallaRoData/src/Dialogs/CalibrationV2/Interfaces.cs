using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using BravaRex;
using TallaRo.Data.Dialogs.TrainingEditorBase;
using WelreVio.Data;
using ZENLEVIO.Forms;

namespace TallaRo.Data.Dialogs.TrainingEditorBase
{
    /// <summary>An item of the editor's image list.</summary>
    public interface IElement
    {
    }

    /// <summary>What the configuration upgrade tells the user through the editor's window.</summary>
    public interface ITrainingEditorBaseView
    {
        void AddLoadingError(string message);
    }
}

namespace TallaRo.Data.Dialogs.CalibrationV2
{
    /// <summary>The set an image belongs to; each set feeds the next: camera model, world transform, rectification map.</summary>
    public enum ImageSetType { Calibration, Transform, SpatialMap }

    /// <summary>What the designer edits, chosen by the data type it is opened for.</summary>
    public enum PluginType { CameraModel, WorldTransform, SpatialMap }

    /// <summary>What may be saved back: each result the designer holds.</summary>
    public class PluginOptions
    {
        public bool Changed { get; set; }
        public bool HasCameraModel { get; set; }
        public bool HasTransform { get; set; }
        public bool HasSpatialMap { get; set; }
    }

    public class CancelEventHandlerArgs : EventArgs
    {
        public bool Canceled { get; set; }
    }

    public class FinishedEventHandlerArgs : EventArgs
    {
        public bool Finished { get; set; }
    }

    /// <summary>The defaults of the rectification map's parameters, taken from an image.</summary>
    public class SpatialMapDefaultParameters
    {
        public Point2D CenterPoint { get; set; }
        public float Scale { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }
        public float Left { get; set; }
        public float Right { get; set; }
    }

    /// <summary>The parameters shown in the window: the board and the rectification map's output.</summary>
    public class ParametersSet
    {
        public int BoardColumns { get; set; } = 9;
        public int BoardRows { get; set; } = 6;
        public float SquareSize { get; set; } = 1f;
        public int OutputWidth { get; set; }
        public int OutputHeight { get; set; }
        public float WorldScale { get; set; } = 1f;
    }

    public interface IProgressBarWindow : IDisposable
    {
        bool CancelDisabled { get; set; }
        int Interval { get; set; }
        event EventHandler<FinishedEventHandlerArgs> Finished;
        event EventHandler<CancelEventHandlerArgs> TryCancel;
        DialogResult ShowDialog();
    }

    public interface IThumbsManager
    {
        void SaveThumbnails();
    }

    public delegate void RefBoolHandler(ref bool value);
    public delegate void DefaultParametersHandler(ref SpatialMapDefaultParameters data);
    public delegate void DefaultOriginHandler(int index, ref Segment2D segment);

    internal interface IController : IDisposable
    {
        bool ProgramChanged { get; set; }
        void SetModel(IModel newModel);
        void SetView(IView newView);
        void InitializeView();
        void SetResources(List<BackgroundImageResource> images);
        PluginOptions GetSavingOptions();
    }

    internal interface IView : ITrainingEditorBaseView
    {
        IWin32Window Window { get; }
        void SetImagesFromProgram(List<BackgroundImageResource> images);
        void UpdateImagesList();
        string[] ChooseNewImages();
        DialogResult ShowMessageBox(MessageBoxParameters parameters);
        bool AskForReplacingPoints();
        bool AskForNewImageDirectory(out string path);
        void ShowElementSpecificData(ElementStatistics statistics, bool elementChanged);
        void ShowGeneralStatistics(string statistics);
        void ResetView(ImageSetType type);
        void UpdateSavingState(PluginOptions options);
        void GetParameters(ref ParametersSet parameters);
        void SetParameters(ParametersSet parameters);
        void InitializeBeforeShow();
        void SetMode(PluginType type);
        void RestoreFirstPage();
        void SetSelectionManager(SelectionManager manager, IModel model);
        IProgressBarWindow CreateProgressBarWindow(string title, string description, string cancelText, bool showCancel);

        event Func<bool> RequestCalibration;
        event Func<bool> RequestFindBoards;
        event Action<List<IElement>, ImageSetType> RequestRemoveElement;
        event Action<IElement, bool, ImageSetType> RequestSelectImage;
        event Action<HashSet<IElement>, ImageSetType> RequestSelectImages;
        event Action<ImageSetType> ParametersChanged;
        event Action<ImageSetType> RequestModelReset;
        event Func<ImageSetType, int> RequestAddNewImageWithDialog;
        event Func<ImageSetType, string[], bool> RequestAddNewImage;
        event Action RequestGeneralData;
        event Action PointListChanged;
        event Func<bool> RequestTransformEstimation;
        event Func<int, bool, bool?> RequestFindBoardsForTransform;
        event Func<bool, bool?> RequestFindBoardsForTransform_Multigrid;
        event Func<bool> RequestSpatialMapCreation;
        event RefBoolHandler CancelRequested;
        event RefBoolHandler ModelSizeNotificationRequested;
        event Action<CalibrationElement, string> ElementPathChangeRequested;
        event Func<Image, ImageSetType, bool> RequestImportElementFromProgram;
        event DefaultParametersHandler DefaultParametersRequested;
        event Action<List<Path>> RequestUnmapSourcePixels;
        event DefaultOriginHandler RequestCalculateDefaultOrigin;
        event Action InverseAxisChanged;
        event Action BoardThicknessChanged;
    }

    internal interface IModel
    {
        event Action ElementsSetChanged;
        IReadOnlyList<CalibrationElement> ElementsReadonly { get; }
        PluginType PluginType { get; }
        bool IsMultigrid { get; }
        IThumbsManager ThumbsManager { get; }
        bool ImportElements(string[] paths, ImageSetType setType, out string error);
        void RemoveElements(List<IElement> elements);
        bool IsImageLoaded(string fullPath);
        void ChangeElementPath(CalibrationElement element, string path);
        bool RestoreDataAfterDeserialization();
        ParametersSet GetParameters();
        void SetParameters(ParametersSet parameters);
        PluginOptions GetSavingOptions(bool changed);
        string GetGeneralStatistics();
        ElementStatistics GetElementStatistics(CalibrationElement element);
        void UpdateCoveredRegion();
        bool IsConfigurationValidForCalibration(out string error);
        bool FindCalibrationBoards(ManualResetEventSlim cancel);
        bool ComputeCalibration(ManualResetEventSlim cancel);
        bool ResetCalibration(bool withBoards);
        bool IsConfigurationValidForTransform(int index, out string error);
        bool FindBoardPointsForTransform(IElement element, int boardIndex, ref List<List<Point2D>> worldPoints, out TransformEstimationGrid grid);
        bool FindBoardPointsForTransform_Multigrid(ref List<List<Point2D>> worldPoints, out List<TransformEstimationGrid> grids);
        bool HasTransformPoints(int boardIndex);
        bool HasTransformPoints_Multigrid();
        void ReplaceTransformPoints(int boardIndex, TransformEstimationGrid grid, List<Point2D> worldPoints);
        void ReplaceTransformPoints_Multigrid(List<TransformEstimationGrid> grids, List<List<Point2D>> worldPoints);
        bool EstimateTransformMultigrid(ManualResetEventSlim cancel);
        bool EstimateTransformManual(ManualResetEventSlim cancel);
        bool ResetTransform();
        void CalculateDefaultOrigin(int index, ref Segment2D segment);
        bool IsConfigurationValidForSpatialMap(out string error);
        bool IsNotificationAboutTooLargeImageNeeded(IElement element, out Size size);
        bool CreateSpatialMap(ManualResetEventSlim cancel);
        bool ResetSpatialMap();
        float FindDefaultScale(CalibrationElement element);
        void FindImageBounds(CalibrationElement element, float scale, out float top, out float bottom, out float right, out float left);
        void UnmapSourcePixelsBounds(CalibrationElement element, List<Path> paths);
        int GetRectifyingMapMemoryUsage();
    }
}
