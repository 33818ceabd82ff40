/*
 * Base control for numeric editors: a text box with an optional unit label, plus and minus step
 * buttons, and a Save button. Subclasses call Init with the range, unit, decimal places and
 * optionally a value, then set Increment, ReadOnly and PreserveIncrement, and implement OnSave to
 * write to their node. Key presses are limited to digits, a leading minus for negative ranges, and
 * one decimal separator when precision allows; any text change enables Save. Saving parses the
 * text and puts a value outside the range or off the increment grid back into the box with a beep.
 * Otherwise it calls OnSave and records the value for Escape.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

namespace GenicamKit.UI.Tools.GenApiEditors
{
    internal abstract partial class ValueEdit : UserControl
    {
        #region Private Members

        private bool hasIncrement;
        /// <summary>
        /// The default range is the full decimal range until Init narrows it.
        /// </summary>
        private Decimal min = Decimal.MinValue;
        private Decimal max = Decimal.MaxValue;
        private bool isWriteable = true;
        /// <summary>
        /// Last value set by Init or a step, or saved; Escape restores it.
        /// </summary>
        private Decimal originalValue;
        Decimal increment;
        bool preserveIncrement;
        int precision;

        #endregion

        public ValueEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Right-aligns the unit label 20 pixels from the edge and widens the text box up to it, or
        /// to the width minus 40 when there is no unit. The plus and minus buttons are hidden once
        /// the control is too narrow for Save to clear them.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            int vw;
            if (lbUnit.Visible)
            {
                lbUnit.Left = this.ClientRectangle.Right - 20 - lbUnit.Width;
                vw = lbUnit.Left - textValue.Left - lbUnit.Margin.Left;
            }
            else
                vw = this.ClientRectangle.Width - 40;
            if (vw > 0)
                textValue.Width = vw;
            bool showPlusMinus = btSave.Left-2 > btMinus.Right;
            if (btPlus.Visible != showPlusMinus)
            {
                btPlus.Visible = showPlusMinus;
                btMinus.Visible = showPlusMinus;
            }
        }

        protected abstract void OnSave(Decimal value);

        /// <summary>
        /// Reading returns 0 for text that won't parse. Writing clamps to min and max, records the
        /// result for Escape and shows it, which raises TextChanged.
        /// </summary>
        protected Decimal Value
        {
            get
            {
                Decimal value;
                if (!Decimal.TryParse(textValue.Text, out value))
                    value = 0;
                return value;
            }
            set
            {
                originalValue = Math.Max(Math.Min(value, max), min);
                textValue.Text = originalValue.ToString();
            }
        }

        protected void Init(Decimal min, Decimal max, String unit, int precision)
        {
            // Limits are rounded to the display precision. With 2 places, a range of 0.001 to
            // 9.999 becomes 0.00 to 10.00.
            this.min = Decimal.Round(min, precision);
            this.max = Decimal.Round(max, precision);
            this.precision = precision;
            if (String.IsNullOrEmpty(unit))
            {
                lbUnit.Text = String.Empty;
                lbUnit.Visible = false;
            }
            else
            {
                lbUnit.Text = unit;
                lbUnit.Visible = true;
            }
            // Without a value the field starts empty, and Save follows writability.
            btSave.Enabled = isWriteable;
        }

        protected void Init(Decimal value, Decimal min, Decimal max, String unit, int precision)
        {
            Init(min, max, unit, precision);
            // The Value setter raises TextChanged, which enables Save, so Save is disabled again
            // afterwards and a freshly loaded value is not treated as pending.
            Value = Decimal.Round(value, precision);
            btSave.Enabled = false;
        }

        protected decimal Increment
        {
            get { return increment; }
            set
            {
                increment = value;
                // A zero increment turns stepping off.
                hasIncrement = (value != Decimal.Zero);
                btPlus.Enabled = hasIncrement;
                btMinus.Enabled = hasIncrement;
            }
        }

        protected bool PreserveIncrement
        {
            get { return preserveIncrement; }
            set { preserveIncrement = value; }
        }

        protected bool ReadOnly
        {
            get { return !isWriteable; }
            set
            {
                isWriteable = !value;
                textValue.ReadOnly = value;
                // Plus and minus need both an increment and writability, so Increment must be set
                // before ReadOnly for the buttons to end up correct.
                btPlus.Enabled = hasIncrement & !value;
                btMinus.Enabled = hasIncrement & !value;
                btSave.Enabled = !value;
            }
        }

        void btPlus_Click(object sender, EventArgs e)
        {
            if (!hasIncrement)
                return;

            Decimal value = Value;
            // Steps only while below max, and the Value setter clamps the sum. With max 10,
            // increment 4 and value 8, the text becomes 10, and the result is saved at once.
            if (value < max)
            {
                Value = value + increment;
                btSave_Click(sender, e);
            }
        }

        void btMinus_Click(object sender, EventArgs e)
        {
            if (!hasIncrement)
                return;

            Decimal value = Value;
            // Steps down only while above min, clamps to min, then saves.
            if (value > min)
            {
                Value = value - increment;
                btSave_Click(sender, e);
            }
        }

        private void textValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter => Save value and exit
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                if (btSave.Enabled)
                    btSave_Click(sender, EventArgs.Empty);
                return;
            }

            // Escape => Exit without changing the current value
            if (e.KeyChar == 27)
            {
                textValue.Text = originalValue.ToString();
                btSave.Enabled = false;
                e.Handled = true;
                return;
            }

            // Minus sign
            if (e.KeyChar == '-')
            {
                // only for negative ranges, only at position zero and only once
                if (min >= 0
                    || textValue.SelectionStart != 0
                    || (textValue.Text.Length > 0 && textValue.Text[0] == '-'
                        && textValue.SelectionLength < 1))
                {
                    e.Handled = true;
                    return;
                }
            }
            // Decimal point/comma
            else if (e.KeyChar == '.' || e.KeyChar == ',')
            {
                // The culture's decimal separator replaces the typed dot or comma, so the text
                // matches what Decimal.TryParse expects in the current culture.
                char specCh = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
                // only when precision is set
                // and only one decimal separator
                if (precision > 0
                        && !TextBoxContainsNotSelected(textValue, specCh))
                {
                    e.KeyChar = specCh;
                    return;
                }
                e.Handled = true;
                return;
            }
            // if not a number or control key.
            else if (!(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        private void ValueTextError()
        {
            textValue.Select();
            textValue.SelectAll();
            System.Media.SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Saves only a pending edit on a writeable control; editors call this from BeforeClose.
        /// </summary>
        protected void ForceSave()
        {
            if (isWriteable && btSave.Enabled)
                btSave_Click(null, EventArgs.Empty);
        }

        void btSave_Click(object sender, EventArgs e)
        {
            if (!isWriteable)
            {
                btSave.Enabled = false;
                return;
            }

            Decimal x;
            if (!Decimal.TryParse(textValue.Text, out x))
            {
                ValueTextError();
                return;
            }
            // Out-of-range input is replaced by the limit it broke and is not saved, so the user
            // must save again.
            if (x < min)
            {
                textValue.Text = min.ToString();
                ValueTextError();
                return;
            }
            if (x > max)
            {
                textValue.Text = max.ToString();
                ValueTextError();
                return;
            }
            if (preserveIncrement)
            {
                // Snaps down to the grid min + k * increment. With min 1, increment 4 and input
                // 10, rest is 2 and y is 9, so 9 is shown instead of saving.
                Decimal rest = Decimal.Truncate((x - min) / increment);
                Decimal y = ((Int64)rest) * increment + min;
                if (x != y)
                {
                    textValue.Text = y.ToString();
                    ValueTextError();
                    return;
                }
            }
            try
            {
                OnSave(x);
                // This is recorded only if OnSave does not throw; on failure Save stays enabled.
                this.originalValue = x;
                btSave.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Value save error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void textValue_TextChanged(object sender, EventArgs e)
        {
            // Any change enables Save on writeable controls only.
            if (btSave.Enabled != isWriteable)
                btSave.Enabled = isWriteable;
        }

        /// <summary>
        /// Returns true if the given character is in the text of the text box 
        /// but not in the selected region.
        /// </summary>
        private static bool TextBoxContainsNotSelected(TextBox textBox, char ch)
        {
            int chidx;
            int end;
            int start = textBox.SelectionStart;
            int selectend = start + textBox.SelectionLength;
            string s = textBox.Text;
            end = s.Length;
            chidx = 0;
            // Returns at the first match outside the range from start up to selectend. With text
            // 1.5 and the dot selected, the result is false, so a typed separator may replace the
            // selected one.
            while (chidx < end)
            {
                if (s[chidx] == ch)
                {
                    if (chidx < start || chidx >= selectend)
                        return true;
                }
                chidx++;
            }
            return false;
        }
    }
}
