using System;
using System.Windows.Forms;
{avs_project_path_warning}
namespace {macronet_application_namespace}
{
    public partial class Form1 : Form
    {
        private {macronet_namespace}.{macronet_class} macros;

        public Form1()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string project = {avs_project_path};
            if (!string.IsNullOrEmpty(project))
                macros = {macronet_namespace}.{macronet_class}.Create(project);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            macros?.Dispose();
            base.OnFormClosed(e);
        }
    }
}
