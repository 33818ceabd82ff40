/*
 * Describes a startup task that runs a file with arguments asynchronously, with a timeout, a
 * cancellation flag and a tip.
 */
using System.Threading.Tasks;

namespace TallaRo.Runtime.StartupServices
{
	public interface IStartupService
	{
		bool IsCanceled { get; set; }
		string FilePath { get; set; }
		string Arguments { get; set; }
		long Timeout { get; set; }
		bool ShouldReportError { get; set; }
		Task RunAsync();
		string GetTip();
	}
}
