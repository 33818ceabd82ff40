using System.Linq;
using System.Text;
using HMI;
using ZENLEVIO.Common;

namespace ZENLEVIO.Common.ProgramExecutor
{
    internal static class ProgramStatistics
    {
        /// <summary>
        /// The filter statistics the engine keeps for the start-up macrofilter and the workers: per macrofilter its
        /// items, and with full each item's statistics record.
        /// </summary>
        public static string DumpStatisticsToString(this ProgramAnalyzer programAnalyzer, string startupMacroName, bool full)
        {
            var sb = new StringBuilder();
            foreach (string macroName in new[] { startupMacroName }.Concat(programAnalyzer.GetWorkerMacrofilters()).Distinct())
            {
                int count = Executor.GetItemsCount(macroName, 0);
                sb.AppendLine(string.Format("Macrofilter {0}: {1} items", macroName, count));
                for (int i = 0; full && i < count; i++)
                {
                    var stats = Executor.GetItemStats(Executor.GetItemPointer(macroName, 0, i), 0);
                    sb.AppendLine(string.Format("  [{0}] {1}", i, stats != null ? stats.ToString() : "no statistics"));
                }
            }
            return sb.ToString();
        }
    }
}
