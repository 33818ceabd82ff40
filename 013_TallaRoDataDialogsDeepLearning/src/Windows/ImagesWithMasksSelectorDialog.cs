using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Asks for a folder of images and, for each class, a folder of masks; an image's mask of a
    /// class is the file of the same name (any allowed extension) in the class's folder.
    /// </summary>
    internal class ImagesWithMasksSelectorDialog : Form, IImagesWithMasksSelectorDialog
    {
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 3, AutoSize = true };
        private readonly List<TextBox> folderBoxes = new List<TextBox>();
        private List<string> classes = new List<string>();

        public ImagesWithMasksSelectorDialog()
        {
            Text = Translator.Tr("Add images with masks");
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(560, 260);
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            var buttons = DialogButtons.Create(this, Translator.Tr("&OK"), Accept);
            Controls.Add(table);
            Controls.Add(buttons);
        }

        public List<string> Classes
        {
            get { return classes; }
            set
            {
                classes = value;
                table.Controls.Clear();
                folderBoxes.Clear();
                AddRow(Translator.Tr("Images"));
                foreach (var name in classes)
                    AddRow(Translator.Tr("Masks of '{0}'", name));
            }
        }

        /// <summary>
        /// The image folder first, then the mask folder of each class.
        /// </summary>
        public List<string> SelectedDirectories
        {
            get { return folderBoxes.Select(b => b.Text).ToList(); }
            set
            {
                for (int i = 0; value != null && i < value.Count && i < folderBoxes.Count; i++)
                    folderBoxes[i].Text = value[i];
            }
        }

        public List<string> AllowedImageFiles { get; set; } = new List<string>();

        public List<ImageWithMaskPaths> Paths { get; } = new List<ImageWithMaskPaths>();

        private void AddRow(string label)
        {
            var box = new TextBox { Dock = DockStyle.Fill };
            var browse = new Button { Text = "...", Width = 30 };
            browse.Click += (s, e) =>
            {
                using (var dialog = new FolderBrowserDialog { SelectedPath = box.Text })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        box.Text = dialog.SelectedPath;
                }
            };
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(box);
            table.Controls.Add(browse);
            folderBoxes.Add(box);
        }

        private bool IsImage(string file) => AllowedImageFiles.Contains(Path.GetExtension(file), StringComparer.OrdinalIgnoreCase);

        private void Accept()
        {
            var folders = SelectedDirectories;
            if (!Directory.Exists(folders[0]))
            {
                ZENLEVIO.Forms.MessageBox.Show(this, Text, Translator.Tr("Directory does not exist"), folders[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Paths.Clear();
            foreach (var image in Directory.GetFiles(folders[0]).Where(IsImage).OrderBy(f => f))
            {
                var name = Path.GetFileNameWithoutExtension(image);
                var masks = folders.Skip(1).Select(folder => Directory.Exists(folder)
                    ? Directory.GetFiles(folder).FirstOrDefault(f => IsImage(f) && Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase))
                    : null).ToList();
                Paths.Add(new ImageWithMaskPaths(image) { MaskPaths = masks });
            }

            DialogResult = DialogResult.OK;
        }
    }
}
