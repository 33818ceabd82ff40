using System.Drawing;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace GenicamKit.UI.Tools
{
    /// <summary>
    /// Lists everything a GigE Vision device told about itself in its discovery answer.
    /// </summary>
    internal class DeviceDetails : Form
    {
        public DeviceDetails(GevDeviceDescriptor desc)
        {
            Text = Translator.Tr("Device Details");
            ClientSize = new Size(460, 360);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            var text = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, Font = new Font(FontFamily.GenericMonospace, 9) };
            foreach (var property in typeof(GevDeviceDescriptor).GetProperties())
                text.AppendText(string.Format("{0,-28}{1}\r\n", property.Name, property.GetValue(desc)));
            Controls.Add(text);
        }
    }
}
