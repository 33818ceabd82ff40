/*
 * Hosts a loaded vision program in a window, or in console mode on standard output, and drives it
 * through a ProgramRunner. Startup loads filter libraries into the native executor, and
 * LoadProgram then reads a project or packaged executable file, replaces the native program and
 * builds one of three user interfaces: a designed HMI, an automatic result view or a placeholder
 * label. Each runner status change is routed through applicationStatusChanged, which sets the
 * cached run/step/stop flags, the toolbar, the system menu and the HMI program controller.
 * Keyboard shortcuts, HMI controls and remote-control callbacks all read those flags before
 * acting. Log output goes to the console panel or to stdout, and license checks can pause a
 * running program and resume it once a license is found again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using ZENLEVIO.Common;
using Amr;
using System.Xml;
using System.Threading;
using ZENLEVIO.Controls;
using System.Reflection;
using TallaRo.Runtime.Properties;
using HMI;
using System.Drawing;
using ZENLEVIO.Forms;
using ZENLEVIO.Common.ProgramExecutor;
using System.Threading.Tasks;
using TallaRo.Runtime.Settings;
using TallaRo.Runtime.StartupServices;
using TallaRo.Controls;
using WelreVio;
using WelreVio.RemoteExecutor;

namespace TallaRo.Runtime
{
    /// <summary>
    /// Main runtime window; it also serves as the program control provider for HMI controls and as
    /// a translatable control that re-applies its texts when the language changes.
    /// </summary>
    internal class TallaRoExecutor : Form, IHMIProgramControlProvider, ITranslatableControl
    {
        /// <summary>
        /// Command-line options; the constructor may overwrite Program from the startup setting,
        /// and ConsoleMode switches most handlers between window and stdout behaviour.
        /// </summary>
        private AveOptions options;

        /// <summary>
        /// Owns the program thread and ApplicationStatus; its events drive programStopped and
        /// applicationStatusChanged, and its ApplicationStatusLocker serialises status changes with
        /// filter loading, closing and license pausing.
        /// </summary>
        private ProgramRunner runner;
        /// <summary>
        /// Set by RegisterLicenseChecker so that the dongle checker is registered at most once,
        /// however many times the execution thread starts.
        /// </summary>
        private bool isLicenseCheckerRegistered;
        /// <summary>
        /// Becomes true on the first NoProgramLoaded status, which logs the startup message once
        /// and lets Retranslate refresh the status label.
        /// </summary>
        private bool isUpAndRunning;
        /// <summary>
        /// isExecuting and the three enabled flags below hold the values chosen for the latest
        /// runner status; the HMI provider, remote handlers, shortcuts and statistics dump read
        /// them instead of asking the runner.
        /// </summary>
        private bool isExecuting;
        private bool stepEnabled;
        private bool stopEnabled;
        private bool runEnabled;
        /// <summary>
        /// Set by any Error or Fatal log item and cleared when the log is cleared or a new load
        /// starts; while true the console may open even if the HMI disables it.
        /// </summary>
        private bool hasLoggedErrors;
        /// <summary>
        /// Set when the user confirms closing while the program thread is alive; programStopped
        /// then suppresses the error dialog and grabber restart and closes the form.
        /// </summary>
        private bool appClosePending;
        /// <summary>
        /// Filled only when an .avexe file is extracted and reset to null at the start of every
        /// load; passed to the license lookup.
        /// </summary>
        private uint? programProjectId;

        /// <summary>
        /// Window and visibility options for the current HMI; ResetHMIState sets defaults and
        /// LoadHMI fills them from the HMI document by reference.
        /// </summary>
        private HMIGlobalOptions hmiOptions;
        /// <summary>
        /// Last window state seen by WndProc, so the system menu is refreshed only when the state
        /// actually changes.
        /// </summary>
        private FormWindowState prevWindowState;

        /// <summary>
        /// HMI objects created by LoadHMI or LoadAutoHMI and released by ClearHMI;
        /// hmiNotificationsManager is the exception and lives until Dispose.
        /// </summary>
        private HMI.Data.HMIRuntimeBindingManager hmiBinding;
        private ProgramControllersManager hmiProgramController;
        private VirtualKeyboardService hmiKeyboardService;
        private ThreadNotificationManager hmiNotificationsManager;
        private HMI.RuntimePanel runtimePanel;

        /// <summary>
        /// Synchronisation context of the thread that built the form, used to post UI work from the
        /// log, license and dongle callbacks that run on other threads.
        /// </summary>
        private SynchronizationContext uiContext;

        /// <summary>
        /// Exists only while remote control is enabled in the settings; null otherwise, which also
        /// suppresses several error dialogs.
        /// </summary>
        private RemoteControl remoteController;

        /// <summary>
        /// True when the current program came from an .avexe file; this disables the statistics
        /// dump shortcuts.
        /// </summary>
        private bool loadedFromAvexe;

        // sysmenu handling
        private const uint SC_CLOSE = 0xf060;
        private const uint MF_BYCOMMAND = 0x0; //Specifies that the uID parameter gives the identifier of the menu item. If neither the MF_BYCOMMAND nor MF_BYPOSITION flag is specified, the MF_BYCOMMAND flag is the default flag.
        private const uint MF_ENABLED = 0x0; //Enables the menu item so that it can be selected and restores it from its grayed state.
        private const uint MF_GRAYED = 0x00000001; //Disables the menu item and grays it so that it cannot be selected. This flag is used only with the MF_BYCOMMAND flag.
        private const uint MF_DISABLED = 0x00000002; //Disables the menu item so that it cannot be selected, but this flag does not gray it. This flag is used only with the MF_BYCOMMAND flag.

        /// <summary>
        /// Non-null only while the dongle removal dialog is shown or not yet cleared;
        /// LicenseErrorVisible is derived from it.
        /// </summary>
        private DongleRemovedForm dongleIssueForm;

        /// <summary>
        /// Returns the handle of the window's system menu; with bRevert false the menu can be
        /// modified in place.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        /// <summary>
        /// Enables or grays a single system menu item; used only for the Close item.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

        /// <summary>
        /// Raised on the UI thread at the end of programStopped, after the HMI notifications have
        /// stopped and the grabber has been restarted.
        /// </summary>
        public event EventHandler ProgramStopped;

        /// <summary>
        /// Copy of the HMI Console option; when false, ConsoleVisible refuses to show the console
        /// until an error has been logged.
        /// </summary>
        private bool allowConsoleDisplay = true;
        /// <summary>
        /// Folder of the last saved output file, so the next save dialog opens there; empty leaves
        /// the folder choice to the dialog.
        /// </summary>
        private string lastConsoleDir = "";
        /// <summary>
        /// Guards the HMI fields between the UI thread, which builds and clears the HMI, and the
        /// program thread, which calls runner_MacroBreak.
        /// </summary>
        private object programUILocker = new object();

        /// <summary>
        /// Builds the window, scales the toolbar for the current DPI, hooks log, library and runner
        /// events, handles the multi-program startup setting, and in window mode attaches the
        /// settings handlers before a first license check.
        /// </summary>
        public TallaRoExecutor(AveOptions cmdOptions)
        {
            options = cmdOptions;
            InitializeComponent();

            // AutoSize is switched off while the image size changes and back on afterwards, so the
            // strip measures itself again with the scaled icons; at a RelativeDPI of 1.5 the icons
            // become 24 by 24.
            toolStrip.AutoSize = false;
            toolStrip.ImageScalingSize = new Size((int)(16 * HighDPIHelper.RelativeDPI),
                (int)(16 * HighDPIHelper.RelativeDPI));
            toolStrip.AutoSize = true;

            // Designer pixel sizes are passed through HighDPIHelper so the combo box and the
            // window keep their proportions on high-DPI displays.
            tscSecurityLevel.ComboBox.Width = HighDPIHelper.Rescale(121);
            ClientSize = HighDPIHelper.Rescale(new Size(557, 355));

            // Initial title only; ResetHMIState and the HMI loaders replace it once a program is
            // loaded.
            Text = "QuateVio 5.4";

            uiContext = SynchronizationContext.Current;

            // Log events can arrive from any thread; log_ItemAdded marshals the UI parts itself.
            Log.Instance.ItemAdded += log_ItemAdded;
            Log.Instance.Cleared += log_Cleared;
            FiltersLibraryLoader.LibraryLoaded += FiltersLibraryLoader_LibraryLoaded;

            // The runner is created before the startup settings are read, because
            // SettingsOnSmartGrabberEnableChanged and the remote controller read
            // runner.ApplicationStatus.
            runner = new ProgramRunner();
            runner.ProgramStopped += programStopped;
            runner.ExecutionThreadStarted += Runner_ExecutionThreadStarted;
            // Status events are not wired in console mode, because applicationStatusChanged only
            // updates window controls.
            if (!options.ConsoleMode)
            {
                runner.ApplicationStatusChanged += applicationStatusChanged;
            }
            AVESettings settings = SettingsManager.Settings;
            // Without a --program argument the startup setting is a semicolon-separated list: the
            // first entry becomes this window's program and every later existing file is opened in
            // a new process of this executable; for "a.avproj;b.avexe" this window loads a.avproj
            // and one extra process gets b.avexe.
            if (!cmdOptions.HasProgram)
            {
                string startUpProject = settings.StarUpProgramFileName;
                if (!string.IsNullOrEmpty(startUpProject))
                {
                    string[] projects = startUpProject.Split(';');
                    if (projects.Length > 0)
                    {
                        options.Program = projects[0];
                    }
                    for (int i = 1; i < projects.Length; i++)
                    {
                        string path = projects[i];
                        // Empty or missing paths among the extra entries are skipped without a
                        // message; the first entry is not checked here and any failure shows up
                        // when it is loaded.
                        if (!string.IsNullOrEmpty(path) && File.Exists(path))
                        {
                            // The path is wrapped in quotes so file names with spaces arrive as a
                            // single --program value.
                            var procInfo = new System.Diagnostics.ProcessStartInfo()
                            {
                                FileName = Assembly.GetExecutingAssembly().Location,
                                Arguments = "--program \"" + projects[i] + "\"",
                                UseShellExecute = true,
                            };
                            System.Diagnostics.Process.Start(procInfo);
                        }
                    }
                }
            }
            // Window-only setup: the two settings handlers are also called once directly so the
            // current remote control and grabber settings take effect at startup.
            if (!cmdOptions.ConsoleMode)
            {
                settings.RemoteControlChanged += SettingsOnRemoteControlChanged;
                settings.SmartGrabberEnableChanged += SettingsOnSmartGrabberEnableChanged;
                SettingsOnRemoteControlChanged(this, EventArgs.Empty);
                SettingsOnSmartGrabberEnableChanged(this, EventArgs.Empty);
                // Selecting index 0 raises SelectedIndexChanged, which sets the log level to the
                // first combo item.
                tscSecurityLevel.SelectedIndex = 0;
                Translator.RegisterTranslation(this);
            }
            // Initial license check outside a dongle callback; its result is discarded here, and
            // in window mode any error dialog is posted to the UI thread.
            AVEProgram.CheckLicense(false);
        }

        /// <summary>
        /// Runs each time the program thread starts; RegisterLicenseChecker ignores every call
        /// after the first successful registration.
        /// </summary>
        private void Runner_ExecutionThreadStarted(object sender, EventArgs e)
        {
            RegisterLicenseChecker();
        }

        /// <summary>
        /// Console-mode entry point: in window mode it does nothing and returns false; otherwise it
        /// loads the filter libraries synchronously and then the program, which LoadProgram starts
        /// by itself in console mode.
        /// </summary>
        public bool Run()
        {
            if (!options.ConsoleMode)
            {
                return false;
            }
            if (!options.HasProgram)
            {
                throw new ArgumentException(Translator.Tr("Running {0} Executor in console mode makes --program argument mandatory.", AVEProgram.ProductName));
            }
            LoadRepository();
            return LoadProgram(options.Program);
        }

        /// <summary>
        /// Re-applies the translated texts of the toolbar, file dialog and console menu when the
        /// language changes.
        /// </summary>
        public void Retranslate()
        {
            openToolStripButton.Text = Translator.Tr("Load");
            runToolStripButton.Text = Translator.Tr("Run");
            runToolStripButton.ToolTipText = Translator.Tr("Run program");
            stepToolStripButton.Text = Translator.Tr("Step");
            stepToolStripButton.ToolTipText = Translator.Tr("Do one iteration of program");
            stopToolStripButton.Text = Translator.Tr("Stop");
            stopToolStripButton.ToolTipText = Translator.Tr("Stop program");
            consoleToolStripButton.Text = Translator.Tr("Show console");
            runDeepLearningEditorButton.Text = Translator.Tr("Run Deep Learning Editor");
            settingsToolStripButton.Text = Translator.Tr("Settings");
            openFileDialog.Filter = Translator.Tr("Executor files (*.avproj; *.avexe)|*.avproj;*.avexe");
            tsmCloseConsole.Text = Translator.Tr("Close Console");
            tsmCopy.Text = Translator.Tr("Copy");
            tsmClearAll.Text = Translator.Tr("Clear All");
            tsmSaveOutput.Text = Translator.Tr("Save Output To File...");
            tsmWrapMessages.Text = Translator.Tr("Wrap Messages");
            // The status label is rebuilt through applicationStatusChanged, which may call
            // BeginInvoke and so needs a window handle; before startup finishes there is no status
            // text worth refreshing.
            if (IsHandleCreated && isUpAndRunning)
            {
                applicationStatusChanged(this, EventArgs.Empty);
            }
        }

        public bool IsTranslatableControlDisposed()
        {
            return IsDisposed;
        }

        /// <summary>
        /// The handle exists at this point, so the Close item of the system menu can be set, and
        /// the initial window state becomes the baseline for WndProc.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            UpdateSystemMenu();
            prevWindowState = WindowState;
            base.OnLoad(e);
        }

        /// <summary>
        /// Clearing the console also forgets earlier errors, so a hidden console stays hidden until
        /// a new error arrives.
        /// </summary>
        private void log_Cleared(object sender, EventArgs e)
        {
            hasLoggedErrors = false;
        }

        /// <summary>
        /// In console mode every item is printed as "[time] level: message", for example
        /// "[10:15:02] error: Camera not found", with the culture's long time format; in window
        /// mode only Error and Fatal items are handled.
        /// </summary>
        private void log_ItemAdded(object sender, LogItemEventArgs e)
        {
            if (options.ConsoleMode)
            {
                System.Console.WriteLine("[" + e.LogItem.DateTime.ToLongTimeString() + "] " + e.LogItem.Level.ToString().ToLower() + ": " + e.LogItem.Message);
            }
            else
            {
                if ((e.LogItem.Level == LogLevel.Error) || (e.LogItem.Level == LogLevel.Fatal))
                {
                    // IO errors and "Error in execution of instance" messages do not force the
                    // console open here; the error stop in programStopped shows the console for
                    // execution failures.
                    bool src = true;
                    string message = e.LogItem.Message;
                    if (message.StartsWith("[IO Error]") || message.StartsWith("Error in execution of instance"))
                    {
                        src = false;
                    }
                    // For the listed error categories the item's own Message is rewritten with a
                    // support hint, so the console shows the extended text; an IO error gets the
                    // hint but still does not open the console.
                    if (message.StartsWith("[IO Error]") || message.StartsWith("[Domain Error]") || message.StartsWith("[System Error]") || message.StartsWith("[Out of Memory Error]") || message.StartsWith("[Runtime Error]") || message.StartsWith("[Fatal Error]"))
                    {
                        e.LogItem.Message = message + "\n" + Translator.Tr("Please contact your technical support.");
                    }
                    // The flag is set before ConsoleVisible is changed, because the setter only
                    // lets the console open despite allowConsoleDisplay being false when errors
                    // have been logged.
                    hasLoggedErrors = true;
                    if (src)
                    {
                        // Log items often come from the program thread; Post queues the change on
                        // the UI thread without blocking the logger.
                        if (InvokeRequired)
                            uiContext.Post((o) => { ConsoleVisible = true; }, null);
                        else
                            ConsoleVisible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the filter libraries from several folders while the runner shows LoadingFilters:
        /// the application's Filters folder, the deep-learning Filters folder in 64-bit processes,
        /// and the per-user and shared product folders; it then restores the previous status.
        /// </summary>
        private void LoadRepository()
        {
            string platform;
            // A 4-byte pointer means a 32-bit process, so the "Win32" subfolder is used; otherwise
            // "x64".
            if (System.IntPtr.Size == 4)
                platform = "Win32";
            else
                platform = "x64";

            // The status lock is held for the whole load, so closing and license pausing, which
            // take the same lock, wait until the libraries are in place.
            lock (runner.ApplicationStatusLocker)
            {
                ApplicationStatus prevStatus = runner.ApplicationStatus;
                runner.ApplicationStatus = ApplicationStatus.LoadingFilters;
                try
                {
                    FiltersLibraryLoader.LoadLibrariesFromDirectory(Path.Combine(System.Windows.Forms.Application.StartupPath, "Filters"), false, false);

                    // Deep-learning filters are loaded only in a 64-bit process, and only when the
                    // registry gives a non-empty installation path.
                    if (Environment.Is64BitProcess)
                    {
                        var dlPath = DeepLearningLocator.GetPathFromRegistry();
                        if (!string.IsNullOrEmpty(dlPath))
                        {
                            FiltersLibraryLoader.LoadLibrariesFromDirectory(
                                Path.Combine(dlPath, "Filters"), false, false);
                        }
                    }

                    // The per-user folder is searched twice, once at its root and once in the
                    // platform subfolder; the shared documents folder is searched only in the
                    // platform subfolder.
                    FiltersLibraryLoader.LoadLibrariesFromDirectory(
                        FilterPathForProduct(Environment.GetFolderPath(Environment.SpecialFolder.Personal)), true, false);

                    FiltersLibraryLoader.LoadLibrariesFromDirectory(
                        Path.Combine(FilterPathForProduct(Environment.GetFolderPath(Environment.SpecialFolder.Personal)), platform), true, false);

                    FiltersLibraryLoader.LoadLibrariesFromDirectory(
                        Path.Combine(FilterPathForProduct(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments)), platform), true, false);

                }
                catch (Exception ex)
                {
                    runner.ApplicationStatus = ApplicationStatus.ProgramLoaded;
                    // An exception from any folder skips the remaining folders and shows the full
                    // exception text as the message details.
                    AVEProgram.ShowMessage("", LogLevel.Fatal, Translator.Tr("Error occurred while loading filters repository"), ex.ToString());
                }
                // Restoring the earlier status, for example NoProgramLoaded at startup, raises the
                // status event again so the buttons come back.
                runner.ApplicationStatus = prevStatus;
            }
        }

        /// <summary>
        /// Runs LoadRepository on a thread-pool task; the status events it causes come from that
        /// thread, and applicationStatusChanged moves them to the UI thread with BeginInvoke.
        /// </summary>
        public async Task LoadRepositoryAsync()
        {
            await Task.Factory.StartNew(LoadRepository);
        }

        /// <summary>
        /// Builds baseDirectory, then a fixed product folder name, then "Filters"; LoadRepository
        /// appends the platform folder to this result where needed.
        /// </summary>
        private string FilterPathForProduct(string baseDirectory)
        {
            return Path.Combine(baseDirectory, "PribeTec Studio 5.4 Runtime", "Filters");
        }

        /// <summary>
        /// Called for each loaded library: asks the native executor for the library's binary filter
        /// description and decodes it as the "FiltersInfo" type into a list. On any failure it logs
        /// an error and sets LibraryLoadedOK to false, which reports the library as failed to the
        /// loader.
        /// </summary>
        private unsafe void FiltersLibraryLoader_LibraryLoaded(object sender, FiltersLibraryLoader.LibraryLoadedEventArgs e)
        {
            Amr.List filtersInfo;
            try
            {
                var filters = Executor.GetFiltersInfo(e.LibraryName);
                // A null pointer is turned into an exception so that it goes through the same
                // log-and-reject path as a decoding failure.
                if (filters == IntPtr.Zero)
                    throw new InvalidOperationException(Translator.Tr("Executor is unable to load description."));
                Amr.Type type = Amr.Type.Env.GetType("FiltersInfo");
                // The reader gets int.MaxValue as its length because the native call returns only
                // a pointer; the data's own layout decides how much is read.
                var rd = new Amr.Reader((byte*)filters, int.MaxValue);
                filtersInfo = type.ReadDataFromBinary(rd).asList();
            }
            catch (Exception ex)
            {
                string message = string.Format(Translator.Tr("Unable to load filter library \"{0}\". {1}."), e.LibraryName, ex.Message);
                Log.Instance.WriteMessage(LogLevel.Error, message);
                e.LibraryLoadedOK = false;
                return;
            }
            // On success the filter count is logged, for example "Loaded 42 filters from
            // [C:\...\my.dll] library."
            Log.Instance.WriteMessage(LogLevel.Info, string.Format(Translator.Tr("Loaded {0} filters from [{1}] library."), filtersInfo.Count, e.LibraryFullPath));
        }

        /// <summary>
        /// The console is Panel2 of the split container, so visible means not collapsed.
        /// </summary>
        protected bool ConsoleVisible
        {
            get { return !this.mainSplitContainer.Panel2Collapsed; }
            set
            {
                // Showing is refused only when the HMI disables the console and no error has been
                // logged; hiding always works. With allowConsoleDisplay false, setting true does
                // nothing until an Error item sets hasLoggedErrors, after which the same call
                // shows the console.
                if (value && !hasLoggedErrors && !allowConsoleDisplay)
                    return;

                this.mainSplitContainer.Panel2Collapsed = !value;
                // Keeps the toolbar toggle in step with the panel, whatever path changed the
                // visibility.
                consoleToolStripButton.Checked = value;
            }
        }

        /// <summary>
        /// Write-only switch that hides or shows run, step, stop and their separator as a group;
        /// LoadHMI drives it from the HMI ProgramController option.
        /// </summary>
        protected bool ProgramControllerVisible
        {
            set
            {
                programControlsToolsStripSeparator.Visible = value;
                runToolStripButton.Visible = value;
                stepToolStripButton.Visible = value;
                stopToolStripButton.Visible = value;
            }
        }

        /// <summary>
        /// A failed license check returns before anything starts. The notification manager is
        /// started so that macro-break updates reach the HMI while the program runs infinitely. The
        /// toolbar and F5 are gated by runEnabled, and HMI and remote calls check the flag before
        /// calling here.
        /// </summary>
        public void RunProgram()
        {
            if (!CheckLicense(false))
            {
                return;
            }
            if (hmiNotificationsManager != null)
            {
                hmiNotificationsManager.Start();
            }
            runner.RunProgram(ApplicationStatus.RunningProgramInfinitely);
        }

        /// <summary>
        /// Runs a single iteration; like RunProgram it starts HMI notifications first, but it does
        /// not call CheckLicense.
        /// </summary>
        public void StepProgram()
        {
            if (hmiNotificationsManager != null)
            {
                hmiNotificationsManager.Start();
            }
            runner.IterateProgram();
        }

        /// <summary>
        /// Used by PauseUnlicensedProgram; the resulting status change updates the buttons through
        /// applicationStatusChanged.
        /// </summary>
        public void PauseProgram()
        {
            runner.PauseProgram();
        }

        /// <summary>
        /// Only requests the stop; completion arrives through the runner's ProgramStopped event,
        /// which is handled by programStopped.
        /// </summary>
        public void StopProgram()
        {
            runner.StopProgram();
        }

        /// <summary>
        /// Grays the Close item of the system menu. Because &amp;&amp; binds tighter than ||, the
        /// test is (PreventWindowClose and executing) or no ControlBox; for example, with
        /// PreventWindowClose true and nothing executing the item stays enabled. It is called on
        /// load, on style changes, on window state changes and on every status change.
        /// </summary>
        private void UpdateSystemMenu()
        {
            IntPtr hmenu = GetSystemMenu(this.Handle, false);
            // A zero handle means the window has no system menu, so there is nothing to update.
            if (hmenu == IntPtr.Zero)
            {
                return;
            }
            uint disableVal = hmiOptions.PreventWindowClose && isExecuting || !ControlBox ? MF_GRAYED | MF_DISABLED : MF_ENABLED;
            EnableMenuItem(hmenu, SC_CLOSE, MF_BYCOMMAND | disableVal);
        }

        /// <summary>
        /// Runs the startup services one after another, each awaited before the next: first the
        /// deep-learning service when it is installed and set to run on startup, then every
        /// configured service, with its file path as the progress text.
        /// </summary>
        public async Task RunStartupServices()
        {
            if (SettingsManager.Settings.IsDlInstalled && SettingsManager.Settings.ShouldRunDlOnStartup)
            {
                await RunServiceWithProgress(new DlStartupService(), "Starting Aurora Deep Learning 5.4");
            }

            if (SettingsManager.Settings.StartupServicesList.Any())
            {
                foreach (var startupService in SettingsManager.Settings.StartupServicesList)
                {
                    await RunServiceWithProgress(startupService, startupService.FilePath);
                }
            }
        }

        /// <summary>
        /// Shows a modeless marquee wait dialog owned by this form while the service runs; the
        /// dialog's cancel callback only sets the service's IsCanceled flag, and the dialog is
        /// disposed when RunAsync completes or throws.
        /// </summary>
        private async Task RunServiceWithProgress(IStartupService service, string progressMessage)
        {

            using (WaitForm progressDialog = new WaitForm(Translator.Tr("Starting services"),
                Translator.Tr("Starting services"),
                progressMessage,
                (sender, args) =>
                {
                    service.IsCanceled = true;
                }))
            {
                progressDialog.SetStyle(ProgressBarStyle.Marquee);
                progressDialog.Show(this);

                await service.RunAsync();
            }
        }

        /// <summary>
        /// Turns each runner status into UI state: the cursor, the status text, the Load button,
        /// the four flags and drag-drop. The shared tail then pushes the flags to the buttons, the
        /// HMI controller and the system menu. Calls from other threads are re-queued on the UI
        /// thread with BeginInvoke, so the body always runs there.
        /// </summary>
        private void applicationStatusChanged(object sender, EventArgs e)
        {
            if (options.ConsoleMode) return;

            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(applicationStatusChanged), sender, e);
            }
            else
            {
                if (remoteController != null)
                {
                    // The remote controller receives every status, so connected clients see the
                    // same state as the toolbar.
                    remoteController.ApplicationStatus = runner.ApplicationStatus;
                }
                switch (runner.ApplicationStatus)
                {
                    case ApplicationStatus.NoProgramLoaded:
                        this.Cursor = Cursors.Default;
                        statusToolStripLabel.Text = Translator.Tr("No program loaded");
                        openToolStripButton.Enabled = true;

                        isExecuting = false;
                        stepEnabled = false;
                        stopEnabled = false;
                        runEnabled = false;
                        // The first NoProgramLoaded status marks the end of startup; the log line
                        // is written only once per window.
                        if (!isUpAndRunning)
                        {
                            Log.Instance.WriteMessage(LogLevel.Info, string.Format("{1} {0} is up and running.", Application.ProductVersion, "QuateVio 5.4"));
                            isUpAndRunning = true;
                        }

                        // Files can be dropped only in NoProgramLoaded and ProgramLoaded; every
                        // other case turns drag-drop off.
                        AllowDrop = true;
                        break;
                    case ApplicationStatus.ProgramLoaded:
                        this.Cursor = Cursors.Default;
                        statusToolStripLabel.Text = Translator.Tr("Idle");
                        openToolStripButton.Enabled = true;

                        isExecuting = false;
                        stepEnabled = true;
                        stopEnabled = false;
                        runEnabled = true;

                        AllowDrop = true;
                        break;
                    case ApplicationStatus.LoadingFilters:
                        this.Cursor = Cursors.WaitCursor;
                        statusToolStripLabel.Text = Translator.Tr("Loading filters");
                        openToolStripButton.Enabled = false;

                        isExecuting = false;
                        stepEnabled = false;
                        stopEnabled = false;
                        runEnabled = false;

                        AllowDrop = false;
                        break;
                    case ApplicationStatus.LoadingProgram:
                        this.Cursor = Cursors.WaitCursor;
                        statusToolStripLabel.Text = Translator.Tr("Opening program");
                        openToolStripButton.Enabled = false;

                        isExecuting = false;
                        stepEnabled = false;
                        stopEnabled = false;
                        runEnabled = false;

                        AllowDrop = false;
                        break;
                    case ApplicationStatus.RunningProgramInfinitely:
                        this.Cursor = Cursors.Default;
                        statusToolStripLabel.Text = Translator.Tr("Running program");
                        openToolStripButton.Enabled = false;

                        isExecuting = true;
                        stepEnabled = true;
                        stopEnabled = true;
                        runEnabled = false;

                        AllowDrop = false;

                        // The smart grabber is stopped whenever execution starts; programStopped
                        // starts it again if the setting is still on.
                        SmartGrabber.Stop();
                        break;
                    case ApplicationStatus.RunningProgramOneIteration:
                    case ApplicationStatus.RunningProgramToBreaking:
                    case ApplicationStatus.RunningProgramToNextBreak:
                        this.Cursor = Cursors.Default;
                        statusToolStripLabel.Text = Translator.Tr("Running once program");
                        openToolStripButton.Enabled = false;

                        isExecuting = true;
                        stepEnabled = false;
                        stopEnabled = true;
                        runEnabled = false;

                        AllowDrop = false;

                        SmartGrabber.Stop();
                        break;
                    case ApplicationStatus.StoppingProgram:
                        this.Cursor = Cursors.Default;
                        statusToolStripLabel.Text = Translator.Tr("Stopping program");
                        openToolStripButton.Enabled = false;

                        // Stopping still counts as executing, so close prevention and the grayed
                        // Close item hold until the runner reports the stop.
                        isExecuting = true;
                        stepEnabled = false;
                        stopEnabled = false;
                        runEnabled = false;

                        AllowDrop = false;
                        break;
                    case ApplicationStatus.ProgramPaused:
                        this.Cursor = Cursors.Default;
                        statusToolStripLabel.Text = Translator.Tr("Program paused");
                        openToolStripButton.Enabled = false;

                        isExecuting = true;
                        // While paused, run and step both resume the program and stop stays
                        // available; Load remains disabled until the program thread ends.
                        stepEnabled = true;
                        stopEnabled = true;
                        runEnabled = true;

                        AllowDrop = false;
                        break;
                    case ApplicationStatus.PausingProgram:
                        this.Cursor = Cursors.Default;
                        statusToolStripLabel.Text = Translator.Tr("Program pausing");
                        openToolStripButton.Enabled = false;

                        isExecuting = true;
                        stepEnabled = false;
                        stopEnabled = true;
                        runEnabled = false;

                        AllowDrop = false;
                        break;
                }
                if (stepToolStripButton != null)
                {
                    stepToolStripButton.Enabled = stepEnabled;
                }
                if (stopToolStripButton != null)
                {
                    stopToolStripButton.Enabled = stopEnabled;
                }
                if (runToolStripButton != null)
                {
                    runToolStripButton.Enabled = runEnabled;
                }
                // The HMI controller exists only for a designed HMI; it receives the same flags so
                // HMI buttons match the toolbar.
                if (hmiProgramController != null)
                {
                    hmiProgramController.OnProgramStateChanged(isExecuting, runEnabled, stepEnabled, stopEnabled);
                }
                UpdateSystemMenu();
                // Update repaints at once, so for example "Opening program" is painted before
                // LoadProgram blocks the UI thread with the actual load.
                this.Update();
            }
        }

        /// <summary>
        /// Hides the base property: in console mode it reports false so handlers run directly on
        /// the calling thread instead of using the window's message queue. Only calls made through
        /// this class get this behaviour.
        /// </summary>
        public new bool InvokeRequired
        {
            get
            {
                if (options.ConsoleMode)
                {
                    return false;
                }
                return base.InvokeRequired;
            }
        }

        /// <summary>
        /// Runs after the program thread stops, moved to the UI thread. It stops HMI notifications,
        /// reports an error stop, restarts the grabber, raises ProgramStopped and finishes a
        /// pending close, in that order.
        /// </summary>
        private void programStopped(object sender, ProgramStoppedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ProgramRunner.ProgramStoppedEventHandler(programStopped), sender, e);
            }
            else
            {
                if (hmiNotificationsManager != null)
                {
                    hmiNotificationsManager.Stop();
                }
                // Error handling is skipped when a close is pending, because the window is about
                // to go away; the dialog appears only when a remote controller exists and no
                // client is connected.
                if (e.IsStoppedByError && !appClosePending)
                {
                    if (remoteController != null && !remoteController.IsClientConnected)
                    {
                        AVEProgram.ShowMessage(options.ConsoleMode ? string.Empty : Translator.Tr("Check console for details"), LogLevel.Error, Translator.Tr("Program execution failed"), null);
                    }
                    ConsoleVisible = true;

                    LicenseCode license;
                    // A failed license lookup here marks the stop as license-related, so a later
                    // successful CheckLicense, for example after a dongle is reinserted, posts
                    // RunProgram to resume.
                    IsPausedByMissingLicense = !IsLicensed(out license);
                }

                if (SettingsManager.Settings.EnableSmartGrabber && !appClosePending)
                {
                    SmartGrabber.Start();
                }
                if (ProgramStopped != null)
                {
                    ProgramStopped(this, EventArgs.Empty);
                }
                // Close re-enters OnFormClosing, which cleans up this time unless the runner still
                // reports a live program thread.
                if (appClosePending)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Decides whether the window may close. Without a license the close is forced through,
        /// overriding any cancel. An existing cancel is respected. A user close while executing
        /// with PreventWindowClose is refused. A live program thread turns the close into a stop
        /// request. Only when no thread is running are the HMI, remote control, grabber and
        /// libraries released.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            LicenseCode code;
            if (!IsLicensed(out code))
            {
                e.Cancel = false;
                return;
            }
            if (e.Cancel)
            {
                return;
            }
            // Only user closes are blocked by PreventWindowClose; closes for other reasons, such
            // as a system shutdown, go on to the thread check below.
            if (isExecuting && hmiOptions.PreventWindowClose && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
            else
            {
                if (runner != null)
                {
                    // The lock keeps the status from changing between the thread check and the
                    // stop request.
                    lock (runner.ApplicationStatusLocker)
                    {
                        if (runner.IsProgramThreadAlive)
                        {
                            // While the dongle dialog is open, no question is asked; the close is
                            // simply cancelled.
                            if (!LicenseErrorVisible)
                            {
                                bool stopProgram = true;
                                // On a system shutdown there is no question; the program is
                                // stopped and the window closes once programStopped runs.
                                if (e.CloseReason != CloseReason.WindowsShutDown)
                                {
                                    // A full-screen HMI window is TopMost, so it is lowered for
                                    // the question to keep the message box visible, then restored.
                                    bool oldValue = this.TopMost;
                                    this.TopMost = false;

                                    stopProgram = ZENLEVIO.Forms.MessageBox.ShowCustom(new MessageBoxParameters()
                                    {
                                        Owner = this,
                                        Header = Translator.Tr("Do you want to stop the program?"),
                                        Message = Translator.Tr("Program has to be stopped for requested operation."),
                                        Buttons = MessageBoxButtons.OKCancel,
                                        Icon = MessageBoxIcon.Exclamation,
                                        CustomOKText = Translator.Tr("&Stop"),
                                    }) == DialogResult.OK;

                                    this.TopMost = oldValue;
                                }
                                if (stopProgram)
                                {
                                    appClosePending = true;
                                    this.StopProgram();
                                }
                            }
                            // The close is cancelled even when the user chose to stop;
                            // programStopped closes the window once the thread has ended.
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                // The HMI is cleared first, which detaches MacroBreak, before the filter libraries
                // it may depend on are unloaded.
                ClearHMI();
                if (remoteController != null)
                {
                    remoteController.Dispose();
                }
                SmartGrabber.Stop();
                FiltersLibraryLoader.UnloadAll();
            }
        }

        /// <summary>
        /// Blocks the caller until the runner's program thread has ended; does nothing when there
        /// is no runner.
        /// </summary>
        public void WaitForProgramStop()
        {
            if (runner != null)
            {
                this.runner.JoinWithProgramThread();
            }
        }

        private void runToolStripButton_Click(object sender, EventArgs e)
        {
            RunProgram();
        }

        private void openToolStripButton_Click(object sender, System.EventArgs e)
        {
            loadProgram();
        }

        private void consoleToolStripButton_Click(object sender, EventArgs e)
        {
            ConsoleVisible = !ConsoleVisible;
        }

        /// <summary>
        /// Starts the deep-learning editor from the application folder. On failure it shows the
        /// top-level message plus a details text with sections for the main and inner exception
        /// messages and their stack traces; sections without content are left out.
        /// </summary>
        private void runDeepLearningEditorButton_Click(object sender, EventArgs e)
        {
            try
            {
                Process proc = new Process()
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(Application.StartupPath, "DeepLearningEditor.exe"),
                        UseShellExecute = true
                    },
                    EnableRaisingEvents = true
                };
                proc.Start();
            }
            catch (Exception exc)
            {
                string message = exc.Message;
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("[Main exception]");
                sb.AppendLine(exc.Message);
                sb.AppendLine();
                if (exc.InnerException != null)
                {
                    sb.AppendLine("[Internal exception]");
                    sb.AppendLine(exc.InnerException.Message);
                    sb.AppendLine();
                }
                if (!string.IsNullOrEmpty(exc.StackTrace))
                {
                    sb.AppendLine("[Main exception stack trace]");
                    sb.AppendLine("--------------------");
                    sb.AppendLine(exc.StackTrace);
                    sb.AppendLine();
                }
                if (exc.InnerException != null && !string.IsNullOrEmpty(exc.InnerException.StackTrace))
                {
                    sb.AppendLine("[Internal exception stack trace]");
                    sb.AppendLine("--------------------");
                    sb.AppendLine(exc.InnerException.StackTrace);
                }
                ZENLEVIO.Forms.MessageBox.Show(null, "",
                    Translator.Tr("Error occurred while running Deep Learning Editor"),
                    message,
                    sb.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void stopToolStripButton_Click(object sender, EventArgs e)
        {
            StopProgram();
        }

        private void stepToolStripButton_Click(object sender, EventArgs e)
        {
            StepProgram();
        }

        /// <summary>
        /// Style changes can switch ControlBox or the border, which affects whether Close must be
        /// grayed.
        /// </summary>
        protected override void OnStyleChanged(EventArgs e)
        {
            base.OnStyleChanged(e);
            UpdateSystemMenu();
        }

        /// <summary>
        /// The notification manager was created with this window's handle and gets the first look
        /// at every message; messages it consumes are not passed on. After normal processing, a
        /// position change with a new window state, such as minimise or maximise, refreshes the
        /// system menu.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if ((hmiNotificationsManager != null) && hmiNotificationsManager.ProcessTargetWindowMessage(ref m))
            {
                return;
            }
            base.WndProc(ref m);

            const int WM_WINDOWPOSCHANGED = 0x0047;
            if ((m.Msg == WM_WINDOWPOSCHANGED) && (prevWindowState != WindowState))
            {
                UpdateSystemMenu();
                prevWindowState = WindowState;
            }
        }

        /// <summary>
        /// F5 runs the program only when runEnabled. Ctrl+O opens a file only when no program
        /// thread is alive. Ctrl+Alt+S and Ctrl+Alt+Shift+S dump short or full statistics, only for
        /// non-.avexe programs and only while the thread is alive or run is enabled. Returning true
        /// marks the key as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((runEnabled) && (keyData == Keys.F5))
            {
                RunProgram();
                return true;
            }
            else if (!runner.IsProgramThreadAlive)
            {
                if (keyData == (Keys.Control | Keys.O))
                {
                    loadProgram();
                    return true;
                }
            }
            if (!loadedFromAvexe)
            {
                // The shortcut is accepted while the program runs, but DumpStatistics then shows a
                // warning because runEnabled is false unless the program is loaded idle or paused.
                if ((runner.IsProgramThreadAlive || runEnabled))
                {
                    if (keyData == (Keys.Control | Keys.Alt | Keys.S))
                    {
                        DumpStatistics(false);
                        return true;
                    }
                    else if (keyData == (Keys.Control | Keys.Alt | Keys.Shift | Keys.S))
                    {
                        DumpStatistics(true);
                        return true;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Shows the copy effect only for a single .avproj or .avexe file and only when no program
        /// thread is alive; the extension test ignores case, so "LINE.AVEXE" is accepted. For
        /// anything else the effect is left unchanged.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop) && !runner.IsProgramThreadAlive)
            {
                string[] fileNames = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                if (fileNames.Length == 1)
                {
                    if (fileNames[0].EndsWith(".avproj", StringComparison.OrdinalIgnoreCase) ||
                        fileNames[0].EndsWith(".avexe", StringComparison.OrdinalIgnoreCase))
                        drgevent.Effect = DragDropEffects.Copy;
                }
            }
        }

        /// <summary>
        /// The conditions are checked again on drop, because the program may have started between
        /// the last drag-over and the drop.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop) && !runner.IsProgramThreadAlive)
            {
                string[] fileNames = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                if (fileNames.Length == 1)
                {
                    if (fileNames[0].EndsWith(".avproj", StringComparison.OrdinalIgnoreCase) ||
                        fileNames[0].EndsWith(".avexe", StringComparison.OrdinalIgnoreCase))
                        LoadProgram(fileNames[0]);
                }
            }
        }

        /// <summary>
        /// Called on the program thread at macro boundaries. Under the UI lock it checks whether
        /// the HMI binds the macro's variant, input bindings at the macro end and output bindings
        /// otherwise, and returns early when not. The notification for the UI-side callback is sent
        /// after the lock is released.
        /// </summary>
        private void runner_MacroBreak(string macroName, int variantIndex, int macroInstanceIndex, bool atMacroEnd)
        {
            lock (programUILocker)
            {
                if (hmiBinding == null) return;
                if (atMacroEnd)
                {
                    if (!hmiBinding.ContainsMacroInputBindings(macroName, variantIndex)) return;
                }
                else
                {
                    if (!hmiBinding.ContainsMacroOutputBindings(macroName, variantIndex)) return;
                }
            }
            // UpdateInputs carries atMacroEnd, so the callback updates inputs for end breaks and
            // outputs for all others.
            HMINotificationArg notificationArgs = new HMINotificationArg()
            {
                MacroName = macroName,
                VariantIndex = variantIndex,
                MacroInstanceIndex = macroInstanceIndex,
                UpdateInputs = atMacroEnd
            };
            hmiNotificationsManager.SendNotification(notificationArgs);
        }

        /// <summary>
        /// Runs when the notification manager delivers a notification; it returns at once when the
        /// HMI has been cleared in the meantime.
        /// </summary>
        private void UpdateHmiMacroBindingsCallback(object arg)
        {
            if (hmiBinding == null)
            {
                return;
            }
            HMINotificationArg notificationArgs = (HMINotificationArg)arg;
            try
            {
                // Input updates need the variant and instance indexes, while output updates use
                // only the macro name.
                if (notificationArgs.UpdateInputs)
                {
                    hmiBinding.UpdateMacroInputs(notificationArgs.MacroName, notificationArgs.VariantIndex, notificationArgs.MacroInstanceIndex);
                }
                else
                {
                    hmiBinding.UpdateMacroOutputs(notificationArgs.MacroName);
                }
            }
            catch (Exception e)
            {
                // A failed HMI update is logged and stops the program, so a broken binding does
                // not keep failing on every iteration.
                Log.Error("HMI update error. {0}", e.Message);
                this.runner.StopProgram();
            }
        }

        /// <summary>
        /// Payload passed from runner_MacroBreak to UpdateHmiMacroBindingsCallback through the
        /// notification manager.
        /// </summary>
        private class HMINotificationArg
        {
            public string MacroName;
            public int VariantIndex;
            public int MacroInstanceIndex;
            public bool UpdateInputs;
        }

        /// <summary>
        /// Builds a label that fills its parent, with amber text (RGB 255, 200, 15) on black in the
        /// form's font family at size 16, centred; used for the empty HMI and the missing HMI
        /// cases.
        /// </summary>
        private Label createHMIWarningLabel(string message)
        {
            return new Label()
                {
                    ForeColor = Color.FromArgb(255, 200, 15),
                    BackColor = Color.Black,
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    Font = new Font(Font.FontFamily, 16, FontStyle.Regular),
                    TextAlign = ContentAlignment.MiddleCenter,
                    Text = message
                };
        }

        /// <summary>
        /// Restores the HMI defaults before any new HMI is built: normal window, empty client size
        /// (LoadProgram then keeps the current window size), console, program controller and tools
        /// panel visible, close allowed, DPI scaling on, default title and icon.
        /// </summary>
        private void ResetHMIState()
        {
            lock (programUILocker)
            {
                hmiOptions = new HMIGlobalOptions()
                {
                    WindowMode = HMIWindowMode.Normal,
                    ClientSize = Size.Empty,
                    Console = true,
                    ProgramController = true,
                    PreventWindowClose = false,
                    ToolsPanel = true,
                    WindowTitle = null,
                    WindowIcon = null,
                    ScaleControlsOnDifferentDPI = true
                };
                this.Text = string.Format("{0} Executor", AVEProgram.ProductName);
                this.Icon = GetDefaultIcon();
                allowConsoleDisplay = true;
                consoleToolStripButton.Visible = true;
                toolStrip.Visible = true;
                ProgramControllerVisible = true;
            }
        }

        /// <summary>
        /// Takes the HMI down under the UI lock. MacroBreak is detached first, so the program
        /// thread stops sending notifications for bindings that are about to be cleared. Then the
        /// keyboard service, controller, panel contents, bindings and runtime panel are released;
        /// the notification manager is kept.
        /// </summary>
        private void ClearHMI()
        {
            lock (programUILocker)
            {
                runner.MacroBreak = null;
                if (hmiKeyboardService != null)
                {
                    hmiKeyboardService.Dispose();
                    hmiKeyboardService = null;
                }
                if (hmiProgramController != null)
                {
                    hmiProgramController.OnApplicationClosing();
                    hmiProgramController = null;
                }
                this.mainSplitContainer.Panel1.Controls.Clear();
                if (hmiBinding != null)
                {
                    hmiBinding.Clear();
                    hmiBinding = null;
                }
                if (runtimePanel != null)
                {
                    runtimePanel.Dispose();
                    runtimePanel.Controls.Clear();
                    runtimePanel = null;
                }
            }
        }

        /// <summary>
        /// Shows the placeholder label when the program has neither a designed HMI nor an automatic
        /// view; LoadAutoHMI also falls back to it.
        /// </summary>
        private void LoadDefaultHMI(string projectName)
        {
            lock (programUILocker)
            {
                ResetHMIState();

                var messageLabel = createHMIWarningLabel(Translator.Tr("Loaded program does not show any results.\r\nAdd some HMI controls to view program data."));
                this.mainSplitContainer.Panel1.Controls.Add(messageLabel);

                this.Text = GetDefaultWindowText(projectName);
            }
        }

        /// <summary>
        /// Builds the automatic result view straight into Panel1 and hooks macro breaks so the
        /// bindings are updated. If anything throws, the partial HMI is cleared and the placeholder
        /// is shown, with only a warning in the log.
        /// </summary>
        private void LoadAutoHMI(string viewDesc, ProgramAnalyzer programAnalyzer, string projectName)
        {
            try
            {
                lock (programUILocker)
                {
                    ResetHMIState();
                    hmiBinding = Loader.CreateAutoViewHMI(mainSplitContainer.Panel1, viewDesc, programAnalyzer);
                    if (hmiNotificationsManager == null)
                    {
                        // The notification manager is created on the first HMI load and reused for
                        // later programs; it is bound to this window's handle.
                        hmiNotificationsManager = new ThreadNotificationManager(this.Handle, UpdateHmiMacroBindingsCallback);
                    }
                    runner.MacroBreak = runner_MacroBreak;
                    this.Text = GetDefaultWindowText(projectName);
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Unable to load automatic result preview as HMI. {0}", ex.Message);
                ClearHMI();
                LoadDefaultHMI(projectName);
            }
        }

        /// <summary>
        /// Gives "&lt;fixed title&gt; - &lt;projectName&gt;"; LoadProgram passes the full file
        /// path, so the title shows the whole path.
        /// </summary>
        private string GetDefaultWindowText(string projectName)
        {
            return string.Format("{0} - {1}", "QuateVio 5.4", projectName);
        }

        private Icon GetDefaultIcon()
        {
            return Resources.avse;
        }

        /// <summary>
        /// Builds a designed HMI under the UI lock. It creates the runtime panel and its service
        /// container, deserialises the document (which also fills hmiOptions), scales for DPI,
        /// binds the controls to program data, and docks the result into Panel1. The window title,
        /// icon and toolbar visibility are then taken from the HMI options.
        /// </summary>
        private void LoadHMI(XmlDocument document, string projectFilePath, ProgramAnalyzer programAnalyzer)
        {
            lock (programUILocker)
            {
                runtimePanel = new RuntimePanel();
                // Layout stays suspended until the controls are sized and bound; for full-screen
                // the runtime panel is resumed before it is wrapped, and otherwise it is resumed
                // through uiPanel below.
                runtimePanel.SuspendLayout();
                hmiProgramController = new ProgramControllersManager(this);
                hmiKeyboardService = new VirtualKeyboardService();
                HMIServiceContainer serviceContainer = new HMIServiceContainer();
                serviceContainer.AddService(typeof(IProgramControlService), hmiProgramController);
                serviceContainer.AddService(typeof(VirtualKeyboardService), hmiKeyboardService);
                serviceContainer.AddService(typeof(IVirtualKeyboardService), hmiKeyboardService);
                serviceContainer.AddService(typeof(IStateManager), new HMIStateManager(projectFilePath, runtimePanel));
                // The runner is registered as the HMI event handler, so events from HMI controls
                // reach the program.
                serviceContainer.AddService(typeof(HMI.Data.IHMIEventHandler), runner);
                HMIRuntimeDeserialization runtimeDeserialization = new HMIRuntimeDeserialization(runtimePanel, serviceContainer, programAnalyzer);
                Loader.LoadHMI(document, runtimePanel, runtimeDeserialization, ref hmiOptions);
                if (hmiOptions.ScaleControlsOnDifferentDPI)
                {
                    // The designed client size is rescaled with the same factor the controls
                    // received, so the window still fits them.
                    var scale = Loader.PerformDPIScaling(document.DocumentElement, runtimePanel);
                    hmiOptions.ClientSize = HighDPIHelper.Rescale(hmiOptions.ClientSize, scale);
                }

                // A document without controls still gets a visible hint instead of an empty panel.
                if (runtimePanel.Controls.Count == 0)
                {
                    var messageLabel = createHMIWarningLabel(Translator.Tr("Executor is in HMI mode but has no controls.\r\nTo view program data add some HMI controls."));
                    runtimePanel.Controls.Add(messageLabel);
                }

                if (hmiNotificationsManager == null)
                {
                    hmiNotificationsManager = new ThreadNotificationManager(Handle, UpdateHmiMacroBindingsCallback);
                }
                runner.MacroBreak = runner_MacroBreak;

                hmiBinding = runtimeDeserialization.CreateRuntimeBinder();

                // The panel takes the designed client size before layout resumes, so controls are
                // placed inside the intended area.
                runtimePanel.Size = hmiOptions.ClientSize;
                runtimeDeserialization.ResumeControlsLayout();

                Panel uiPanel = runtimePanel;
                // Only FullScreen wraps the panel in a centering host; CenteredFullScreen uses the
                // panel directly.
                if (hmiOptions.WindowMode == HMIWindowMode.FullScreen)
                {
                    HostCenteringPanel centeringPanel = new HostCenteringPanel();
                    centeringPanel.SuspendLayout();
                    centeringPanel.Location = new Point(0, 0);
                    centeringPanel.Size = uiPanel.Size;
                    centeringPanel.Controls.Add(uiPanel);
                    uiPanel.ResumeLayout(false); 
                    uiPanel = centeringPanel;
                }
                uiPanel.ResumeLayout(false);
                uiPanel.AutoScroll = true;
                uiPanel.AutoScrollMargin = Size.Empty;
                uiPanel.Dock = DockStyle.Fill;
                this.mainSplitContainer.Panel1.Controls.Add(uiPanel);

                hmiProgramController.OnApplicationLoaded();
                // The first state is pushed with isExecuting false; later changes come from
                // applicationStatusChanged.
                hmiProgramController.OnProgramStateChanged(false, runEnabled, stepEnabled, stopEnabled);

                hmiKeyboardService.ObservedContainer = runtimePanel;
                hmiKeyboardService.ParentWindow = this;
                if (!string.IsNullOrEmpty(hmiOptions.WindowTitle))
                {
                    var windowTitle = hmiOptions.WindowTitle;
                    // Placeholders are replaced in the title; for "Line %projectname%" and a
                    // project at C:\p\Cam.avproj the title becomes "Line Cam".
                    windowTitle = windowTitle.Replace("%projectpath%", projectFilePath);
                    windowTitle = windowTitle.Replace("%projectname%", Path.GetFileNameWithoutExtension(projectFilePath));
                    this.Text = windowTitle;
                }
                else
                {
                    this.Text = GetDefaultWindowText(projectFilePath);
                }
                if (hmiOptions.WindowIcon != null)
                {
                    Icon = hmiOptions.WindowIcon;
                }
                else
                {
                    Icon = GetDefaultIcon();
                }
                // Applies the HMI options; allowConsoleDisplay then decides whether ConsoleVisible
                // may show the console.
                toolStrip.Visible = hmiOptions.ToolsPanel;
                ProgramControllerVisible = hmiOptions.ProgramController;
                allowConsoleDisplay = hmiOptions.Console;
                consoleToolStripButton.Visible = hmiOptions.Console;
            }
        }

        /// <summary>
        /// Loads a program in two phases. First the .avproj or .avexe file is read; nothing is
        /// replaced yet, and a parse failure or cancel returns false. Then, if no program thread is
        /// alive, the old program is released and the new filters or code are sent to the native
        /// executor, the runner is initialised and the HMI and window mode are set up. Returns true
        /// only when the program is loaded and licensed.
        /// </summary>
        public bool LoadProgram(string fileName)
        {
            // Only errors from this load decide whether the console is hidden at the end.
            hasLoggedErrors = false;

            string programData = null;
            string programAutoView = null;
            string versionString = null;
            XmlDocument hmiDocument = null;
            byte[] code = null;
            List<UserFiltersLibraryDescription> userDefinedLibraries = null;
            List<string> moduleFileNames = null;
            Struct filtersData = null;
            // The worker macrofilter is "Main" unless the file names another one through the ref
            // argument.
            string mainWorkerMacrofilter = "Main";
            ProgramAnalyzer programAnalyzer;
            // Reset so a project id left from an earlier .avexe does not reach the license lookup
            // for an .avproj.
            programProjectId = null;
            try
            {
                // The extension is lowercased, so "LINE.AVPROJ" matches the .avproj case.
                string ext = Path.GetExtension(fileName).ToLower();
                switch (ext)
                {
                    case ".avproj":
                        CommonUtils.ExtractProjectPaths(fileName, out hmiDocument, out programAutoView, out versionString,
                            out userDefinedLibraries, out filtersData, ref mainWorkerMacrofilter);
                        loadedFromAvexe = false;
                        // Versions are compared at major.minor only: a project saved as 1.2.7 and
                        // a runtime at 1.2.0 both become "1.2" and pass without a warning, while
                        // 1.1 against 1.2 gives the "older" wording.
                        var projectVersion = Version.Parse(versionString).ToString(2);
                        var currentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(2);
                        if (!string.Equals(projectVersion, currentVersion, StringComparison.OrdinalIgnoreCase))
                        {
                            StringBuilder sb = new StringBuilder();
                            string warningMessage = string.Format(Translator.Tr("The '{0}' project is saved with {1} version of {2} Studio and may be incompatible with the current runtime."),
                                Path.GetFileNameWithoutExtension(fileName),
                                (Version.Parse(projectVersion) < Version.Parse(currentVersion))
                                    ? Translator.TrContext("an older", "version of AVS")
                                    : Translator.TrContext("a newer", "version of AVS"),
                                AVEProgram.ProductName);
                            Log.Warning(warningMessage);
                            // Console mode only logs the mismatch; window mode asks, and Cancel
                            // throws OperationCanceledException, which the first catch turns into
                            // an informational return.
                            if (!options.ConsoleMode)
                            {
                                sb.AppendLine(warningMessage);
                                sb.AppendLine();
                                sb.AppendLine(Translator.Tr("Note that the execution results may be not as expected due to probable changes in filter implementations. It is suggested to resave the project in compatible version of {0} Studio.", AVEProgram.ProductName));
                                sb.AppendLine();
                                var decision = ZENLEVIO.Forms.MessageBox.ShowCustom(new MessageBoxParameters()
                                {
                                    Owner = this,
                                    Header = Translator.Tr("Do you want to load an incompatible project?"),
                                    Message = sb.ToString(),
                                    Buttons = MessageBoxButtons.OKCancel,
                                    Icon = MessageBoxIcon.Warning,
                                    CustomOKText = Translator.Tr("&Load"),
                                });
                                if (decision == DialogResult.Cancel)
                                    throw new OperationCanceledException(Translator.Tr("Project load canceled by the user due to version mismatch."));
                            }
                        }
                        break;
                    case ".avexe":
                        // An .avexe carries compiled code, optional modules, the HMI and the
                        // project id; no version check is made for it.
                        AVExeExtractor.ExtractExeFile(fileName, ref code, ref hmiDocument, ref programAutoView, ref userDefinedLibraries, ref moduleFileNames, ref versionString, ref mainWorkerMacrofilter, ref programProjectId);
                        loadedFromAvexe = true;
                        break;
                    default:
                        // Any other extension raises an ApplicationException, which goes through
                        // the known-exception path below.
                        throw new ApplicationException(string.Format(Translator.Tr("Invalid source file extension: \"{0}\"."), Path.GetExtension(fileName)));
                }
            }
            catch (OperationCanceledException ex)
            {
                Log.Instance.WriteMessage(LogLevel.Info, "Loading program canceled: " + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                // Known exception types go to the console and set the status to NoProgramLoaded;
                // other types show a dialog when a remote controller exists without a client, and
                // otherwise go to the console.
                if ((ex is InvalidDataException) || (ex is ApplicationException) || (ex is ArgumentException))
                {
                    OnKnownExceptionHandled(Translator.Tr("Error occurred while loading program. Other application error."), ex);
                }
                else
                {
                    if (remoteController != null && !remoteController.IsClientConnected)
                    {
                        ZENLEVIO.Forms.MessageBox.Show(this, "", Translator.Tr("Error occurred while loading program"), "", ex.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        Log.Instance.WriteMessage(LogLevel.Error, "There was a problem while loading program: " + ex.Message);
                        ConsoleVisible = true;
                    }
                }
                return false;
            }

            // Phase one changed nothing, so refusing while a program thread is alive leaves the
            // current program untouched.
            if (runner.IsProgramThreadAlive)
                return false;

            try
            {
                // The LoadingProgram status disables loading, running and drag-drop for the rest
                // of the load.
                runner.ApplicationStatus = ApplicationStatus.LoadingProgram;
                string dir = Path.GetDirectoryName(fileName);
                if (Directory.Exists(dir))
                {
                    // The project folder becomes the current directory; the local user filter
                    // libraries below are loaded from it.
                    Directory.SetCurrentDirectory(dir);
                }
                // Old state is removed in dependency order: the HMI, then the runner, the native
                // program and finally the previous project's local user filter libraries.
                ClearHMI();
                ResetHMIState();
                runner.Cleanup();
                Executor.ReleaseProgram();
                //releasing user-filters
                FiltersLibraryLoader.UnloadLocalUserFiltersLibraries();
                //loading user-filters
                if (userDefinedLibraries != null && userDefinedLibraries.Count > 0)
                {
                    // The loader records failed libraries here by reference; the result is not
                    // examined afterwards.
                    var failedLibraries = new Dictionary<UserFiltersLibraryDescription, bool>();
                    try
                    {
                        FiltersLibraryLoader.LoadLocalUserFilterLibraries(Directory.GetCurrentDirectory(), false, userDefinedLibraries, ref failedLibraries);
                    }
                    catch (Exception ex)
                    {
                        // A user filter failure is reported but does not abort the load; the
                        // program may still load if it does not need those filters.
                        AVEProgram.ShowMessage(ex.Message, LogLevel.Error, Translator.Tr("User Filter loading error"));
                    }
                }
                //loading filters
                if (filtersData != null)
                {
                    // For an .avproj the filter data is written to binary with its own Amr type
                    // and handed to the native executor with the project version; on refusal the
                    // new user libraries are unloaded and the status goes back to NoProgramLoaded.
                    Amr.Type t = filtersData.Type;
                    var wr = new Writer();
                    t.WriteDataToBinary(wr, filtersData);
                    if (!Executor.LoadProgramFromFiles(wr.ExportData(), versionString))
                    {
                        FiltersLibraryLoader.UnloadLocalUserFiltersLibraries();
                        runner.ApplicationStatus = ApplicationStatus.NoProgramLoaded;
                        return false;
                    }
                    Executor.ValidateFiltersDefinitions();
                }
                else if (code != null)
                {
                    if (!Executor.SetProgramData(code))
                    {
                        runner.ApplicationStatus = ApplicationStatus.NoProgramLoaded;
                        return false;
                    }
                    if (moduleFileNames != null)
                    {
                        // Only existing module files are listed; with three names and one missing,
                        // two are loaded, and when every file is missing LoadProgramModules is not
                        // called. Missing files are not logged.
                        int numberOfAbsent = 0;
                        var moduleList = Amr.Type.Env.NewData("FileList").asStruct();
                        foreach (var modFileName in moduleFileNames)
                        {
                            if (File.Exists(modFileName))
                            {
                                moduleList["Files"].asList().Add(new Amr.String(modFileName));
                            }
                            else
                            {
                                numberOfAbsent++;
                            }
                        }
                        if (numberOfAbsent < moduleFileNames.Count)
                        {
                            Amr.Type t = moduleList.Type;
                            var wr = new Writer();
                            t.WriteDataToBinary(wr, moduleList);
                            Executor.LoadProgramModules(wr.ExportData());
                        }
                    }
                    Log.Instance.WriteMessage(LogLevel.Info, "Loaded program.");
                }

                // The analyzer reads the newly loaded native program and gives the runner the
                // worker macrofilters to start next to the main one.
                programAnalyzer = ProgramAnalyzer.FromExecutor();
                runner.InitProgram(mainWorkerMacrofilter, programAnalyzer.GetWorkerMacrofilters());

                if (!options.ConsoleMode)
                {
                    // HMI priority: a designed document, then a non-blank automatic view, then the
                    // placeholder.
                    if (hmiDocument != null)
                    {
                        LoadHMI(hmiDocument, fileName, programAnalyzer);
                    }
                    else if (!string.IsNullOrWhiteSpace(programAutoView))
                    {
                        LoadAutoHMI(programAutoView, programAnalyzer, fileName);
                    }
                    else
                    {
                        LoadDefaultHMI(fileName);
                    }

                    // The console is hidden only when the HMI disables it and this load logged no
                    // error.
                    if (!hasLoggedErrors && !hmiOptions.Console)
                    {
                        ConsoleVisible = false;
                    }

                    // The window height adds the toolbar (when shown) and the splitter to the
                    // designed client size; for example 800x600 with a 25-pixel toolbar and a
                    // 4-pixel splitter gives 800x629. An empty size keeps the current window size.
                    Size mainWindowSize = Size.Empty;
                    if (!hmiOptions.ClientSize.IsEmpty)
                    {
                        mainWindowSize = hmiOptions.ClientSize;
                        if (hmiOptions.ToolsPanel)
                        {
                            mainWindowSize.Height += toolStrip.Height;
                        }
                        mainWindowSize.Height += this.mainSplitContainer.SplitterWidth;
                    }

                    switch (hmiOptions.WindowMode)
                    {
                        // Unknown modes behave like Normal. The full-screen modes ignore the
                        // computed size, cover the primary screen without a border and stay on
                        // top.
                        default:
                        case HMIWindowMode.Normal:
                            TopMost = false;
                            this.FormBorderStyle = FormBorderStyle.Sizable;
                            this.MaximizeBox = true;
                            if (!mainWindowSize.IsEmpty)
                            {
                                WindowState = FormWindowState.Normal;
                                this.ClientSize = mainWindowSize;
                            }
                            break;
                        case HMIWindowMode.FixedNormal:
                            TopMost = false;
                            this.FormBorderStyle = FormBorderStyle.FixedSingle;
                            this.MaximizeBox = false;
                            if (!mainWindowSize.IsEmpty)
                            {
                                WindowState = FormWindowState.Normal;
                                this.ClientSize = mainWindowSize;
                            }
                            break;
                        case HMIWindowMode.Maximized:
                            TopMost = false;
                            this.FormBorderStyle = FormBorderStyle.Sizable;
                            this.MaximizeBox = true;
                            if (!mainWindowSize.IsEmpty)
                            {
                                this.ClientSize = mainWindowSize;
                            }
                            WindowState = FormWindowState.Maximized;
                            break;
                        case HMIWindowMode.CenteredFullScreen:
                        case HMIWindowMode.FullScreen:
                            WindowState = FormWindowState.Normal;

                            FormBorderStyle = FormBorderStyle.None;
                            Location = Screen.PrimaryScreen.Bounds.Location;
                            Size = Screen.PrimaryScreen.Bounds.Size;
                            TopMost = true;
                            break;
                    }
                }
                // ProgramLoaded enables run and step through the status handler.
                runner.ApplicationStatus = ApplicationStatus.ProgramLoaded;

                if (remoteController != null)
                {
                    remoteController.CurrentProgram = fileName;
                }

                // The license is checked only after the program is in place; on failure the
                // program stays loaded but is not started.
                if (!CheckLicense(false))
                {
                    return false;
                }

                // The program starts by itself in console mode or when the HMI hides the toolbar,
                // because then there is no Run button.
                if (options.ConsoleMode || !hmiOptions.ToolsPanel)
                {
                    RunProgram();
                }
                return true;
            }
            catch (ApplicationException ex)
            {
                OnKnownExceptionHandled(Translator.Tr("Error occurred while loading program. Application error"), ex);
                return false;
            }
            catch (InvalidDataException ex)
            {
                OnKnownExceptionHandled(Translator.Tr("Error occurred while loading program. Invalid data"), ex);
                return false;
            }
            catch (ArgumentException ex)
            {
                OnKnownExceptionHandled(Translator.Tr("Error occurred while loading program. Invalid argument"), ex);
                return false;
            }
            catch (Exception ex)
            {
                Log.Instance.WriteMessage(LogLevel.Error, Translator.Tr("Error occurred while loading program") + " " + ex.ToString());
                ConsoleVisible = true;
                runner.ApplicationStatus = ApplicationStatus.NoProgramLoaded;
                if (remoteController != null && !remoteController.IsClientConnected)
                {
                    AVEProgram.ShowMessage(ex.Message, LogLevel.Error, Translator.Tr("Error occurred while loading program"));
                }
                return false;
            }
        }

        /// <summary>
        /// Shared handling of expected load errors: logs header and message, shows the console,
        /// resets the status, and shows a dialog only when a remote controller exists without a
        /// connected client.
        /// </summary>
        private void OnKnownExceptionHandled(string header, Exception e)
        {
            Log.Instance.WriteMessage(LogLevel.Error, header + " " + e.Message);
            ConsoleVisible = true;
            runner.ApplicationStatus = ApplicationStatus.NoProgramLoaded;
            if (remoteController != null && !remoteController.IsClientConnected)
            {
                AVEProgram.ShowMessage(e.Message, LogLevel.Error, header);
            }
        }

        /// <summary>
        /// Shown from the Load button and Ctrl+O; cancelling the dialog leaves everything as it is.
        /// </summary>
        private void loadProgram()
        {
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                LoadProgram(this.openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Saves filter execution statistics to a text file the user picks, but only while run is
        /// enabled, that is loaded idle or paused.
        /// </summary>
        private void DumpStatistics(bool full)
        {
            if (!runEnabled)
            {
                ZENLEVIO.Forms.MessageBox.Show(this, "", Translator.Tr("Stop program first to save filters statistics"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string data;
            StringBuilder sb = new StringBuilder();
            ProgramAnalyzer programAnalyzer = ProgramAnalyzer.FromExecutor();

            // The runner's total time is multiplied by 1000 before printing, so 0.25 is written as
            // 250.
            sb.AppendLine("Total execution time: " + ((float)(runner.TotalTime * 1000)).ToString());
            sb.AppendLine();

            // Statistics start from the runner's startup macro; full selects the longer dump used
            // by the Shift variant of the shortcut.
            sb.Append(programAnalyzer.DumpStatisticsToString(runner.StartupMacroName, full));

            data = sb.ToString();

            SaveOutput(data);
        }

        /// <summary>
        /// Syncs the check mark with the console's current wrap setting each time the menu opens.
        /// </summary>
        private void contextMenuStripConsole_Opening(object sender, CancelEventArgs e)
        {
            tsmWrapMessages.Checked = console.WrapMessage;
        }

        private void tsmWrapMessages_Click(object sender, EventArgs e)
        {
            console.WrapMessage = !console.WrapMessage;
        }

        private void tsmCloseConsole_Click(object sender, EventArgs e)
        {
            ConsoleVisible = false;
        }

        /// <summary>
        /// Clearing the log also raises Cleared, which resets hasLoggedErrors.
        /// </summary>
        private void ClearConsoleOutput(object sender, EventArgs e)
        {
            Log.Instance.Clear();
        }

        private void CopySelectedCellText(object sender, EventArgs e)
        {
            console.CopySelectedCellText();
        }

        private void SaveConsoleOutput(object sender, EventArgs e)
        {
            SaveOutput(console.GetLogText());
        }

        /// <summary>
        /// Asks for a .txt file, starting in the last used folder, and writes the text with a final
        /// line break, replacing any existing file. A cancelled dialog writes nothing, and any
        /// error, including a failed write, is shown as a message.
        /// </summary>
        private void SaveOutput(string text)
        {
            try
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.InitialDirectory = lastConsoleDir;
                    sfd.Filter = Translator.Tr("Text files (*.txt)|*.txt");

                    if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        using (StreamWriter sw = File.CreateText(sfd.FileName))
                        {
                            sw.WriteLine(text);
                        }
                        lastConsoleDir = Path.GetDirectoryName(sfd.FileName);
                    }
                }
            }
            catch (Exception exc)
            {
                AVEProgram.ShowMessage(exc.Message, LogLevel.Error, Translator.Tr("Error occurred while saving console output"), null);
            }
        }

        /// <summary>
        /// Maps the selected combo text to a log level by exact name, for example "Warn" to
        /// LogLevel.Warn; any other text throws.
        /// </summary>
        private void tscSecurityLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedItem = this.tscSecurityLevel.SelectedItem.ToString();
            LogLevel selectedLevel = LogLevel.Debug;
            switch (selectedItem)
            {
                case "Trace":
                    selectedLevel = LogLevel.Trace;
                    break;
                case "Debug":
                    selectedLevel = LogLevel.Debug;
                    break;
                case "Pass":
                    selectedLevel = LogLevel.Pass;
                    break;
                case "Info":
                    selectedLevel = LogLevel.Info;
                    break;
                case "Warn":
                    selectedLevel = LogLevel.Warn;
                    break;
                case "Error":
                    selectedLevel = LogLevel.Error;
                    break;
                case "Fatal":
                    selectedLevel = LogLevel.Fatal;
                    break;
                default:
                    throw new ApplicationException("Unknown LogLevel");
            }
            Log.Instance.SetLevel(selectedLevel);
        }

        /// <summary>
        /// Replaces the level list with four entries and selects again the entry that was selected
        /// before, by text; if that entry is not in the new list nothing is selected and the
        /// current log level stays.
        /// </summary>
        private void ConsoleDebugModeChanged(object sender, EventArgs e)
        {
            string selectedItem = this.tscSecurityLevel.SelectedItem.ToString();

            tscSecurityLevel.Items.Clear();
            tscSecurityLevel.Items.AddRange(new object[] { "Trace", "Debug", "Info", "Warn" });
            for (int i = 0; i < tscSecurityLevel.Items.Count; i++)
            {
                if (tscSecurityLevel.Items[i].ToString() == selectedItem)
                {
                    tscSecurityLevel.SelectedIndex = i;
                }
            }
        }

        #region Implementation of IHMIProgramControlProvider

        /// <summary>
        /// HMI buttons go through the same flags as the toolbar, so they cannot start, step or stop
        /// in a status that does not allow it.
        /// </summary>
        void IHMIProgramControlProvider.StartProgram()
        {
            if (runEnabled)
            {
                RunProgram();
            }
        }

        void IHMIProgramControlProvider.IterateProgram()
        {
            if (stepEnabled)
            {
                StepProgram();
            }
        }

        void IHMIProgramControlProvider.StopProgram()
        {
            if (stopEnabled)
            {
                StopProgram();
            }
        }

        #endregion

        /// <summary>
        /// Remote callbacks run on another thread; Invoke runs the call on the UI thread and waits
        /// for it, and a disposed window ignores the request. Inside the invoked call
        /// InvokeRequired is false, so LoadProgram runs directly.
        /// </summary>
        private void LoadProgramRemote(string fileName)
        {
            if (InvokeRequired)
            {
                if (!IsDisposed)
                {
                    Invoke((MethodInvoker)(delegate ()
                    {
                        LoadProgramRemote(fileName);
                    }));
                }
                return;
            }
            LoadProgram(fileName);
        }

        /// <summary>
        /// Remote run request marshalled like LoadProgramRemote; it runs only when runEnabled
        /// allows it.
        /// </summary>
        private void RunProgramRemote()
        {
            if (InvokeRequired)
            {
                if (!IsDisposed)
                {
                    Invoke((MethodInvoker)(RunProgramRemote));
                }
                return;
            }
            if (runEnabled)
            {
                RunProgram();
            }
        }

        /// <summary>
        /// Remote step request; it runs only when stepEnabled allows it.
        /// </summary>
        private void IterateProgramRemote()
        {
            if (InvokeRequired)
            {
                if (!IsDisposed)
                {
                    Invoke((MethodInvoker)(IterateProgramRemote));
                }
                return;
            }
            if (stepEnabled)
            {
                StepProgram();
            }
        }

        /// <summary>
        /// Remote stop request; it runs only when stopEnabled allows it.
        /// </summary>
        private void StopProgramRemote()
        {
            if (InvokeRequired)
            {
                if (!IsDisposed)
                {
                    Invoke((MethodInvoker)(StopProgramRemote));
                }
                return;
            }
            if (stopEnabled)
            {
                StopProgram();
            }
        }

        /// <summary>
        /// A lambda cannot write to an out parameter, so the text is collected in a local and
        /// copied afterwards. When the window is disposed the console is read on the calling
        /// thread.
        /// </summary>
        private void GetConsoleLogRemote(out string text)
        {
            if (InvokeRequired && !IsDisposed)
            {
                string result = "";
                Invoke((MethodInvoker)(() =>
                {
                    result = console.GetLogText();
                }));
                text = result;
                return;
            }
            text = console.GetLogText();
        }

        /// <summary>
        /// Settings changes made in the dialog reach this window through the settings events
        /// handled below.
        /// </summary>
        private void settingsToolStripButton_Click(object sender, EventArgs e)
        {
            using (var sw = new SettingsWindow())
            {
                sw.ShowDialog(this);
            }
        }

        /// <summary>
        /// Enabling creates the controller once, seeded with the current status, and each call
        /// updates the password and starts it again; disabling stops it and drops it, so the next
        /// enable creates a new one.
        /// </summary>
        private void SettingsOnRemoteControlChanged(object sender, EventArgs eventArgs)
        {
            bool enableRemoteController = SettingsManager.Settings.RemoteControlEnabled;
            if (enableRemoteController)
            {
                if (remoteController == null)
                {
                    remoteController = new RemoteControl(RunProgramRemote, IterateProgramRemote, StopProgramRemote,
                        GetConsoleLogRemote, LoadProgramRemote)
                    {
                        ApplicationStatus = runner.ApplicationStatus
                    };
                }
                remoteController.Password = SettingsManager.Settings.RemoteControlPassword;
                remoteController.StartRemoteControl();
            }
            else
            {
                if (remoteController != null)
                {
                    remoteController.StopRemoteControl();
                    remoteController = null;
                }
            }
        }

        /// <summary>
        /// The grabber is switched only while no program runs; otherwise the change takes effect
        /// when programStopped starts the grabber, if it is still enabled. A failure is logged, not
        /// thrown.
        /// </summary>
        private void SettingsOnSmartGrabberEnableChanged(object sender, EventArgs e)
        {
            bool enableSmartGrabber = SettingsManager.Settings.EnableSmartGrabber;
            if ((runner.ApplicationStatus == ApplicationStatus.ProgramLoaded) || (runner.ApplicationStatus == ApplicationStatus.NoProgramLoaded))
            {
                try
                {
                    if (enableSmartGrabber)
                    {
                        SmartGrabber.Start();
                    }
                    else
                    {
                        SmartGrabber.Stop();
                    }
                }
                catch (Exception)
                {
                    Log.Instance.WriteMessage(LogLevel.Error, "Can not start/stop smart grabber.");
                }
            }
        }

        #region Licensing
        /// <summary>
        /// Checks, if any suitable license exists and if so applies it.
        /// </summary>
        /// <param name="result">License code.</param>
        /// <returns>True if any license was found.</returns>
        private bool IsLicensed(out LicenseCode result)
        {
            // A designed HMI needs the HMI license type; automatic and placeholder views create no
            // runtime panel and use the Runtime type.
            var productType = (runtimePanel != null) ? CLILicenser.ProductType.HMI : CLILicenser.ProductType.Runtime;
            CLILicenser.VerificationResult verificationResult = new CLILicenser.VerificationResult();
            CLILicenser.License license = CLILicenser.FindApplicableLicense(productType, programProjectId, ref verificationResult);
            if (license != null)
            {
                CLILicenser.ApplyLicense(license.description);
            }
            // The verification code is returned even on success; PauseUnlicensedProgram treats
            // codes of zero and above as non-errors.
            result = verificationResult.errorCode;
            return license != null;
        }
        /// <summary>
        /// Checks, if license is valid. If not, program is paused and might not be continued - until the license is revalidated.
        /// </summary>
        /// <param name="dongleCallback">Call defines, whether called directly by dongle callback.</param>
        /// <returns>True, if program is licensed to run.</returns>
        private bool CheckLicense(bool dongleCallback)
        {
            LicenseCode resCode;
            if (IsLicensed(out resCode))
            {
                // UI work is posted because this may run on the dongle checker's thread: it closes
                // an open dongle dialog and resumes a program paused for a missing license.
                uiContext.Post((o) =>
                {
                    if (!options.ConsoleMode && LicenseErrorVisible)
                    {
                        // Setting Cancel before closing makes the dialog's ShowDialog return
                        // Cancel, so PauseUnlicensedProgram does not take the Abort path.
                        dongleIssueForm.DialogResult = DialogResult.Cancel;
                        dongleIssueForm.Close();
                        dongleIssueForm = null;
                    }
                    if (IsPausedByMissingLicense)
                    {
                        //Licence satisfied the second time - resume paused program
                        IsPausedByMissingLicense = false;
                        RunProgram();
                        Log.Instance.WriteMessage(LogLevel.Warn,  Translator.Tr("Resumed paused program"));
                    }
                }, null);
                return true;
            }
            // Console mode pauses at once; window mode posts the pause and dialog to the UI
            // thread, and skips it when the dongle dialog is already open.
            if (options.ConsoleMode)
            {
                PauseUnlicensedProgram(dongleCallback, resCode);
            }
            else if (!LicenseErrorVisible)
            {
                uiContext.Post((o) =>
                {
                    PauseUnlicensedProgram(dongleCallback, resCode);
                }, null);
            }
            return false;
        }
        /// <summary>
        /// Pause program and show message window, if needed
        /// </summary>
        /// <param name="isDongleRemovedCallback">Was licensing issue caused by dongle disconnection</param>
        /// <param name="resCode">Code returned from license exander</param>
        private void PauseUnlicensedProgram(bool isDongleRemovedCallback, LicenseCode resCode)
        {
            string description = string.Empty;
            if ((int)resCode < 0)//Only notify about codes less than 0 - greater ones indicate success and are not considered as error
                description = CLILicenser.LicenseCodeToString(resCode);

            // Only an infinitely running program is paused and flagged for resume; single
            // iterations and other states are left alone.
            lock (runner.ApplicationStatusLocker)
            {
                if (runner.ApplicationStatus == ApplicationStatus.RunningProgramInfinitely)
                {
                    Log.Instance.WriteMessage(LogLevel.Warn, Translator.Tr("Program paused due to missing license") + ". " + description);
                    PauseProgram();
                    IsPausedByMissingLicense = true;
                }
            }
            if (!options.ConsoleMode && !LicenseErrorVisible)
            {
                if (isDongleRemovedCallback)
                {
                    // The dialog's callback re-checks the license, and a successful check closes
                    // the dialog. Abort closes the whole window, which OnFormClosing allows
                    // without a license.
                    dongleIssueForm = new DongleRemovedForm(() => { CheckLicense(false); });
                    if (dongleIssueForm.ShowDialog() == DialogResult.Abort)
                    {
                        Close();
                        return;
                    }
                }
                else
                {
                    ZENLEVIO.Forms.MessageBox.Show(Translator.Tr("License Error"),
                        Translator.Tr("Program can not be executed due to missing or invalid license. ") + description,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Register license checker once, if dongle license is used
        /// </summary>
        private void RegisterLicenseChecker()
        {
            // A checker is registered only when a dongle license is in use. Its callback re-checks
            // on dongle removal, or while a license dialog or license pause is still outstanding;
            // other dongle events are ignored.
            if (!isLicenseCheckerRegistered && CLILicenser.IsDongleLicenseUsed)
            {
                CLILicenser.RegisterChecker("Runtime", (type) =>
                {
                    //Check license if license eventType has to be verified or we are unable to pause program
                    if (type == DongleEventType.DongleRemoved || LicenseErrorVisible || IsPausedByMissingLicense)
                    {
                        CheckLicense(true);
                    }
                });
                isLicenseCheckerRegistered = true;
            }
        }

        /// <summary>
        /// States, if a form about missing license is already shown
        /// </summary>
        private bool LicenseErrorVisible
        {
            // The dialog counts as visible while it exists and is not disposed or being disposed.
            get { return dongleIssueForm != null && !dongleIssueForm.IsDisposed && !dongleIssueForm.Disposing; }
        }

        /// <summary>
        /// Set when the program was paused or error-stopped for a missing license; CheckLicense
        /// clears it when it resumes the program.
        /// </summary>
        private bool IsPausedByMissingLicense { get; set; }
        #endregion

        #region Dispose
        /// <summary>Releases resources.</summary>
        protected override void Dispose(bool disposing)
        {
            // The program is stopped and the dongle checker unregistered before the notification
            // manager, which program-thread callbacks could still use, is disposed.
            if (disposing)
            {
                StopProgram();

                CLILicenser.UnRegisterChecker("Runtime");

                if (hmiNotificationsManager != null)
                {
                    hmiNotificationsManager.Dispose();
                    hmiNotificationsManager = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private OpenFileDialog openFileDialog;
        private ToolStripLabel statusToolStripLabel;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton openToolStripButton;
        private ToolStripButton consoleToolStripButton;
        private ContextMenuStrip contextMenuStripConsole;
        private ToolStripMenuItem tsmCopy;
        private ToolStripMenuItem tsmClearAll;
        private ToolStripMenuItem tsmSaveOutput;
        /// <summary>
        /// Log level selector in the console menu; the list set up here has two entries and
        /// ConsoleDebugModeChanged replaces it with four.
        /// </summary>
        private ToolStripComboBox tscSecurityLevel;
        private ToolStripButton runToolStripButton;
        private ToolStripButton stepToolStripButton;
        private ToolStripButton stopToolStripButton;
        private ToolStripSeparator programControlsToolsStripSeparator;
        private ToolStripSeparator toolsToolStripSeparator;
        private ToolStripButton runDeepLearningEditorButton;
        private ToolStripSeparator deepLearningEditorToolStripSeparator;
        /// <summary>
        /// Panel1 holds the HMI and Panel2 holds the console; ConsoleVisible collapses Panel2.
        /// </summary>
        private SplitContainer mainSplitContainer;
        private ZENLEVIO.Controls.Console console;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmWrapMessages;
        private ToolStripMenuItem tsmCloseConsole;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton settingsToolStripButton;
        private WelreVio.Controls.ToolStrip toolStrip;

        /// <summary>
        /// Creates the toolbar, console menu and split layout. The console panel starts collapsed
        /// and fixed, so resizing grows only the HMI area, and run, step and stop start disabled
        /// until the first status event.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TallaRoExecutor));
            this.toolStrip = new WelreVio.Controls.ToolStrip();
            this.statusToolStripLabel = new ToolStripLabel();
            this.openToolStripButton = new ToolStripButton();
            this.programControlsToolsStripSeparator = new ToolStripSeparator();
            this.runToolStripButton = new ToolStripButton();
            this.stepToolStripButton = new ToolStripButton();
            this.stopToolStripButton = new ToolStripButton();
            this.toolsToolStripSeparator = new ToolStripSeparator();
            this.consoleToolStripButton = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.runDeepLearningEditorButton = new ToolStripButton();
            this.deepLearningEditorToolStripSeparator = new ToolStripSeparator();
            this.settingsToolStripButton = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.openFileDialog = new OpenFileDialog();
            this.contextMenuStripConsole = new ContextMenuStrip(this.components);
            this.tsmCloseConsole = new ToolStripMenuItem();
            this.tsmCopy = new ToolStripMenuItem();
            this.tsmClearAll = new ToolStripMenuItem();
            this.tsmSaveOutput = new ToolStripMenuItem();
            this.tscSecurityLevel = new ToolStripComboBox();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsmWrapMessages = new ToolStripMenuItem();
            this.mainSplitContainer = new SplitContainer();
            this.console = new ZENLEVIO.Controls.Console();
            this.toolStrip.SuspendLayout();
            this.contextMenuStripConsole.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).BeginInit();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.AutoSize = true;
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.statusToolStripLabel,
                this.openToolStripButton,
                this.programControlsToolsStripSeparator,
                this.runToolStripButton,
                this.stepToolStripButton,
                this.stopToolStripButton,
                this.toolsToolStripSeparator,
                this.consoleToolStripButton,
                this.toolStripSeparator3,
                this.runDeepLearningEditorButton,
                this.deepLearningEditorToolStripSeparator,
                this.settingsToolStripButton});
            this.toolStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new Size(557, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip";
            // 
            // statusToolStripLabel
            // 
            this.statusToolStripLabel.Alignment = ToolStripItemAlignment.Right;
            this.statusToolStripLabel.Name = "statusToolStripLabel";
            this.statusToolStripLabel.Size = new Size(26, 22);
            this.statusToolStripLabel.Text = "idle";
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.openToolStripButton.Image = Resources.file_open;
            this.openToolStripButton.ImageTransparentColor = Color.Magenta;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Size = new Size(23, 22);
            this.openToolStripButton.Text = "Load";
            this.openToolStripButton.Click += new EventHandler(this.openToolStripButton_Click);
            // 
            // programControlsToolsStripSeparator
            // 
            this.programControlsToolsStripSeparator.Name = "programControlsToolsStripSeparator";
            this.programControlsToolsStripSeparator.Size = new Size(6, 25);
            // 
            // runToolStripButton
            // 
            this.runToolStripButton.AutoToolTip = false;
            this.runToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.runToolStripButton.Enabled = false;
            this.runToolStripButton.Image = Resources.program_start_small;
            this.runToolStripButton.ImageTransparentColor = Color.Magenta;
            this.runToolStripButton.Name = "runToolStripButton";
            this.runToolStripButton.Size = new Size(23, 22);
            this.runToolStripButton.Text = "Run";
            this.runToolStripButton.ToolTipText = "Run program";
            this.runToolStripButton.Click += new EventHandler(this.runToolStripButton_Click);
            // 
            // stepToolStripButton
            // 
            this.stepToolStripButton.AutoToolTip = false;
            this.stepToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.stepToolStripButton.Enabled = false;
            this.stepToolStripButton.Image = Resources.program_start2_small;
            this.stepToolStripButton.ImageTransparentColor = Color.Magenta;
            this.stepToolStripButton.Name = "stepToolStripButton";
            this.stepToolStripButton.Size = new Size(23, 22);
            this.stepToolStripButton.Text = "Step";
            this.stepToolStripButton.ToolTipText = "Do one iteration of program";
            this.stepToolStripButton.Click += new EventHandler(this.stepToolStripButton_Click);
            // 
            // stopToolStripButton
            // 
            this.stopToolStripButton.AutoToolTip = false;
            this.stopToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.stopToolStripButton.Enabled = false;
            this.stopToolStripButton.Image = Resources.program_stop_small;
            this.stopToolStripButton.ImageTransparentColor = Color.Magenta;
            this.stopToolStripButton.Name = "stopToolStripButton";
            this.stopToolStripButton.Size = new Size(23, 22);
            this.stopToolStripButton.Text = "Stop";
            this.stopToolStripButton.ToolTipText = "Stop program";
            this.stopToolStripButton.Click += new EventHandler(this.stopToolStripButton_Click);
            // 
            // toolsToolStripSeparator
            // 
            this.toolsToolStripSeparator.Name = "toolsToolStripSeparator";
            this.toolsToolStripSeparator.Size = new Size(6, 25);
            // 
            // consoleToolStripButton
            // 
            this.consoleToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.consoleToolStripButton.Image = Resources.console;
            this.consoleToolStripButton.ImageTransparentColor = Color.Magenta;
            this.consoleToolStripButton.Name = "consoleToolStripButton";
            this.consoleToolStripButton.Size = new Size(23, 22);
            this.consoleToolStripButton.Text = "Show Console";
            this.consoleToolStripButton.Click += new EventHandler(this.consoleToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            // 
            // runDeepLearningEditorButton
            // 
            this.runDeepLearningEditorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.runDeepLearningEditorButton.Image = Resources.deep_learning;
            this.runDeepLearningEditorButton.ImageTransparentColor = Color.Magenta;
            this.runDeepLearningEditorButton.Name = "runDeepLearningEditorButton";
            this.runDeepLearningEditorButton.Size = new Size(23, 22);
            this.runDeepLearningEditorButton.Text = "Run Deep Learning Editor";
            this.runDeepLearningEditorButton.Click += new EventHandler(this.runDeepLearningEditorButton_Click);
            // 
            // deepLearningEditorToolStripSeparator
            // 
            this.deepLearningEditorToolStripSeparator.Name = "deepLearningEditorToolStripSeparator";
            this.deepLearningEditorToolStripSeparator.Size = new Size(6, 25);
            // 
            // settingsToolStripButton
            // 
            this.settingsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.settingsToolStripButton.Image = Resources.avse.ToBitmap();
            this.settingsToolStripButton.ImageTransparentColor = Color.Magenta;
            this.settingsToolStripButton.Name = "settingsToolStripButton";
            this.settingsToolStripButton.Size = new Size(23, 22);
            this.settingsToolStripButton.Text = "Settings";
            this.settingsToolStripButton.Click += new EventHandler(this.settingsToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "avproj";
            this.openFileDialog.FileName = "Program";
            this.openFileDialog.Filter = "Executor files (*.avproj; *.avexe)|*.avproj;*.avexe";
            // 
            // contextMenuStripConsole
            // 
            this.contextMenuStripConsole.Items.AddRange(new ToolStripItem[] {
                this.tsmCloseConsole,
                this.tsmCopy,
                this.tsmClearAll,
                this.tsmSaveOutput,
                this.tscSecurityLevel,
                this.toolStripSeparator1,
                this.tsmWrapMessages});
            this.contextMenuStripConsole.Name = "contextMenuStripConsole";
            this.contextMenuStripConsole.Size = new Size(187, 147);
            this.contextMenuStripConsole.Opening += new CancelEventHandler(this.contextMenuStripConsole_Opening);
            // 
            // tsmCloseConsole
            // 
            this.tsmCloseConsole.Name = "tsmCloseConsole";
            this.tsmCloseConsole.Size = new Size(186, 22);
            this.tsmCloseConsole.Text = "Close console";
            this.tsmCloseConsole.Click += new EventHandler(this.tsmCloseConsole_Click);
            // 
            // tsmCopy
            // 
            this.tsmCopy.Name = "tsmCopy";
            this.tsmCopy.ShortcutKeys = Keys.Control | Keys.C;
            this.tsmCopy.Size = new Size(186, 22);
            this.tsmCopy.Text = "Copy";
            this.tsmCopy.Click += new EventHandler(this.CopySelectedCellText);
            // 
            // tsmClearAll
            // 
            this.tsmClearAll.Name = "tsmClearAll";
            this.tsmClearAll.Size = new Size(186, 22);
            this.tsmClearAll.Text = "Clear All";
            this.tsmClearAll.Click += new EventHandler(this.ClearConsoleOutput);
            // 
            // tsmSaveOutput
            // 
            this.tsmSaveOutput.Name = "tsmSaveOutput";
            this.tsmSaveOutput.Size = new Size(186, 22);
            this.tsmSaveOutput.Text = "Save Output To File...";
            this.tsmSaveOutput.Click += new EventHandler(this.SaveConsoleOutput);
            // 
            // tscSecurityLevel
            // 
            this.tscSecurityLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.tscSecurityLevel.Items.AddRange(new object[] {
                "Info",
                "Warn"});
            this.tscSecurityLevel.Name = "tscSecurityLevel";
            this.tscSecurityLevel.Size = new Size(121, 23);
            this.tscSecurityLevel.SelectedIndexChanged += new EventHandler(this.tscSecurityLevel_SelectedIndexChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(183, 6);
            // 
            // tsmWrapMessages
            // 
            this.tsmWrapMessages.Name = "tsmWrapMessages";
            this.tsmWrapMessages.Size = new Size(186, 22);
            this.tsmWrapMessages.Text = "Wrap messages";
            this.tsmWrapMessages.Click += new EventHandler(this.tsmWrapMessages_Click);
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.Dock = DockStyle.Fill;
            this.mainSplitContainer.FixedPanel = FixedPanel.Panel2;
            this.mainSplitContainer.Location = new Point(0, 25);
            this.mainSplitContainer.Name = "mainSplitContainer";
            this.mainSplitContainer.Orientation = Orientation.Horizontal;
            this.mainSplitContainer.Panel2.Controls.Add(this.console);
            this.mainSplitContainer.Panel2Collapsed = true;
            this.mainSplitContainer.Size = new Size(557, 330);
            this.mainSplitContainer.SplitterDistance = 209;
            this.mainSplitContainer.TabIndex = 1;
            // 
            // console
            // 
            this.console.BackColor = SystemColors.Window;
            this.console.ContextMenuStrip = this.contextMenuStripConsole;
            this.console.Cursor = Cursors.Arrow;
            this.console.DateColumnWidth = 100;
            this.console.Dock = DockStyle.Fill;
            this.console.Font = new Font("Consolas", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.console.ForeColor = SystemColors.WindowText;
            this.console.LevelColumnWidth = 100;
            this.console.Location = new Point(0, 0);
            this.console.Name = "console";
            this.console.ShowDate = true;
            this.console.ShowLevel = true;
            this.console.ShowTime = true;
            this.console.Size = new Size(150, 46);
            this.console.TabIndex = 0;
            this.console.TimeColumnWidth = 100;
            this.console.DebugModeChanged += new EventHandler<EventArgs>(this.ConsoleDebugModeChanged);
            // 
            // TallaRoExecutor
            // 
            this.ClientSize = new Size(557, 355);
            this.Controls.Add(this.mainSplitContainer);
            this.Controls.Add(this.toolStrip);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TallaRoExecutor";
            this.Text = "Executor";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.contextMenuStripConsole.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).EndInit();
            this.mainSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
