/*
 * Defines the runtime's command-line options. Each attributed property is filled by the CmdOptions
 * base class from its named option, and HasProgram and CreateLogPipe are derived from the parsed
 * values.
 */
using TallaRo.CommandLine;

using ZENLEVIO.Common;

namespace TallaRo.Runtime
{
    internal class AveOptions : CmdOptions
    {
        private const string Introduction = @" ";

        /// <summary>
        /// The value is treated as a path that must exist. Main demands it in console mode.
        /// </summary>
        [NamedOption("program", "Path to the program to be loaded", HasPathValue = true, PathMustExist = true)]
        public string Program { get; set; }

        /// <summary>
        /// Used as the shared log's level when no --log-level is given.
        /// </summary>
        [NamedOption("log-level", "Sets the logged information level", DefaultValue = LogLevel.Notice)]
        public LogLevel LogLevel { get; private set; }

        public bool HasProgram => !string.IsNullOrEmpty(Program);

        /// <summary>
        /// Has a public setter because Main switches it off when the console cannot be opened.
        /// </summary>
        [NamedOption("console", "c", "Runs the application in the console mode")]
        public bool ConsoleMode { get; set; }

        [NamedOption("auto-close", "Automatically closes the application when program is finished. Meaningful only in console mode.")]
        public bool AutoClose { get; private set; }

        [NamedOption("language", "Specifies the language code to use as the user interface language.")]
        public string Language { get; private set; }

        [NamedOption("attach", "Attaches current process to the calling process console.")]
        public bool AttachConsole { get; private set; }

        [NamedOption("log-pipe", "Creates a named pipe which will be populated with log entries during application lifetime.")]
        public string LogPipeName { get; private set; }
        /// <summary>
        /// An absent or empty name means no pipe is created. A name equal to the runtime's reserved
        /// pipe name is rejected in Main.
        /// </summary>
        public bool CreateLogPipe => !string.IsNullOrEmpty(LogPipeName);

        public AveOptions(string[] args)
            : base(args, Introduction, true)
        {
        }
    }
}
