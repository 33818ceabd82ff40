using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace GenicamKit.UI.Tools
{
    /// <summary>
    /// Asks for one IPv4 address; IPAddress holds it in host order (192.168.0.1 is 0xC0A80001).
    /// </summary>
    internal class InputIpDialog : Form
    {
        protected readonly TableLayoutPanel table;
        protected readonly TextBox txAddress = new TextBox { Width = 200 };

        public InputIpDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            Controls.Add(table);
            AddRow(Translator.Tr("IP Address"), txAddress);
            var btOk = new Button { Text = Translator.Tr("OK") };
            var btCancel = new Button { Text = Translator.Tr("Cancel"), DialogResult = DialogResult.Cancel };
            btOk.Click += (s, e) => OnAccept();
            AcceptButton = btOk;
            CancelButton = btCancel;
        }

        /// <summary>
        /// The buttons go below the rows that derived dialogs add.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            table.Controls.Add((Button)AcceptButton);
            table.Controls.Add((Button)CancelButton);
            base.OnLoad(e);
        }

        protected void AddRow(string label, Control control)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }

        public uint IPAddress { get; private set; }

        /// <summary>
        /// Parses dotted IPv4 text to a host-order number; false for anything else.
        /// </summary>
        protected static bool TryParseIp(string text, out uint value)
        {
            value = 0;
            if (!System.Net.IPAddress.TryParse(text, out System.Net.IPAddress address) || address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork || text.Count(c => c == '.') != 3)
                return false;
            value = address.GetAddressBytes().Aggregate(0u, (ip, b) => (ip << 8) | b);
            return true;
        }

        protected virtual void OnAccept()
        {
            if (!TryParseIp(txAddress.Text.Trim(), out uint ip))
            {
                MessageBox.Show(this, Translator.Tr("Invalid IP address."), Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            IPAddress = ip;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
