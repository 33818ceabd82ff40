/*
 * Maintains a context menu that lists training classes, puts a check mark on the current one and
 * raises ClassSelected with the clicked item's class. UpdateContent rebuilds the items from
 * scratch after disposing the old items' images. Dispose does the same image cleanup but leaves
 * the items in place and does not dispose the menu itself.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using WelreVio.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ContextMenuStrip = WelreVio.Controls.ContextMenuStrip;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    class ClassesMenu : IDisposable
    {
        public event Action<TrainingClass> ClassSelected;

        public ContextMenuStrip Menu => classesMenu;

        readonly ContextMenuStrip classesMenu = new ContextMenuStrip();

        public ClassesMenu()
        {
            classesMenu.ShowImageMargin = true;
            classesMenu.ShowCheckMargin = true;
        }

        public void Dispose()
        {
            foreach (ToolStripItem item in classesMenu.Items)
            {
                item.Image?.Dispose();
                item.Image = null;
            }
        }

        /// <summary>
        /// An item is checked when its class compares equal with ==, so a null selectedClass leaves
        /// items with non-null classes unchecked.
        /// </summary>
        public void UpdateContent(TrainingClass selectedClass, List<TrainingClass> classes)
        {
            foreach (ToolStripItem item in classesMenu.Items)
            {
                item.Image?.Dispose();
                item.Image = null;
            }
            classesMenu.Items.Clear();
            foreach (TrainingClass c in classes)
            {
                ClassStripMenuItem item = new ClassStripMenuItem(c);
                item.Checked = c == selectedClass;
                item.Click += OnClassSelected;
                classesMenu.Items.Add(item);
            }
        }

        /// <summary>
        /// Clicks from senders that are not ClassStripMenuItem, and items whose Class is null, are
        /// ignored, so subscribers never receive null.
        /// </summary>
        private void OnClassSelected(object sender, EventArgs args)
        {
            var clickedItem = sender as ClassStripMenuItem;
            if (clickedItem == null)
            {
                return;
            }

            var selectedClass = clickedItem.Class;
            if (selectedClass == null)
            {
                return;
            }
            ClassSelected?.Invoke(selectedClass);
        }
    }
}
