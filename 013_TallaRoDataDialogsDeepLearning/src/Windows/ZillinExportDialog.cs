using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZENLEVIO.Common;
using ZENLEVIO.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows
{
    /// <summary>
    /// Asks where the Zillin JSON file goes, the data set's and the annotator's names, whether the
    /// images are copied beside it and whether its folder is opened afterwards.
    /// </summary>
    internal class ZillinExportDialog : Form, IZillinExportDialog
    {
        private readonly LoadFile fileSelector = new LoadFile { LoaderMode = LoadFile.Mode.SaveFile, Filter = "JSON|*.json", Dock = DockStyle.Top };
        private readonly TextBox datasetBox = new TextBox { Dock = DockStyle.Top, Text = "Dataset" };
        private readonly TextBox annotatorBox = new TextBox { Dock = DockStyle.Top, Text = Environment.UserName };
        private readonly CheckBox exportImagesBox = new CheckBox { Dock = DockStyle.Top, Text = Translator.Tr("Copy the images beside the file"), Checked = true };
        private readonly CheckBox navigateBox = new CheckBox { Dock = DockStyle.Top, Text = Translator.Tr("Open the folder after exporting") };

        public ZillinExportDialog()
        {
            Text = Translator.Tr("Export to Zillin");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(480, 230);
            Padding = new Padding(10);
            var buttons = DialogButtons.Create(this, Translator.Tr("&Export"), Accept);

            Controls.Add(navigateBox);
            Controls.Add(exportImagesBox);
            Controls.Add(annotatorBox);
            Controls.Add(new Label { Text = Translator.Tr("Annotator") + ":", Dock = DockStyle.Top, Height = 20 });
            Controls.Add(datasetBox);
            Controls.Add(new Label { Text = Translator.Tr("Data set name") + ":", Dock = DockStyle.Top, Height = 20 });
            Controls.Add(fileSelector);
            Controls.Add(new Label { Text = Translator.Tr("File") + ":", Dock = DockStyle.Top, Height = 20 });
            Controls.Add(buttons);
            // Docked from the bottom up, so the tab order is set to read from the top down.
            var order = new Control[] { fileSelector, datasetBox, annotatorBox, exportImagesBox, navigateBox, buttons };
            for (int i = 0; i < order.Length; i++)
                order[i].TabIndex = i;
        }

        public string FileName => fileSelector.FileName;

        public bool ExportImages => exportImagesBox.Checked;

        public string DatasetName => datasetBox.Text.Trim();

        public string AnnotatorName => annotatorBox.Text.Trim();

        public bool NavigateToFile => navigateBox.Checked;

        private void Accept()
        {
            string folder = FileName.Trim().Length == 0 ? null : Path.GetDirectoryName(FileName.Trim());
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder) || DatasetName.Length == 0)
            {
                ZENLEVIO.Forms.MessageBox.Show(this, Text, Translator.Tr("Invalid export settings"),
                    Translator.Tr("Choose a file in an existing folder and name the data set."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
