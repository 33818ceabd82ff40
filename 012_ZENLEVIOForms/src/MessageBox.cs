using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZENLEVIO.Common;

namespace ZENLEVIO.Forms
{
    /// <summary>
    /// The program's message dialog: a title, a header, a message, optional details, links, a check
    /// box and an input field, and the buttons of <see cref="MessageBoxButtons"/> with their own texts.
    /// </summary>
    public static class MessageBox
    {
        /// <summary>
        /// A link shown under the message; clicking it runs the handler.
        /// </summary>
        public class Link
        {
            public string Text { get; set; }
            public EventHandler Handler { get; set; }
        }

        public static DialogResult Show(string header, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, null, header, message, null, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string title, string header, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, title, header, message, null, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string title, string header, string message, string details, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowCustom(new MessageBoxParameters
            {
                Owner = owner,
                Title = title,
                Header = header,
                Message = message,
                Details = details,
                Buttons = buttons,
                Icon = icon
            });
        }

        /// <summary>
        /// Shows the dialog; the input text and the check box state are written back into the parameters.
        /// </summary>
        public static DialogResult ShowCustom(MessageBoxParameters parameters)
        {
            using (var form = new MessageBoxForm(parameters))
            {
                DialogResult result = parameters.Owner != null ? form.ShowDialog(parameters.Owner) : form.ShowDialog();
                if (parameters.InputText != null)
                    parameters.InputText = form.Input.Text;
                if (parameters.CheckboxText != null)
                    parameters.CheckboxChecked = form.CheckBox.Checked;
                return result;
            }
        }

        private class MessageBoxForm : Form
        {
            public readonly TextBox Input = new TextBox();
            public readonly CheckBox CheckBox = new CheckBox { AutoSize = true };

            public MessageBoxForm(MessageBoxParameters p)
            {
                Text = string.IsNullOrEmpty(p.Title) ? Application.ProductName : p.Title;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = p.Owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                MinimizeBox = MaximizeBox = false;
                ShowInTaskbar = p.Owner == null;
                TopMost = p.TopMost;

                var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 1, RowCount = 2 };
                var text = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false, Padding = new Padding(10) };
                var size = new Size(480, 0);
                if (!string.IsNullOrEmpty(p.Header))
                    text.Controls.Add(new Label { Text = p.Header, AutoSize = true, MaximumSize = size, Font = new Font(Font.FontFamily, Font.Size * 1.3f, FontStyle.Bold) });
                foreach (string s in new[] { p.Message, p.InlineDetails })
                    if (!string.IsNullOrEmpty(s))
                        text.Controls.Add(new Label { Text = s, AutoSize = true, MaximumSize = size, Margin = new Padding(3, 6, 3, 3) });
                if (p.InputText != null)
                {
                    Input.Text = p.InputText;
                    Input.Width = 300;
                    text.Controls.Add(Input);
                }
                foreach (Link link in p.Links ?? new List<Link>())
                {
                    var label = new LinkLabel { Text = link.Text, AutoSize = true };
                    label.LinkClicked += (s, e) => link.Handler?.Invoke(s, e);
                    text.Controls.Add(label);
                }
                if (p.CheckboxText != null)
                {
                    CheckBox.Text = p.CheckboxText;
                    CheckBox.Checked = p.CheckboxChecked;
                    text.Controls.Add(CheckBox);
                }
                string details = string.Join(Environment.NewLine + Environment.NewLine, new[] { p.Details, p.AdditionalDetails }).Trim();
                var detailsBox = new TextBox { Text = details, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Size = new Size(480, 160), Visible = false };
                text.Controls.Add(detailsBox);

                var row = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Anchor = AnchorStyles.Right, Padding = new Padding(6) };
                DialogResult[] results = ButtonResults(p.Buttons);
                DialogResult accept = p.AcceptingButton != DialogResult.None ? p.AcceptingButton : results[results.Length - 1];
                DialogResult cancel = p.CancellingButton != DialogResult.None ? p.CancellingButton
                    : Array.IndexOf(results, DialogResult.Cancel) >= 0 ? DialogResult.Cancel
                    : Array.IndexOf(results, DialogResult.No) >= 0 ? DialogResult.No : results[0];
                foreach (DialogResult result in results)
                {
                    var button = new Button { Text = ButtonText(p, result), DialogResult = result, AutoSize = true };
                    row.Controls.Add(button);
                    if (result == accept)
                        AcceptButton = button;
                    if (result == cancel)
                        CancelButton = button;
                }
                if (details.Length > 0)
                {
                    var toggle = new Button { Text = Translator.Tr("Details"), AutoSize = true };
                    toggle.Click += (s, e) =>
                    {
                        detailsBox.Visible = !detailsBox.Visible;
                        ClientSize = layout.GetPreferredSize(Size.Empty);
                    };
                    row.Controls.Add(toggle);
                }

                var body = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
                Icon icon = IconOf(p.Icon);
                if (icon != null)
                    body.Controls.Add(new PictureBox { Image = icon.ToBitmap(), Size = icon.Size, Margin = new Padding(14) });
                body.Controls.Add(text);
                layout.Controls.Add(body, 0, 0);
                layout.Controls.Add(row, 0, 1);
                Controls.Add(layout);
                ClientSize = layout.GetPreferredSize(Size.Empty);
            }

            private static DialogResult[] ButtonResults(MessageBoxButtons buttons)
            {
                // Listed from the right edge of the dialog.
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel: return new[] { DialogResult.Cancel, DialogResult.OK };
                    case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort };
                    case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
                    case MessageBoxButtons.YesNo: return new[] { DialogResult.No, DialogResult.Yes };
                    case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Cancel, DialogResult.Retry };
                    default: return new[] { DialogResult.OK };
                }
            }

            private static string ButtonText(MessageBoxParameters p, DialogResult result)
            {
                switch (result)
                {
                    case DialogResult.Yes: return p.CustomYesText;
                    case DialogResult.No: return p.CustomNoText;
                    case DialogResult.Cancel: return p.CustomCancelText;
                    case DialogResult.Abort: return p.CustomAbortText;
                    case DialogResult.Retry: return p.CustomRetryText;
                    case DialogResult.Ignore: return p.CustomIgnoreText;
                    default: return p.CustomOKText;
                }
            }

            private static Icon IconOf(MessageBoxIcon icon)
            {
                switch (icon)
                {
                    case MessageBoxIcon.Error: return SystemIcons.Error;
                    case MessageBoxIcon.Question: return SystemIcons.Question;
                    case MessageBoxIcon.Warning: return SystemIcons.Warning;
                    case MessageBoxIcon.Information: return SystemIcons.Information;
                    default: return null;
                }
            }
        }
    }
}
