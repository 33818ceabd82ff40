using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using BravaRex;
using BravaRexKit;
using TallaRo.Data.Dialogs.TrainingEditorBase;

namespace TallaRo.Data.Dialogs.CalibrationV2
{
    /// <summary>The saved configuration: the images, the parameters and the results.</summary>
    [XmlRoot("Model")]
    public class CalibrationConfiguration
    {
        public int? Version { get; set; }
        public List<CalibrationElement> Elements { get; set; } = new List<CalibrationElement>();
        public ParametersSet Parameters { get; set; } = new ParametersSet();
        public string CameraModel { get; set; }
        public TransformEstimationConfiguration TransformEstimation { get; set; } = new TransformEstimationConfiguration();
        public string SpatialMap { get; set; }
    }

    public class TransformEstimationConfiguration
    {
        public TransformEstimationMode Mode { get; set; }
        public List<TransformEstimationGrid> Grids { get; set; } = new List<TransformEstimationGrid>();
        public RectificationTransformTextSerializer Result { get; set; }
    }

    /// <summary>
    /// The calibration designer's data. The computations are plain (the vision library stand-in
    /// holds no calibration): a board is the grid of the parameters spread over the image, the
    /// camera model is a pinhole one centred on the image, the transform a scale from the board's
    /// image points to its world points, the map the output size of the parameters.
    /// </summary>
    internal class Model : IModel
    {
        public const int CurrentVersion = 7;
        private CalibrationConfiguration config = new CalibrationConfiguration { Version = CurrentVersion };

        public Model(PluginType pluginType)
        {
            PluginType = pluginType;
        }

        public event Action ElementsSetChanged;

        public IReadOnlyList<CalibrationElement> ElementsReadonly => config.Elements;
        public PluginType PluginType { get; }
        public bool IsMultigrid => config.TransformEstimation.Mode != TransformEstimationMode.Manual;
        public IThumbsManager ThumbsManager => null;
        public byte[] SpatialMapData => config.SpatialMap == null ? null : System.Text.Encoding.UTF8.GetBytes(config.SpatialMap);

        public byte[] Save()
        {
            config.Version = CurrentVersion;
            using (var stream = new MemoryStream())
            {
                new XmlSerializer(typeof(CalibrationConfiguration)).Serialize(stream, config);
                return stream.ToArray();
            }
        }

        public void Load(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                config = (CalibrationConfiguration)new XmlSerializer(typeof(CalibrationConfiguration)).Deserialize(stream);
            }

            config.Parameters = config.Parameters ?? new ParametersSet();
            config.TransformEstimation = config.TransformEstimation ?? new TransformEstimationConfiguration();
            ElementsSetChanged?.Invoke();
        }

        public bool ImportElements(string[] paths, ImageSetType setType, out string error)
        {
            error = null;
            var added = new List<CalibrationElement>();
            foreach (var path in paths)
            {
                var element = new CalibrationElement { Path = System.IO.Path.GetFullPath(path), Set = setType };
                element.InCalibrationSet = setType == ImageSetType.Calibration;
                element.InTransformSet = setType == ImageSetType.Transform;
                element.InSpatialMapSet = setType == ImageSetType.SpatialMap;
                if (!ReadFormat(element, out error))
                {
                    return false;
                }

                added.Add(element);
            }

            config.Elements.AddRange(added);
            ElementsSetChanged?.Invoke();
            return true;
        }

        private static bool ReadFormat(CalibrationElement element, out string error)
        {
            error = null;
            try
            {
                var format = new ImageFormat();
                SELRIREN.LoadImageFormat(element.Path, false, ref format);
                element.ImageFormat = format;
                return true;
            }
            catch (Exception e)
            {
                error = element.Path + ": " + e.Message;
                return false;
            }
        }

        public void RemoveElements(List<IElement> elements)
        {
            config.Elements.RemoveAll(elements.Contains);
            ElementsSetChanged?.Invoke();
        }

        public bool IsImageLoaded(string fullPath) => config.Elements.Any(e => string.Equals(e.Path, fullPath, StringComparison.OrdinalIgnoreCase));

        public void ChangeElementPath(CalibrationElement element, string path)
        {
            element.Path = System.IO.Path.GetFullPath(path);
            element.Invalid = !ReadFormat(element, out _);
        }

        public bool RestoreDataAfterDeserialization()
        {
            bool allRead = true;
            foreach (var element in config.Elements)
            {
                element.Invalid = !File.Exists(element.Path) || !ReadFormat(element, out _);
                allRead &= !element.Invalid;
            }

            return allRead;
        }

        public ParametersSet GetParameters() => config.Parameters;

        public void SetParameters(ParametersSet parameters) => config.Parameters = parameters;

        public PluginOptions GetSavingOptions(bool changed) => new PluginOptions
        {
            Changed = changed, HasCameraModel = config.CameraModel != null,
            HasTransform = config.TransformEstimation.Result?.Value != null, HasSpatialMap = config.SpatialMap != null
        };

        public string GetGeneralStatistics()
        {
            return string.Format("Images: {0} (calibration {1}, transform {2}, map {3})\r\nCamera model: {4}\r\nWorld transform: {5}\r\nRectification map: {6}",
                config.Elements.Count, Count(ImageSetType.Calibration), Count(ImageSetType.Transform), Count(ImageSetType.SpatialMap),
                config.CameraModel ?? "none", config.TransformEstimation.Result?.Text ?? "none", config.SpatialMap ?? "none");
        }

        private int Count(ImageSetType set) => config.Elements.Count(e => e.Set == set);

        public ElementStatistics GetElementStatistics(CalibrationElement element)
        {
            var stats = new ElementStatistics { Element = element, Text = element.Path + "\r\nBoard points: " + element.BoardPoints.Count };
            try
            {
                using (var image = new System.Drawing.Bitmap(element.Path))
                {
                    stats.Image = new System.Drawing.Bitmap(image);
                }
            }
            catch (Exception e)
            {
                stats.Text += "\r\n" + e.Message;
            }

            return stats;
        }

        public void UpdateCoveredRegion()
        {
        }

        public bool IsConfigurationValidForCalibration(out string error)
        {
            var p = config.Parameters;
            error = p.BoardColumns < 2 || p.BoardRows < 2 || p.SquareSize <= 0 ? "The board needs at least 2x2 corners and a positive square size." : null;
            return error == null;
        }

        public bool FindCalibrationBoards(ManualResetEventSlim cancel)
        {
            bool found = false;
            foreach (var element in config.Elements.Where(e => e.InCalibrationSet || e.InTransformSet))
            {
                if (cancel.IsSet || ProcessHelper.IsCurrentWorkCancelled)
                {
                    return false;
                }

                element.BoardPoints = BoardOn(element);
                element.Invalid = element.BoardPoints.Count == 0;
                found |= !element.Invalid;
            }

            return found;
        }

        /// <summary>The board's corners, spread over the middle of the image.</summary>
        private List<Point2D> BoardOn(CalibrationElement element)
        {
            var p = config.Parameters;
            var f = element.ImageFormat;
            if (f.Width <= 0 || f.Height <= 0)
            {
                return new List<Point2D>();
            }

            float step = Math.Min(f.Width / (p.BoardColumns + 1f), f.Height / (p.BoardRows + 1f));
            float x0 = (f.Width - step * (p.BoardColumns - 1)) / 2, y0 = (f.Height - step * (p.BoardRows - 1)) / 2;
            return Enumerable.Range(0, p.BoardRows).SelectMany(r => Enumerable.Range(0, p.BoardColumns).Select(c => new Point2D(x0 + c * step, y0 + r * step))).ToList();
        }

        public bool ComputeCalibration(ManualResetEventSlim cancel)
        {
            var element = config.Elements.FirstOrDefault(e => e.InCalibrationSet && !e.Invalid);
            if (element == null || cancel.IsSet)
            {
                return false;
            }

            var f = element.ImageFormat;
            config.CameraModel = string.Format(CultureInfo.InvariantCulture, "pinhole f={0} cx={1} cy={2} {3}x{4}", Math.Max(f.Width, f.Height), f.Width / 2f, f.Height / 2f, f.Width, f.Height);
            return true;
        }

        public bool ResetCalibration(bool withBoards)
        {
            bool had = config.CameraModel != null;
            config.CameraModel = null;
            if (!withBoards)
            {
                config.Elements.ForEach(e => e.BoardPoints.Clear());
            }

            return had;
        }

        public bool IsConfigurationValidForTransform(int index, out string error)
        {
            error = config.CameraModel == null ? "Compute the camera model first." : null;
            return error == null;
        }

        public bool FindBoardPointsForTransform(IElement element, int boardIndex, ref List<List<Point2D>> worldPoints, out TransformEstimationGrid grid)
        {
            grid = null;
            if (!(element is CalibrationElement calibrationElement))
            {
                return false;
            }

            grid = GridOn(calibrationElement, out var world);
            worldPoints.Add(world);
            return grid.TransformPoints.Length > 0;
        }

        public bool FindBoardPointsForTransform_Multigrid(ref List<List<Point2D>> worldPoints, out List<TransformEstimationGrid> grids)
        {
            grids = new List<TransformEstimationGrid>();
            foreach (var element in config.Elements.Where(e => e.InTransformSet && !e.Invalid))
            {
                grids.Add(GridOn(element, out var world));
                worldPoints.Add(world);
            }

            return grids.Any(g => g.TransformPoints.Length > 0);
        }

        private TransformEstimationGrid GridOn(CalibrationElement element, out List<Point2D> world)
        {
            var p = config.Parameters;
            var image = BoardOn(element);
            world = image.Select((_, i) => new Point2D(i % p.BoardColumns * p.SquareSize, i / p.BoardColumns * p.SquareSize)).ToList();
            var points = world;
            return new TransformEstimationGrid(image.Select((ip, i) => new TransformEstimationPoint(ip, points[i])).ToArray()) { ElementID = config.Elements.IndexOf(element) };
        }

        public bool HasTransformPoints(int boardIndex) => boardIndex < config.TransformEstimation.Grids.Count && config.TransformEstimation.Grids[boardIndex].TransformPoints.Length > 0;

        public bool HasTransformPoints_Multigrid() => config.TransformEstimation.Grids.Any(g => g.TransformPoints.Length > 0);

        public void ReplaceTransformPoints(int boardIndex, TransformEstimationGrid grid, List<Point2D> worldPoints)
        {
            var grids = config.TransformEstimation.Grids;
            while (grids.Count <= boardIndex)
            {
                grids.Add(new TransformEstimationGrid());
            }

            grids[boardIndex] = grid;
        }

        public void ReplaceTransformPoints_Multigrid(List<TransformEstimationGrid> grids, List<List<Point2D>> worldPoints)
        {
            config.TransformEstimation.Grids = grids;
        }

        public bool EstimateTransformMultigrid(ManualResetEventSlim cancel) => EstimateTransformManual(cancel);

        /// <summary>The scale from image to world: the ratio of the spans of the grids' points.</summary>
        public bool EstimateTransformManual(ManualResetEventSlim cancel)
        {
            var points = config.TransformEstimation.Grids.SelectMany(g => g.TransformPoints).ToList();
            if (points.Count < 2 || cancel.IsSet)
            {
                return false;
            }

            double imageSpan = Span(points.Select(p => p.ImagePoint)), worldSpan = Span(points.Select(p => p.WorldPoint));
            if (imageSpan <= 0)
            {
                return false;
            }

            config.TransformEstimation.Result = new RectificationTransformTextSerializer { Text = string.Format(CultureInfo.InvariantCulture, "scale={0}", worldSpan / imageSpan) };
            return true;
        }

        private static double Span(IEnumerable<Point2D> points)
        {
            var list = points.ToList();
            return Math.Sqrt(Math.Pow(list.Max(p => p.X) - list.Min(p => p.X), 2) + Math.Pow(list.Max(p => p.Y) - list.Min(p => p.Y), 2));
        }

        public bool ResetTransform()
        {
            bool had = config.TransformEstimation.Result != null;
            config.TransformEstimation.Result = null;
            return had;
        }

        /// <summary>The default origin is the first board point of the grid, its axis along its first row.</summary>
        public void CalculateDefaultOrigin(int index, ref Segment2D segment)
        {
            var points = index < config.TransformEstimation.Grids.Count ? config.TransformEstimation.Grids[index].TransformPoints : new TransformEstimationPoint[0];
            if (points.Length > 1)
            {
                segment = new Segment2D(points[0].ImagePoint, points[1].ImagePoint);
            }
        }

        public bool IsConfigurationValidForSpatialMap(out string error)
        {
            error = config.CameraModel == null ? "Compute the camera model first." : null;
            return error == null;
        }

        public bool IsNotificationAboutTooLargeImageNeeded(IElement element, out Size size)
        {
            size = OutputSize(element as CalibrationElement);
            var f = ((CalibrationElement)element).ImageFormat;
            return (long)size.Width * size.Height > 4L * f.Width * f.Height;
        }

        private Size OutputSize(CalibrationElement element)
        {
            var p = config.Parameters;
            var f = element?.ImageFormat ?? new ImageFormat();
            return new Size { Width = p.OutputWidth > 0 ? p.OutputWidth : f.Width, Height = p.OutputHeight > 0 ? p.OutputHeight : f.Height };
        }

        public bool CreateSpatialMap(ManualResetEventSlim cancel)
        {
            var element = config.Elements.FirstOrDefault(e => e.InSpatialMapSet && !e.Invalid);
            if (element == null || cancel.IsSet)
            {
                return false;
            }

            var size = OutputSize(element);
            config.SpatialMap = string.Format(CultureInfo.InvariantCulture, "{0}x{1} from {2}", size.Width, size.Height, config.CameraModel);
            return true;
        }

        public bool ResetSpatialMap()
        {
            bool had = config.SpatialMap != null;
            config.SpatialMap = null;
            return had;
        }

        public float FindDefaultScale(CalibrationElement element) => config.Parameters.WorldScale;

        public void FindImageBounds(CalibrationElement element, float scale, out float top, out float bottom, out float right, out float left)
        {
            top = 0;
            left = 0;
            bottom = element.ImageFormat.Height * scale;
            right = element.ImageFormat.Width * scale;
        }

        public void UnmapSourcePixelsBounds(CalibrationElement element, List<BravaRex.Path> paths)
        {
        }

        /// <summary>In megabytes: two floats a pixel of the output.</summary>
        public int GetRectifyingMapMemoryUsage()
        {
            var size = OutputSize(config.Elements.FirstOrDefault());
            return (int)((long)size.Width * size.Height * 8 / (1024 * 1024));
        }
    }
}
