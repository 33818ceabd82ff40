/*
 * A single-row control that pairs an editable path box with a browse button; the button opens a
 * save-file dialog, and choosing a file there overwrites the box's text. The text box is the only
 * store of the current name. Setting FileName also primes the dialog's initial folder and file
 * name. FileNameChanged subscribers are attached straight to the box's TextChanged, so they fire
 * on typing, on dialog selection and on programmatic sets alike.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZENLEVIO.Controls.Properties;

namespace ZENLEVIO.Controls
{
    public class SaveFile : UserControl
    {
        private TextBox nameTextBox;
        private SaveFileDialog saveFileDialog;
        private Button saveButton;

        public SaveFile()
        {
            InitializeComponent();

            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public string Filter
        {
            get { return saveFileDialog.Filter; }
            set { saveFileDialog.Filter = value; }
        }

        public string FileName
        {
            get { return nameTextBox.Text; }
            set
            {
                // A null or empty value leaves the dialog's earlier initial folder in place and
                // only resets the file name and text.
                if (!String.IsNullOrEmpty(value))
                    saveFileDialog.InitialDirectory = Path.GetDirectoryName(value);
                saveFileDialog.FileName = value;
                nameTextBox.Text = value;
            }
        }

        public bool BrowseButtonEnabled {
            get { return saveButton.Enabled; }
            set { saveButton.Enabled = value; }
        }

        public event EventHandler FileNameChanged {
            add { nameTextBox.TextChanged += value; }
            remove { nameTextBox.TextChanged -= value; }
        }

        private void InitializeComponent()
        {
            nameTextBox = new TextBox();
            saveFileDialog = new SaveFileDialog();
            saveButton = new Button();
            SuspendLayout();

            nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            nameTextBox.Location = new Point(0, 0);
            nameTextBox.Name = "nameTextBox";
            nameTextBox.Size = new Size(408, 20);
            nameTextBox.TabIndex = 0;

            saveButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            saveButton.BackColor = Color.Transparent;
            saveButton.Image = Resources.load;
            saveButton.Location = new Point(408, -1);
            saveButton.MinimumSize = new Size(31, 22);
            saveButton.Name = "saveButton";
            saveButton.Size = new Size(31, 22);
            saveButton.TabIndex = 1;
            saveButton.UseVisualStyleBackColor = true;
            saveButton.Click += new EventHandler(SaveButton_Click);

            BackColor = Color.Transparent;
            Controls.Add(nameTextBox);
            Controls.Add(saveButton);
            Name = "SaveFile";
            Size = new Size(439, 22);
            ResumeLayout(false);
            PerformLayout();
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // A cancelled dialog leaves the text box unchanged.
                nameTextBox.Text = saveFileDialog.FileName;
            }
        }
    }
}
