using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BravaRex;
using TallaRo.Data.Dialogs;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.Tools;
using Xunit;

namespace ProgramTests
{
    public class AnnotationTests
    {
        private static MouseEventArgs Mouse(int x, int y) => new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);

        private static Control[] All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))).ToArray();

        /// <summary>
        /// The rectangle annotation job: in the object location editor showing an image, the add
        /// rectangle button's tool drags a rectangle, and the editor asks for a new object with
        /// that rectangle in image pixels.
        /// </summary>
        [Fact]
        public void DraggedRectangleIsRequestedAsNewObject()
        {
            // The editors are internal to the plug-in, which the main window creates by tool.
            var type = typeof(TrainingObjectData).Assembly.GetType("TallaRo.Data.Dialogs.DeepLearning.ObjectLocalizationEditor");
            using (var editor = (Control)Activator.CreateInstance(type, true))
            {
                type.GetMethod("SetBackground", new[] { typeof(BravaRex.Image) }).Invoke(editor, new object[] { new BravaRex.Image(400, 300, PlainType.UInt8, 1) });
                var canvas = All(editor).OfType<ViewPanel>().Single();
                var button = All(editor).OfType<ToolButton>().Single(b => b.Tool is ShapeConfiguratorTool);
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
                Rectangle2D? requested = null;
                Action<TrainingObjectData> request = data => requested = ((RectangleObjectData)data).Rectangle;
                type.GetEvent("AddNewObjectRequested").AddEventHandler(editor, request);

                canvas.CurrentTool.OnMouseDown(Mouse(60, 40));
                canvas.CurrentTool.OnMouseMove(Mouse(100, 70));
                canvas.CurrentTool.OnMouseUp(Mouse(160, 120));

                PointF a = canvas.GetNativePoint(new Point(60, 40)), b = canvas.GetNativePoint(new Point(160, 120));
                Assert.Equal(new Rectangle2D(a.X, a.Y, 0, b.X - a.X, b.Y - a.Y), requested);
            }
        }

        /// <summary>
        /// An anomaly model's editor paints an image handed to it before any image statistics
        /// came, and the point location editor keeps telling of its shape set after it showed an
        /// image's statistics.
        /// </summary>
        [Fact]
        public void EditorsPaintAndReportShapesAroundElementStatistics()
        {
            var assembly = typeof(TrainingObjectData).Assembly;
            var type = assembly.GetType("TallaRo.Data.Dialogs.DeepLearning.AnomalyDetectionEditor");
            using (var editor = (Control)Activator.CreateInstance(type, true))
            using (var bitmap = new Bitmap(100, 100))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                type.GetMethod("SetBackground", new[] { typeof(BravaRex.Image) }).Invoke(editor, new object[] { new BravaRex.Image(400, 300, PlainType.UInt8, 1) });
                var canvas = All(editor).OfType<ViewPanel>().Single();
                type.GetMethod("CanvasOnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { canvas, new PaintEventArgs(graphics, new Rectangle(0, 0, 100, 100)) });
            }

            type = assembly.GetType("TallaRo.Data.Dialogs.DeepLearning.PointLocalizationEditor");
            using (var editor = (Control)Activator.CreateInstance(type, true))
            {
                type.GetMethod("ShowElementStatistics").Invoke(editor, new object[] { new ObjectDetectionElementStatistics { Masks = new System.Collections.Generic.List<TrainingObject>(), Results = new System.Collections.Generic.List<TrainingObject>(), Classes = new System.Collections.Generic.List<TrainingClass>() } });
                var shapes = (TallaRo.Shapes.ShapesManager)assembly.GetType("TallaRo.Data.Dialogs.DeepLearning.SampleEditorBase").GetField("shapesManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
                var changed = false;
                shapes.ShapeSetChanged += (s, e) => changed = true;
                shapes.AddShape(new TallaRo.Shapes.Rectangle(All(editor).OfType<ViewPanel>().Single()));
                Assert.True(changed);
            }
        }
    }
}
