using System;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace GenicamKit.UI.Tools
{
    /// <summary>
    /// Sets up a device's network interface: the persistent IP configuration it takes after a
    /// reset, written through its GenApi nodes.
    /// </summary>
    internal class IpConfigTool : InputIpDialog
    {
        private readonly CheckBox chPersistent = new CheckBox { AutoSize = true };
        private readonly TextBox txMask = new TextBox { Width = 200 };
        private readonly TextBox txGateway = new TextBox { Width = 200 };

        public IpConfigTool()
        {
            AddRow(Translator.Tr("Use persistent IP"), chPersistent);
            AddRow(Translator.Tr("Subnet mask"), txMask);
            AddRow(Translator.Tr("Default gateway"), txGateway);
        }

        public string DeviceIpAddress { get; set; }

        public string DeviceMacAddress { get; set; }

        private static string IpText(long ip) => string.Format("{0}.{1}.{2}.{3}", (ip >> 24) & 0xFF, (ip >> 16) & 0xFF, (ip >> 8) & 0xFF, ip & 0xFF);

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                using (GevService service = GevService.CreateService())
                using (GevDevice device = service.OpenDevice(DeviceIpAddress))
                {
                    GenNodeSet nodes = device.NodeSet;
                    chPersistent.Checked = ((BooleanNode)nodes.GetNode("GevCurrentIPConfigurationPersistentIP")).GetValue();
                    txAddress.Text = IpText(((IntegerNode)nodes.GetNode("GevPersistentIPAddress")).GetValue());
                    txMask.Text = IpText(((IntegerNode)nodes.GetNode("GevPersistentSubnetMask")).GetValue());
                    txGateway.Text = IpText(((IntegerNode)nodes.GetNode("GevPersistentDefaultGateway")).GetValue());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void OnAccept()
        {
            if (!TryParseIp(txAddress.Text.Trim(), out uint ip) || !TryParseIp(txMask.Text.Trim(), out uint mask) || !TryParseIp(txGateway.Text.Trim(), out uint gateway))
            {
                MessageBox.Show(this, Translator.Tr("Invalid IP address."), Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                using (GevService service = GevService.CreateService())
                using (GevDevice device = service.OpenDevice(DeviceIpAddress))
                {
                    GenNodeSet nodes = device.NodeSet;
                    ((IntegerNode)nodes.GetNode("GevPersistentIPAddress")).SetValue(ip);
                    ((IntegerNode)nodes.GetNode("GevPersistentSubnetMask")).SetValue(mask);
                    ((IntegerNode)nodes.GetNode("GevPersistentDefaultGateway")).SetValue(gateway);
                    ((BooleanNode)nodes.GetNode("GevCurrentIPConfigurationPersistentIP")).SetValue(chPersistent.Checked);
                }
                base.OnAccept();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
