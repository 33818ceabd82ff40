/*
 * Locates, starts, finds and kills a local service executable in a Service folder under the path
 * from DeepLearningLocator.GetPathFromRegistry. ServicePath resolves to the first of two candidate
 * executables that exists, and each member recomputes it on every access, so installation state is
 * re-read each time. A service counts as running when a process's main module path matches that
 * resolved path.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public class ServiceHelper : IServiceHelper
    {
        string ServiceDir 
        { 
            get 
            {
                return Path.Combine(DeepLearningLocator.GetPathFromRegistry(), "Service");
            }
        }

        /// <summary>
        /// Returns a path to Service's executable if it exists.
        /// Otherwise returns <see langword="null"/>.
        /// </summary>
        public string ServicePath
        {
            get
            {
                // service.exe wins when both files exist; the result is null when neither does.
                return new List<string>
                {
                    Path.Combine(ServiceDir, "service.exe"),
                    Path.Combine(ServiceDir, "server.exe")
                }
                .FirstOrDefault(File.Exists);
            }
        }

        public bool IsServiceInstalled => !string.IsNullOrEmpty(ServicePath);

        public bool IsServiceRunning => FindServiceProcess() != null;

        /// <summary>
        /// Launches the currently resolved path through the shell, with ServiceDir as the working
        /// directory.
        /// </summary>
        public void StartService()
        {
            Process serviceProcess = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = ServicePath,
                    WorkingDirectory = ServiceDir,
                    UseShellExecute = true
                }
            };
            serviceProcess.Start();
        }

        /// <summary>
        /// Any exception from the lookup or from Kill is swallowed, and nothing waits for exit, so
        /// the process may still be alive when this returns.
        /// </summary>
        public void KillService()
        {
            try
            {
                Process serviceProcess = FindServiceProcess();
                if (serviceProcess == null)
                {
                    return;
                }
                serviceProcess.Kill();
            }
            catch { }
        }

        /// <summary>
        /// Returns the first process whose main module file equals the resolved path, ignoring
        /// case. Returns null when nothing is installed or nothing matches.
        /// </summary>
        public Process FindServiceProcess()
        {
            string expectedPath = ServicePath;
            if (expectedPath == null)
            {
                return null;
            }

            // Processes are searched by the name of the resolved executable.
            string processName = Path.GetFileNameWithoutExtension(expectedPath);
            Process[] serviceProcesses = Process.GetProcessesByName(processName);
            bool rescanned = false;

            // If reading MainModule throws, the list is fetched again once after 50 ms and the
            // scan restarts at index 0, since i = -1 becomes 0 after the loop increment; later
            // failures only skip that process.
            for (int i = 0; i < serviceProcesses.Length; i++)
            {
                Process process = serviceProcesses[i];
                try
                {
                    if (process.MainModule == null)
                    {
                        continue;
                    }
                }
                catch
                {
                    // If Service process lifetime is too short, process.MainModule could be null from the beginning
                    // but Get() returned Process description
                    // Wait for some time, recall Get() and start iteration from the beginning
                    if (rescanned)
                    {
                        continue;
                    }
                    rescanned = true;
                    Thread.Sleep(50);
                    serviceProcesses = Process.GetProcessesByName(processName);
                    i = -1;
                    continue;
                }
                // The match ignores case under the invariant culture, so Windows paths that differ
                // only in letter case are still found.
                if (process.MainModule.FileName.Equals(expectedPath, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return process;
                }
            }

            return null;
        }
    }
}
