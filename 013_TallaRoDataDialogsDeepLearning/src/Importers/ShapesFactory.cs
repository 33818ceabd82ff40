using System;
using System.Collections.Generic;
using System.Linq;
using BravaRex;
using Newtonsoft.Json;

namespace TallaRo.Data.Dialogs.DeepLearning.Importers
{
    /// <summary>
    /// Writes shapes to the selection text of an annotation and reads them back: a rotated
    /// rectangle, a point or a brush (the runs of a region).
    /// </summary>
    internal static class ShapesFactory
    {
        private class Selection
        {
            [JsonProperty("type")] public string Type { get; set; }
            [JsonProperty("x", NullValueHandling = NullValueHandling.Ignore)] public float? X { get; set; }
            [JsonProperty("y", NullValueHandling = NullValueHandling.Ignore)] public float? Y { get; set; }
            [JsonProperty("angle", NullValueHandling = NullValueHandling.Ignore)] public float? Angle { get; set; }
            [JsonProperty("width", NullValueHandling = NullValueHandling.Ignore)] public float? Width { get; set; }
            [JsonProperty("height", NullValueHandling = NullValueHandling.Ignore)] public float? Height { get; set; }
            [JsonProperty("runs", NullValueHandling = NullValueHandling.Ignore)] public int[][] Runs { get; set; }
        }

        public static string SerializeToString(Rectangle2D rectangle) => JsonConvert.SerializeObject(new Selection
        {
            Type = "RotatedRectangle", X = rectangle.X, Y = rectangle.Y, Angle = rectangle.Angle, Width = rectangle.Width, Height = rectangle.Height
        });

        public static string SerializeToString(Point2D point) => JsonConvert.SerializeObject(new Selection { Type = "Point", X = point.X, Y = point.Y });

        public static string SerializeToString(Location point) => SerializeToString(new Point2D(point.X, point.Y));

        public static string SerializeToString(Region region) => JsonConvert.SerializeObject(new Selection
        {
            Type = "Brush", Width = region.FrameWidth, Height = region.FrameHeight,
            Runs = region.ToArray().Select(r => new[] { r.X, r.Y, r.Length }).ToArray()
        });

        public static IImportedShape Parse(string text) => new ImportedShape(JsonConvert.DeserializeObject<Selection>(text ?? "{}") ?? new Selection());

        public static bool IsCompatible(this IImportedShape shape, ShapeCompatibility compatibility) => (shape.ShapeCompatibility & compatibility) != 0;

        public static bool IsBoolCompatible(this IImportedShape shape) => shape.IsCompatible(ShapeCompatibility.Boolean);

        private class ImportedShape : IImportedShape
        {
            private readonly Selection selection;

            public ImportedShape(Selection selection) { this.selection = selection; }

            public ShapeCompatibility ShapeCompatibility
            {
                get
                {
                    switch (selection.Type)
                    {
                        case "Point": return ShapeCompatibility.Point;
                        case "RotatedRectangle": return ShapeCompatibility.Rectangle | ShapeCompatibility.Raster;
                        case "Brush": return ShapeCompatibility.Raster;
                        default: return ShapeCompatibility.None;
                    }
                }
            }

            public Region GetRegion(int width, int height)
            {
                var runs = new List<PointRun>();
                if (selection.Runs != null)
                    runs.AddRange(selection.Runs.Select(r => new PointRun(r[0], r[1], r[2])));
                else
                {
                    // A rectangle is rasterised by its axis-aligned frame.
                    var r = GetRectangle();
                    int x0 = Math.Max(0, (int)r.X), y0 = Math.Max(0, (int)r.Y);
                    int x1 = Math.Min(width, (int)Math.Ceiling(r.X + r.Width)), y1 = Math.Min(height, (int)Math.Ceiling(r.Y + r.Height));
                    for (int y = y0; y < y1 && x1 > x0; y++)
                        runs.Add(new PointRun(x0, y, x1 - x0));
                }
                return new Region(width, height, runs);
            }

            public bool GetBool() => throw new InvalidOperationException();
            public Path GetPath() => throw new InvalidOperationException();
            public Point2D GetPoint() => new Point2D(selection.X ?? 0, selection.Y ?? 0);
            public Rectangle2D GetRectangle() => new Rectangle2D(selection.X ?? 0, selection.Y ?? 0, selection.Angle ?? 0, selection.Width ?? 0, selection.Height ?? 0);
        }
    }
}
