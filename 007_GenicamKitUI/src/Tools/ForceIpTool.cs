using System;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace GenicamKit.UI.Tools
{
    /// <summary>
    /// Gives a device, found by its MAC address, a temporary IP configuration (Force IP), so a
    /// device outside the local subnet becomes reachable until it resets.
    /// </summary>
    internal class ForceIpTool : InputIpDialog
    {
        private readonly TextBox txMac = new TextBox { Width = 200 };
        private readonly TextBox txMask = new TextBox { Width = 200 };
        private readonly TextBox txGateway = new TextBox { Width = 200, Text = "0.0.0.0" };

        public ForceIpTool()
        {
            Text = Translator.Tr("Assign Temporary IP");
            AddRow(Translator.Tr("Subnet mask"), txMask);
            AddRow(Translator.Tr("Default gateway"), txGateway);
            AddRow(Translator.Tr("MAC Address"), txMac);
        }

        public bool AddressChanged { get; private set; }

        /// <summary>
        /// Suggests the device's MAC address and the local interface's subnet mask, with the
        /// device's host part placed in the local subnet.
        /// </summary>
        public void LoadSuggestedValues(GevDeviceDescriptor desc)
        {
            txMac.Text = desc.MacAddress;
            txMask.Text = desc.LocalSubnetMask;
            if (TryParseIp(desc.LocalIpAddress, out uint local) && TryParseIp(desc.LocalSubnetMask, out uint mask) && TryParseIp(desc.IpAddress, out uint device))
                txAddress.Text = GevDeviceText((local & mask) | (device & ~mask));
        }

        private static string GevDeviceText(uint ip) => string.Format("{0}.{1}.{2}.{3}", ip >> 24, (ip >> 16) & 0xFF, (ip >> 8) & 0xFF, ip & 0xFF);

        protected override void OnAccept()
        {
            if (!TryParseIp(txAddress.Text.Trim(), out _) || !TryParseIp(txMask.Text.Trim(), out _) || !TryParseIp(txGateway.Text.Trim(), out _))
            {
                MessageBox.Show(this, Translator.Tr("Invalid IP address."), Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                using (GevService service = GevService.CreateService())
                    service.ForceIp(txMac.Text.Trim(), txAddress.Text.Trim(), txMask.Text.Trim(), txGateway.Text.Trim());
                AddressChanged = true;
                base.OnAccept();
            }
            catch (GenException ex)
            {
                MessageBox.Show(this, ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
