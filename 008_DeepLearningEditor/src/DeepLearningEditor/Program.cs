/*
 * Starts the desktop editor as a single instance. It parses the command-line arguments, sends
 * failed assembly lookups to a Plugins folder and shows a message for unhandled exceptions. It
 * then holds a system-wide named mutex, so a second launch only shows a warning and returns. While
 * holding the mutex it loads a designers library and one plugin library, shows an error dialog if
 * loading throws, and runs the main form with the parsed options. When the form closes, ErrorCode,
 * if it has a value, becomes the process exit code.
 */
using TallaRo.CommandLine;
using WelreVio.Data;
using ZENLEVIO.Common;
using ZENLEVIO.Forms;
using System;
using System.IO;
using System.Reflection;
using System.Runtime;
using System.Threading;
using System.Windows.Forms;

namespace DeepLearningEditor
{
    static class Program
    {
        /// <summary>
        /// Null leaves the process exit code untouched; a value is copied to Environment.ExitCode
        /// only after Application.Run returns.
        /// </summary>
        public static int? ErrorCode;

        [STAThread]
        static void Main(string[] args)
        {
            CommandLine cmd = CmdOptions.TryCreate<CommandLine>(args, true);

            // This is registered before any plugin library is loaded, so assemblies those
            // libraries reference can be found in the Plugins folder.
            AppDomain.CurrentDomain.AssemblyResolve += LoadFromPluginsDir;
            AppDomain.CurrentDomain.UnhandledException += UnhandledException;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool createdNew;
            // The Global\ prefix makes the name visible across all sessions on Windows. With
            // initiallyOwned true, the first process holds the mutex until the using block ends,
            // which is after the main form closes.
            using (Mutex mutex = new Mutex(true, "Global\\TallaRoDeepLearningEditorApplication", out createdNew))
            {
                if (!createdNew)
                {
                    ZENLEVIO.Forms.MessageBox.Show(
                        null,
                        Translator.Tr("Deep Learning Editor"),
                        Translator.Tr("Deep Learning Editor is already running"),
                        Translator.Tr("Only one instance of Deep Learning Editor is allowed at a time."),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A load failure is reported but does not stop startup; the main form is still
                // created below.
                try
                {
                    DataHandlerManager.Instance.TryLoadFromFile(Path.Combine(Application.StartupPath, "Designers.dll"));

                    string pluginFileName = "PluginDialogDeepLearning.dll";
                    string pluginsDirPath = Path.Combine(Application.StartupPath, "Plugins", pluginFileName);
                    string startupDirPath = Path.Combine(Application.StartupPath, pluginFileName);

                    // The copy beside the executable wins over the Plugins copy; if neither
                    // exists, no plugin is loaded and no error is shown.
                    if (File.Exists(startupDirPath))
                    {
                        DataHandlerManager.Instance.TryLoadFromFile(startupDirPath);
                    }
                    else if (File.Exists(pluginsDirPath))
                    {
                        DataHandlerManager.Instance.TryLoadFromFile(pluginsDirPath);
                    }
                }
                catch (Exception ex)
                {
                    ZENLEVIO.Forms.MessageBox.ShowCustom(new MessageBoxParameters
                    {
                        Title = Translator.Tr("Deep Learning Editor"),
                        Header = Translator.Tr("Failed to start the Deep Learning Editor"),
                        Message = Translator.Tr("The application was unable to load the dependencies. This may be due to incorrect installation or missing permissions. If the problem reappears after reinstallation, please contact support. More details about the error are attached in the details."),
                        Buttons = MessageBoxButtons.OK,
                        Icon = MessageBoxIcon.Error,
                        Details = ex.ToString()
                    });
                }

                MainForm form = new MainForm();
                form.Init(cmd);
                Application.Run(form);
            }

            if (ErrorCode.HasValue)
            {
                Environment.ExitCode = ErrorCode.Value;
            }
        }

        /// <summary>
        /// Only a fixed message is shown; nothing from e is read or logged.
        /// </summary>
        private static void UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("Unfortunately, the application encountered an unexpected error that could not be fixed."
                            + " Please reset the application. If the error persists, please contact customer service.\r\n\r\n"
                            + "More information about the error can be found in the details tab.", "Unexpected error occured", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static Assembly LoadFromPluginsDir(object sender, ResolveEventArgs args)
        {
            string pluginsPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Plugins");

            string filePath = Path.Combine(pluginsPath, new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(filePath) ? Assembly.LoadFrom(filePath) : null;
        }
    }
}
