/*
 * Keeps one process-wide settings instance, loaded lazily from an XML file under the user's local
 * application data folder. Init reads the file once, falls back to defaults, and immediately saves
 * them when the file is missing or cannot be parsed. Save writes the current instance back, and
 * ApplyLanguageSetting pushes the stored language to the Translator.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using ZENLEVIO.Common;

namespace TallaRo.Runtime
{
    class SettingsManager
    {
        private static AVESettings _settings;
        private static XmlSerializer _serializer;

        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    // The serializer is built once and cached, because creating an XmlSerializer
                    // is costly.
                    _serializer = new XmlSerializer(typeof(AVESettings), new XmlAttributeOverrides());
                }
                return _serializer;
            }
        }

        public static readonly string SettingsDirectory;
        public static readonly string SettingsFile;

        static SettingsManager()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (!Directory.Exists(appData))
            {
                // Thrown from the static constructor, so the first use of the class fails with a
                // TypeInitializationException.
                throw new Exception("'Local Application Data' special system folder has not been found on this machine.");
            }

            SettingsDirectory = Path.Combine(appData, "PribeTec", "PribeTec Studio 5.4 Runtime");
            SettingsFile = Path.Combine(SettingsDirectory, "settings.xml");
        }

        public static void Init()
        {
            // Later calls keep the instance already loaded and do not re-read the file.
            if (_settings != null)
            {
                return;
            }

            try
            {
                if (File.Exists(SettingsFile))
                {
                    using (var fileParser = new StreamReader(SettingsFile))
                    {
                        // Any read or parse error is swallowed, and the settings then fall back to
                        // defaults.
                        _settings = (AVESettings)Serializer.Deserialize(fileParser);
                    }
                }
            }
            catch (Exception)
            {
            }

            if (_settings == null)
            {
                _settings = new AVESettings();
                // Writing defaults at once replaces a missing or unreadable file with a valid one.
                // _settings is assigned first, so Save's use of Settings does not re-enter Init.
                Save();
            }
        }

        public static AVESettings Settings
        {
            get
            {
                if (_settings == null)
                {
                    Init();
                }
                return _settings;
            }
        }

        public static void Save()
        {
            // Save creates SettingsDirectory when the folder is missing.
            Directory.CreateDirectory(SettingsDirectory);
            using (StreamWriter writer = new StreamWriter(SettingsFile))
            {
                // Serializes through the Settings getter, so saving before Init loads or creates
                // the instance first.
                Serializer.Serialize(writer, Settings);
            }
        }

        public static void ApplyLanguageSetting()
        {
            string language = Settings.Language;

            //translate to lang setting from user config or to default system lang
            if (string.IsNullOrWhiteSpace(language) || !Translator.HasLanguageSymbol(language))
            {
                // An empty value or an unknown symbol falls back to the system default language.
                language = Translator.FindSystemDefaultLanguage();
            }

            Translator.SetLanguageBySymbol(language);
        }
    }
}
