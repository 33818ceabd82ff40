/*
 * Starts a service executable found under a registry-located folder, waiting up to 40 seconds and
 * reporting failures. Instead of checking process names, it detects "already running" and "ready"
 * by whether two named global mutexes exist.
 */
using System.IO;
using System.Threading;
using ZENLEVIO.Common;

namespace TallaRo.Runtime.StartupServices
{
    internal class DlStartupService : StartupService
    {
        private const string MutexReadyName = @"Global\TallaRoDeepLearningServerReady";

        private const string MutexAppName = @"Global\TallaRoDeepLearningServerApp";

        protected override bool Ready => ReadMutex(MutexReadyName);

        protected override bool IsAlreadyRunning => ReadMutex(MutexAppName);

        protected override string FriendlyName => "Contoso Neural Service 5.4";

        public string DlPath => Path.Combine(DeepLearningLocator.GetPathFromRegistry(), "Service", "service.exe");

        public DlStartupService()
        {
            Timeout = 40;
            Arguments = string.Empty;
            ShouldReportError = true;
            FilePath = DlPath;
        }

        /// <summary>
        /// True only if the named mutex exists. The opened handle is disposed at once, so the check
        /// holds no reference.
        /// </summary>
        private bool ReadMutex(string mutexName)
        {
            Mutex mutex = null;
            try
            {
                return Mutex.TryOpenExisting(mutexName, out mutex);
            }
            finally
            {
                mutex?.Dispose();
            }
        }
    }
}
