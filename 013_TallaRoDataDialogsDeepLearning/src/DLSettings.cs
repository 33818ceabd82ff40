using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// A model folder opened lately and the mode it was opened in.
    /// </summary>
    public class RecentModelPath
    {
        public string Path { get; set; }

        public TrainingMode Mode { get; set; }
    }

    /// <summary>
    /// The deep-learning editor's user settings, kept in dlsettings.xml in the user's
    /// application data folder.
    /// </summary>
    public class DLSettings
    {
        private const int MaxRecentModelPaths = 10;

        private static DLSettings instance;

        public static DLSettings Instance => instance ?? (instance = Load());

        internal static string FilePath => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "TallaRo", "DeepLearningEditor", "dlsettings.xml");

        private string language = "en";

        public string Language
        {
            get { return language; }
            set
            {
                if (language == value)
                    return;
                language = value;
                LanguageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler LanguageChanged;

        public List<RecentModelPath> RecentModelPaths { get; set; } = new List<RecentModelPath>();

        public List<string> ImagesAndMasksRecentDirectories { get; set; } = new List<string>();

        public bool AlwaysRemoveUnusedFiles { get; set; }

        [XmlIgnore]
        public bool UseCustomIcon { get; set; }

        [XmlIgnore]
        public Icon CustomIcon { get; set; }

        /// <summary>
        /// Puts the path first in the recent list, once, dropping the oldest beyond the limit.
        /// </summary>
        public void AddRecentModelPath(string path, TrainingMode mode)
        {
            RecentModelPaths.RemoveAll(p => string.Equals(p.Path, path, StringComparison.OrdinalIgnoreCase));
            RecentModelPaths.Insert(0, new RecentModelPath { Path = path, Mode = mode });
            if (RecentModelPaths.Count > MaxRecentModelPaths)
                RecentModelPaths.RemoveRange(MaxRecentModelPaths, RecentModelPaths.Count - MaxRecentModelPaths);
        }

        /// <summary>
        /// Loads the translations (Translations/tr_*.tbf beside the program) and falls back to the
        /// system's language when the stored one is not among them.
        /// </summary>
        public void LoadLanguages()
        {
            var languagesDir = System.IO.Path.Combine(Application.StartupPath, "Translations");
            if (Directory.Exists(languagesDir))
            {
                foreach (var tbfFile in Directory.GetFiles(languagesDir, "tr_*.tbf"))
                {
                    Translator.LoadLanguage(tbfFile);
                }
            }

            if (!Translator.HasLanguageSymbol(Language))
                language = Translator.FindSystemDefaultLanguage();
        }

        private static DLSettings Load()
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    using (var stream = File.OpenRead(FilePath))
                        return (DLSettings)new XmlSerializer(typeof(DLSettings)).Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Unable to read settings: " + ex.Message);
            }

            return new DLSettings();
        }

        public static void Save()
        {
            try
            {
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FilePath));
                using (var stream = File.Create(FilePath))
                    new XmlSerializer(typeof(DLSettings)).Serialize(stream, Instance);
            }
            catch (Exception ex)
            {
                Logger.Log("Unable to save settings: " + ex.Message);
            }
        }
    }
}
