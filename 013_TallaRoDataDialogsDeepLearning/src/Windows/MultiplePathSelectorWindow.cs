using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows
{
    /// <summary>
    /// Lists the folders whose images are missing, with the images of each, and lets the user pick
    /// a new folder for every one of them; Paths holds the picks in the same order.
    /// </summary>
    public class MultiplePathSelectorWindow : Form, IMultiplePathSelectorWindow
    {
        /// <summary>
        /// A folder of missing images and the images' names.
        /// </summary>
        public class FilenameListPair
        {
            public string Directory { get; }
            public IReadOnlyList<string> Filenames { get; }

            public FilenameListPair(string directory, IEnumerable<string> filenames)
            {
                Directory = directory;
                Filenames = filenames.ToList();
            }
        }

        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        private string workingDirectory = "";

        public MultiplePathSelectorWindow()
        {
            Text = Translator.Tr("Locate missing images");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 320);
            grid.Columns.Add("Old", Translator.Tr("Original folder"));
            grid.Columns.Add("Images", Translator.Tr("Images"));
            grid.Columns.Add("New", Translator.Tr("New folder"));
            grid.Columns[0].ReadOnly = grid.Columns[1].ReadOnly = true;
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Browse(grid.Rows[e.RowIndex]); };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = Translator.Tr("Cancel"), DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = Translator.Tr("&OK"), DialogResult = DialogResult.OK };
            var browse = new Button { Text = Translator.Tr("Browse...") };
            browse.Click += (s, e) => { if (grid.CurrentRow != null) Browse(grid.CurrentRow); };
            buttons.Controls.AddRange(new Control[] { cancel, ok, browse });
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(grid);
            Controls.Add(buttons);
        }

        public List<FilenameListPair> Directories
        {
            set
            {
                grid.Rows.Clear();
                foreach (var pair in value)
                    grid.Rows.Add(pair.Directory, string.Join(", ", pair.Filenames), pair.Directory);
            }
        }

        /// <summary>
        /// The folder chosen for each listed folder (the original one when none was chosen).
        /// </summary>
        public List<string> Paths => grid.Rows.Cast<DataGridViewRow>()
            .Select(r => Path.Combine(workingDirectory, (string)r.Cells[2].Value ?? "")).ToList();

        public void SetWorkingDirectory(string newPath)
        {
            workingDirectory = newPath ?? "";
        }

        private void Browse(DataGridViewRow row)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = Path.Combine(workingDirectory, (string)row.Cells[2].Value ?? "") })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    row.Cells[2].Value = dialog.SelectedPath;
            }
        }
    }
}
