/*
 * Edits a string node in a text box with a Save button. LoadNode shows the current value, limits
 * the length to the node's maximum, and makes the box read-only for non-writeable nodes. After
 * that, any text change enables Save if the node is writeable. Save, Enter or BeforeClose write
 * the whole text unchanged between BeforeValueChange and ValueChanged, and Escape restores the
 * last saved text.
 */
using System;
using System.Windows.Forms;
using Genicam;

namespace GenicamKit.UI.Tools.GenApiEditors
{
    internal partial class StringEdit : UserControl, IEditor
    {
        #region Private Members

        private StringNode node;
        /// <summary>
        /// Last value read or saved. It stays empty when the node cannot be read, and Escape puts
        /// it back into the box.
        /// </summary>
        private String originalValue = String.Empty;
        private bool isWriteable;

        #endregion

        #region IEditor Members

        public event EventHandler ValueChanged;

        public event EventHandler BeforeValueChange;

        public StringEdit()
        {
            InitializeComponent();
        }

        public Node Node
        {
            get { return node; }
        }

        public void LoadNode(Node n)
        {
            node = (StringNode)n;
            // The node's maximum becomes the text box limit, so longer input cannot be typed.
            textBox.MaxLength = node.GetMaxLength();

            originalValue = String.Empty;
            if (node.IsReadable())
                originalValue = node.GetValue();
            textBox.Text = originalValue;

            if (!node.IsWriteable())
            {
                // A non-writeable node keeps the box enabled but read-only, and isWriteable stops
                // TextChanged from enabling Save.
                textBox.Enabled = true;
                textBox.ReadOnly = true;
                isWriteable = false;
            }
            else
            {
                textBox.Enabled = true;
                textBox.ReadOnly = false;
                isWriteable = true;
            }
            // This comes last so the TextChanged raised by the Text assignment above does not
            // leave Save enabled.
            btSave.Enabled = false;
        }

        public void BeforeClose()
        {
            if (btSave.Enabled)
                btSave_Click(null, EventArgs.Empty);
        }

        #endregion

        private void btSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (node != null && node.IsWriteable())
                {
                    if (BeforeValueChange != null)
                        BeforeValueChange(this, EventArgs.Empty);
                    node.SetValue(textBox.Text);
                    // This is updated only after SetValue succeeds. On an exception the message
                    // box reports it, and Save stays enabled for another try.
                    originalValue = textBox.Text;
                    btSave.Enabled = false;
                    if (ValueChanged != null)
                        ValueChanged(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Value save error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter saves a pending edit and is always marked handled.
            if (e.KeyChar == '\r')
            {
                if (btSave.Enabled)
                    btSave_Click(sender, EventArgs.Empty);
                e.Handled = true;
                return;
            }
            // Escape (27) restores the last saved text. Save is disabled after the Text assignment
            // because TextChanged re-enables it.
            if (e.KeyChar == 27)
            {
                textBox.Text = originalValue;
                btSave.Enabled = false;
                e.Handled = true;
                return;
            }
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // Any change enables Save for writeable nodes only.
            if (btSave.Enabled != this.isWriteable)
                btSave.Enabled = this.isWriteable;
        }
    }
}
