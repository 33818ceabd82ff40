using System;
using System.Drawing;
using System.Windows.Forms;
using GenicamKit.UI.Tools.GenApiEditors;
using ZENLEVIO.Common;

namespace GenicamKit.UI.Tools
{
    /// <summary>
    /// Shows a GenApi node set as a tree of its categories and features, with the value editor of
    /// the selected feature. In selection mode OK returns the selected feature's name.
    /// </summary>
    internal class GenicamTree : Form
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly Panel editorPanel = new Panel { Dock = DockStyle.Bottom, Height = 118, Padding = new Padding(4) };
        private readonly Label lbDescription = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
        private readonly Button btOk = new Button { DialogResult = DialogResult.OK };
        private readonly Button btClose = new Button { DialogResult = DialogResult.Cancel };
        private GenNodeSet nodeSet;
        private Control editor;

        public GenicamTree()
        {
            Text = Translator.Tr("GenICam settings");
            ClientSize = new Size(440, 420);
            MinimizeBox = false;
            btOk.Text = Translator.Tr("Select");
            btClose.Text = Translator.Tr("Close");
            buttons.Controls.Add(btClose);
            buttons.Controls.Add(btOk);
            editorPanel.Controls.Add(lbDescription);
            Controls.Add(tree);
            Controls.Add(editorPanel);
            Controls.Add(buttons);
            CancelButton = btClose;
            tree.AfterSelect += (s, e) => ShowEditor(e.Node.Tag as Node);
            SelectionMode = false;
        }

        public GenNodeSet GenicamNodeSet
        {
            get { return nodeSet; }
            set
            {
                nodeSet = value;
                tree.BeginUpdate();
                tree.Nodes.Clear();
                if (nodeSet != null && nodeSet.PeekNode("Root") is CategoryNode root)
                    AddFeatures(tree.Nodes, root);
                tree.ExpandAll();
                tree.EndUpdate();
                SelectParameter(SelectedParameterName);
            }
        }

        /// <summary>
        /// In selection mode the OK button returns SelectedParameterName to the caller.
        /// </summary>
        public bool SelectionMode
        {
            get { return btOk.Visible; }
            set
            {
                btOk.Visible = value;
                btClose.Text = value ? Translator.Tr("Cancel") : Translator.Tr("Close");
            }
        }

        public string SelectedParameterName { get; set; }

        private void AddFeatures(TreeNodeCollection parent, CategoryNode category)
        {
            foreach (string name in category.Elements)
            {
                Node node = nodeSet.PeekNode(name);
                if (node == null || !node.IsImplemented())
                    continue;
                TreeNode item = parent.Add(NodeText(node));
                item.Tag = node;
                if (node is CategoryNode subCategory)
                    AddFeatures(item.Nodes, subCategory);
            }
        }

        private static string NodeText(Node node)
        {
            if (node is CategoryNode || node is CommandNode || !node.IsReadable())
                return string.IsNullOrEmpty(node.DisplayName) ? node.Name : node.DisplayName;
            return string.Format("{0}: {1}", node.DisplayName, node.GetString());
        }

        private void SelectParameter(string name)
        {
            foreach (TreeNode item in All(tree.Nodes))
                if ((item.Tag as Node)?.Name == name)
                    tree.SelectedNode = item;
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in All(node.Nodes))
                    yield return child;
            }
        }

        private void RefreshValues()
        {
            foreach (TreeNode item in All(tree.Nodes))
                item.Text = NodeText((Node)item.Tag);
        }

        /// <summary>
        /// Picks the editor by node kind: integers shown as hex, IP or MAC get the hex editor.
        /// </summary>
        private void ShowEditor(Node node)
        {
            if (editor != null)
            {
                (editor as IEditor)?.BeforeClose();
                editorPanel.Controls.Remove(editor);
                editor.Dispose();
                editor = null;
            }
            SelectedParameterName = node?.Name;
            lbDescription.Text = node?.Description;
            if (node == null || !node.IsImplemented())
                return;
            if (node is IntegerNode integer)
                editor = integer.GetRepresentation() >= Genicam.IntegerRepresentation.HexNumber ? new IntegerHexEdit() : new IntegerEdit();
            else if (node is FloatNode)
                editor = new FloatEdit();
            else if (node is EnumerationNode)
                editor = new EnumerationEdit();
            else if (node is StringNode)
                editor = new StringEdit();
            else if (node is BooleanNode boolean)
            {
                var check = new CheckBox { Text = node.DisplayName, Checked = boolean.IsReadable() && boolean.GetValue(), Enabled = boolean.IsWriteable() };
                check.CheckedChanged += (s, e) => Save(() => boolean.SetValue(check.Checked));
                editor = check;
            }
            else if (node is CommandNode command)
            {
                var button = new Button { Text = Translator.Tr("Execute"), Enabled = command.IsWriteable() };
                button.Click += (s, e) => Save(command.Execute);
                editor = button;
            }
            if (editor == null)
                return;
            if (editor is IEditor valueEditor)
            {
                valueEditor.LoadNode(node);
                valueEditor.ValueChanged += (s, e) => RefreshValues();
            }
            editor.Dock = DockStyle.Top;
            editorPanel.Controls.Add(editor);
            editor.BringToFront();
        }

        private void Save(Action write)
        {
            try
            {
                write();
            }
            catch (GenException ex)
            {
                MessageBox.Show(this, ex.Message, Translator.Tr("Value save error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            RefreshValues();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            (editor as IEditor)?.BeforeClose();
            base.OnFormClosing(e);
        }
    }
}
