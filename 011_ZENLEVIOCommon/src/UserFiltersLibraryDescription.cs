using System.IO;
using System.Xml;
using TallaRo.IO;

namespace ZENLEVIO.Common
{
    /// <summary>
    /// A user filter library a project uses: its build for 32-bit and for 64-bit processes, read
    /// from a &lt;UserFilters Path32="…" Path64="…"/&gt; entry with paths relative to the project's
    /// folder. A build not given has an empty path.
    /// </summary>
    public class UserFiltersLibraryDescription
    {
        public string Path32 { get; private set; }
        public string Path64 { get; private set; }

        public static UserFiltersLibraryDescription FromXmlNode(XmlNode node, SystemPath folder)
        {
            string Resolve(string attribute)
            {
                string value = node.Attributes?[attribute]?.Value;
                return string.IsNullOrWhiteSpace(value) ? string.Empty : Path.Combine(folder.ToString(Path.DirectorySeparatorChar), value.Trim());
            }

            return new UserFiltersLibraryDescription { Path32 = Resolve("Path32"), Path64 = Resolve("Path64") };
        }
    }
}
