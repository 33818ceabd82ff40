namespace DeepLearningEditor
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton existingModelRadioBtn;
        private System.Windows.Forms.RadioButton newModelRadioBtn;
        private ZENLEVIO.Controls.LoadFile directorySelector;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.ComboBox newModelComboBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label selectionInformationLabel;
        private System.Windows.Forms.PictureBox infoIcon;
        private System.Windows.Forms.ToolStripMenuItem languageIndicatorMenuItem;
        private System.Windows.Forms.MenuStrip topMenuStrip;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.directorySelector = new ZENLEVIO.Controls.LoadFile();
            this.existingModelRadioBtn = new System.Windows.Forms.RadioButton();
            this.newModelRadioBtn = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.newModelComboBox = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.selectionInformationLabel = new System.Windows.Forms.Label();
            this.infoIcon = new System.Windows.Forms.PictureBox();
            this.topMenuStrip = new System.Windows.Forms.MenuStrip();
            this.languageIndicatorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // directorySelector
            // 
            this.directorySelector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.directorySelector.BackColor = System.Drawing.SystemColors.Control;
            this.directorySelector.BrowseButtonEnabled = true;
            this.directorySelector.BrowseDialogDescription = "";
            this.directorySelector.FileName = "";
            this.directorySelector.Filter = "";
            this.directorySelector.LoaderMode = ZENLEVIO.Controls.LoadFile.Mode.FolderBrowse;
            this.directorySelector.Location = new System.Drawing.Point(163, 33);
            this.directorySelector.Name = "directorySelector";
            this.directorySelector.ReadOnly = false;
            this.directorySelector.Size = new System.Drawing.Size(379, 21);
            this.directorySelector.TabIndex = 6;
            // 
            // existingModelRadioBtn
            // 
            this.existingModelRadioBtn.AutoSize = true;
            this.existingModelRadioBtn.Checked = true;
            this.existingModelRadioBtn.Location = new System.Drawing.Point(12, 33);
            this.existingModelRadioBtn.Name = "existingModelRadioBtn";
            this.existingModelRadioBtn.Size = new System.Drawing.Size(115, 17);
            this.existingModelRadioBtn.TabIndex = 6;
            this.existingModelRadioBtn.TabStop = true;
            this.existingModelRadioBtn.Text = "Use Existing Model";
            this.existingModelRadioBtn.UseVisualStyleBackColor = true;
            this.existingModelRadioBtn.CheckedChanged += new System.EventHandler(this.existingModelRadioBtn_CheckedChanged);
            // 
            // newModelRadioBtn
            // 
            this.newModelRadioBtn.AutoSize = true;
            this.newModelRadioBtn.Location = new System.Drawing.Point(12, 61);
            this.newModelRadioBtn.Name = "newModelRadioBtn";
            this.newModelRadioBtn.Size = new System.Drawing.Size(113, 17);
            this.newModelRadioBtn.TabIndex = 7;
            this.newModelRadioBtn.Text = "Create New Model";
            this.newModelRadioBtn.UseVisualStyleBackColor = true;
            this.newModelRadioBtn.CheckedChanged += new System.EventHandler(this.newModelRadioBtn_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(388, 14);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(469, 14);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 9;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // newModelComboBox
            // 
            this.newModelComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.newModelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.newModelComboBox.FormattingEnabled = true;
            this.newModelComboBox.Location = new System.Drawing.Point(163, 61);
            this.newModelComboBox.Name = "newModelComboBox";
            this.newModelComboBox.Size = new System.Drawing.Size(348, 21);
            this.newModelComboBox.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DarkGray;
            this.panel1.Controls.Add(this.btnExit);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 138);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(556, 49);
            this.panel1.TabIndex = 11;
            // 
            // selectionInformationLabel
            // 
            this.selectionInformationLabel.Location = new System.Drawing.Point(49, 85);
            this.selectionInformationLabel.Name = "selectionInformationLabel";
            this.selectionInformationLabel.Size = new System.Drawing.Size(493, 50);
            this.selectionInformationLabel.TabIndex = 12;
            this.selectionInformationLabel.Text = "Selection Informations";
            this.selectionInformationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // infoIcon
            // 
            this.infoIcon.Image = global::DeepLearningEditor.Properties.Resources.info_48px;
            this.infoIcon.Location = new System.Drawing.Point(19, 90);
            this.infoIcon.Name = "infoIcon";
            this.infoIcon.Size = new System.Drawing.Size(24, 34);
            this.infoIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.infoIcon.TabIndex = 13;
            this.infoIcon.TabStop = false;
            // 
            // topMenuStrip
            // 
            this.topMenuStrip.AutoSize = true;
            this.topMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languageIndicatorMenuItem});
            this.topMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.topMenuStrip.Name = "topMenuStrip";
            this.topMenuStrip.ShowItemToolTips = true;
            this.topMenuStrip.Size = new System.Drawing.Size(556, 24);
            this.topMenuStrip.TabIndex = 14;
            this.topMenuStrip.Text = "menuStrip1";
            // 
            // languageIndicatorMenuItem
            // 
            this.languageIndicatorMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.languageIndicatorMenuItem.Image = DeepLearningEditor.Properties.Resources.world_16x16;
            this.languageIndicatorMenuItem.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.languageIndicatorMenuItem.Name = "languageIndicatorMenuItem";
            this.languageIndicatorMenuItem.Size = new System.Drawing.Size(20, 20);
            this.languageIndicatorMenuItem.ToolTipText = "Language";
            this.languageIndicatorMenuItem.DropDownOpening += new System.EventHandler(this.LanguageIndicatorMenuItemOnDropDownOpening);
            // 
            // MainForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(556, 187);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.infoIcon);
            this.Controls.Add(this.selectionInformationLabel);
            this.Controls.Add(this.newModelComboBox);
            this.Controls.Add(this.newModelRadioBtn);
            this.Controls.Add(this.directorySelector);
            this.Controls.Add(this.existingModelRadioBtn);
            this.Controls.Add(this.topMenuStrip);
            this.Icon = global::DeepLearningEditor.Properties.Resources.Icon;
            this.MainMenuStrip = this.topMenuStrip;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Deep Learning Editor";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.infoIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
