using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using BravaRex;
using TallaRo.Data.Dialogs.TrainingEditorBase;

namespace TallaRo.Data.Dialogs.CalibrationV2
{
    /// <summary>An image of the designer: its file, its set and what was found on it.</summary>
    public class CalibrationElement : IElement
    {
        public string Path { get; set; }
        public ImageSetType Set { get; set; }
        public bool InCalibrationSet { get; set; }
        public bool InTransformSet { get; set; }
        public bool InSpatialMapSet { get; set; }
        /// <summary>The image could not be read, or no board was found on it.</summary>
        public bool Invalid { get; set; }
        public ImageFormat ImageFormat { get; set; }
        /// <summary>The board corners found on the image, empty until boards are searched.</summary>
        public List<Point2D> BoardPoints { get; set; } = new List<Point2D>();

        public override string ToString()
        {
            return System.IO.Path.GetFileName(Path) + "  [" + Set + (Invalid ? ", invalid" : "") + "]";
        }
    }

    /// <summary>What the window shows of one element: its image and a summary.</summary>
    public class ElementStatistics : IDisposable
    {
        public CalibrationElement Element { get; set; }
        public Bitmap Image { get; set; }
        public string Text { get; set; }

        public void Dispose()
        {
            Image?.Dispose();
            Image = null;
        }
    }

    /// <summary>Modes of the world transform's estimation (the older off-grid origin mode is gone).</summary>
    public enum TransformEstimationMode { Manual, Grid, LabeledGrid }

    /// <summary>A pair of an image point and the world point it shows.</summary>
    public class TransformEstimationPoint
    {
        public TransformEstimationPoint()
        {
        }

        public TransformEstimationPoint(Point2D imagePoint, Point2D worldPoint)
        {
            ImagePoint = imagePoint;
            WorldPoint = worldPoint;
        }

        public Point2D ImagePoint { get; set; }
        public Point2D WorldPoint { get; set; }
        public Point2D? CalculatedWorldPoint { get; set; }
        public bool ShouldSerializeCalculatedWorldPoint() => CalculatedWorldPoint.HasValue;
    }

    /// <summary>The points of one board used to estimate the world transform.</summary>
    public class TransformEstimationGrid
    {
        public TransformEstimationGrid()
        {
        }

        public TransformEstimationGrid(TransformEstimationPoint[] points)
        {
            TransformPoints = points;
        }

        public TransformEstimationPoint[] TransformPoints { get; set; } = new TransformEstimationPoint[0];
        public BravaRex.Rectangle2D? BoundingRectangle { get; set; }
        public int? ElementID { get; set; }
    }

    /// <summary>The stored world transform, kept as the text it is saved as.</summary>
    public class RectificationTransformTextSerializer : IDisposable
    {
        [XmlText]
        public string Text { get; set; }

        [XmlIgnore]
        public object Value => string.IsNullOrEmpty(Text) ? null : Text;

        public void Dispose()
        {
        }
    }
}
