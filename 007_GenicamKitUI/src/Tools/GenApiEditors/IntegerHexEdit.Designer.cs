namespace GenicamKit.UI.Tools.GenApiEditors
{
    partial class IntegerHexEdit
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.textValue = new System.Windows.Forms.TextBox();
            this.btSave = new System.Windows.Forms.Button();
            this.lbHexPrefix = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textValue
            // 
            this.textValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textValue.Location = new System.Drawing.Point(39, 20);
            this.textValue.MaxLength = 16;
            this.textValue.Name = "textValue";
            this.textValue.Size = new System.Drawing.Size(281, 20);
            this.textValue.TabIndex = 1;
            this.textValue.TextChanged += new System.EventHandler(this.textValue_TextChanged);
            this.textValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textValue_KeyPress);
            // 
            // btSave
            // 
            this.btSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSave.Enabled = false;
            this.btSave.Location = new System.Drawing.Point(245, 46);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(75, 23);
            this.btSave.TabIndex = 2;
            this.btSave.Text = "Save";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // lbHexPrefix
            // 
            this.lbHexPrefix.Location = new System.Drawing.Point(6, 22);
            this.lbHexPrefix.Name = "lbHexPrefix";
            this.lbHexPrefix.Size = new System.Drawing.Size(34, 13);
            this.lbHexPrefix.TabIndex = 0;
            this.lbHexPrefix.Text = "Hex:";
            this.lbHexPrefix.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // IntegerHexEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.textValue);
            this.Controls.Add(this.lbHexPrefix);
            this.Name = "IntegerHexEdit";
            this.Size = new System.Drawing.Size(340, 90);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox textValue;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.Label lbHexPrefix;
    }
}
