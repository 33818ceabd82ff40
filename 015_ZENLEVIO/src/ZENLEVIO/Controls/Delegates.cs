/*
 * Declares two delegate types: one maps a LogItem to a ConsoleSelectionObject, the other handles a
 * log-item double-click request.
 */
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace ZENLEVIO.Controls
{
    public delegate ConsoleSelectionObject GetObjectForLogItem(LogItem logItem);
    public delegate void LogItemDoubleClick(object o, LogObjectRequestEventArgs e);
}
