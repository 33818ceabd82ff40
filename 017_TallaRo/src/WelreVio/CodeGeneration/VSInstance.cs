using System;
using Microsoft.VisualStudio;
using System.Linq;
using System.Xml.Serialization;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Represents a Visual Studio instance read from the VSWhere metadata XML file.
    /// </summary>
    [XmlRoot("instance")]
    public class VSInstance
    {
        /// <summary>
        /// Globally-unique identifier for the Visual Studio instance.
        /// </summary>
        [XmlElement("instanceId")]
        public string InstanceId { get; set; }

        /// <summary>
        /// Date on which the instance was installed.
        /// </summary>
        [XmlElement("installDate")]
        public DateTime InstallDate { get; set; }

        /// <summary>
        /// Gets the internal name associated with the installation.
        /// </summary>
        [XmlElement("installationName")]
        public string InstallationName { get; set; }

        /// <summary>
        /// Gets the path where the installation is located.
        /// </summary>
        [XmlElement("installationPath")]
        public string Path { get; set; }

        /// <summary>
        /// Gets the path to this Visual Studio instance's product IDE executable.
        /// </summary>
        [XmlElement("productPath")]
        public string ProductPath { get; set; }

        /// <summary>
        /// Gets the version of the of the product installed in this instance.
        /// </summary>
        [XmlElement("installationVersion")]
        public string InstallationVersion { get; set; }

        /// <summary>
        /// Gets the user-friendly name of the installation.
        /// </summary>
        [XmlElement("displayName")]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets the description of the product installed in this instance.
        /// </summary>
        [XmlElement("description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets the unique identifier of the product installed in this instance.
        /// </summary>
        [XmlElement("productId")]
        public string ProductId { get; set; }

        /// <summary>
        /// Gets the pre-release catalog for this Visual Studio installation.
        /// </summary>
        [XmlElement("catalog")]
        public VSInstanceCatalog Catalog { get; set; }

        /// <summary>
        /// Gets the product matching the <see cref="ProductId"/> of this Visual Studio instance.
        /// </summary>
        [XmlIgnore]
        public Product Product => ((Product[])Enum.GetValues(typeof(Product))).FirstOrDefault(product => string.Equals($"{typeof(Product).FullName}.{product}", ProductId));

        /// <summary>
        /// Gets the <see cref="Version"/> instance matching the <see cref="InstallationVersion"/> of this Visual Studio instance.
        /// </summary>
        [XmlIgnore]
        public Version Version => Version.Parse(InstallationVersion);
    }
}
