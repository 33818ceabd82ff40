namespace ZENLEVIO.Forms
{
    partial class WaitFormUI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.centeringPanel = new System.Windows.Forms.Panel();
            this.mainMessageTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.headerLabel = new System.Windows.Forms.Label();
            this.messageBodyFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.messageLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel.SuspendLayout();
            this.centeringPanel.SuspendLayout();
            this.mainMessageTableLayoutPanel.SuspendLayout();
            this.messageBodyFlowLayoutPanel.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoSize = true;
            this.flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.WrapContents = false;
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel.Controls.Add(this.centeringPanel);
            this.flowLayoutPanel.Controls.Add(this.buttonsPanel);
            this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel.Padding = System.Windows.Forms.Padding.Empty;
            this.flowLayoutPanel.Margin = System.Windows.Forms.Padding.Empty;
            // 
            // centeringPanel
            // 
            this.centeringPanel.AutoSize = true;
            this.centeringPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.centeringPanel.Name = "centeringPanel";
            this.centeringPanel.BackColor = System.Drawing.Color.White;
            this.centeringPanel.Controls.Add(this.mainMessageTableLayoutPanel);
            this.centeringPanel.MinimumSize = new System.Drawing.Size(420, 131);
            this.centeringPanel.Padding = System.Windows.Forms.Padding.Empty;
            this.centeringPanel.Margin = System.Windows.Forms.Padding.Empty;
            // 
            // mainMessageTableLayoutPanel
            // 
            this.mainMessageTableLayoutPanel.AutoSize = true;
            this.mainMessageTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainMessageTableLayoutPanel.BackColor = System.Drawing.Color.White;
            this.mainMessageTableLayoutPanel.ColumnCount = 2;
            this.mainMessageTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.mainMessageTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainMessageTableLayoutPanel.Controls.Add(this.headerLabel, 1, 0);
            this.mainMessageTableLayoutPanel.Controls.Add(this.messageBodyFlowLayoutPanel, 1, 1);
            this.mainMessageTableLayoutPanel.MaximumSize = new System.Drawing.Size(420, 0);
            this.mainMessageTableLayoutPanel.Name = "mainMessageTableLayoutPanel";
            this.mainMessageTableLayoutPanel.Padding = new System.Windows.Forms.Padding(3);
            this.mainMessageTableLayoutPanel.RowCount = 2;
            this.mainMessageTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainMessageTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainMessageTableLayoutPanel.Tag = "XC";
            // 
            // headerLabel
            // 
            this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.headerLabel.AutoSize = true;
            this.headerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.headerLabel.ForeColor = System.Drawing.Color.Gray;
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.MaximumSize = new System.Drawing.Size(375, 0);
            // 
            // messageBodyFlowLayoutPanel
            //
            this.messageBodyFlowLayoutPanel.AutoSize = true;
            this.messageBodyFlowLayoutPanel.Name = "messageBodyFlowLayoutPanel";
            this.messageBodyFlowLayoutPanel.BackColor = System.Drawing.Color.White;
            this.messageBodyFlowLayoutPanel.Controls.Add(this.messageLabel);
            this.messageBodyFlowLayoutPanel.Controls.Add(this.progressBar);
            this.messageBodyFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.messageBodyFlowLayoutPanel.Padding = System.Windows.Forms.Padding.Empty;
            this.messageBodyFlowLayoutPanel.Margin = System.Windows.Forms.Padding.Empty;
            // 
            // messageLabel
            // 
            this.messageLabel.AutoSize = true;
            this.messageLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.messageLabel.ForeColor = System.Drawing.Color.DimGray;
            this.messageLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.messageLabel.MaximumSize = new System.Drawing.Size(375, 0);
            this.messageLabel.Name = "messageLabel";
            // 
            // progressBar
            // 
            this.progressBar.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.progressBar.MarqueeAnimationSpeed = 20;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(350, 19);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonsPanel.Controls.Add(this.cancelButton);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(420, 47);
            this.buttonsPanel.Margin = System.Windows.Forms.Padding.Empty;
            // 
            // cancelButton
            // 
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
            this.cancelButton.Location = new System.Drawing.Point(333, 13);
            this.cancelButton.AutoSize = true;
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // WaitFormUI
            // 
            this.AutoSize = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(420, 256);
            this.Controls.Add(this.flowLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ControlBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 0);
            this.Name = "WaitFormUI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.buttonsPanel.ResumeLayout(false);
            this.buttonsPanel.PerformLayout();
            this.messageBodyFlowLayoutPanel.ResumeLayout(false);
            this.messageBodyFlowLayoutPanel.PerformLayout();
            this.mainMessageTableLayoutPanel.ResumeLayout(false);
            this.mainMessageTableLayoutPanel.PerformLayout();
            this.centeringPanel.ResumeLayout(false);
            this.centeringPanel.PerformLayout();
            this.flowLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.Panel centeringPanel;
        private System.Windows.Forms.TableLayoutPanel mainMessageTableLayoutPanel;
        private System.Windows.Forms.Label headerLabel;
        private System.Windows.Forms.FlowLayoutPanel messageBodyFlowLayoutPanel;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Panel buttonsPanel;
        private System.Windows.Forms.Button cancelButton;
    }
}
