using System;
using System.Linq;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning.SampleEditor
{
    /// <summary>
    /// The strip of the editor's steps (crumbs); the checked one is the current tab.
    /// </summary>
    public class BreadcrumbToolStrip : ToolStrip
    {
        public event Action<Tab> TabChanged;

        public void AddCrumbs(params Crumb[] crumbs)
        {
            foreach (var crumb in crumbs)
            {
                if (Items.Count > 0)
                {
                    Items.Add(new ToolStripLabel(">"));
                }
                var button = new ToolStripButton(crumb.Name, crumb.Icon) { Tag = crumb.Tab };
                button.Click += (s, e) => ChangeTab(crumb.Tab);
                Items.Add(button);
            }
        }

        /// <summary>
        /// Checks the crumb of the tab and tells the editor.
        /// </summary>
        public void ChangeTab(Tab tab)
        {
            foreach (var button in Items.OfType<ToolStripButton>())
            {
                button.Checked = (Tab)button.Tag == tab;
            }
            TabChanged?.Invoke(tab);
        }
    }
}
