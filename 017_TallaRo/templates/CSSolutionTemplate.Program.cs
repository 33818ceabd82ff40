using System;
using System.Windows.Forms;

namespace {macronet_application_namespace}
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
