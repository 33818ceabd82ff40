/*
 * Maps the program's arguments onto typed properties: named flags and a language, plus one
 * optional positional model path. MainForm reads them to pick the language, pass flags to the
 * editor, and open a model at load.
 */
using TallaRo.CommandLine;

namespace DeepLearningEditor
{
    class CommandLine : CmdOptions
    {
        public CommandLine(string[] args)
            :
                base(args, "", true)
        {
        }

        [NamedOption("alwaysOnTop", "Plugin window is always on top of all windows.", Required = false)]
        public bool AlwaysOnTop { get; set; }

        [NamedOption("disableChangingLocation", "Disable options to change model location.", Required = false)]
        public bool DisableChangingLocation { get; set; }

        [NamedOption("language", "Select editor language.", Required = false)]
        public string Language { get; set; }

        [NamedOption("train", "Start training after load.", Required = false)]
        public bool Train { get; set; }

        [NamedOption("startService", "Start training after load.", Required = false)]
        public bool StartService { get; set; }

        [PositionOption("modelPath", "Select model to open.", Required = false)]
        public string ModelPath { get; set; }

        /// <summary>
        /// True only for a non-null, non-empty path, so an empty positional argument counts as
        /// absent.
        /// </summary>
        public bool ModelPathDefined => !string.IsNullOrEmpty(ModelPath);
    }
}
