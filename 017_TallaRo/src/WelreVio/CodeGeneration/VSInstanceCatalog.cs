using System.Xml.Serialization;

namespace WelreVio.CodeGeneration
{
    public class VSInstanceCatalog
    {
        /// <summary>
        /// Gets the string indicating whether the catalog is a pre-release version or not.
        /// </summary>
        [XmlElement("productMilestoneIsPreRelease")]
        public string IsPreReleaseText { get; set; }

        /// <summary>
        /// Gets the pre-release version tag such as "Release", "Preview 1" or "Preview 2".
        /// </summary>
        [XmlElement("productMilestone")]
        public string ProductMilestone { get; set; }

        /// <summary>
        /// Gets whether this Visual Studio version is a pre-release version (such as a preview version) or not.
        /// </summary>
        [XmlIgnore]
        public bool IsPreRelease
        {
            get
            {
                // bool.TryParse already ignores case, so ToLower only guards against nothing; null
                // or unparsable text means not a pre-release.
                if (!bool.TryParse(IsPreReleaseText?.ToLower(), out var value))
                {
                    return false;
                }
                return value;
            }
        }
    }
}
