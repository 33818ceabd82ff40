using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ZENLEVIO.Common;
using ZENLEVIO.Forms;

namespace WelreVio
{
    public static class TallaRoHelp
    {
        private const string HelpServerExeName = "PribeTecHelpServer.exe";

        public static void Show(string documentUri)
        {
            try
            {
                var exePath = Path.GetFullPath(Path.Combine(System.Windows.Forms.Application.StartupPath, HelpServerExeName));

                if (!File.Exists(exePath))
                {
                    throw new FileNotFoundException(Translator.Tr("File \"{0}\" is missing.", HelpServerExeName), HelpServerExeName);
                }

                var processStartInfo = new ProcessStartInfo
                {
                    FileName = exePath,
                    WorkingDirectory = System.Windows.Forms.Application.StartupPath,
                    Arguments = string.Format("\"{0}\"", documentUri),
                    UseShellExecute = true
                };

                using (var app = Process.Start(processStartInfo))
                {
                }
            }
            catch (Exception e)
            {
                ZENLEVIO.Forms.MessageBox.Show(Translator.Tr("Help unavailable"), e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static void Show() => Show(string.Empty);
    }
}
