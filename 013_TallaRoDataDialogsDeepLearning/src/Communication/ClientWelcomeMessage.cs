/*
 * Defines the XML form of the server's welcome message: version numbers, revision, driver, mode,
 * and the list of GPUs found. Devices holds every device, GPUs and CPUs alike. The serializer
 * reaches it only through the Gpus array, so GPUs alone travel in the XML.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    [XmlRoot("Gpu")]
    public class Gpu : IDevice
    {
        [XmlElement("Name")]
        public string Name { get; set; }
        [XmlElement("ComputeCapability")]
        public string ComputeCapability { get; set; }
        [XmlElement("MemoryTotal")]
        public long? MemoryTotal { get; set; }
        [XmlElement("MemoryFree")]
        public long? MemoryFree { get; set; }
        [XmlElement("MemoryUsed")]
        public long? MemoryUsed { get; set; }
        [XmlElement("PciBusId")]
        public long? PciBusId { get; set; }
        /// <summary>
        /// There is no attribute here, yet the serializer still writes and reads this as an Id
        /// element, because it takes every public read-write property.
        /// </summary>
        public int Id { get; set; }
    }

    // Nie jest serializowane
    public class Cpu : IDevice
    {
        public string Name { get; set; }
        public int Id { get; set; }
    }

    public class WelcomeMessage
    {
        public int? Minor { get; set; }
        public int? Major { get; set; }
        public int? BranchMajor { get; set; }
        public int? BranchMinor { get; set; }
        public string Revision { get; set; }
        [XmlElement("UsedGPUIndex")]
        public string UsedGpuIndex { get; set; }
        [XmlElement("GPUDriver")]
        public string GpuDriver { get; set; }
        [XmlIgnore]
        public List<IDevice> Devices { get; set; } = new List<IDevice>();
        // The serializer takes no interface-typed list, so the GPUs of Devices are written and read
        // through this array.
        [XmlArray("GPUS")]
        [XmlArrayItem("Gpu")]
        public Gpu[] Gpus
        {
            // Filters by type, so any Cpu in Devices is left out of what gets written.
            get => Devices.OfType<Gpu>().ToArray();
            // Appends to Devices rather than replacing it, so devices added before deserialization
            // are kept next to the GPUs read from the XML.
            set => Devices.AddRange(value);
        }
        public string Mode { get; set; }
        public string Beta { get; set; }
    }
}
