using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HMI.Data;
using HMI.ShapeDesigners;
using HMI.UI.Designers;
using TallaRo.Data.Dialogs;
using TallaRo.Data.Dialogs.DeepLearning;
using Xunit;

namespace ProgramTests
{
    public class GeometryDialogTests
    {
        private static Control[] All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))).ToArray();

        /// <summary>The designer plug-in, loaded from bin/ as the editor and the runtime load it beside their exe.</summary>
        private static void LoadDesigners()
        {
            WelreVio.Data.DataHandlerManager.Instance.TryLoadFromFile(Path.Combine(TrainingTests.BuildRoot(), "bin", "Designers.dll"));
        }

        /// <summary>Once the dialog's window is open, draws on its canvas with the current tool (0 down, 1 up, 2 double click at image points) and presses OK.</summary>
        private static void OnDialog(Action<Form, Action<int, int, int>> draw)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "GeometryWindow");
                if (window == null)
                    return;
                timer.Stop();
                var canvas = All(window).OfType<ViewPanel>().SingleOrDefault();
                draw(window, (kind, x, y) =>
                {
                    var at = Point.Round(canvas.ShapeSpaceToView(new PointF(x, y)));
                    var mouse = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
                    if (kind == 0) canvas.CurrentTool.OnMouseDown(mouse);
                    else if (kind == 1) canvas.CurrentTool.OnMouseUp(mouse);
                    else { canvas.CurrentTool.OnMouseDoubleClick(mouse); canvas.CurrentTool.OnMouseUp(mouse); } // a double click ends with its mouse-up
                });
                All(window).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            };
            timer.Start();
        }

        /// <summary>
        /// "Adding Heatmap region" of an anomaly model (the controller's PathEditorWindow): two
        /// polygons drawn on the element's image in the PathArray dialog come back as closed paths,
        /// and as they were when the dialog is opened on them again.
        /// </summary>
        [Fact]
        public void PolygonsDrawnForHeatmapAreasComeBackAsClosedPaths()
        {
            LoadDesigners();
            var view = (IDeepLearningPluginView)new DeepLearningPluginCreator().CreateView();
            using ((Form)view)
            using (var image = new BravaRex.Image(80, 60, BravaRex.PlainType.UInt8, 1))
            using (var window = view.CreatePathEditorWindow())
            using (var reopened = view.CreatePathEditorWindow())
            {
                window.BackgroundImage = image;
                OnDialog((dialog, mouse) =>
                {
                    foreach (var corner in new[] { new Point(5, 5), new Point(30, 5), new Point(30, 25), Point.Empty, new Point(50, 30), new Point(70, 30), new Point(60, 55), Point.Empty })
                        mouse(corner.IsEmpty ? 2 : 1, corner.X, corner.Y);
                });
                Assert.Equal(DialogResult.OK, window.ShowDialog(null));
                Assert.Equal(2, window.Paths.Count);
                Assert.All(window.Paths, p => Assert.True(p.Closed));
                Assert.Equal(new[] { 50.0, 70, 60 }, window.Paths[1].ToArray().Select(p => Math.Round(p.X)));

                reopened.BackgroundImage = image;
                reopened.InitialPaths = window.Paths.ToList();
                OnDialog((dialog, mouse) => { });
                Assert.Equal(DialogResult.OK, reopened.ShowDialog(null));
                Assert.Equal(window.Paths.Select(p => p.ToArray()), reopened.Paths.Select(p => p.ToArray()));
            }
        }

        /// <summary>
        /// 001's Rectangle2D and PathArray buttons open the dialog on their background image; a
        /// rectangle dragged there becomes the first's value, a polygon an item of the second's.
        /// </summary>
        [Fact]
        public void RectangleDraggedFromTheHmiButtonBecomesItsValue()
        {
            LoadDesigners();
            foreach (var converter in new GeometricShapesProvidier().GetCustomConverters())
                AmrConverters.Add(converter); // as UserControlsLoader does for the library
            using (var editor = (ButtonDesinger<AmrRectangle2D>)Activator.CreateInstance(typeof(BasicAmrType).Assembly.GetType("HMI.ShapeDesigners.Rectangle2DEditor")))
            {
                editor.BackgroundImage = new Bitmap(80, 60);
                OnDialog((window, mouse) =>
                {
                    mouse(0, 10, 8);
                    mouse(1, 40, 28);
                });
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
                var drawn = BravaRex.Amr.Convert.ToRectangle2D(AmrConverters.FindTo(typeof(AmrRectangle2D), Amr.Type.Env.GetType("Rectangle2D")).ConvertToDefaultAmr(editor.Value), true);
                Assert.Equal(new[] { 10.0, 8, 30, 20 }, new[] { drawn.Origin.X, drawn.Origin.Y, drawn.Width, drawn.Height }.Select(v => Math.Round(v)));
            }
            // An array editor names its element type ("Path"); the polygon drawn is added to its array.
            using (var editor = (ButtonDesinger<AmrPathArray>)Activator.CreateInstance(typeof(BasicAmrType).Assembly.GetType("HMI.ShapeDesigners.PathArrayEditor")))
            {
                editor.BackgroundImage = new Bitmap(80, 60);
                OnDialog((window, mouse) =>
                {
                    mouse(1, 5, 5);
                    mouse(1, 30, 5);
                    mouse(1, 30, 25);
                    mouse(2, 30, 25);
                });
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
                Assert.Equal(1, AmrConverters.FindTo(typeof(AmrPathArray), Amr.Type.Env.GetType("PathArray")).ConvertToDefaultAmr(editor.Value).asList().Count);
            }
        }

        /// <summary>001's OCR model button opens the plain form, which hands its model back.</summary>
        [Fact]
        public void OcrModelButtonGetsItsModelBackFromThePlainForm()
        {
            LoadDesigners();
            foreach (var converter in new GeometricShapesProvidier().GetCustomConverters())
                AmrConverters.Add(converter);
            using (var editor = (ButtonDesinger<AmrOcrModel>)Activator.CreateInstance(typeof(BasicAmrType).Assembly.GetType("HMI.ShapeDesigners.OcrModelEditor")))
            {
                var data = Amr.Type.Env.NewData("OcrModel").asStruct();
                data["Data"] = new Amr.Blob(new byte[] { 1, 2, 3 });
                object model = new AmrOcrModel();
                AmrConverters.FindFrom(typeof(AmrOcrModel), data.Type).ConvertFromAmr(data, ref model);
                editor.Value = (AmrOcrModel)model;
                string shown = null;
                OnDialog((window, mouse) => shown = All(window).OfType<TextBox>().Single().Text);
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
                Assert.Equal("OcrModel(Blob[3])", shown);
                Assert.Equal("OcrModel(Blob[3])", editor.Value.GetText());
            }
        }

        /// <summary>001's golden template and text segmentation buttons open their dialog while no alignment is connected.</summary>
        [Fact]
        public void ModelButtonsOpenWithoutAlignment()
        {
            LoadDesigners();
            foreach (var converter in new GeometricShapesProvidier().GetCustomConverters())
                AmrConverters.Add(converter);
            foreach (var name in new[] { "GoldenTemplateEdgesEditor", "GoldenTemplateIntensityEditor", "TextSegmentationEditor" })
            {
                using (var editor = (Control)Activator.CreateInstance(typeof(BasicAmrType).Assembly.GetType("HMI.ShapeDesigners." + name)))
                {
                    bool shown = false;
                    OnDialog((window, mouse) => shown = true);
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
                    Assert.True(shown, name);
                }
            }
        }
    }
}
