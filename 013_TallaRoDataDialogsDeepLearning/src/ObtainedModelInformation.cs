/*
 * Carries training results and converts them to and from XML text with one shared XmlSerializer.
 * The results are name/value configuration pairs, the training duration and the end time. Both
 * conversions swallow errors: Deserialize falls back to an empty instance for null, empty or
 * unreadable input, and Serialize returns null on failure.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public class ObtainedModelInformation
    {
        public List<ConfigPair> Config { get; set; } = new List<ConfigPair>();

        public long TrainingTimeMs { get; set; }

        /// <summary>
        /// Holds a Windows file time, which ServiceDetailsParser converts with
        /// DateTime.FromFileTimeUtc.
        /// </summary>
        public long TrainingEndDate { get; set; }

        /// <summary>
        /// Created once for the type and shared by both conversions.
        /// </summary>
        static XmlSerializer serializer = new XmlSerializer(typeof(ObtainedModelInformation), new XmlAttributeOverrides());

        internal static ObtainedModelInformation Deserialize(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return new ObtainedModelInformation();
            }

            try
            {
                using (StringReader reader = new StringReader(data))
                {
                    return (ObtainedModelInformation)serializer.Deserialize(reader);
                }
            }
            catch
            {
                // Ignore deserialization errors
            }
            return new ObtainedModelInformation();
        }

        public string Serialize()
        {
            try
            {
                using (StringWriter writer = new StringWriter())
                {
                    serializer.Serialize(writer, this);
                    return writer.ToString();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Appends without checking for an existing name, so duplicates are kept;
        /// ServiceDetailsParser takes the first match.
        /// </summary>
        public void AddToConfig(string name, string value)
        {
            Config.Add(new ConfigPair(name, value));
        }

        public class ConfigPair
        {
            public string Name { get; set; }

            public string Value { get; set; }

            /// <summary>
            /// XmlSerializer needs this parameterless constructor to rebuild pairs during
            /// deserialization.
            /// </summary>
            public ConfigPair()
            {
            }

            public ConfigPair(string name, string value)
            {
                Name = name;
                Value = value;
            }
        }
    }
}
