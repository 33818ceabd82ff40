using System;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// The Cancel and accepting buttons along the bottom of the editor's plain dialogs.
    /// </summary>
    internal static class DialogButtons
    {
        public static FlowLayoutPanel Create(Form form, string okText, Action accept)
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = Translator.Tr("Cancel"), DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = okText };
            ok.Click += (s, e) => accept();
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return buttons;
        }
    }
}
