namespace {macronet_application_namespace}
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Name = "Form1";
            this.Text = "{macronet_application}";
            this.ResumeLayout(false);
        }
    }
}
