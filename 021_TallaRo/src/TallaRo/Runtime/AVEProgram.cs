/*
 * Starts the runtime: it parses the command line, decides between console and windowed mode, sets
 * up logging, prepares directories, translations, settings and the license, and then runs the
 * executor. Main calls Initialize and, only if that succeeds, RunExecutor; Executor.Release runs
 * in RunExecutor's finally block. Two pieces of static state are set in Main: IsConsoleMode, which
 * ShowMessage and the log handler read, and logPipe, which the log handler writes to. Every log
 * entry passes through one ItemAdded handler. That handler forwards the entry to the pipe and sets
 * exit code 1 for errors, so any logged error makes the process exit non-zero.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;

using TallaRo.CommandLine;

using ZENLEVIO.Common;
using ZENLEVIO.Forms;

using HMI;

using WelreVio.Data;

using MessageBox = ZENLEVIO.Forms.MessageBox;

namespace TallaRo.Runtime
{
    static class AVEProgram
    {
        /// <summary>
        /// The maker's product name that the runtime's messages and titles name, as in "{0} Studio" or "{0} Executor".
        /// </summary>
        public static string ProductName => @"PribeTec";
        /// <summary>
        /// Per-user folder under local application data; CreateAVSDirectories creates it and
        /// exposes it to the process as the AVSUserDir environment variable.
        /// </summary>
        public static string UserDirPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"PribeTec", @"PribeTec Studio 5.4 Runtime");
        /// <summary>
        /// Folder for log files, handed to the shared log in Initialize.
        /// </summary>
        public static string LogDirPath => Path.Combine(UserDirPath, @"LOGS");

        /// <summary>
        /// Reserved name; Main rejects a --log-pipe value equal to it, compared case-insensitively.
        /// </summary>
        private static string PipeName => "PribeTecStudioRuntime";
        /// <summary>
        /// Server end of the optional log pipe. Main creates it only in console mode when a pipe
        /// name was given, so elsewhere it stays null and the log handler skips it.
        /// </summary>
        private static NamedPipeServerStream logPipe;
        /// <summary>
        /// Set once in Main after the console setup, which may have switched console mode off. It
        /// decides whether ShowMessage and the log handler write to the console.
        /// </summary>
        private static bool IsConsoleMode { get; set; }

        /// <summary>
        /// Joins header and message, logs the result, and then prints it in console mode or shows a
        /// modal box. For example, header "Execution Error" with message "x" logs "Execution Error:
        /// x".
        /// </summary>
        public static void ShowMessage(string message, LogLevel level, string issueHeader, string details = null)
        {
            // Null when no executor window is open yet, for example while the license is still
            // being checked.
            var form = Application.OpenForms.OfType<TallaRoExecutor>().FirstOrDefault();
            var text = issueHeader;

            // An empty message leaves only the header, as in the "Named log pipe created" call in
            // Main.
            if (!string.IsNullOrEmpty(message))
            {
                text += ": " + message;
            }

            ZENLEVIO.Common.Log.Instance.WriteMessage(level, text);

            if (IsConsoleMode)
            {
                Console.WriteLine(level.ToString().ToLower() + ": " + text);
                return;
            }

            // Levels not listed here, such as Debug or Notice, are only logged and produce no
            // dialog.
            switch (level)
            {
                case LogLevel.Error:
                case LogLevel.Critical:
                    MessageBox.Show(form,@"", issueHeader, message, details, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case LogLevel.Warning:
                    MessageBox.Show(form, @"", issueHeader, message, details, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case LogLevel.Info:
                    MessageBox.Show(form, @"", issueHeader, message, details, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
            }
        }

        /// <summary>
        /// Windows Forms dialogs and the message loop need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("OMP_WAIT_POLICY")))
            {
                // Explicitly set a default value for this variable.
                // If variable is already set (e.g. for debugging purposes), then keep it.
                Environment.SetEnvironmentVariable("OMP_WAIT_POLICY", "PASSIVE");
            }

            ShellConsole console = null;
            // A null result means the arguments could not be parsed. That case is routed into the
            // console branch below so the failure can be printed.
            var options = CmdOptions.TryCreate<AveOptions>(args);
            ZENLEVIO.Common.Licenser.TranslatorProvider.OnTranslate += text => Translator.Tr(text);

            if (options == null || options.ConsoleMode || options.Help)
            {
                try
                {
                    // When parsing failed there are no options, so attaching to the caller's
                    // console defaults to false.
                    console = new ShellConsole(options?.AttachConsole ?? false);
                    Console.WriteLine(@"QuateVio [Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString(4) + @"]");
                    Console.WriteLine(Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright);

                    // The checks are exclusive: only the first one that fails prints a message.
                    var hasError = false;

                    if (options == null)
                    {
                        CmdOptions.TryCreate<AveOptions>(args);
                        hasError = true;
                    }
                    else if (!options.HasProgram)
                    {
                        Console.WriteLine(@"Running QuateVio in console mode makes --program argument mandatory");
                        hasError = true;
                    }
                    else if (string.Equals(PipeName, options.LogPipeName, StringComparison.OrdinalIgnoreCase))
                    {
                        Console.WriteLine(@"The name '" + options.LogPipeName + "' is reserved and cannot be used as a log pipe name.");
                        hasError = true;
                    }

                    // After any failed check the process waits for a key, releases the console and
                    // exits with code 1, with no initialization done.
                    if (hasError)
                    {
                        Console.WriteLine(@"Press any key to continue...");
                        console.WaitForInput(() => true);
                        console.Dispose();
                        Environment.ExitCode = 1;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // If the console cannot be set up, the error is shown in a dialog and startup
                    // continues in windowed mode by clearing ConsoleMode.
                    MessageBox.Show(Translator.Tr("Could not run {0} Runtime in the console mode", @"PribeTec"), ex.Message + "\r\n" + Translator.Tr(@"Running in standard mode."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (options != null)
                    {
                        options.ConsoleMode = false;
                    }
                }
            }

            IsConsoleMode = options.ConsoleMode;

            // Registered before the pipe and Initialize, so entries logged during startup and
            // licensing are handled too. Each entry is sent as UTF-8 "level: message" bytes, with
            // no separator, and flushed at once. For example, a Warning "disk low" becomes
            // "warning: disk low".
            ZENLEVIO.Common.Log.Instance.ItemAdded += (s, e) =>
            {
                if (logPipe != null && logPipe.IsConnected)
                {
                    var buffer = Encoding.UTF8.GetBytes(e.LogItem.Level.ToString().ToLowerInvariant() + ": " + e.LogItem.Message);
                    logPipe.Write(buffer, 0, buffer.Length);
                    logPipe.Flush();
                }

                // Error or Critical entries set exit code 1 even when execution goes on, and in
                // console mode they are also echoed.
                if (e.LogItem.Level == LogLevel.Critical || e.LogItem.Level == LogLevel.Error)
                {
                    if (IsConsoleMode)
                    {
                        Console.WriteLine(e.LogItem.Level.ToString().ToLower() + ": " + e.LogItem.Message);
                    }
                    Environment.ExitCode = 1;
                }
            };

            try
            {
                // The pipe exists only in console mode with a non-empty --log-pipe name.
                if (options.ConsoleMode && options.CreateLogPipe)
                {
                    var pipeSecurity = new PipeSecurity();
                    var account = new SecurityIdentifier(WellKnownSidType.WorldSid, null).Translate(typeof(NTAccount)) as NTAccount;
                    pipeSecurity.SetAccessRule(new PipeAccessRule(account, PipeAccessRights.FullControl, AccessControlType.Allow));

                    // Outbound only, with a single instance allowed.
                    logPipe = new NamedPipeServerStream(options.LogPipeName, PipeDirection.Out, 1);
                    ShowMessage("", LogLevel.Info, "Named log pipe created " + options.LogPipeName);
                    Console.WriteLine("Waiting for log pipe client...");
                    // Blocks until a client connects, so initialization waits for the listener and
                    // no startup entries are missed.
                    logPipe.WaitForConnection();
                    Console.WriteLine("Connected with log pipe client");
                }

                // A false result means the license was refused silently or the executor module
                // failed. Exceptions from licensing reach the catch below and get a "License
                // Error" header.
                if (!Initialize(options))
                {
                    Environment.ExitCode = 1;
                    return;
                }

                RunExecutor(options, console);
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message, LogLevel.Error, ex is LicenseException ? Translator.Tr("License Error") : Translator.Tr("Execution Error"));
                Environment.ExitCode = 1;
                Application.Exit();
            }
            finally
            {
                // The finally block also runs when startup fails, so the checker is unregistered
                // and the console released on every path out of this try.
                if (IsConsoleMode)
                {
                    CLILicenser.UnRegisterChecker(@"Runtime");
                }
                console?.Dispose();
            }

            GC.KeepAlive(logPipe);
        }

        /// <summary>
        /// Loads every tr_*.tbf file from the Translations folder next to the executable. When the
        /// folder is absent, nothing is loaded.
        /// </summary>
        private static void LoadLanguages()
        {
            var languagesDir = Path.Combine(Application.StartupPath, "Translations");
            if (!Directory.Exists(languagesDir))
            {
                return;
            }

            var tbfFiles = Directory.GetFiles(languagesDir, @"tr_*.tbf");
            foreach (var tbfFile in tbfFiles)
            {
                Translator.LoadLanguage(tbfFile);
            }
        }

        /// <summary>
        /// Prepares directories, visual styles, logging at the requested level, translations,
        /// settings, language, license and finally the executor module. It returns false when the
        /// license is refused in silent mode or the module returns a nonzero code. When the module
        /// returns -1, it throws LicenseException instead.
        /// </summary>
        private static bool Initialize(AveOptions options)
        {
            CreateAVSDirectories();

            // Windows Forms requires these calls before the first window is created, and
            // CheckLicense may open the registration form.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ZENLEVIO.Common.Log.Instance.SetDirectory(LogDirPath);
            ZENLEVIO.Common.Log.Instance.SetWritingToFile(true);
            ZENLEVIO.Common.Log.Instance.SetLevel(options.LogLevel);

            LoadLanguages();
            SettingsManager.Init();

            var language = options.Language;
            // An unknown or blank language code is ignored, so the saved language setting stays in
            // effect.
            if (!string.IsNullOrWhiteSpace(language) && Translator.HasLanguageSymbol(language))
            {
                SettingsManager.Settings.Language = language;
            }

            SettingsManager.ApplyLanguageSetting();
            Translator.SetCurrentThreadUICulture();

            CLILicenser.ExpectedLicenseType = CLILicenser.ProductType.Executor;
            // Console mode passes silent, so no registration dialog is shown and a missing license
            // only logs an error.
            if (!CheckLicense(options.ConsoleMode))
            {
                return false;
            }

            // The start time lets GetRecentErrors collect only the errors logged by this
            // initialization, which then become the exception text.
            var infoStartTime = DateTime.Now;
            var result = ZENLEVIO.Common.Executor.Initialize();
            if (result == -1)
            {
                var errorInfo = ZENLEVIO.Common.Log.Instance.GetRecentErrors(infoStartTime);
                throw new LicenseException(string.IsNullOrEmpty(errorInfo)
                    ? Translator.Tr("No valid license found by an executor module.")
                    : Translator.Tr(errorInfo));
            }
            else if (result != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// In windowed mode it loads HMI user controls from the startup folder and a Documents
        /// subfolder, two predefined libraries and the designer plug-ins. It then builds the
        /// runtime context, hooks the license handlers and runs, through either the console wait
        /// loop or Application.Run.
        /// </summary>
        private static void RunExecutor(AveOptions options, ShellConsole console)
        {
            if (!options.ConsoleMode)
            {
                HMILogger.SetLogProvider(new AVEHMILogProvider());
                UserControlsLoader.AddSourceDir(Application.StartupPath, true);
                UserControlsLoader.AddSourceDir(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"PribeTec Studio 5.4 Runtime"), true);
                UserControlsLoader.AddPredefinedLibrary(@"HMI.ShapeDesigners.dll");
                UserControlsLoader.AddPredefinedLibrary(@"HMI.DeepLearning.dll");
                UserControlsLoader.Load();
                LoadDesignerPlugins(Application.StartupPath);
            }

            var context = new StudioRuntimeContext(options);
            // Only a LicenseException is acted on: it is reported, the executor released and the
            // application closed. Other exceptions pass through untouched.
            UnhandledExceptionEventHandler unhandledHandler = (sender, eventArgs) =>
            {
                if (eventArgs.ExceptionObject is LicenseException exception)
                {
                    ShowMessage(exception.Message, LogLevel.Error, Translator.Tr("License Error"));
                    ZENLEVIO.Common.Executor.Release();
                    Application.Exit();
                }
            };

            AppDomain.CurrentDomain.UnhandledException += unhandledHandler;
            // Exceptions on the UI thread are routed to the same handler, wrapped as terminating.
            Application.ThreadException += (sender, eventArgs) =>
            {
                unhandledHandler(sender, new UnhandledExceptionEventArgs(eventArgs.Exception, true));
            };

            Application.AddMessageFilter(new MouseWheelFilter());

            try
            {
                if (options.ConsoleMode)
                {
                    var resetEvent = new System.Threading.ManualResetEvent(false);
                    var isProgramStopped = false;
                    // The flag and the reset event let the console wait end once the program stops
                    // on its own.
                    context.MainForm.ProgramStopped += (s, e) =>
                    {
                        isProgramStopped = true;
                        if (!options.AutoClose)
                        {
                            Console.WriteLine(@"Press any key to continue...");
                        }
                        resetEvent.Set();
                    };

                    // When Run reports the program did not start, nothing waits and the finally
                    // block releases the executor.
                    var isRunning = context.MainForm.Run();
                    Console.WriteLine("Press Ctrl+C to stop the execution...");
                    if (isRunning)
                    {
                        // With AutoClose the reset event is also handed to WaitForInput. Without
                        // it, the stop handler prints a key prompt instead.
                        if (options.AutoClose)
                        {
                            console.WaitForInput(() => isProgramStopped, resetEvent);
                        }
                        else
                        {
                            console.WaitForInput(() => isProgramStopped);
                        }
                        // Stopping and waiting here ensures the program has finished before the
                        // context is disposed and the executor released.
                        context.MainForm.StopProgram();
                        context.MainForm.WaitForProgramStop();
                    }
                }
                else
                {
                    Application.Run(context);
                }
            }
            catch (LicenseException ex)
            {
                ShowMessage(ex.Message, LogLevel.Error, Translator.Tr("License Error"));
            }
            finally
            {
                // Runs also after a LicenseException, so the executor module is released on every
                // exit from the run.
                context.Dispose();
                ZENLEVIO.Common.Executor.Release();
            }
        }

        /// <summary>
        /// The designer plug-ins in the runtime's folder, which the HMI's editor buttons open through
        /// DataHandlerManager; a missing file is skipped.
        /// </summary>
        internal static void LoadDesignerPlugins(string directory)
        {
            DataHandlerManager.Instance.TryLoadFromFile(Path.Combine(directory, @"Designers.dll"));
            DataHandlerManager.Instance.TryLoadFromFile(Path.Combine(directory, @"TallaRo.Data.dll"));
        }

        /// <summary>
        /// Creates the user and log folders when missing and publishes the user folder as a
        /// process-level environment variable.
        /// </summary>
        private static void CreateAVSDirectories()
        {
            if (!Directory.Exists(UserDirPath))
            {
                Directory.CreateDirectory(UserDirPath);
            }

            if (!Directory.Exists(LogDirPath))
            {
                Directory.CreateDirectory(LogDirPath);
            }
            Environment.SetEnvironmentVariable("AVSUserDir", UserDirPath, EnvironmentVariableTarget.Process);
        }

        /// <summary>
        /// Checks license
        /// </summary>
        /// <returns>Returns TRUE if the application has a valid license.</returns>
        public static bool CheckLicense(bool silent)
        {
            Log.Instance.WriteMessage(LogLevel.Debug, @"LICENSE CHECKING...");
            // A guest account is refused with an exception even in silent mode.
            if (ManagedSystemInfo.IsGuestAccount())
            {
                throw new LicenseException(Translator.Tr(@"Cannot start the application under Guest account."));
            }

            var compId = CLILicenser.AppCompId;
            Log.Instance.WriteMessage(LogLevel.Debug, @"COMPID GENERATED...");

            var result = new CLILicenser.VerificationResult();
            // On success the found license's description is applied. Otherwise the user is asked
            // to register, unless running silently.
            var license = CLILicenser.FindApplicableLicense(CLILicenser.ProductType.Executor, default, ref result);

            Log.Instance.WriteMessage(LogLevel.Debug, @"REGISTRATION STATE CHECKED: ");
            if (license != null)
            {
                CLILicenser.ApplyLicense(license.description);
            }
            else
            {
                var stateInfo = Translator.Tr(@"Not registered.");

                Log.Instance.WriteMessage(LogLevel.Debug, @"REGISTRATION STATE INFO: " + stateInfo);
                Log.Instance.WriteMessage(LogLevel.Debug, @"REGISTRATION DIALOG");
                var form = new RegistrationForm(CLILicenser.ProductType.Executor, false, true);
                // Silent mode short-circuits, so the dialog is never shown. An accepted dialog
                // counts as licensed without a further check here.
                if (silent || form.ShowDialog() != DialogResult.OK)
                {
                    var builder = new StringBuilder();
                    builder.Append(Translator.Tr("No valid license key.")).Append(' ');
                    // The computer ID goes into the message so a key can be ordered for this
                    // machine.
                    builder.AppendFormat(Translator.Tr(@"Please, order valid key for ID: {0} or the USB Dongle license."), compId);
                    if (silent)
                    {
                        Log.Instance.WriteMessage(LogLevel.Error, builder.ToString());
                        return false;
                    }
                    throw new LicenseException(builder.ToString());
                }
            }
            return true;
        }

        /// <summary>
        /// Passes HMI log calls to the shared log; set only in windowed mode. LogError entries
        /// reach the ItemAdded handler and set exit code 1.
        /// </summary>
        private class AVEHMILogProvider : IHMILogProvider
        {
            public void LogInfo(string message)
            {
                ZENLEVIO.Common.Log.Instance.WriteMessage(LogLevel.Info, message);
            }
            public void LogWarning(string message)
            {
                ZENLEVIO.Common.Log.Instance.WriteMessage(LogLevel.Warning, message);
            }
            public void LogError(string message)
            {
                ZENLEVIO.Common.Log.Instance.WriteMessage(LogLevel.Error, message);
            }
        }
    }
}
