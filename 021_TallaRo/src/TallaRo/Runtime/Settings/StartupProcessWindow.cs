/*
 * Collects an executable path, arguments and an optional start-wait timeout for one startup entry.
 * On OK it either appends a new StartupService to the parent control's AdditionalServices or
 * writes the values back into an existing IStartupService. The one-argument constructor opens the
 * dialog empty for adding. The two-argument constructor turns on edit mode and copies the item
 * into the controls. OK saves and closes only when ValidateFields returns an empty message, and
 * the form registers itself with the translator so Retranslate can set its captions and file
 * filter.
 */
using System;
using System.Windows.Forms;
using ZENLEVIO.Common;
using ZENLEVIO.Forms;
using TallaRo.Runtime.StartupServices;

namespace TallaRo.Runtime.Settings
{
	public class StartupProcessWindow : Form, ITranslatableControl
	{
        private readonly StartupListControl parentControl;
        /// <summary>
        /// Decides in OkBtn_Click whether to add a new service or update currentItem, which only
        /// the editing constructor sets.
        /// </summary>
        private bool isInEditMode;
        private IStartupService currentItem;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel contentLayoutPanel;
        private Label appPathLabel;
        private Label argumentsLabel;
        private TableLayoutPanel appPathLayoutPanel;
        private System.Windows.Forms.OpenFileDialog fileopenDialog;
        private Button fileOpenBtn;
        private TextBox appPathTextBox;
        private TextBox argumentsTextBox;
        private CheckBox ifWaitForStartCheckBox;
        private TableLayoutPanel buttonsLayoutPanel;
        private Button cancelBtn;
        private Button okBtn;
        private CheckBox ifShowErrorCheckBox;
        private TableLayoutPanel timeoutLayoutPanel;
        private Label waitForLabel;
        private NumericUpDown timeoutUpDown;
        private Label secondsLabel;

        public StartupProcessWindow(StartupListControl parentControl)
        {
            this.parentControl = parentControl;
            this.isInEditMode = false;
            this.InitializeForm();
        }

        public StartupProcessWindow(StartupListControl parentControl, IStartupService item)
        {
            this.parentControl = parentControl;
            this.currentItem = item;
            this.isInEditMode = true;
            this.InitializeForm();
            // Must run after InitializeForm, because it writes into controls that
            // InitializeComponent creates.
            this.InitializeFields(item);
        }

        private void InitializeForm()
        {
            this.InitializeComponent();
            ZENLEVIO.Common.Translator.RegisterTranslation(this);
            this.Load += new EventHandler(this.OnLoad);
        }

        private void InitializeFields(IStartupService item)
        {
            this.appPathTextBox.Text = item.FilePath;
            this.argumentsTextBox.Text = item.Arguments;
            this.ifShowErrorCheckBox.Checked = item.ShouldReportError;
            // A timeout below the up-down Minimum of 1, such as 0, means no waiting. Unticking the
            // box here fires the CheckedChanged handler, which also clears and disables the error
            // option.
            this.ifWaitForStartCheckBox.Checked = item.Timeout >= this.timeoutUpDown.Minimum;
            // Example: a timeout of 90 shows as 60 (the Maximum), and a timeout of 0 shows the
            // default 10.
            this.timeoutUpDown.Value = item.Timeout >= this.timeoutUpDown.Minimum ? Math.Min(item.Timeout, this.timeoutUpDown.Maximum) : new decimal(10);
        }

        /// <summary>
        /// Returns an empty string when every check passes; otherwise it returns the translated
        /// message of the first failed check and moves focus to that field. The checks run in
        /// order: path present, path at least 5 characters ("a.exe" passes), timeout above 0,
        /// timeout not over 60.
        /// </summary>
        private string ValidateFields()
        {
            string str = string.Empty;
            if (string.IsNullOrEmpty(this.appPathTextBox.Text))
            {
                str = ZENLEVIO.Common.Translator.Tr("Application path cannot be empty.");
                this.appPathTextBox.Focus();
            }
            else if (this.appPathTextBox.Text.Length < 5)
            {
                str = ZENLEVIO.Common.Translator.Tr("Application path is invalid.");
                this.appPathTextBox.Focus();
            }
            else if (this.timeoutUpDown.Value <= Decimal.Zero)
            {
                str = ZENLEVIO.Common.Translator.Tr("Timeout value is invalid.");
                this.timeoutUpDown.Focus();
            }
            else if (this.timeoutUpDown.Value > new Decimal(60))
            {
                str = ZENLEVIO.Common.Translator.Tr("Timeout value cannot be greater than 60 seconds.");
                this.timeoutUpDown.Focus();
            }
            return str;
        }

        private void OnLoad(object sender, EventArgs e)
        {
            this.appPathTextBox.Focus();
        }

        private void AppPathTextBox_TextChanged(object sender, EventArgs e)
        {
            // OK starts disabled, so typing a path, browsing, or filling the path in edit mode is
            // what enables it.
            this.okBtn.Enabled = !string.IsNullOrEmpty(this.appPathTextBox.Text);
        }

        private void FileOpenBtn_Click(object sender, EventArgs e)
        {
            if (this.fileopenDialog.ShowDialog(this) != DialogResult.OK)
                return;
            this.appPathTextBox.Text = this.fileopenDialog.FileName;
        }

        /// <summary>
        /// One chained assignment copies the wait box's state to the Enabled of the timeout
        /// controls and to both Enabled and Checked of the error box. Re-ticking the wait box
        /// therefore also re-ticks the error option.
        /// </summary>
        private void IfWaitForStartCheckBox_CheckedChanged(object sender, EventArgs e) => this.timeoutUpDown.Enabled = this.secondsLabel.Enabled = this.waitForLabel.Enabled = this.ifShowErrorCheckBox.Enabled = this.ifShowErrorCheckBox.Checked = this.ifWaitForStartCheckBox.Checked;

        private void OkBtn_Click(object sender, EventArgs e)
        {
            string str = this.ValidateFields();
            if (!string.IsNullOrEmpty(str))
            {
                ZENLEVIO.Forms.MessageBox.Show(this, this.ProductName, ZENLEVIO.Common.Translator.Tr("Invalid data"), str, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // With waiting off, the timeout is stored as 0 and error reporting as false
                // whatever the controls show. The decimal value is cast to long, so 10 becomes
                // 10L.
                if (!this.isInEditMode)
                    this.parentControl.AdditionalServices.Add(new StartupService(this.appPathTextBox.Text, this.argumentsTextBox.Text, this.ifWaitForStartCheckBox.Checked ? (long)this.timeoutUpDown.Value : 0L, this.ifWaitForStartCheckBox.Checked && this.ifShowErrorCheckBox.Checked));
                else
                {
                    // Edit mode changes the caller's item in place instead of adding a new entry
                    // to the list.
                    this.currentItem.FilePath = this.appPathTextBox.Text;
                    this.currentItem.Arguments = this.argumentsTextBox.Text;
                    this.currentItem.Timeout = this.ifWaitForStartCheckBox.Checked ? (long)this.timeoutUpDown.Value : 0L;
                    this.currentItem.ShouldReportError = this.ifWaitForStartCheckBox.Checked && this.ifShowErrorCheckBox.Checked;
                }
                // Setting DialogResult before Close lets a ShowDialog caller read OK as the
                // outcome.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public void Retranslate()
        {
            this.Text = ZENLEVIO.Common.Translator.Tr("New startup program");
            this.appPathLabel.Text = ZENLEVIO.Common.Translator.Tr("Application path:");
            this.fileopenDialog.Filter = ZENLEVIO.Common.Translator.Tr("Executable files (*.exe; *.bat)|*.exe; *.bat");
            this.argumentsLabel.Text = ZENLEVIO.Common.Translator.Tr("Arguments:");
            this.ifWaitForStartCheckBox.Text = ZENLEVIO.Common.Translator.Tr("Enable waiting for application to start");
            this.cancelBtn.Text = ZENLEVIO.Common.Translator.Tr("Cancel");
            this.okBtn.Text = ZENLEVIO.Common.Translator.Tr("OK");
            this.ifShowErrorCheckBox.Text = ZENLEVIO.Common.Translator.Tr("Show error if application was closed after this time");
            this.waitForLabel.Text = ZENLEVIO.Common.Translator.Tr("Wait for:");
            this.secondsLabel.Text = ZENLEVIO.Common.Translator.Tr("seconds");
        }

        public bool IsTranslatableControlDisposed() => this.IsDisposed;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The content panel stacks, in rows 0 to 7: the path label, the path row with its browse
        /// button, the arguments label and box, the wait box, the timeout row, the error box and
        /// the buttons. The up-down is limited to 1..60 with 10 as its default, and OK starts
        /// disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.contentLayoutPanel = new TableLayoutPanel();
            this.appPathLabel = new Label();
            this.argumentsLabel = new Label();
            this.appPathLayoutPanel = new TableLayoutPanel();
            this.appPathTextBox = new TextBox();
            this.fileOpenBtn = new Button();
            this.argumentsTextBox = new TextBox();
            this.ifWaitForStartCheckBox = new CheckBox();
            this.buttonsLayoutPanel = new TableLayoutPanel();
            this.cancelBtn = new Button();
            this.okBtn = new Button();
            this.ifShowErrorCheckBox = new CheckBox();
            this.timeoutLayoutPanel = new TableLayoutPanel();
            this.waitForLabel = new Label();
            this.timeoutUpDown = new NumericUpDown();
            this.secondsLabel = new Label();
            this.fileopenDialog = new System.Windows.Forms.OpenFileDialog();
            this.contentLayoutPanel.SuspendLayout();
            this.appPathLayoutPanel.SuspendLayout();
            this.buttonsLayoutPanel.SuspendLayout();
            this.timeoutLayoutPanel.SuspendLayout();
            this.timeoutUpDown.BeginInit();
            this.SuspendLayout();
            this.contentLayoutPanel.ColumnCount = 1;
            this.contentLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.contentLayoutPanel.Controls.Add(this.appPathLabel, 0, 0);
            this.contentLayoutPanel.Controls.Add(this.argumentsLabel, 0, 2);
            this.contentLayoutPanel.Controls.Add(this.appPathLayoutPanel, 0, 1);
            this.contentLayoutPanel.Controls.Add(this.argumentsTextBox, 0, 3);
            this.contentLayoutPanel.Controls.Add(this.ifWaitForStartCheckBox, 0, 4);
            this.contentLayoutPanel.Controls.Add(this.buttonsLayoutPanel, 0, 7);
            this.contentLayoutPanel.Controls.Add(this.ifShowErrorCheckBox, 0, 6);
            this.contentLayoutPanel.Controls.Add(this.timeoutLayoutPanel, 0, 5);
            this.contentLayoutPanel.Dock = DockStyle.Fill;
            this.contentLayoutPanel.Location = new System.Drawing.Point(8, 16);
            this.contentLayoutPanel.Margin = new Padding(0);
            this.contentLayoutPanel.Name = "contentLayoutPanel";
            this.contentLayoutPanel.RowCount = 8;
            this.contentLayoutPanel.RowStyles.Add(new RowStyle());
            this.contentLayoutPanel.RowStyles.Add(new RowStyle());
            this.contentLayoutPanel.RowStyles.Add(new RowStyle());
            this.contentLayoutPanel.RowStyles.Add(new RowStyle());
            this.contentLayoutPanel.RowStyles.Add(new RowStyle());
            this.contentLayoutPanel.RowStyles.Add(new RowStyle());
            this.contentLayoutPanel.RowStyles.Add(new RowStyle());
            this.contentLayoutPanel.RowStyles.Add(new RowStyle());
            this.contentLayoutPanel.Size = new System.Drawing.Size(368, 237);
            this.contentLayoutPanel.TabIndex = 0;
            this.appPathLabel.AutoSize = true;
            this.appPathLabel.Dock = DockStyle.Fill;
            this.appPathLabel.Location = new System.Drawing.Point(3, 0);
            this.appPathLabel.Name = "appPathLabel";
            this.appPathLabel.Size = new System.Drawing.Size(362, 13);
            this.appPathLabel.TabIndex = 0;
            this.appPathLabel.Text = "Application path:";
            this.argumentsLabel.AutoSize = true;
            this.argumentsLabel.Dock = DockStyle.Fill;
            this.argumentsLabel.Location = new System.Drawing.Point(3, 45);
            this.argumentsLabel.Name = "argumentsLabel";
            this.argumentsLabel.Size = new System.Drawing.Size(362, 13);
            this.argumentsLabel.TabIndex = 1;
            this.argumentsLabel.Text = "Arguments:";
            this.appPathLayoutPanel.AutoSize = true;
            this.appPathLayoutPanel.ColumnCount = 2;
            this.appPathLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.appPathLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32f));
            this.appPathLayoutPanel.Controls.Add(this.appPathTextBox, 0, 0);
            this.appPathLayoutPanel.Controls.Add(this.fileOpenBtn, 1, 0);
            this.appPathLayoutPanel.Dock = DockStyle.Fill;
            this.appPathLayoutPanel.Location = new System.Drawing.Point(0, 13);
            this.appPathLayoutPanel.Margin = new Padding(0);
            this.appPathLayoutPanel.Name = "appPathLayoutPanel";
            this.appPathLayoutPanel.RowStyles.Add(new RowStyle());
            this.appPathLayoutPanel.Size = new System.Drawing.Size(368, 32);
            this.appPathLayoutPanel.TabIndex = 2;
            this.appPathTextBox.Dock = DockStyle.Top;
            this.appPathTextBox.Location = new System.Drawing.Point(3, 3);
            this.appPathTextBox.Margin = new Padding(3, 3, 3, 9);
            this.appPathTextBox.Name = "appPathTextBox";
            this.appPathTextBox.Size = new System.Drawing.Size(330, 20);
            this.appPathTextBox.TabIndex = 0;
            this.appPathTextBox.TextChanged += new EventHandler(this.AppPathTextBox_TextChanged);
            this.fileOpenBtn.Location = new System.Drawing.Point(339, 2);
            this.fileOpenBtn.Margin = new Padding(3, 2, 3, 3);
            this.fileOpenBtn.Name = "fileOpenBtn";
            this.fileOpenBtn.Size = new System.Drawing.Size(26, 22);
            this.fileOpenBtn.TabIndex = 1;
            this.fileOpenBtn.Text = "...";
            this.fileOpenBtn.UseVisualStyleBackColor = true;
            this.fileOpenBtn.Click += new EventHandler(this.FileOpenBtn_Click);
            this.argumentsTextBox.Dock = DockStyle.Top;
            this.argumentsTextBox.Location = new System.Drawing.Point(3, 61);
            this.argumentsTextBox.Margin = new Padding(3, 3, 3, 9);
            this.argumentsTextBox.Name = "argumentsTextBox";
            this.argumentsTextBox.Size = new System.Drawing.Size(362, 20);
            this.argumentsTextBox.TabIndex = 2;
            this.ifWaitForStartCheckBox.AutoSize = true;
            this.ifWaitForStartCheckBox.Checked = true;
            this.ifWaitForStartCheckBox.CheckState = CheckState.Checked;
            this.ifWaitForStartCheckBox.Dock = DockStyle.Fill;
            this.ifWaitForStartCheckBox.Location = new System.Drawing.Point(3, 93);
            this.ifWaitForStartCheckBox.Margin = new Padding(3, 3, 3, 9);
            this.ifWaitForStartCheckBox.Name = "ifWaitForStartCheckBox";
            this.ifWaitForStartCheckBox.Size = new System.Drawing.Size(362, 17);
            this.ifWaitForStartCheckBox.TabIndex = 3;
            this.ifWaitForStartCheckBox.Text = "Enable waiting for application to start";
            this.ifWaitForStartCheckBox.UseVisualStyleBackColor = true;
            this.ifWaitForStartCheckBox.CheckedChanged += new EventHandler(this.IfWaitForStartCheckBox_CheckedChanged);
            this.buttonsLayoutPanel.AutoSize = true;
            this.buttonsLayoutPanel.ColumnCount = 2;
            this.buttonsLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.buttonsLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.buttonsLayoutPanel.Controls.Add(this.cancelBtn, 1, 0);
            this.buttonsLayoutPanel.Controls.Add(this.okBtn, 0, 0);
            this.buttonsLayoutPanel.Dock = DockStyle.Right;
            this.buttonsLayoutPanel.Location = new System.Drawing.Point(206, 177);
            this.buttonsLayoutPanel.Margin = new Padding(0);
            this.buttonsLayoutPanel.Name = "buttonsLayoutPanel";
            this.buttonsLayoutPanel.RowCount = 1;
            this.buttonsLayoutPanel.RowStyles.Add(new RowStyle());
            this.buttonsLayoutPanel.Size = new System.Drawing.Size(162, 60);
            this.buttonsLayoutPanel.TabIndex = 4;
            this.cancelBtn.DialogResult = DialogResult.Cancel;
            this.cancelBtn.Dock = DockStyle.Bottom;
            this.cancelBtn.Location = new System.Drawing.Point(84, 34);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 7;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.okBtn.Dock = DockStyle.Bottom;
            this.okBtn.Enabled = false;
            this.okBtn.Location = new System.Drawing.Point(3, 34);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 6;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new EventHandler(this.OkBtn_Click);
            this.ifShowErrorCheckBox.AutoSize = true;
            this.ifShowErrorCheckBox.Checked = true;
            this.ifShowErrorCheckBox.CheckState = CheckState.Checked;
            this.ifShowErrorCheckBox.Dock = DockStyle.Fill;
            this.ifShowErrorCheckBox.Location = new System.Drawing.Point(27, 151);
            this.ifShowErrorCheckBox.Margin = new Padding(27, 3, 3, 9);
            this.ifShowErrorCheckBox.Name = "ifShowErrorCheckBox";
            this.ifShowErrorCheckBox.Size = new System.Drawing.Size(338, 17);
            this.ifShowErrorCheckBox.TabIndex = 5;
            this.ifShowErrorCheckBox.Text = "Show error if application was closed after this time";
            this.ifShowErrorCheckBox.UseVisualStyleBackColor = true;
            this.timeoutLayoutPanel.AutoSize = true;
            this.timeoutLayoutPanel.ColumnCount = 3;
            this.timeoutLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.timeoutLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.timeoutLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.timeoutLayoutPanel.Controls.Add(this.waitForLabel, 0, 0);
            this.timeoutLayoutPanel.Controls.Add(this.timeoutUpDown, 1, 0);
            this.timeoutLayoutPanel.Controls.Add(this.secondsLabel, 2, 0);
            this.timeoutLayoutPanel.Dock = DockStyle.Fill;
            this.timeoutLayoutPanel.Location = new System.Drawing.Point(0, 119);
            this.timeoutLayoutPanel.Margin = new Padding(0);
            this.timeoutLayoutPanel.Name = "timeoutLayoutPanel";
            this.timeoutLayoutPanel.RowCount = 1;
            this.timeoutLayoutPanel.RowStyles.Add(new RowStyle());
            this.timeoutLayoutPanel.Size = new System.Drawing.Size(368, 29);
            this.timeoutLayoutPanel.TabIndex = 6;
            this.waitForLabel.AutoSize = true;
            this.waitForLabel.Dock = DockStyle.Left;
            this.waitForLabel.Location = new System.Drawing.Point(27, 3);
            this.waitForLabel.Margin = new Padding(27, 3, 3, 9);
            this.waitForLabel.Name = "waitForLabel";
            this.waitForLabel.Size = new System.Drawing.Size(47, 17);
            this.waitForLabel.TabIndex = 0;
            this.waitForLabel.Text = "Wait for:";
            this.timeoutUpDown.Dock = DockStyle.Left;
            this.timeoutUpDown.Location = new System.Drawing.Point(80, 0);
            this.timeoutUpDown.Margin = new Padding(3, 0, 3, 9);
            this.timeoutUpDown.Maximum = new Decimal(new int[]
            {
          60,
          0,
          0,
          0
            });
            this.timeoutUpDown.Minimum = new Decimal(new int[]
            {
          1,
          0,
          0,
          0
            });
            this.timeoutUpDown.Name = "timeoutUpDown";
            this.timeoutUpDown.Size = new System.Drawing.Size(70, 20);
            this.timeoutUpDown.TabIndex = 4;
            this.timeoutUpDown.Value = new Decimal(new int[]
            {
          10,
          0,
          0,
          0
            });
            this.secondsLabel.AutoSize = true;
            this.secondsLabel.Dock = DockStyle.Left;
            this.secondsLabel.Location = new System.Drawing.Point(156, 3);
            this.secondsLabel.Margin = new Padding(3, 3, 3, 9);
            this.secondsLabel.Name = "secondsLabel";
            this.secondsLabel.Size = new System.Drawing.Size(47, 17);
            this.secondsLabel.TabIndex = 2;
            this.secondsLabel.Text = "seconds";
            this.fileopenDialog.Filter = "Executive files (*.exe; *.bat)|*.exe; *.bat";
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(384, 261);
            this.Controls.Add(this.contentLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(530, 350);
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "StartupProcessWindow";
            this.Padding = new Padding(8, 16, 8, 8);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New startup program";
            this.contentLayoutPanel.ResumeLayout(false);
            this.contentLayoutPanel.PerformLayout();
            this.appPathLayoutPanel.ResumeLayout(false);
            this.appPathLayoutPanel.PerformLayout();
            this.buttonsLayoutPanel.ResumeLayout(false);
            this.timeoutLayoutPanel.ResumeLayout(false);
            this.timeoutLayoutPanel.PerformLayout();
            this.timeoutUpDown.EndInit();
            this.ResumeLayout(false);
        }
	}
}
