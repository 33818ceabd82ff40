using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace GenicamKit.UI.Tools
{
    /// <summary>
    /// Picks a pixel format from the PixelFormat entries of a device; without a device the format
    /// is typed in.
    /// </summary>
    internal class PixelFormatTool : Form
    {
        private readonly ComboBox comboFormat = new ComboBox { Dock = DockStyle.Top };
        private GenNodeSet deviceNodeSet;

        public PixelFormatTool()
        {
            Text = Translator.Tr("Pixel formats");
            ClientSize = new Size(300, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var btCancel = new Button { Text = Translator.Tr("Cancel"), DialogResult = DialogResult.Cancel };
            var btOk = new Button { Text = Translator.Tr("Select"), DialogResult = DialogResult.OK };
            buttons.Controls.Add(btCancel);
            buttons.Controls.Add(btOk);
            Controls.Add(comboFormat);
            Controls.Add(buttons);
            AcceptButton = btOk;
            CancelButton = btCancel;
        }

        public GenNodeSet DeviceNodeSet
        {
            get { return deviceNodeSet; }
            set
            {
                deviceNodeSet = value;
                comboFormat.Items.Clear();
                if (deviceNodeSet?.PeekNode("PixelFormat") is EnumerationNode formats)
                    comboFormat.Items.AddRange(formats.GetAvailableEntries().Select(e => (object)e.Name).ToArray());
            }
        }

        public string SelectedFormat
        {
            get { return comboFormat.Text; }
            set { comboFormat.Text = value; }
        }
    }
}
