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

        /// <summary>
        /// Auto Label's "Configure..." asks the main window for the threshold and opening of the
        /// automatic labels: it shows the threshold selector and hands back what is chosen there.
        /// </summary>
        [Fact]
        public void AutoLabelOptionsAreChosenInTheThresholdSelector()
        {
            var view = (IDeepLearningPluginView)new DeepLearningPluginCreator().CreateView();
            using ((Form)view)
            using (var timer = new Timer { Interval = 500 })
            {
                timer.Tick += (s, e) =>
                {
                    var selector = Application.OpenForms.OfType<TallaRo.Data.Dialogs.DeepLearning.Windows.AutoMarkThresholdSelector>().FirstOrDefault();
                    if (selector == null)
                        return;
                    timer.Stop();
                    selector.Threshold = 90;
                    All(selector).OfType<Button>().Single(b => b.Text == "Save && Label").PerformClick();
                };
                timer.Start();
                var options = view.RequestAutoMarkThreshold(null, new BravaRex.Image(40, 30, PlainType.UInt8, 1), new AutoMarkingOptions { Threshold = 128, Open = 2 });
                Assert.Equal(90, options.Threshold);
                Assert.Equal(2, options.Open);
            }
        }

        /// <summary>
        /// After training, the feature detection config replaces its confusion tables and disposes
        /// the old ones; the statistics the main window shows next are those of the new tables.
        /// </summary>
        [Fact]
        public void FeatureDetectionStatisticsFollowTheTablesThatReplaceDisposedOnes()
        {
            var view = (IDeepLearningPluginView)new DeepLearningPluginCreator().CreateView();
            using ((Form)view)
            {
                var model = ConfigurationFactory.CreateEmptyObject(TrainingMode.Supervised);
                model.LocationDir = "model";
                model.Mode = TrainingMode.Supervised;
                view.SetConfig(model);
                var before = new SupervisedGeneralStatistics { TrainedClasses = model.TrainedClasses, ConfusionMatrix = new ConfusionTable(), TestSetConfusionMatrix = new ConfusionTable() };
                view.ShowGeneralStatistics(before);
                before.ConfusionMatrix.Dispose();
                before.TestSetConfusionMatrix.Dispose();
                view.ShowGeneralStatistics(new SupervisedGeneralStatistics { TrainedClasses = model.TrainedClasses, ConfusionMatrix = new ConfusionTable { TruePositive = 5, FalsePositive = 5 }, TestSetConfusionMatrix = new ConfusionTable() });
                Assert.Contains(All((Form)view).OfType<Label>(), l => l.Text == "50.0");
            }
        }

        /// <summary>
        /// A model that opens with classes shows its first class in the annotation editor's class
        /// box, and a class picked there becomes the model's current class, the one the next
        /// stroke or point goes into.
        /// </summary>
        [Fact]
        public void AnOpenedModelShowsItsFirstClassInTheEditorAndTakesThePickedOne()
        {
            foreach (var mode in new[] { TrainingMode.Supervised, TrainingMode.PointLocalization })
            {
                var view = (IDeepLearningPluginView)new DeepLearningPluginCreator().CreateView();
                using ((Form)view)
                {
                    var model = ConfigurationFactory.CreateEmptyObject(mode);
                    model.LocationDir = "model";
                    model.Mode = mode;
                    model.Classes.AddRange(new[] { new TrainingClass { Name = "First" }, new TrainingClass { Name = "Second" } });
                    view.SetConfig(model);
                    view.FillPlugin();
                    var box = All((Form)view).OfType<TallaRo.Data.Dialogs.DeepLearning.SampleEditor.ClassSelectorPanel>().Single().Controls.OfType<ComboBox>().Single();
                    Assert.Equal("First", box.SelectedItem);
                    box.SelectedIndex = 1;
                    Assert.Equal("Second", model.CurrentClass.Name);
                }
            }
        }

        private class OneSelected : ISelectionManagerReadOnly, IElement
        {
            public IElement CurrentElement => this;
            public System.Collections.Generic.IEnumerable<IElement> SelectedElements => new[] { this };
            public System.Collections.Generic.IEnumerable<IElement> FilteredElements => new[] { this };
            public int AllElementsCount => 1;
        }

        private static IDeepLearningPluginView ViewOf(TrainingMode mode, ISelectionManagerReadOnly selection)
        {
            var view = (IDeepLearningPluginView)new DeepLearningPluginCreator().CreateView();
            var model = ConfigurationFactory.CreateEmptyObject(mode);
            model.LocationDir = "model";
            model.Mode = mode;
            view.SelectionManager = selection;
            view.SetConfig(model);
            return view;
        }

        /// <summary>
        /// In an anomaly model, G labels the image good and B labels it bad, each then moving on to
        /// the next image; the point location editor's export of the current class asks for the
        /// selected class only and that of all classes for all of them.
        /// </summary>
        [Fact]
        public void LabelKeysAndPointExportItemsAskForWhatTheyName()
        {
            using (var form = (Form)ViewOf(TrainingMode.Unsupervised, new OneSelected()))
            {
                var view = (IDeepLearningPluginView)form;
                var labels = new System.Collections.Generic.List<TrainingClass>();
                view.ElementClassChangeRequested += (elements, c) => labels.Add(c);
                var editor = All(form).Single(c => c.GetType().Name == "AnomalyDetectionEditor");
                var key = editor.GetType().GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
                key.Invoke(editor, new object[] { new Message(), Keys.G });
                key.Invoke(editor, new object[] { new Message(), Keys.B });
                Assert.Equal(new[] { TrainingClass.TrueClass, TrainingClass.FalseClass }, labels);
            }

            using (var form = (Form)ViewOf(TrainingMode.PointLocalization, new OneSelected()))
            {
                var view = (IDeepLearningPluginView)form;
                var asked = new System.Collections.Generic.List<ExportSelectionType>();
                view.ExportPointsRequested += selection => asked.Add(selection);
                var editor = All(form).Single(c => c.GetType().Name == "PointLocalizationEditor");
                var export = All(editor).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripDropDownButton>()).Single(b => b.Text == "Export");
                foreach (var item in export.DropDownItems.Cast<ToolStripItem>())
                    item.PerformClick();
                Assert.Equal(new[] { "Current Class", "All Classes" }, export.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal(new[] { ExportSelectionType.SelectedOnly, ExportSelectionType.AllClasses }, asked.ToArray());
            }
        }

        /// <summary>
        /// An anomaly model's general statistics without those of all images show as no data; a
        /// removal of models that the host refuses leaves them in the models history, also after
        /// the list is sorted again.
        /// </summary>
        [Fact]
        public void MissingStatisticsAndRefusedRemovalLeaveTheViewsWhole()
        {
            using (var form = (Form)ViewOf(TrainingMode.Unsupervised, null))
                ((IDeepLearningPluginView)form).ShowGeneralStatistics(new TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised.UnsupervisedGeneralStatistics { AllHeatmapStatistics = new TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised.HeatmapGeneralStatistics(), TestSetHeatmapStatistics = new TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised.HeatmapGeneralStatistics() });

            using (var window = new TallaRo.Data.Dialogs.DeepLearning.Windows.ModelSelectorWindow())
            {
                window.SetModels(new System.Collections.Generic.List<ModelDescription> { new ModelDescription { Name = "v1", Version = 1 }, new ModelDescription { Name = "v2", Version = 2 } });
                var askedRemove = false;
                window.ModelRemoveRequested += (System.Collections.Generic.List<string> names, ref bool ok) => { askedRemove = true; ok = false; };
                window.Show();
                var list = All(window).OfType<ListView>().Single();
                list.Items[0].Selected = true;
                All(window).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Name == "removeModelButton").PerformClick();
                typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new ColumnClickEventArgs(0) });
                Assert.True(askedRemove);
                Assert.Equal(2, list.Items.Count);
            }
        }
    }
}
