/*
 * Keeps the Windows Forms message loop alive for the runtime executor window and ends it when that
 * window closes. In console mode the constructor shows nothing. When a program is given, a wait
 * form is shown first. Its Shown handler loads the repository, runs startup services, loads and
 * runs the program, and then shows the main form. Without a program, the main form is shown
 * directly, and its Shown handler runs startup services before loading the repository.
 */
using ZENLEVIO.Forms;
using System;
using System.IO;
using System.Windows.Forms;

namespace TallaRo.Runtime
{
    class StudioRuntimeContext : ApplicationContext
    {
        private readonly AveOptions startupOptions;

        public TallaRoExecutor MainForm { get; private set; }

        public StudioRuntimeContext(AveOptions options)
        {
            startupOptions = options;
            MainForm = new TallaRoExecutor(options);
            // Closing the main form ends the message loop through ExitThread.
            MainForm.FormClosed += MainWindow_FormClosed;

            if (options.ConsoleMode == false)
            {
                // Create a WaitForm instance and show it modelessly.
                if (options.HasProgram)
                {
                    string programName = Path.GetFileNameWithoutExtension(options.Program);
                    WaitForm waitForm = new WaitForm("Executor", ZENLEVIO.Common.Translator.Tr("Loading program") + ": " + programName, "", null);
                    waitForm.Shown += WaitForm_Shown;
                    waitForm.Show();
                }
                else
                {
                    // That's the first thing that runs when the program starts, so there's no point in using WaitForm here.
                    MainForm.Shown += MainForm_Shown;
                    MainForm.Show();
                }
            }
        }

        private async void WaitForm_Shown(object s, EventArgs e)
        {
            // The wait form stays visible only while the repository loads; it is hidden before the
            // startup services run.
            await MainForm.LoadRepositoryAsync();
            (s as Form).Hide();

            await MainForm.RunStartupServices();
            // The program is started only when LoadProgram reports success; otherwise the main
            // form opens with nothing running.
            if (MainForm.LoadProgram(startupOptions.Program))
            {
                MainForm.RunProgram();
            }

            // The wait form is disposed only after the main form is visible.
            MainForm.Show();
            (s as Form).Dispose();
        }

        private async void MainForm_Shown(object s, EventArgs e)
        {
            // Startup services run first here, and the repository loads afterwards while the
            // window is already on screen.
            await MainForm.RunStartupServices();

            // preload filters and macrofilters repo while splash screen keeps the user away
            await MainForm.LoadRepositoryAsync();
        }

        private void MainWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            ExitThread();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The context owns the main form and disposes it with itself.
                MainForm?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
