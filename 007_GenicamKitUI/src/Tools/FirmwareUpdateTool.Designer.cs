namespace GenicamKit.UI.Tools
{
    partial class FirmwareUpdateTool
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupDetails;
        private System.Windows.Forms.LinkLabel linkOnlineReleaseNotes;
        private System.Windows.Forms.LinkLabel linkReleaseNotes;
        private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.Button btUpdate;
        private System.Windows.Forms.ListBox listUpdates;
        private System.Windows.Forms.Label lbDescription;
        private System.Windows.Forms.GroupBox groupUpdates;
        private System.Windows.Forms.GroupBox groupDevice;
        private System.Windows.Forms.Label lbDeviceVersion;
        private System.Windows.Forms.Label lbDeviceName;
        private System.Windows.Forms.GroupBox groupProgress;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lbUpdateStatus;
        private System.Windows.Forms.Label lbUpdatePrompt;
        private System.Windows.Forms.Timer progressTimer;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container();
            this.groupDetails = new System.Windows.Forms.GroupBox();
            this.lbDescription = new System.Windows.Forms.Label();
            this.linkOnlineReleaseNotes = new System.Windows.Forms.LinkLabel();
            this.linkReleaseNotes = new System.Windows.Forms.LinkLabel();
            this.btClose = new System.Windows.Forms.Button();
            this.btUpdate = new System.Windows.Forms.Button();
            this.listUpdates = new System.Windows.Forms.ListBox();
            this.groupUpdates = new System.Windows.Forms.GroupBox();
            this.groupDevice = new System.Windows.Forms.GroupBox();
            this.lbDeviceVersion = new System.Windows.Forms.Label();
            this.lbDeviceName = new System.Windows.Forms.Label();
            this.groupProgress = new System.Windows.Forms.GroupBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lbUpdateStatus = new System.Windows.Forms.Label();
            this.lbUpdatePrompt = new System.Windows.Forms.Label();
            this.progressTimer = new System.Windows.Forms.Timer(this.components);
            this.groupDetails.SuspendLayout();
            this.groupUpdates.SuspendLayout();
            this.groupDevice.SuspendLayout();
            this.groupProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupDetails
            // 
            this.groupDetails.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupDetails.Controls.Add(this.lbDescription);
            this.groupDetails.Controls.Add(this.linkOnlineReleaseNotes);
            this.groupDetails.Controls.Add(this.linkReleaseNotes);
            this.groupDetails.Location = new System.Drawing.Point(12, 269);
            this.groupDetails.Name = "groupDetails";
            this.groupDetails.Size = new System.Drawing.Size(588, 194);
            this.groupDetails.TabIndex = 2;
            this.groupDetails.TabStop = false;
            this.groupDetails.Text = "Update details";
            // 
            // lbDescription
            // 
            this.lbDescription.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDescription.AutoEllipsis = true;
            this.lbDescription.Location = new System.Drawing.Point(9, 23);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(573, 135);
            this.lbDescription.TabIndex = 0;
            // 
            // linkOnlineReleaseNotes
            // 
            this.linkOnlineReleaseNotes.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkOnlineReleaseNotes.Enabled = false;
            this.linkOnlineReleaseNotes.Location = new System.Drawing.Point(188, 164);
            this.linkOnlineReleaseNotes.Name = "linkOnlineReleaseNotes";
            this.linkOnlineReleaseNotes.Size = new System.Drawing.Size(215, 19);
            this.linkOnlineReleaseNotes.TabIndex = 2;
            this.linkOnlineReleaseNotes.TabStop = true;
            this.linkOnlineReleaseNotes.Text = "Release notes (online)";
            this.linkOnlineReleaseNotes.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkOnlineReleaseNotes_LinkClicked);
            // 
            // linkReleaseNotes
            // 
            this.linkReleaseNotes.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkReleaseNotes.Enabled = false;
            this.linkReleaseNotes.Location = new System.Drawing.Point(12, 164);
            this.linkReleaseNotes.Name = "linkReleaseNotes";
            this.linkReleaseNotes.Size = new System.Drawing.Size(170, 19);
            this.linkReleaseNotes.TabIndex = 1;
            this.linkReleaseNotes.TabStop = true;
            this.linkReleaseNotes.Text = "Release notes";
            this.linkReleaseNotes.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkReleaseNotes_LinkClicked);
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Location = new System.Drawing.Point(450, 469);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(150, 32);
            this.btClose.TabIndex = 5;
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // btUpdate
            // 
            this.btUpdate.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btUpdate.Enabled = false;
            this.btUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.btUpdate.Location = new System.Drawing.Point(233, 469);
            this.btUpdate.Name = "btUpdate";
            this.btUpdate.Size = new System.Drawing.Size(216, 32);
            this.btUpdate.TabIndex = 4;
            this.btUpdate.Text = "Update firmware";
            this.btUpdate.UseVisualStyleBackColor = true;
            this.btUpdate.Click += new System.EventHandler(this.btUpdate_Click);
            // 
            // listUpdates
            // 
            this.listUpdates.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listUpdates.FormattingEnabled = true;
            this.listUpdates.ItemHeight = 16;
            this.listUpdates.Location = new System.Drawing.Point(6, 21);
            this.listUpdates.Name = "listUpdates";
            this.listUpdates.Size = new System.Drawing.Size(576, 116);
            this.listUpdates.TabIndex = 0;
            this.listUpdates.SelectedIndexChanged += new System.EventHandler(this.listUpdates_SelectedIndexChanged);
            // 
            // groupUpdates
            // 
            this.groupUpdates.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupUpdates.Controls.Add(this.listUpdates);
            this.groupUpdates.Location = new System.Drawing.Point(12, 101);
            this.groupUpdates.Name = "groupUpdates";
            this.groupUpdates.Size = new System.Drawing.Size(588, 162);
            this.groupUpdates.TabIndex = 1;
            this.groupUpdates.TabStop = false;
            this.groupUpdates.Text = "Available updates";
            // 
            // groupDevice
            // 
            this.groupDevice.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupDevice.Controls.Add(this.lbDeviceVersion);
            this.groupDevice.Controls.Add(this.lbDeviceName);
            this.groupDevice.Location = new System.Drawing.Point(12, 12);
            this.groupDevice.Name = "groupDevice";
            this.groupDevice.Size = new System.Drawing.Size(588, 83);
            this.groupDevice.TabIndex = 0;
            this.groupDevice.TabStop = false;
            this.groupDevice.Text = "Device";
            // 
            // lbDeviceVersion
            // 
            this.lbDeviceVersion.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDeviceVersion.Location = new System.Drawing.Point(9, 50);
            this.lbDeviceVersion.Name = "lbDeviceVersion";
            this.lbDeviceVersion.Size = new System.Drawing.Size(573, 22);
            this.lbDeviceVersion.TabIndex = 1;
            // 
            // lbDeviceName
            // 
            this.lbDeviceName.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDeviceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.lbDeviceName.Location = new System.Drawing.Point(9, 28);
            this.lbDeviceName.Name = "lbDeviceName";
            this.lbDeviceName.Size = new System.Drawing.Size(573, 22);
            this.lbDeviceName.TabIndex = 0;
            // 
            // groupProgress
            // 
            this.groupProgress.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupProgress.Controls.Add(this.progressBar);
            this.groupProgress.Controls.Add(this.lbUpdateStatus);
            this.groupProgress.Controls.Add(this.lbUpdatePrompt);
            this.groupProgress.Location = new System.Drawing.Point(12, 101);
            this.groupProgress.Name = "groupProgress";
            this.groupProgress.Size = new System.Drawing.Size(588, 362);
            this.groupProgress.TabIndex = 3;
            this.groupProgress.TabStop = false;
            this.groupProgress.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 102);
            this.progressBar.Maximum = 500;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(560, 23);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 2;
            // 
            // lbUpdateStatus
            // 
            this.lbUpdateStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.lbUpdateStatus.Location = new System.Drawing.Point(21, 62);
            this.lbUpdateStatus.Name = "lbUpdateStatus";
            this.lbUpdateStatus.Size = new System.Drawing.Size(551, 33);
            this.lbUpdateStatus.TabIndex = 1;
            this.lbUpdateStatus.Text = "Preparing update";
            // 
            // lbUpdatePrompt
            // 
            this.lbUpdatePrompt.AutoSize = true;
            this.lbUpdatePrompt.Location = new System.Drawing.Point(12, 34);
            this.lbUpdatePrompt.Name = "lbUpdatePrompt";
            this.lbUpdatePrompt.Size = new System.Drawing.Size(124, 16);
            this.lbUpdatePrompt.TabIndex = 0;
            this.lbUpdatePrompt.Text = "Updating firmware...";
            // 
            // progressTimer
            // 
            this.progressTimer.Interval = 250;
            this.progressTimer.Tick += new System.EventHandler(this.progressTimer_Tick);
            // 
            // FirmwareUpdateTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btClose;
            this.ClientSize = new System.Drawing.Size(612, 513);
            this.Controls.Add(this.groupDevice);
            this.Controls.Add(this.groupUpdates);
            this.Controls.Add(this.btUpdate);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.groupDetails);
            this.Controls.Add(this.groupProgress);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(490, 510);
            this.Name = "FirmwareUpdateTool";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "GenICam Firmware Update";
            this.groupDetails.ResumeLayout(false);
            this.groupUpdates.ResumeLayout(false);
            this.groupDevice.ResumeLayout(false);
            this.groupProgress.ResumeLayout(false);
            this.groupProgress.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
