using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BravaRex;
using TallaRo.Data.Dialogs;
using TallaRo.Data.Dialogs.Tools;
using Xunit;
using Image = BravaRex.Image;
using Region = BravaRex.Region;

namespace ProgramTests
{
    public class RegionEditorTests
    {
        private static MouseEventArgs Mouse(int x, int y) => new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);

        /// <summary>
        /// The annotation job: on a canvas showing an image at twice its size, the rectangle tool
        /// drags a region into the layer, reports the rectangle as data, commits it as a sample
        /// import, and the change can be undone.
        /// </summary>
        [Fact]
        public void RectangleToolDrawsRegionIntoLayerAtZoom()
        {
            using (var image = new Image(40, 30, PlainType.UInt8, 1))
            using (var canvas = new ViewPanel { Image = image, Scale = 2 })
            using (var layer = new RegionShape(40, 30))
            {
                canvas.AddLayer(layer);
                canvas.CurrentLayer = layer;
                CommitSource? committed = null;
                canvas.ChangesCommitted += source => committed = source;
                var tool = new RegionRectangleCreatorTool(canvas);
                Rectangle2D reported = default(Rectangle2D);
                tool.IntermediateDataChanged += (s, data) => reported = BravaRex.Amr.Convert.ToRectangle2D(data, true);
                canvas.CurrentTool = tool;

                tool.OnMouseDown(Mouse(20, 10));
                tool.OnMouseMove(Mouse(30, 30));
                tool.OnMouseUp(Mouse(40, 50));

                using (var region = layer.ExportRegion())
                {
                    Assert.Equal(CommitSource.SampleImport, committed);
                    Assert.Equal(new Rectangle2D(10, 5, 0, 10, 20), reported);
                    Assert.Equal(20, region.ToArray().Length);
                    Assert.All(region.ToArray(), run => Assert.True(run.X == 10 && run.Length == 10 && run.Y >= 5 && run.Y < 25));
                }
                canvas.Undo();
                using (var region = layer.ExportRegion())
                {
                    Assert.True(region.Empty);
                }
            }
        }

        /// <summary>
        /// A region given to a layer that was painted on (an image's stored region, an undo state)
        /// replaces the strokes both in what the layer holds and in what it shows.
        /// </summary>
        [Fact]
        public void RegionImportedIntoAPaintedLayerReplacesWhatItShows()
        {
            using (var layer = new RegionShape(10, 10))
            using (var stored = new Region(10, 10, new[] { new PointRun(0, 9, 10) }))
            using (var shown = new Bitmap(10, 10))
            {
                layer.DrawShape((g, brush) => g.FillRectangle(brush, 0, 0, 5, 5), false);
                layer.Import(stored);
                using (var g = Graphics.FromImage(shown))
                    layer.Paint(g);
                using (var region = layer.ExportRegion())
                    Assert.Equal(10, region.Area);
                Assert.Equal(0, shown.GetPixel(2, 2).A);
                Assert.NotEqual(0, shown.GetPixel(2, 9).A);
            }
        }

        /// <summary>
        /// The configurator tool draws a rectangle shape; the modifier tool selects it by a click
        /// and drags it, reporting the selection and the committed change.
        /// </summary>
        [Fact]
        public void ConfiguratorDrawsRectangleThatModifierSelectsAndMoves()
        {
            using (var canvas = new ViewPanel())
            {
                var manager = new ShapesManager(canvas);
                var creator = new TallaRo.Shapes.ShapeConfiguratorTool(() => new TallaRo.Shapes.Rectangle(canvas), canvas, "Rectangle", "", 2, 2);
                creator.Finished += (s, e) => manager.AddShape(((ShapeConfiguratorTool)s).Shape);
                creator.OnMouseDown(Mouse(10, 10));
                creator.OnMouseUp(Mouse(11, 11));
                Assert.Empty(manager.Shapes);
                creator.OnMouseDown(Mouse(10, 10));
                creator.OnMouseUp(Mouse(50, 30));
                var rectangle = (TallaRo.Shapes.Rectangle)manager.Shapes.Single();

                int selectionChanges = 0, commits = 0;
                manager.SelectionChanged += (s, e) => selectionChanges++;
                var modifier = new CommitingChangesModifierTool(canvas, manager, new IShapeModifier[] { new TallaRo.Data.Dialogs.Shapes.BoundingBoxModifier(canvas, manager) });
                modifier.ChangeCommitted += () => commits++;
                Assert.True(modifier.OnMouseDown(Mouse(30, 20)));
                modifier.OnMouseMove(Mouse(35, 25));
                Assert.True(modifier.OnMouseUp(Mouse(35, 25)));

                Assert.True(rectangle.Selected);
                Assert.Equal(1, selectionChanges);
                Assert.Equal(1, commits);
                Assert.Equal(new PointF(15, 15), new PointF(rectangle.Rectangle2D.Origin.X, rectangle.Rectangle2D.Origin.Y));
                Assert.Equal(40, rectangle.Rectangle2D.Width);
            }
        }
    }
}
