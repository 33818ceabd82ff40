using System.Drawing;

namespace TallaRo.Data.Dialogs.DeepLearning.SampleEditor
{
    /// <summary>
    /// One step of the editor's breadcrumbs: its caption, icon and the tab it opens.
    /// </summary>
    public class Crumb
    {
        public Crumb(string name, Image icon, Tab tab)
        {
            Name = name;
            Icon = icon;
            Tab = tab;
        }

        public string Name { get; }

        public Image Icon { get; }

        public Tab Tab { get; }
    }
}
