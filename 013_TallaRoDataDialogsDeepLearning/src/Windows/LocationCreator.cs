using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZENLEVIO.Common;
using ZENLEVIO.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Asks where the model lives: a folder and the model's name, which becomes the model's own
    /// folder inside it.
    /// </summary>
    internal class LocationCreator : Form, ILocationCreator
    {
        private readonly LoadFile folderSelector = new LoadFile { LoaderMode = LoadFile.Mode.FolderBrowse, Dock = DockStyle.Top };
        private readonly TextBox nameTextBox = new TextBox { Dock = DockStyle.Top };

        public LocationCreator(TrainingMode trainingMode, string startDirectory, string selectedPath)
        {
            Text = Translator.Tr("Deep Learning Editor");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(480, 150);
            Padding = new Padding(10);

            var buttons = DialogButtons.Create(this, Translator.Tr("&OK"), Accept);

            Controls.Add(nameTextBox);
            Controls.Add(new Label { Text = Translator.Tr("Model name") + ":", Dock = DockStyle.Top, Height = 20 });
            Controls.Add(folderSelector);
            Controls.Add(new Label { Text = Translator.Tr("Folder") + ":", Dock = DockStyle.Top, Height = 20 });
            Controls.Add(buttons);

            string path = string.IsNullOrEmpty(selectedPath) ? null : Path.GetFullPath(Path.Combine(startDirectory ?? "", selectedPath));
            folderSelector.FileName = path == null ? (startDirectory ?? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)) : Path.GetDirectoryName(path);
            nameTextBox.Text = path == null ? "" : Path.GetFileName(path);
        }

        public string ModelPath { get; private set; }

        private void Accept()
        {
            string name = nameTextBox.Text.Trim();
            string folder = folderSelector.FileName.Trim();
            string error = null;
            if (name.Length == 0)
                error = Translator.Tr("Please enter a name of the model.");
            else if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                error = Translator.Tr("The model name contains characters that are not allowed in a folder name.");
            else if (folder.Length == 0 || !Directory.Exists(folder))
                error = Translator.Tr("The folder '{0}' does not exist.", folder);

            if (error != null)
            {
                ZENLEVIO.Forms.MessageBox.Show(this, Text, Translator.Tr("Invalid model location"), error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ModelPath = Path.Combine(folder, name);
            DialogResult = DialogResult.OK;
        }
    }
}
