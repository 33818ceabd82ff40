/*
 * Describes a stored model and reads and writes that description as XML. Only GUID, Name, Version,
 * SaveDate and Results are written; the other properties are XmlIgnore, so they come back at their
 * defaults after loading and must be filled in by the caller.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    [DebuggerDisplay("Model {Name}: {IsCurrent}")]
    public class ModelDescription
    {
        public Guid GUID { get; set; }
        public string Name { get; set; }
        public int Version { get; set; }
        public DateTime SaveDate { get; set; }

        /// <summary>
        /// Not written to XML, so a loaded description always has IsCurrent false until a caller
        /// sets it.
        /// </summary>
        [XmlIgnore]
        public bool IsCurrent { get; set; }

        /// <summary>
        /// Hidden from property grids but still serialized, unlike the XmlIgnore members.
        /// </summary>
        [Browsable(false)]
        public TrainingResultsBase Results { get; set; }

        [XmlIgnore]
        public string TrainingParameters { get; set; }

        [XmlIgnore]
        public string PluginConfig { get; set; }

        [XmlIgnore]
        public bool ModelExists { get; set; }

        [XmlIgnore]
        public bool ConfigExists { get; set; }

        [XmlIgnore]
        public bool AnswerExists { get; set; }

        [XmlIgnore]
        public string ModelPath { get; set; }

        [XmlIgnore]
        public long Size { get; set; }

        [XmlIgnore]
        public bool IsService1Model { get; set; }

        /// <summary>
        /// Created once and reused by both methods.
        /// </summary>
        static readonly XmlSerializer serializer = new XmlSerializer(typeof(ModelDescription), new XmlAttributeOverrides());

        public static ModelDescription DeserializeFromFile(string path)
        {
            // Reads the whole file into memory and parses it with DTDs ignored and no resolver, so
            // external entities are not fetched.
            using (var reader = new StringReader(File.ReadAllText(path)))
            using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                return (ModelDescription)serializer.Deserialize(xmlReader);
            }
        }

        public void SerializeToFile(string path)
        {
            // FileMode.Create overwrites an existing file.
            using (FileStream f = new FileStream(path, FileMode.Create))
            {
                serializer.Serialize(f, this);
            }
        }
    }
}
