using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZENLEVIO.Controls.Properties;

namespace ZENLEVIO.Controls
{
    /// <summary>
    /// Holds a file or folder name in an editable box that lists the recent names, with a button
    /// beside it that opens an open, save or folder dialog, by <see cref="LoaderMode"/>, to fill it.
    /// </summary>
    public class LoadFile : UserControl
    {
        public enum Mode
        {
            Open,
            SaveFile,
            FolderBrowse
        }

        private readonly ComboBox nameBox = new ComboBox();
        private readonly Button browseButton = new Button();
        private List<string> recentFiles = new List<string>();

        public LoadFile()
        {
            // The size comes first: anchored children keep their distances to the edges of the size they are added to.
            Size = new Size(439, 22);
            nameBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            nameBox.Location = new Point(0, 0);
            nameBox.Size = new Size(408, 21);
            nameBox.KeyPress += (s, e) => e.Handled = ReadOnly;
            browseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            browseButton.Image = Resources.load;
            browseButton.Location = new Point(408, -1);
            browseButton.Size = new Size(31, 22);
            browseButton.UseVisualStyleBackColor = true;
            browseButton.Click += BrowseButton_Click;
            Controls.Add(nameBox);
            Controls.Add(browseButton);
        }

        public Mode LoaderMode { get; set; }
        public string Filter { get; set; }
        public string BrowseDialogDescription { get; set; }
        public string InitialDirectory { get; set; }
        public string RootDirectory { get; set; }
        public bool ReadOnly { get; set; }

        public bool BrowseButtonEnabled
        {
            get { return browseButton.Enabled; }
            set { browseButton.Enabled = value; }
        }

        public string FileName
        {
            get { return nameBox.Text; }
            set { nameBox.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// The names offered in the drop-down list.
        /// </summary>
        public List<string> RecentFiles
        {
            get { return recentFiles; }
            set
            {
                recentFiles = value ?? new List<string>();
                string text = nameBox.Text;
                nameBox.Items.Clear();
                nameBox.Items.AddRange(recentFiles.ToArray());
                nameBox.Text = text;
            }
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            string start = string.IsNullOrEmpty(FileName) ? (InitialDirectory ?? RootDirectory)
                : LoaderMode == Mode.FolderBrowse ? FileName : Path.GetDirectoryName(FileName);
            if (LoaderMode == Mode.FolderBrowse)
            {
                using (var dialog = new FolderBrowserDialog { Description = BrowseDialogDescription ?? string.Empty, SelectedPath = start ?? string.Empty })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        FileName = dialog.SelectedPath;
                return;
            }
            using (FileDialog dialog = LoaderMode == Mode.SaveFile ? new SaveFileDialog() : new OpenFileDialog())
            {
                dialog.Filter = Filter ?? string.Empty;
                dialog.Title = BrowseDialogDescription ?? string.Empty;
                dialog.InitialDirectory = start ?? string.Empty;
                dialog.FileName = Path.GetFileName(FileName);
                // A cancelled dialog leaves the name unchanged.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    FileName = dialog.FileName;
            }
        }
    }
}
