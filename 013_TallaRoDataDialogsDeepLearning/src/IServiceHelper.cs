/*
 * Reports the service's path and whether it is installed and running, and starts or kills it.
 */
namespace TallaRo.Data.Dialogs.DeepLearning
{
    public interface IServiceHelper
    {
        string ServicePath { get; }

        bool IsServiceInstalled { get; }
        bool IsServiceRunning { get; }
        void StartService();
        void KillService();
    }
}
