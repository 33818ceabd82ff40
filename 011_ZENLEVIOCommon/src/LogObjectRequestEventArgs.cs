using System;

namespace ZENLEVIO.Common
{
    /// <summary>
    /// Asks for the program item behind a log entry, as when the entry is double-clicked.
    /// </summary>
    public class LogObjectRequestEventArgs : EventArgs
    {
        public LogItem LogItem { get; }

        public LogObjectRequestEventArgs(LogItem logItem)
        {
            LogItem = logItem;
        }
    }
}
