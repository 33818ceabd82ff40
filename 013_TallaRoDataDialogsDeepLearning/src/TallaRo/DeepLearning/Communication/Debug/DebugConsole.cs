/*
 * Form that shows the recorded debug events as a tree and copies one event's text to the
 * clipboard. Refresh rebuilds the tree from DebugMonitor while holding its lock; the Copy menu
 * item reads the text stored in the selected node.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TallaRo.DeepLearning.Communication.Debug
{
    /// <summary>
    /// A debug console useful for viewing the messages sent and received by the plugin.
    /// </summary>
    public partial class DebugConsole : Form
    {
        public DebugConsole()
        {
            InitializeComponent();
        }

        private void refresh_Click(object sender, EventArgs e)
        {
            // Full rebuild on each click, so the tree reflects the monitor's list at that moment.
            tree.Nodes.Clear();
            // Events is a live read-only view, so the lock must be held for the whole loop;
            // otherwise RecordEvent could change the list mid-enumeration.
            DebugMonitor.Lock();
            foreach (var ent in DebugMonitor.Events)
            {
                var node = new TreeNode();
                node.Text = $"{ent.Time} {ent.Event.Short}";
                node.ForeColor = ent.Event.Color;
                node.Tag = ent.Event.Pretty;
                tree.Nodes.Add(node);
                foreach (var c in ent.Event.Children)
                {
                    var cnode = new TreeNode();
                    cnode.Text = c;
                    // Child nodes carry the whole event's text too, so Copy on any JSON line
                    // copies the entire event.
                    cnode.Tag = ent.Event.Pretty;
                    cnode.ForeColor = ent.Event.Color;
                    node.Nodes.Add(cnode);
                }
            }
            DebugMonitor.UnLock();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode selected = tree.SelectedNode;
            // Nothing is copied when no node is selected.
            if (selected == null) { return; }
            Clipboard.SetText(selected.Tag as string);
        }
    }

}
