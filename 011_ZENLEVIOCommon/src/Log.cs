using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TallaRo;

namespace ZENLEVIO.Common
{
    /// <summary>
    /// One entry of the log. The message may be reworded by a handler of <see cref="Log.ItemAdded"/>.
    /// </summary>
    public class LogItem
    {
        public LogLevel Level { get; }
        public string Message { get; set; }
        public DateTime DateTime { get; }
        public ConsoleSelectionObject SelectionObject { get; }

        public LogItem(LogLevel level, string message, ConsoleSelectionObject selectionObject)
        {
            Level = level;
            Message = message;
            DateTime = DateTime.Now;
            SelectionObject = selectionObject;
        }
    }

    public class LogItemEventArgs : EventArgs
    {
        public LogItem LogItem { get; }

        public LogItemEventArgs(LogItem logItem)
        {
            LogItem = logItem;
        }
    }

    /// <summary>
    /// The program's log: entries at or above the set level reach <see cref="ItemAdded"/> on the
    /// writing thread and, when enabled, a daily file in the set directory.
    /// </summary>
    public class Log
    {
        public static Log Instance { get; } = new Log();

        [ThreadStatic]
        private static bool threadLoggedWarnings;

        private readonly object sync = new object();
        private readonly List<LogItem> errors = new List<LogItem>();
        private LogLevel level = LogLevel.Trace;
        private string directory;
        private bool writingToFile;
        private StreamWriter writer;

        public event EventHandler<LogItemEventArgs> ItemAdded;
        public event EventHandler Cleared;

        public static void Warning(string format, params object[] args) => Instance.WriteMessage(LogLevel.Warning, Format(format, args));

        public static void Error(string format, params object[] args) => Instance.WriteMessage(LogLevel.Error, Format(format, args));

        /// <summary>
        /// Tells whether this thread logged a warning since the last call, and forgets it.
        /// </summary>
        public static bool HasThreadLoggedWarnings()
        {
            bool result = threadLoggedWarnings;
            threadLoggedWarnings = false;
            return result;
        }

        private static string Format(string format, object[] args) => args == null || args.Length == 0 ? format : string.Format(format, args);

        public void SetDirectory(string path)
        {
            lock (sync)
            {
                CloseFile();
                directory = path;
            }
        }

        public void SetWritingToFile(bool enabled)
        {
            lock (sync)
            {
                if (!enabled)
                    CloseFile();
                writingToFile = enabled;
            }
        }

        public void SetLevel(LogLevel newLevel)
        {
            level = newLevel;
        }

        /// <summary>
        /// Returns false when the level is below the set one and nothing is logged.
        /// </summary>
        public bool WriteMessage(LogLevel messageLevel, string message, ConsoleSelectionObject selectionObject = null)
        {
            if (messageLevel < level)
                return false;
            var item = new LogItem(messageLevel, message, selectionObject);
            if (messageLevel == LogLevel.Warning)
                threadLoggedWarnings = true;
            lock (sync)
            {
                if (messageLevel >= LogLevel.Error)
                    errors.Add(item);
                if (writingToFile && directory != null)
                {
                    if (writer == null)
                    {
                        Directory.CreateDirectory(directory);
                        writer = new StreamWriter(Path.Combine(directory, item.DateTime.ToString("yyyy-MM-dd") + ".log"), true);
                    }
                    writer.WriteLine("[{0:yyyy-MM-dd HH:mm:ss.fff}] {1}: {2}", item.DateTime, messageLevel.ToString().ToLowerInvariant(), message);
                    if (messageLevel >= LogLevel.Error)
                        writer.Flush();
                }
            }
            ItemAdded?.Invoke(this, new LogItemEventArgs(item));
            return true;
        }

        /// <summary>
        /// Called after each call into the engine: brings what was logged so far into the file.
        /// </summary>
        public void Update()
        {
            lock (sync)
            {
                writer?.Flush();
            }
        }

        /// <summary>
        /// The messages of the errors logged since the given time, one a line; empty when none.
        /// </summary>
        public string GetRecentErrors(DateTime since)
        {
            lock (sync)
            {
                return string.Join(Environment.NewLine, errors.Where(e => e.DateTime >= since).Select(e => e.Message));
            }
        }

        public void Clear()
        {
            lock (sync)
            {
                errors.Clear();
            }
            Cleared?.Invoke(this, EventArgs.Empty);
        }

        private void CloseFile()
        {
            writer?.Dispose();
            writer = null;
        }
    }
}
