/*
 * Describes one program to launch at startup (path, arguments, timeout, error flag) and runs it.
 * RunAsync starts the process unless IsAlreadyRunning says otherwise. It then polls every 100 ms
 * until Ready, cancellation, process exit or the timeout, and logs the outcome. On cancel or
 * timeout it kills the process. Subclasses change how readiness and prior running are detected and
 * the name used in log messages.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using ZENLEVIO.Common;

namespace TallaRo.Runtime.StartupServices
{
    [Serializable]
    public class StartupService : IStartupService, ICloneable
    {
        private long timeout;
        /// <summary>
        /// Set by RunAsync from the started process, so the default Ready is false before a run.
        /// </summary>
        private string processName = string.Empty;

        protected Stopwatch Stopwatch { get; set; }

        /// <summary>
        /// Ready once any process has the same name as the one started.
        /// </summary>
        protected virtual bool Ready => Process.GetProcessesByName(processName).Length > 0;

        protected virtual bool IsAlreadyRunning => false;

        protected virtual string FriendlyName => FilePath;

        [XmlIgnore]
        public bool IsCanceled { get; set; }

        public string Arguments { get; set; }

        /// <summary>
        /// Seconds to wait for readiness, clamped to 0–60: 75 becomes 60 and -5 becomes 0. Zero
        /// means RunAsync returns right after starting.
        /// </summary>
        public long Timeout
        {
            get => timeout;
            set
            {
                if (value > 60)
                {
                    timeout = 60;
                }
                else if (value < 0)
                {
                    timeout = 0;
                }
                else
                {
                    timeout = value;
                }
            }
        }

        public bool ShouldReportError { get; set; }

        public string FilePath { get; set; }

        public StartupService()
        {
            Stopwatch = new Stopwatch();
            IsCanceled = false;
        }

        public StartupService(string filePath, string arguments, long timeout, bool shouldReportError)
            : this()
        {
            FilePath = filePath;
            Arguments = arguments;
            Timeout = timeout;
            ShouldReportError = shouldReportError;
        }

        public async Task RunAsync()
        {
            using (var process = new Process())
            {
                try
                {
                    process.EnableRaisingEvents = true;
                    process.StartInfo.FileName = FilePath;
                    process.StartInfo.Arguments = Arguments;
                    process.StartInfo.UseShellExecute = true;

                    // A snapshot is taken so the process is not started twice. The loop then skips
                    // the exit check, since no process was started.
                    var wasAlreadyRunning = IsAlreadyRunning;
                    Stopwatch.Restart();

                    if (!wasAlreadyRunning)
                    {
                        process.Start();
                        processName = process.ProcessName;
                    }

                    if (Timeout == 0)
                    {
                        Stopwatch.Stop();
                        Log.Instance.WriteMessage(LogLevel.Info, FilePath + " " + Translator.Tr("has started."));
                        return;
                    }

                    // Timeout 10 allows up to 10000 ms, about 100 checks. Ready and IsCanceled are
                    // re-read on each pass.
                    while (!Ready && !IsCanceled && (wasAlreadyRunning || !process.HasExited) && Stopwatch.ElapsedMilliseconds < Timeout * 1000)
                    {
                        await Task.Delay(100);
                    }
                    Stopwatch.Stop();

                    // Checked before cancellation, so a service that became ready is logged as
                    // running even if a cancel arrived.
                    if (Ready)
                    {
                        Log.Instance.WriteMessage(LogLevel.Info, FriendlyName + " " + Translator.Tr("is running."));
                        return;
                    }

                    // A process that exited on its own returns without a log entry.
                    if (process.HasExited)
                    {
                        return;
                    }

                    if (IsCanceled)
                    {
                        process.Kill();
                        Log.Instance.WriteMessage(LogLevel.Error, FriendlyName + " " + Translator.Tr("could not be run - canceled by user."));
                        return;
                    }

                    // A timeout always kills the process, but it is logged only when
                    // ShouldReportError is set.
                    if (!Ready)
                    {
                        process.Kill();
                        if (ShouldReportError)
                        {
                            Log.Instance.WriteMessage(LogLevel.Error, FriendlyName + " " + Translator.Tr("could not be run - Timeout."));
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Instance.WriteMessage(LogLevel.Error, Translator.Tr("Could not run process") + " " + FriendlyName + ".\n" + e.Message);
                }
            }
        }

        public string GetTip()
        {
            var info = new StringBuilder();
            info.AppendLine($"{Translator.Tr("Path")}: {FilePath}");
            info.AppendLine($"{Translator.Tr("Arguments")}: {(string.IsNullOrEmpty(Arguments) ? Translator.Tr("No arguments") : Arguments)}");
            // A timeout of 0 is shown as no timeout, matching RunAsync's immediate return.
            info.AppendLine($"{Translator.Tr("Timeout")}: {(Timeout > 0 ? $"{Timeout} {Translator.Tr("seconds")}" : Translator.Tr("No timeout"))}");
            info.AppendLine($"{Translator.Tr("Show error on timeout")}: {(ShouldReportError ? Translator.Tr("Yes") : Translator.Tr("No"))}");
            return info.ToString();
        }

        /// <summary>
        /// Copies the four saved settings only; the clone gets a fresh stopwatch and is not
        /// canceled.
        /// </summary>
        public object Clone()
        {
            return new StartupService(FilePath, Arguments, Timeout, ShouldReportError);
        }
    }
}
