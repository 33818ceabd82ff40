/*
 * Lets the user pick a value for an enumeration node from a drop-down list, and writes the choice
 * to the node as soon as the selection changes. LoadNode fills the list with the node's available
 * entries and preselects the one that matches the current value. The selection handler compares
 * each new pick with the last known value and raises BeforeValueChange before the write and
 * ValueChanged after it. Because writes happen on selection, BeforeClose has nothing to flush.
 */
using System;
using System.Windows.Forms;
using Genicam;

namespace GenicamKit.UI.Tools.GenApiEditors
{
    internal partial class EnumerationEdit : UserControl, IEditor
    {
        #region Private Members

        private EnumerationNode enumeration;
        /// <summary>
        /// Last value read from or written to the node. It is null when the node was not readable,
        /// so no entry compares equal to it and nothing is preselected.
        /// </summary>
        private Int64? originalValue;

        #endregion

        #region IEditor Members

        public event EventHandler ValueChanged;

        public event EventHandler BeforeValueChange;

        public EnumerationEdit()
        {
            InitializeComponent();
        }

        public Node Node
        {
            get { return enumeration; }
        }

        public void LoadNode(Node node)
        {
            enumeration = (EnumerationNode)node;
            comboBox.Items.Clear();
            // This is set before the list is filled. Selecting the matching entry below raises
            // SelectedIndexChanged, and the handler then skips the write because the entry's value
            // equals this one.
            originalValue = (enumeration.IsReadable()) ? enumeration.GetIntValue() : null;
            foreach (EnumerationNode.Entry entry in enumeration.GetAvailableEntries())
            {
                int index = comboBox.Items.Add(entry);
                if (entry.Value == originalValue)
                    comboBox.SelectedIndex = index;
            }
            // A read-only node still shows its entries, but the selection cannot be changed.
            comboBox.Enabled = enumeration.IsWriteable();
        }

        public void BeforeClose()
        {
            // Nothing to do, the value is saved directly when the selection changes.
        }

        #endregion

        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnumerationNode.Entry entry = comboBox.SelectedItem as EnumerationNode.Entry;
            if (enumeration == null || entry == null)
                return;

            try
            {
                // Reselecting the entry the node already holds does not write. This includes the
                // preselection made in LoadNode.
                if (enumeration.IsWriteable() && entry.Value != originalValue)
                {
                    if (BeforeValueChange != null)
                        BeforeValueChange(this, EventArgs.Empty);
                    enumeration.SetIntValue(entry.Value);
                    // This is recorded only after SetValue succeeds. If SetValue throws, the old
                    // value stays and the message box below reports the error.
                    originalValue = entry.Value;
                    if (ValueChanged != null)
                        ValueChanged(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Value save error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
