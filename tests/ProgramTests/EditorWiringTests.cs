using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BravaRex;
using TallaRo.Data.Dialogs;
using TallaRo.Data.Dialogs.DeepLearning;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.Tools;
using Xunit;

namespace ProgramTests
{
    public class EditorWiringTests
    {
        private static MouseEventArgs Mouse(int x, int y) => new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);

        private static Control[] All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))).ToArray();

        /// <summary>
        /// The main window of an object location model shows the image the controller hands it in
        /// that mode's editor, and a rectangle dragged there reaches the controller as the view's
        /// request for a new object.
        /// </summary>
        [Fact]
        public void ObjectLocationModelDrawsItsRectanglesThroughTheMainWindow()
        {
            var view = (IDeepLearningPluginView)new DeepLearningPluginCreator().CreateView();
            using (var form = (Form)view)
            {
                var model = ConfigurationFactory.CreateEmptyObject(TrainingMode.ObjectLocalization);
                model.LocationDir = "model";
                model.Mode = TrainingMode.ObjectLocalization;
                view.SetConfig(model);
                view.ShowImage(new BravaRex.Image(400, 300, PlainType.UInt8, 1));
                var editor = All(form).Single(c => c.GetType().Name == "ObjectLocalizationEditor");
                var button = All(editor).OfType<ToolButton>().Single(b => b.Tool is ShapeConfiguratorTool);
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
                TrainingObjectData requested = null;
                view.AddNewObjectRequested += data => requested = data;

                var canvas = All(editor).OfType<ViewPanel>().Single();
                canvas.CurrentTool.OnMouseDown(Mouse(60, 40));
                canvas.CurrentTool.OnMouseMove(Mouse(100, 70));
                canvas.CurrentTool.OnMouseUp(Mouse(160, 120));

                Assert.IsType<RectangleObjectData>(requested);
            }
        }

        /// <summary>
        /// A new Feature Detection model and a new Anomaly Detection 2 model are restored as opening
        /// restores them and show their parameters and statistics in the main window.
        /// </summary>
        [Fact]
        public void NewFeatureDetectionAndAnomalyDetection2ModelsOpenInTheMainWindow()
        {
            foreach (var mode in new[] { TrainingMode.Supervised, TrainingMode.Unsupervised2 })
            {
                var view = (IDeepLearningPluginView)new DeepLearningPluginCreator().CreateView();
                using ((Form)view)
                {
                    var model = ConfigurationFactory.CreateEmptyObject(mode);
                    model.LocationDir = "model";
                    model.Mode = mode;
                    model.PostLoadingModelRestore();
                    view.SetConfig(model);
                    view.ShowGeneralStatistics(model.GetGeneralStatistics());
                }
            }
        }
    }
}
