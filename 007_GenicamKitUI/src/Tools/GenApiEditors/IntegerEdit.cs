/*
 * Adapts an integer node to the shared numeric editor with zero decimal places, so only whole
 * numbers can be typed. LoadNode passes the increment, writability, range and current value to the
 * base. OnSave writes the checked value back as a long between BeforeValueChange and ValueChanged.
 */
using System;
using Genicam;

namespace GenicamKit.UI.Tools.GenApiEditors
{
    internal class IntegerEdit : ValueEdit, IEditor
    {
        #region Private Members

        private IntegerNode node;

        #endregion

        #region IEditor Members

        public event EventHandler ValueChanged;

        public event EventHandler BeforeValueChange;

        public Node Node
        {
            get { return node; }
        }

        public void LoadNode(Node n)
        {
            node = (IntegerNode)n;
            Increment = node.GetInc();
            // ReadOnly comes after Increment so the plus and minus buttons are set from the node's
            // increment.
            ReadOnly = !node.IsWriteable();

            long min = node.GetMin();
            long max = node.GetMax();

            if (node.IsReadable())
                Init(node.GetValue(), min, max, node.GetUnit(), 0);
            else
                Init(min, max, node.GetUnit(), 0);

            // When the node has a minimum and an increment above one, the base save rejects values
            // off the grid min + k * increment. For min 0 and increment 4, entering 10 is replaced
            // by 8.
            PreserveIncrement = node.HasMin() && (Increment > Decimal.One);
        }

        public void BeforeClose()
        {
            ForceSave();
        }

        #endregion

        protected override void OnSave(Decimal value)
        {
            if (node != null && node.IsWriteable())
            {
                if (BeforeValueChange != null)
                    BeforeValueChange(this, EventArgs.Empty);
                node.SetValue((long)value);
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }
    }
}
