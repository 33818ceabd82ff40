/*
 * Adapts a floating-point node to the shared numeric editor. LoadNode converts the node's range,
 * value and increment to decimal and passes them, with the unit and display precision, to the base
 * Init. The base calls OnSave once an entry passes its checks, and OnSave writes the value back as
 * a double between BeforeValueChange and ValueChanged. BeforeClose commits any pending edit
 * through ForceSave.
 */
using System;
using Genicam;

namespace GenicamKit.UI.Tools.GenApiEditors
{
    internal class FloatEdit : ValueEdit, IEditor
    {
        #region Private Members

        private FloatNode node;

        #endregion

        #region IEditor Members

        public event EventHandler ValueChanged;

        public event EventHandler BeforeValueChange;

        public Node Node
        {
            get { return node; }
        }

        /// <summary>
        /// Clamps a double to the decimal range, because an explicit conversion of a larger value
        /// throws OverflowException. For example, 1e30 becomes Decimal.MaxValue.
        /// </summary>
        private decimal ToDecimalSaturate(Double value)
        {
            if (value <= (Double)Decimal.MinValue)
                return Decimal.MinValue;

            if (value >= (Double)Decimal.MaxValue)
                return Decimal.MaxValue;

            return (Decimal)value;
        }

        public void LoadNode(Node n)
        {
            node = (FloatNode)n;
            // With no increment the value is zero, which leaves the plus and minus buttons
            // disabled.
            Increment = node.HasInc() ? (Decimal)node.GetInc() : Decimal.Zero;
            // This is set after Increment because the ReadOnly setter enables plus and minus from
            // the increment state.
            ReadOnly = !node.IsWriteable();

            Decimal min = ToDecimalSaturate(node.GetMin());
            Decimal max = ToDecimalSaturate(node.GetMax());

            // When the node cannot be read, only the range is set. The text stays empty and the
            // save button follows writability.
            if (node.IsReadable())
                Init(ToDecimalSaturate(node.GetValue()), min, max, node.GetUnit(), node.GetDisplayPrecision());
            else
                Init(min, max, node.GetUnit(), node.GetDisplayPrecision());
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
                // The base class has already checked the value against min and max before calling
                // this.
                node.SetValue((Double)value);
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }
    }
}
