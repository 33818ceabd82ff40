// Stands in for the maker's designer plug-in Designers.dll: the data dialogs of the geometric and
// model types that 008's Program and the runtime load beside their exe and find through
// DataHandlerManager by data type. One dialog serves them all (GeometryWindow.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WelreVio.Data;

namespace TallaRo.Data.Dialogs.Designers
{
    /// <summary>
    /// The dialog of one data type (a subclass a type, found by its DataTypes). It edits the value
    /// handed to SetData, of that type or an array of it; without one it starts from a new value of
    /// its type. Attributes are kept as set and handed back.
    /// </summary>
    abstract class GeometryDialog : IDataDialog, IAttributeContainer
    {
        private readonly string supportedType;
        private readonly Dictionary<string, Tuple<string, byte[]>> attributes = new Dictionary<string, Tuple<string, byte[]>>();
        private List<IDataResource> resources = new List<IDataResource>();
        private Amr.Data data;
        private string displayName;

        protected GeometryDialog(string supportedType)
        {
            this.supportedType = supportedType;
        }

        public string[] DataTypes => new[] { supportedType };

        public IEditorState State { get; set; }

        public void SetData(object data, string displayName)
        {
            var value = data as Amr.Data;
            this.data = value == null || value.IsNil ? null : value.CloneDepth();
            this.displayName = displayName;
        }

        public object GetData()
        {
            return data ?? Amr.Type.Env.GetType(supportedType).NewData();
        }

        public void SetResources(List<IDataResource> resources)
        {
            this.resources = resources ?? new List<IDataResource>();
        }

        public List<IDataResource> GetResources()
        {
            return resources;
        }

        /// <summary>
        /// Shows the value over the default background image; paths drawn are closed when a
        /// ClosedPathResource requires it.
        /// </summary>
        public DialogResult ShowDialog(Control owner)
        {
            var value = (Amr.Data)GetData();
            var image = resources.OfType<BackgroundImageResource>().Where(r => r.Enabled && r.Image != null).OrderByDescending(r => r.IsDefault).FirstOrDefault();
            bool closedPaths = resources.OfType<ClosedPathResource>().Any(r => r.RequireClosedPath);
            using (var window = new GeometryWindow(value, image?.Image, closedPaths))
            {
                window.Text = string.IsNullOrEmpty(displayName) ? value.TypeName : displayName;
                var result = window.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    data = window.Value;
                }
                return result;
            }
        }

        public void SetAttribute(string name, string value, byte[] bytes)
        {
            attributes[name] = Tuple.Create(value, bytes);
        }

        public Tuple<string, byte[]> GetAttribute(string name)
        {
            return attributes.TryGetValue(name, out var attribute) ? attribute : null;
        }

        public IEnumerable<Tuple<string, string, byte[]>> Attributes()
        {
            return attributes.Select(a => Tuple.Create(a.Key, a.Value.Item1, a.Value.Item2));
        }

        public void Dispose()
        {
        }
    }

    // The types asked for: 001's editor buttons name the shape (their array editors too) or the model, 013 asks for "PathArray".
    class Circle2DDialog : GeometryDialog { public Circle2DDialog() : base("Circle2D") { } }
    class Segment2DDialog : GeometryDialog { public Segment2DDialog() : base("Segment2D") { } }
    class Arc2DDialog : GeometryDialog { public Arc2DDialog() : base("Arc2D") { } }
    class Point2DDialog : GeometryDialog { public Point2DDialog() : base("Point2D") { } }
    class BoxDialog : GeometryDialog { public BoxDialog() : base("Box") { } }
    class Rectangle2DDialog : GeometryDialog { public Rectangle2DDialog() : base("Rectangle2D") { } }
    class Line2DDialog : GeometryDialog { public Line2DDialog() : base("Line2D") { } }
    class PathDialog : GeometryDialog { public PathDialog() : base("Path") { } }
    class PathArrayDialog : GeometryDialog { public PathArrayDialog() : base("PathArray") { } }
    class LocationDialog : GeometryDialog { public LocationDialog() : base("Location") { } }
    class RegionDialog : GeometryDialog { public RegionDialog() : base("Region") { } }
    class ShapeRegionDialog : GeometryDialog { public ShapeRegionDialog() : base("ShapeRegion") { } }
    class ShapeRegionDeprecatedDialog : GeometryDialog { public ShapeRegionDeprecatedDialog() : base("ShapeRegionDeprecated") { } }
    class PixelDialog : GeometryDialog { public PixelDialog() : base("Pixel") { } }
    class MatrixDialog : GeometryDialog { public MatrixDialog() : base("Matrix") { } }
    class CircleFittingFieldDialog : GeometryDialog { public CircleFittingFieldDialog() : base("CircleFittingField") { } }
    class ArcFittingFieldDialog : GeometryDialog { public ArcFittingFieldDialog() : base("ArcFittingField") { } }
    class SegmentFittingFieldDialog : GeometryDialog { public SegmentFittingFieldDialog() : base("SegmentFittingField") { } }
    class PathFittingFieldDialog : GeometryDialog { public PathFittingFieldDialog() : base("PathFittingField") { } }
    class SegmentScanFieldDialog : GeometryDialog { public SegmentScanFieldDialog() : base("SegmentScanField") { } }
    class OcrModelDialog : GeometryDialog { public OcrModelDialog() : base("OcrModel") { } }
    class TextSegmentationDialog : GeometryDialog { public TextSegmentationDialog() : base("TextSegmentation") { } }
    class GoldenTemplate2ModelDialog : GeometryDialog { public GoldenTemplate2ModelDialog() : base("GoldenTemplate2Model") { } }
    class EdgeGoldenTemplateDialog : GeometryDialog { public EdgeGoldenTemplateDialog() : base("EdgeGoldenTemplate") { } }
    class GrayGoldenTemplateDialog : GeometryDialog { public GrayGoldenTemplateDialog() : base("GrayGoldenTemplate") { } }
}
