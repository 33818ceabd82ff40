using System.Collections.Generic;
using System.Linq;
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

        static IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));

        [Fact]
        public void ChoosingAClassFilterListsOnlyThatClass()
        {
            var bad = new TrainingClass("Bad", System.Drawing.Color.Red);
            var provider = new Provider();
            for (int i = 0; i < 5; i++)
                provider.Elements.Add(new TrainingElement { FileName = "image" + i + ".png", ActualClass = i % 2 == 0 ? TrainingClass.TrueClass : bad });
            var selection = new SelectionManager(provider);
            var list = new ElementsPresenterControl_DL { SelectionManager = selection, Classes = new List<TrainingClass> { TrainingClass.TrueClass, bad } };
            list.Mode = TrainingMode.Classification;
            list.ElementFactory = new ElementsPresenterControl_DL.DeepLearningViewElementFactory { TrainingMode = TrainingMode.Classification };
            list.ChangeFilterRequested += f => { selection.SetFilter(f); list.UpdateContents(); };
            list.Filters.Add(new FilterComboBoxItem("All", null));
            list.Filters.Add(new ElementsPresenterControl_DL.FilterComboBoxItem_DL("Bad", e => e.ActualClass == bad));
            list.UpdateContents();
            Assert.Equal(5, Descendants(list).OfType<ViewElement>().Count());

            Descendants(list).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripComboBox>()).Single().SelectedIndex = 1;
            Assert.Equal(new[] { "image1.png", "image3.png" }, Descendants(list).OfType<ViewElement>().Select(t => ((TrainingElement)t.Element).FileName));
        }
    }
}
