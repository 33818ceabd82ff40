/*
 * Edits an integer node as text in one of three formats, chosen from the node's representation:
 * dotted decimal for IPv4, colon-separated hex octets for MAC, and plain hexadecimal otherwise.
 * LoadNode picks the format, label and length limit, shows the current value and sets editability.
 * Key presses are filtered per format, and delimiters are inserted or normalised as the user
 * types. Any text change enables Save on a writeable node. Save, Enter or BeforeClose parse the
 * text, replace an out-of-range value with the nearest limit, and write an in-range value between
 * BeforeValueChange and ValueChanged. Escape restores the last saved value.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Media;
using Genicam;
using System.Globalization;

namespace GenicamKit.UI.Tools.GenApiEditors
{
    internal partial class IntegerHexEdit : UserControl, IEditor
    {
        #region Private Members

        private IntegerNode node;
        /// <summary>
        /// Last value read or written; Escape restores this text. It is 0 when the node could not
        /// be read.
        /// </summary>
        private Int64 originalValue;
        /// <summary>
        /// Copied from the node in LoadNode. The TextChanged handler uses it to decide whether Save
        /// may be enabled.
        /// </summary>
        private bool isWriteable;
        /// <summary>
        /// Selects the formatting, parsing and key filtering; LoadNode sets it from the node.
        /// </summary>
        private IntegerRepresentation representation = IntegerRepresentation.HexNumber;

        #endregion

        public event EventHandler ValueChanged;

        public event EventHandler BeforeValueChange;

        public IntegerHexEdit()
        {
            InitializeComponent();
            textValue.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 7.8f, System.Drawing.FontStyle.Regular);
        }

        #region IEditor Members

        public Node Node
        {
            get { return node; }
        }

        public void LoadNode(Node n)
        {
            node = (IntegerNode)n;

            representation = node.GetRepresentation();
            switch (representation)
            {
                case IntegerRepresentation.IPV4Address:
                    lbHexPrefix.Text = "IP:";
                    // 15 characters fit the longest dotted form, 255.255.255.255. The MAC limit of
                    // 17 fits six pairs and five colons, and 16 fits a 64-bit value in hex.
                    textValue.MaxLength = 15;
                    break;
                case IntegerRepresentation.MACAddress:
                    lbHexPrefix.Text = "MAC:";
                    textValue.MaxLength = 17;
                    break;
                default:
                    lbHexPrefix.Text = "Hex:";
                    textValue.MaxLength = 16;
                    break;
            }

            if (node.IsReadable())
            {
                originalValue = node.GetValue();
                textValue.Text = ValueToString(originalValue);
            }
            else
            {
                originalValue = 0;
                textValue.Text = String.Empty;
            }

            if (!node.IsWriteable())
            {
                textValue.Enabled = false;
                textValue.ReadOnly = true;
                isWriteable = false;
            }
            else
            {
                textValue.Enabled = true;
                textValue.ReadOnly = false;
                isWriteable = true;
            }
            // This must stay last. Each Text assignment above raises TextChanged, which enables
            // Save on a writeable node, so without this a freshly loaded value would look pending.
            btSave.Enabled = false;
        }

        public void BeforeClose()
        {
            // Commits a pending edit with the same parsing and range checks as the button.
            if (btSave.Enabled)
                btSave_Click(null, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Formats the low 32 bits as four decimal octets, most significant first. For example,
        /// 0x0A000001 gives 10.0.0.1.
        /// </summary>
        private static string ValueToIP(Int64 value)
        {
            int o1 = (int)((value >> 24) & 0xFF);
            int o2 = (int)((value >> 16) & 0xFF);
            int o3 = (int)((value >> 8) & 0xFF);
            int o4 = (int)(value & 0xFF);
            return string.Format("{0}.{1}.{2}.{3}", o1, o2, o3, o4);
        }

        /// <summary>
        /// Formats the low 48 bits as six two-digit uppercase hex octets. For example,
        /// 0x0012AB34CD56 gives 00:12:AB:34:CD:56.
        /// </summary>
        private string ValueToMAC(Int64 value)
        {
            int o1 = (int)((value >> 40) & 0xFF);
            int o2 = (int)((value >> 32) & 0xFF);
            int o3 = (int)((value >> 24) & 0xFF);
            int o4 = (int)((value >> 16) & 0xFF);
            int o5 = (int)((value >> 8) & 0xFF);
            int o6 = (int)(value & 0xFF);
            return string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", o1, o2, o3, o4, o5, o6);
        }

        private bool TryParseOctets(string text, int numOctets, char[] delimiters, NumberStyles octetStyle, out Int64 value)
        {
            value = 0;
            if (string.IsNullOrWhiteSpace(text))
                return false;
            string[] strOctets = text.Split(delimiters);
            if (strOctets == null || strOctets.Length != numOctets)
                return false;
            for (int i=0; i<numOctets; i++)
            {
                int octet;
                if (!int.TryParse(strOctets[i], octetStyle, CultureInfo.InvariantCulture, out octet))
                    return false;
                if ((octet < 0) || (octet > 0xFF))
                    return false;
                value = (value << 8) | octet;
            }
            return true;
        }

        private string ValueToString(Int64 value)
        {
            switch (representation)
            {
                case IntegerRepresentation.IPV4Address:
                    return ValueToIP(value);
                case IntegerRepresentation.MACAddress:
                    return ValueToMAC(value);
                default:
                    // Uppercase hex with no prefix or padding; 255 gives FF.
                    return value.ToString("X");
            }
        }

        private bool TryParseValue(string text, out Int64 value)
        {
            switch (representation)
            {
                case IntegerRepresentation.IPV4Address:
                    // IPv4 octets are decimal and may have spaces around them. MAC octets are hex
                    // and may be separated by a colon, dash or slash.
                    return TryParseOctets(text, 4, new char[] { '.' }, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, out value);
                case IntegerRepresentation.MACAddress:
                    return TryParseOctets(text, 6, new char[] { ':', '-', '/' }, NumberStyles.HexNumber, out value);
                default:
                    // Plain hex is parsed from the text box with NumberStyles.HexNumber, which
                    // accepts neither a sign nor a 0x prefix.
                    return Int64.TryParse(textValue.Text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            }
        }

        /// <summary>
        /// Reports rejected input by selecting the whole text, so the next keystroke replaces it,
        /// and by playing the system beep.
        /// </summary>
        private void ValueTextError()
        {
            textValue.Select();
            textValue.SelectAll();
            SystemSounds.Beep.Play();
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (node == null || !node.IsWriteable())
                    return;
                Int64 x;
                if (!TryParseValue(textValue.Text, out x))
                {
                    ValueTextError();
                    return;
                }

                long min = node.GetMin();
                long max = node.GetMax();
                // Out-of-range input is not clamped and saved. The text is replaced by the limit
                // it broke, and the user must save again; the TextChanged this raises allows that.
                if (x < min)
                {
                    textValue.Text = ValueToString(min);
                    ValueTextError();
                    return;
                }
                else if (x > max)
                {
                    textValue.Text = ValueToString(max);
                    ValueTextError();
                    return;
                }

                // Listeners get BeforeValueChange only after the value has parsed and passed the
                // range check.
                if (BeforeValueChange != null)
                    BeforeValueChange(this, EventArgs.Empty);

                node.SetValue(x);
                // This is updated only after SetValue succeeds, so after a failed write Escape
                // still restores the previous value.
                originalValue = x;
                btSave.Enabled = false;

                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Value save error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Accepts digits and the letters a to f in either case.
        /// </summary>
        private bool IsHexChar(char c)
        {
            return char.IsDigit(c) || ((c >= 'a') && (c <= 'f')) || ((c >= 'A') && (c <= 'F'));
        }

        /// <summary>
        /// Inserts the delimiter at the caret before a typed character lands there. This happens
        /// only when no text is selected, the caret is at least octetSize characters in, the text
        /// is shorter than MaxLength, and none of the octetSize characters before the caret is
        /// already a delimiter. For a MAC, typing C after AB makes the text AB: with the caret
        /// after the colon, and the C then follows it.
        /// </summary>
        private void CheckDelimiterInsert(char delimiter, int octetSize)
        {
            if (textValue.SelectionLength != 0)
                return;
            int pos = textValue.SelectionStart;
            string text = textValue.Text;
            // Requiring pos >= octetSize also keeps the backward scan below from indexing before
            // the start of the text.
            if ((pos < octetSize) || (text.Length < pos) || (text.Length >= textValue.MaxLength) || (pos >= textValue.MaxLength))
                return;
            for (int i=0; i<octetSize; i++)
            {
                if (text[pos-1-i] == delimiter)
                    return;
            }
            textValue.Text = text.Insert(pos, delimiter.ToString());
            textValue.SelectionStart = pos+1;
        }

        private bool TestKeyPressIP(KeyPressEventArgs e)
        {
            // Any of these separators is turned into a dot, except at the start or directly after
            // another dot.
            if (e.KeyChar == '.' || e.KeyChar == ',' || e.KeyChar == ';' || e.KeyChar == ':' || e.KeyChar == '/')
            {
                if ((textValue.SelectionStart < 1) || (textValue.Text[textValue.SelectionStart-1] == '.'))
                    return false;
                e.KeyChar = '.';
                return true;
            }
            // Only decimal digits are accepted within an octet, and a dot is inserted after three
            // digits in a row.
            if (char.IsDigit(e.KeyChar))
            {
                CheckDelimiterInsert('.', 3);
                return true;
            }
            return false;
        }

        private bool TestKeyPressMAC(KeyPressEventArgs e)
        {
            // Same rules as the IP case, with a colon as the delimiter, the dash also accepted,
            // and hex digits split automatically every two characters.
            if (e.KeyChar == '.' || e.KeyChar == ',' || e.KeyChar == ';' || e.KeyChar == ':' || e.KeyChar == '/' || e.KeyChar == '-')
            {
                if ((textValue.SelectionStart < 1) || (textValue.Text[textValue.SelectionStart - 1] == ':'))
                    return false;
                e.KeyChar = ':';
                return true;
            }
            if (IsHexChar(e.KeyChar))
            {
                CheckDelimiterInsert(':', 2);
                return true;
            }
            return false;
        }

        private void textValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter saves only when an edit is pending, and is marked handled either way.
            if (e.KeyChar == '\r')
            {
                if (btSave.Enabled)
                    btSave_Click(sender, EventArgs.Empty);
                e.Handled = true;
                return;
            }

            // Escape (27) restores the last saved value. Save is disabled after the Text
            // assignment because TextChanged would otherwise leave it enabled.
            if (e.KeyChar == 27)
            {
                textValue.Text = ValueToString(originalValue);
                btSave.Enabled = false;
                e.Handled = true;
                return;
            }

            // Control characters such as backspace pass unfiltered. Any other rejected key is
            // dropped by setting Handled.
            if (!char.IsControl(e.KeyChar))
            {
                bool valid;
                switch (representation)
                {
                    case IntegerRepresentation.IPV4Address:
                        valid = TestKeyPressIP(e);
                        break;
                    case IntegerRepresentation.MACAddress:
                        valid = TestKeyPressMAC(e);
                        break;
                    default:
                        valid = IsHexChar(e.KeyChar);
                        break;
                }
                if (!valid)
                    e.Handled = true;
            }
        }

        private void textValue_TextChanged(object sender, EventArgs e)
        {
            // Any edit, including one made by code, enables Save on a writeable node and never on
            // a read-only one.
            if (btSave.Enabled != isWriteable)
                btSave.Enabled = isWriteable;
        }
    }
}
