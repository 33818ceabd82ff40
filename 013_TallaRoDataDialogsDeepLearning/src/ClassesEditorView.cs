using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ZENLEVIO.Common;
using ZENLEVIO.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// The classes editor window: the list of classes with buttons to add, rename, recolour and
    /// remove them; every action goes to the controller.
    /// </summary>
    internal class ClassesEditorView : Form, IClassesEditorView
    {
        private readonly ListBoxWithColors classesListBox = new ListBoxWithColors { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly Button addButton = new Button();
        private readonly Button renameButton = new Button();
        private readonly Button colorButton = new Button();
        private readonly Button removeButton = new Button();

        public ClassesEditorView()
        {
            Text = Translator.Tr("Classes editor");
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 300);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, Width = 120 };
            addButton.Text = Translator.Tr("Add...");
            renameButton.Text = Translator.Tr("Rename...");
            colorButton.Text = Translator.Tr("Color...");
            removeButton.Text = Translator.Tr("Remove");
            var closeButton = new Button { Text = Translator.Tr("Close"), DialogResult = DialogResult.OK };
            foreach (var button in new[] { addButton, renameButton, colorButton, removeButton, closeButton })
            {
                button.Width = 110;
                buttons.Controls.Add(button);
            }

            CancelButton = closeButton;
            Controls.Add(classesListBox);
            Controls.Add(buttons);

            addButton.Click += (s, e) => Controller?.NewClass();
            renameButton.Click += (s, e) => Controller?.RenameClass();
            colorButton.Click += (s, e) => Controller?.ChangeClassColor();
            removeButton.Click += (s, e) => Controller?.RemoveClass();
            classesListBox.DoubleClick += (s, e) => { if (classesListBox.SelectedIndex >= 0) Controller?.RenameClass(); };
            classesListBox.SelectedIndexChanged += (s, e) => Controller?.SelectionChanged();
            Load += (s, e) => Controller?.Initialize();
        }

        public int SelectedClassIndex
        {
            get { return classesListBox.SelectedIndex; }
            set { classesListBox.SelectedIndex = value < classesListBox.Items.Count ? value : -1; }
        }

        public bool RemoveButtonEnabled { get => removeButton.Enabled; set => removeButton.Enabled = value; }

        public bool ClassesListEnabled { get => classesListBox.Enabled; set => classesListBox.Enabled = value; }

        public bool RenameButtonEnable { get => renameButton.Enabled; set => renameButton.Enabled = value; }

        public bool ChangeColorButtonEnabled { get => colorButton.Enabled; set => colorButton.Enabled = value; }

        public bool ClassCreationDisabled { get => !addButton.Enabled; set => addButton.Enabled = !value; }

        public IList ClassesList => classesListBox.Items;

        public void ClassesListInvalidate() => classesListBox.Invalidate();

        public void ClassesListBeginUpdate() => classesListBox.BeginUpdate();

        public void ClassesListEndUpdate() => classesListBox.EndUpdate();

        IWin32Window IClassesEditorView.Form => this;

        public IClassesEditorController Controller { get; set; }

        public IInputTextMessageBox CreateInputBox() => new InputTextMessageBox();

        public DialogResult ShowMessageBox(string header, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ZENLEVIO.Forms.MessageBox.Show(this, Text, header, message, buttons, icon);
        }

        public DialogResult ShowMessageBox(MessageBoxParameters parameters)
        {
            return ZENLEVIO.Forms.MessageBox.ShowCustom(parameters);
        }

        public IColorDialog CreateColorDialog() => new ColorDialogAdapter();

        private class ColorDialogAdapter : IColorDialog
        {
            private readonly ColorDialog dialog = new ColorDialog { FullOpen = true };

            public Color Color { get => dialog.Color; set => dialog.Color = value; }
            public DialogResult ShowDialog() => dialog.ShowDialog();
            public void Dispose() => dialog.Dispose();
        }
    }
}
