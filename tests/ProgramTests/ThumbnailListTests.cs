using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using Xunit;

namespace ProgramTests
{
    public class ThumbnailListTests
    {
        class Provider : IElementsProvider
        {
            public List<IElement> Elements = new List<IElement>();
            public List<IElement> GetElements() => Elements;
        }

        static readonly TrainingClass Bad = new TrainingClass("Bad", System.Drawing.Color.Red);

        static IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));

        static IEnumerable<TrainingElement> Tiles(Control form) => Descendants(form).OfType<ViewElement>().Select(t => (TrainingElement)t.Element);

        /// <summary>
        /// The main window of a classification model of six images, every other one Bad; the
        /// selection follows the window's requests as the controller has it follow them.
        /// </summary>
        static IDeepLearningPluginView Window(Provider provider, SelectionManager selection)
        {
            var model = ConfigurationFactory.CreateEmptyObject(TrainingMode.Classification);
            model.LocationDir = "model";
            model.Mode = TrainingMode.Classification;
            model.Classes.AddRange(new[] { TrainingClass.TrueClass, Bad });
            for (int i = 0; i < 6; i++)
                provider.Elements.Add(new TrainingElement { FileName = "image" + i + ".png", ActualClass = i % 2 == 0 ? TrainingClass.TrueClass : Bad });
            var view = (IDeepLearningPluginView)new DeepLearningPluginCreator().CreateView();
            view.SelectionManager = selection;
            view.SelectElementRequested += selection.SelectElement;
            view.SelectMultipleElementsRequested += selection.SelectMultipleElements;
            view.ChangeFilterRequested += f => { selection.SetFilter(f); view.OnElementChanged(); };
            view.SetConfig(model);
            view.FillPlugin();
            return view;
        }

        [Fact]
        public void ChoosingAClassInTheFilterBoxListsOnlyThatClass()
        {
            var provider = new Provider();
            var view = Window(provider, new SelectionManager(provider));
            using (var form = (Form)view)
            {
                Assert.Equal(6, Tiles(form).Count());
                var box = Descendants(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripComboBox>()).Single(b => b.Items.OfType<FilterComboBoxItem>().Any());
                box.SelectedItem = box.Items.OfType<FilterComboBoxItem>().Single(f => f.Name == "Class: Bad");
                Assert.Equal(new[] { "image1.png", "image3.png", "image5.png" }, Tiles(form).Select(e => e.FileName));
            }
        }

        [Fact]
        public void APlainClickAfterSelectingTwoImagesLeavesOnlyTheClickedOneToRemove()
        {
            var provider = new Provider();
            var selection = new SelectionManager(provider);
            var view = Window(provider, selection);
            using (var form = (Form)view)
            {
                selection.SelectMultipleElements(provider.Elements.Take(2));
                view.OnElementChanged();
                var tile = Descendants(form).OfType<ViewElement>().Single(t => t.Element == provider.Elements[1]);
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tile, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                Assert.Equal(new[] { provider.Elements[1] }, selection.SelectedElements);

                List<IElement> removed = null;
                view.RemoveElementsRequested += list => removed = list;
                Descendants(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripButton>()).Single(b => b.Text == "Remove").PerformClick();
                Assert.Equal(new[] { provider.Elements[1] }, removed);
            }
        }
    }
}
