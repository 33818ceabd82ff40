using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZENLEVIO.Controls
{
    /// <summary>
    /// Holds a file or folder path in an editable box listing recent paths, with a button beside it
    /// that opens an open, save or folder dialog to fill that box.
    /// </summary>
    public class LoadFile : UserControl
    {
        public enum Mode
        {
            Open,
            SaveFile,
            FolderBrowse
        }

        private ComboBox nameBox;
        private Button browseButton;
        private List<string> recentFiles = new List<string>();

        public LoadFile()
        {
            nameBox = new ComboBox { Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(0, 0), Size = new Size(408, 21), Name = "nameBox" };
            browseButton = new Button { Anchor = AnchorStyles.Top | AnchorStyles.Right, Text = "...", Location = new Point(408, -1), Size = new Size(31, 22), Name = "browseButton" };
            browseButton.Click += BrowseButton_Click;
            Controls.Add(nameBox);
            Controls.Add(browseButton);
            Size = new Size(439, 22);
        }

        public Mode LoaderMode { get; set; }

        public string Filter { get; set; }

        public string InitialDirectory { get; set; }

        public string RootDirectory { get; set; }

        public string BrowseDialogDescription { get; set; }

        public string FileName
        {
            get { return nameBox.Text; }
            set { nameBox.Text = value; }
        }

        public bool ReadOnly
        {
            get { return nameBox.DropDownStyle == ComboBoxStyle.DropDownList; }
            set { nameBox.DropDownStyle = value ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public bool BrowseButtonEnabled
        {
            get { return browseButton.Enabled; }
            set { browseButton.Enabled = value; }
        }

        /// <summary>
        /// Paths offered in the drop-down; null clears it.
        /// </summary>
        public List<string> RecentFiles
        {
            get { return recentFiles; }
            set
            {
                recentFiles = value ?? new List<string>();
                nameBox.Items.Clear();
                nameBox.Items.AddRange(recentFiles.ToArray());
            }
        }

        public event EventHandler FileNameChanged
        {
            add { nameBox.TextChanged += value; }
            remove { nameBox.TextChanged -= value; }
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            string start = string.IsNullOrEmpty(FileName) ? InitialDirectory : FileName;
            if (LoaderMode == Mode.FolderBrowse)
            {
                using (var dialog = new FolderBrowserDialog { Description = BrowseDialogDescription ?? "", SelectedPath = start ?? RootDirectory ?? "" })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        FileName = dialog.SelectedPath;
                }
                return;
            }

            using (FileDialog dialog = LoaderMode == Mode.SaveFile ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
            {
                dialog.Filter = Filter ?? "";
                if (!string.IsNullOrEmpty(start))
                    dialog.InitialDirectory = Directory.Exists(start) ? start : Path.GetDirectoryName(start);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    FileName = dialog.FileName;
            }
        }
    }

    /// <summary>
    /// A data grid that paints through a back buffer, so scrolling and updates do not flicker.
    /// </summary>
    public class DoubleBufferedDataGridView : DataGridView
    {
        public DoubleBufferedDataGridView()
        {
            DoubleBuffered = true;
        }
    }
}
