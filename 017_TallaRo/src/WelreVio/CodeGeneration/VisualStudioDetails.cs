using Microsoft.VisualStudio;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Represents a specific installed version of the Visual Studio IDE.
    /// </summary>
    [DebuggerDisplay("{ToString(),nq}")]
    [XmlRoot("VisualStudio")]
    public struct VisualStudioDetails : IEquatable<VisualStudioDetails>, IComparable<VisualStudioDetails>
    {
        /// <summary>
        /// Membership is decided by Equals, so executable path, version and product together count
        /// as one install.
        /// </summary>
        private static readonly HashSet<VisualStudioDetails> installedStudios;

        /// <summary>
        /// Gets a list of all VisualStudio instances currently installed on the local machine.
        /// </summary>
        public static IEnumerable<VisualStudioDetails> InstalledVisualStudios => installedStudios.OrderBy(vs => vs);

        /// <summary>
        /// Gets the greatest <see cref="System.Version"/> Visual Studio install in the local machine.
        /// </summary>
        public static VisualStudioDetails HighestVisualStudio => InstalledVisualStudios.LastOrDefault();

        /// <summary>
        /// Represents an empty <see cref="VisualStudioDetails"/> instance, meaning the given Visual Studio version
        /// is not currently installed on the local machine.
        /// </summary>
        public static VisualStudioDetails Empty { get; }

        /// <summary>
        /// Enumerates once when the type is first used; registry entries come before setup-metadata
        /// entries, and duplicates are dropped by the set.
        /// </summary>
        static VisualStudioDetails()
        {
            installedStudios = new HashSet<VisualStudioDetails>();
            foreach (var vs in EnumerateInstalledVisualStudios())
            {
                installedStudios.Add(vs);
            }
        }

        /// <summary>
        /// Gets a <see cref="System.Version"/> instance representing this Visual Studio version.
        /// </summary>
        [XmlIgnore]
        public Version Version { get; set; }

        [XmlAttribute("Version")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ProductVersion
        {
            get => Version?.ToString() ?? "0.0";
            set
            {
                // A matching installed version replaces the whole struct, so paths, product and
                // MSBuild come from the local machine.
                if (Version.TryParse(value, out var v))
                {
                    if (InstalledVisualStudios.Any(vs => vs.Version == v))
                    {
                        this = InstalledVisualStudios.First(vs => vs.Version == v);
                    }
                    else
                    {
                        Version = v;
                    }
                }
                else
                {
                    // An unparsable value falls back to 15.0, unlike MsBuildDetails, which uses
                    // 0.0.
                    Version = new Version(15, 0);
                }
            }
        }

        /// <summary>
        /// Gets the name of this specific Visual Studio version's IDE directory environment variable.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(null)]
        public string EnvironmentVariable { get; set; }

        /// <summary>
        /// Gets the full path of this version's IDE executable.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(null)]
        public string ExecutablePath { get; set; }

        /// <summary>
        /// Gets the path of this version's installation directory.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(null)]
        public string InstallationPath { get; set; }

        /// <summary>
        /// Gets the product this instance represents (for example, <see cref="Product.Community"/> or <see cref="Product.Enterprise"/>).
        /// </summary>
        [XmlIgnore]
        public Product Product { get; set; }

        /// <summary>
        /// Gets a description of this Visual Studio install.
        /// </summary>
        [XmlIgnore]
        public string Name { get; set; }

        /// <summary>
        /// Gets the service pack version of this Visual Studio installation.
        /// </summary>
        [XmlIgnore]
        public int ServicePack { get; private set; }

        /// <summary>
        /// Gets a description of the solution version that matches the Visual Studio version represented by the current
        /// instance.
        /// </summary>
        public string SolutionFormatVersion
        {
            get
            {
                // Year is null for empty or unknown versions, and that hits the default 15.00;
                // 2016 and 2018 are never produced by Year.
                switch (Year)
                {
                    case 2015: return "14.00";
                    case 2016:
                    case 2017:
                    case 2018: return "15.00";
                    case 2019: return "16.00";
                    case 2022: return "17.00";
                    default:
                        return "15.00";
                }
            }
        }

        /// <summary>
        /// Gets a description of the Visual Studio version that matches the Visual Studio version represented by the current
        /// instance.
        /// </summary>
        public string SolutionVisualStudioVersion
        {
            get
            {
                switch (Year)
                {
                    case 2015: return "14";
                    case 2016:
                    case 2017:
                    case 2018: return "15";
                    case 2019: return "16";
                    case 2022: return "17";
                    default:
                        return "15";
                }
            }
        }

        /// <summary>
        /// Gets the Target Framework version that targets the greatest .NET version supported by this Visual Studio version.
        /// </summary>
        public string DefaultTargetFrameworkVersion
        {
            get
            {
                // Years not listed, including null, get the newest value, 4.8.
                switch (Year)
                {
                    case 2015: return "4.6";
                    case 2017: return "4.6.2";
                    case 2019: return "4.7";
                    default:
                        return "4.8";
                }
            }
        }

        /// <summary>
        /// Gets the value of the PlatformToolset project element for this Visual Studio version.
        /// </summary>
        public string DefaultPlatformToolset
        {
            get
            {
                // This throws when Version is null, so it must not be called on an empty instance.
                switch (Version.Major)
                {
                    case 14: return "v140";
                    case 16: return "v142";
                    case 17: return "v143";
                    default:
                        return "v141";
                }
            }
        }

        /// <summary>
        /// Gets the release year for this Visual Studio version (for example, 2017 for the default VS2017).
        /// </summary>
        public int? Year
        {
            get
            {
                if (IsEmpty)
                {
                    return null;
                }

                // Any major version outside 14 to 17 has no year, so the format properties fall
                // back to their defaults.
                switch (Version.Major)
                {
                    case 14: return 2015;
                    case 15: return 2017;
                    case 16: return 2019;
                    case 17: return 2022;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Gets details about the version of MSBuild this Visual Studio instance uses.
        /// </summary>
        [XmlIgnore]
        public MsBuildDetails MsBuild { get; private set; }

        /// <summary>
        /// Gets whether this instance is "empty", meaning its values were not filled in correctly with a valid Visual Studio installation.
        /// </summary>
        public bool IsEmpty => Version == null || Product == Product.Unknown;

        /// <summary>
        /// Gets the <see cref="Version"/> for the given Visual Studio release year.
        /// </summary>
        /// <param name="studioEditionYear">Year of the release of a Visual Studio edition.</param>
        public static Version GetStudioMajorVersion(int studioEditionYear)
        {
            switch (studioEditionYear)
            {
                case 2015: return new Version(14, 0);
                case 2017: return new Version(15, 0);
                case 2019: return new Version(16, 0);
                case 2022: return new Version(17, 0);
                default:
                    return null;
            }
        }

        private static bool CheckVisualStudioInstalled(RegistryKey visualStudioKey, out int servicePack)
        {
            if (visualStudioKey == null)
            {
                servicePack = 0;
                return false;
            }

            // A missing value yields the boxed default 0; a value stored as anything other than a
            // DWORD makes the cast throw.
            servicePack = (int)visualStudioKey.GetValue("SP", 0);
            return (int)visualStudioKey.GetValue("Install", 0) == 1;
        }

        private static IEnumerable<VisualStudioDetails> EnumerateInstalledVisualStudios()
        {
            var editionsMap = new Dictionary<string, Product>
            {
                { "enterprise", Product.Enterprise },
                { "professional", Product.Professional },
                { "community", Product.Community },
            };

            // Same choice as OSProperties.MicrosoftSoftwareSubtree, repeated inline.
            var vsSoftwareTree = OSProperties.Is64BitOperatingSystem() ? @"SOFTWARE\Wow6432Node\Microsoft" : @"SOFTWARE\Microsoft";
            var visualStudioSubtree = Registry.LocalMachine.OpenSubKey($@"{vsSoftwareTree}\DevDiv\VS\Servicing", RegistryKeyPermissionCheck.ReadSubTree);
            if (visualStudioSubtree != null)
            {
                var vsVersionSubtrees = visualStudioSubtree
                                             .GetSubKeyNames()
                                             .Select(versionName => visualStudioSubtree.OpenSubKey(versionName));

                foreach (var versionSubtree in vsVersionSubtrees)
                {
                    foreach (var edition in editionsMap)
                    {
                        // Editions are tried in dictionary order, and the first installed one wins
                        // for each version key.
                        if (IsVisualStudioInstalled(versionSubtree, edition.Key, edition.Value, out var visualStudio))
                        {
                            yield return visualStudio;
                            // Only one edition is reported per version key.
                            break;
                        }
                    }
                }
            }

            IEnumerable<string> expressEditions = new List<string> { "WDExpress", "VSWinExpress" };
            foreach (var expressEdition in expressEditions)
            {
                var expressSubtree = Registry.LocalMachine.OpenSubKey($@"{vsSoftwareTree}\DevDiv\{expressEdition}\Servicing", RegistryKeyPermissionCheck.ReadSubTree);
                if (expressSubtree != null)
                {
                    var vsVersionSubtrees = expressSubtree
                                                 .GetSubKeyNames()
                                                 .Select(versionName => expressSubtree.OpenSubKey(versionName));
                    foreach (var versionSubtree in vsVersionSubtrees)
                    {
                        if (IsVisualStudioInstalled(versionSubtree, "coremsi", Product.WDExpress, out var visualStudio))
                        {
                            yield return visualStudio;
                        }
                    }
                }
            }

            foreach (var installation in VSWhere.Installations)
            {
                if (File.Exists(installation.ProductPath))
                {
                    var studio = new VisualStudioDetails
                    {
                        Product = installation.Product,
                        ExecutablePath = installation.ProductPath,
                        InstallationPath = installation.Path,
                        Version = installation.Version,
                        Name = installation.DisplayName,
                        MsBuild = MsBuildDetails.InstalledMSBuilds.FirstOrDefault(msb => msb.Path.StartsWith(installation.Path))
                    };
                    // A milestone is appended only for pre-release catalogs that have a non-empty
                    // milestone; otherwise the display name is kept.
                    if (installation.Catalog is { IsPreRelease: true, ProductMilestone: { } } && !string.IsNullOrEmpty(installation.Catalog.ProductMilestone))
                    {
                        studio.Name += " " + installation.Catalog.ProductMilestone;
                    }

                    yield return studio;
                }
            }
        }

        private static bool IsVisualStudioInstalled(RegistryKey versionKey, string editionName, Product edition,
                                                    out VisualStudioDetails visualStudio)
        {
            // Empty is the default struct, so on failure the out value has a null Version and
            // IsEmpty is true.
            visualStudio = Empty;

            var editionKey = versionKey.OpenSubKey(editionName);
            if (CheckVisualStudioInstalled(editionKey, out var servicePack))
            {
                if (Version.TryParse(System.IO.Path.GetFileName(versionKey.Name), out var version))
                {
                    // For version 14.0 this gives VS140COMNTOOLS; the IDE folder is resolved
                    // relative to that folder.
                    var environmentVariable = $"VS{version.Major}0COMNTOOLS";
                    var executablePath = (from name in new string[] { "devenv.exe", "vcexpress.exe", "wdexpress.exe" }
                                          let toolsPath = Environment.GetEnvironmentVariable(environmentVariable)
                                          where toolsPath != null
                                          let path = System.IO.Path.Combine(toolsPath,
                                                                            "..",
                                                                            "IDE",
                                                                            name)
                                          where File.Exists(path)
                                          select path).FirstOrDefault();

                    // Only majors above 11 look up MSBuild by matching major; no match yields the
                    // default, empty entry.
                    var msbuild = version.Major > 11
                                    ? MsBuildDetails.InstalledMSBuilds.FirstOrDefault(msb => msb.Version.Major == version.Major)
                                    : MsBuildDetails.Empty;

                    // An edition flagged as installed but with no IDE executable on disk is not
                    // reported.
                    if (!string.IsNullOrEmpty(executablePath))
                    {
                        visualStudio = new VisualStudioDetails
                        {
                            Version = version,
                            Product = edition,
                            ServicePack = servicePack,
                            EnvironmentVariable = environmentVariable,
                            ExecutablePath = executablePath,
                            InstallationPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(executablePath, "..", "..", "..")),
                            MsBuild = msbuild
                        };

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Tries to find a Visual Studio installation with the given major version.
        /// </summary>
        /// <param name="majorVersion">Major number of the Visual Studio version to find.</param>
        /// <param name="studio">The Visual Studio instance, or <see cref="VisualStudioDetails.Empty"/> if not found.</param>
        /// <returns>True if the instance was found on this machine, otherwise false.</returns>
        public static bool FromMajorVersion(int majorVersion, out VisualStudioDetails studio)
        {
            // Entries with a null Version would throw here; registry and setup-metadata entries
            // always carry a version.
            studio = installedStudios.FirstOrDefault(vs => vs.Version.Major == majorVersion);
            return !studio.IsEmpty;
        }

        /// <summary>
        /// Tries to find a Visual Studio installation with the given release year.
        /// </summary>
        /// <param name="year">Release year of the Visual Studio version to find, for example 2017 for VS2017.</param>
        /// <param name="studio">The Visual Studio instance, or <see cref="VisualStudioDetails.Empty"/> if not found.</param>
        /// <returns>True if the instance was found on this machine, otherwise false.</returns>
        public static bool FromYear(int year, out VisualStudioDetails studio)
        {
            studio = installedStudios.FirstOrDefault(vs => vs.Year == year);
            return !studio.IsEmpty;
        }

        /// <summary>
        /// Tries to find a Visual Studio installation with the given <see cref="Version"/> instance.
        /// </summary>
        /// <param name="version">Version instance representing the Visual Studio version to find.</param>
        /// <param name="studio">The Visual Studio instance, or <see cref="VisualStudioDetails.Empty"/> if not found.</param>
        /// <returns>True if the instance was found on this machine, otherwise false.</returns>
        public static bool FromVersion(Version version, out VisualStudioDetails studio)
        {
            studio = installedStudios.FirstOrDefault(vs => vs.Version.Equals(version));
            return !studio.IsEmpty;
        }

        /// <summary>
        /// Tries to find a Visual Studio installation with the given version string or release year.
        /// </summary>
        /// <param name="versionDescription">Version number of a Visual Studio version to find</param>
        /// <param name="studio">The Visual Studio instance, or <see cref="VisualStudioDetails.Empty"/> if not found.</param>
        /// <returns>True if the instance was found on this machine, otherwise false.</returns>
        public static bool FromString(string versionDescription, out VisualStudioDetails studio)
        {
            // Dotted strings such as "16.0" are tried as versions first; a plain integer such as
            // "2019" does not parse as a Version and falls through to the year lookup.
            if (Version.TryParse(versionDescription, out var version))
            {
                return FromVersion(version, out studio);
            }
            else if (int.TryParse(versionDescription, out var year))
            {
                return FromYear(year, out studio);
            }

            studio = Empty;
            return false;
        }

        /// <summary>
        /// Launches a new instance of the Visual Studio IDE with the given soluion loaded.
        /// </summary>
        /// <param name="solutionPath">Path to a solution that should be loaded in the new VS instance.</param>
        public void Start(string solutionPath = null)
        {
            if (string.IsNullOrEmpty(ExecutablePath))
            {
                throw new InvalidOperationException($"Cannot start Visual Studio process with details '{this}'");
            }

            ProcessStartInfo processStart = new ProcessStartInfo
            {
                FileName = ExecutablePath
            };
            // A solution path that does not exist is silently ignored, and the IDE starts with no
            // solution.
            if (!string.IsNullOrEmpty(solutionPath) && File.Exists(solutionPath))
            {
                processStart.Arguments = $"\"{solutionPath}\"";
                processStart.WorkingDirectory = System.IO.Path.GetDirectoryName(solutionPath);
            }
            processStart.UseShellExecute = true;

            Process.Start(processStart);
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            if (IsEmpty)
            {
                return "Empty";
            }
            else if (string.IsNullOrEmpty(Name))
            {
                var b = new StringBuilder();
                switch (Product)
                {
                    case Product.VisualStudio: b.Append("Visual Studio "); break;
                    case Product.BuildTools: b.Append("Build Tools "); break;
                    default:
                        b.Append($"Visual Studio {Product} ");
                        break;
                }
                b.Append($"{Year} ({Version.ToString(2)})");
                return b.ToString();
            }
            else
            {
                return Name;
            }
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            if (obj is VisualStudioDetails)
            {
                return Equals(this, (VisualStudioDetails)obj);
            }
            return false;
        }

        /// <inheritdoc/>
        public bool Equals(VisualStudioDetails other) => string.Equals(ExecutablePath, other.ExecutablePath) &&
                                                         (Version?.Equals(other.Version) ?? other.Version == null) &&
                                                         Product == other.Product;

        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <param name="lhs">First <see cref="VisualStudioDetails"/> to compare.</param>
        /// <param name="rhs">Second <see cref="VisualStudioDetails"/> to compare.</param>
        /// <returns>True if <paramref name="lhs"/> equals <paramref name="rhs"/>, otherwise false.</returns>
        public static bool Equals(VisualStudioDetails lhs, VisualStudioDetails rhs) => lhs.Equals(rhs);

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            if (!IsEmpty)
            {
                // Empty instances all hash to 0, which agrees with Equals, since empty instances
                // share a null path, a null version and the Unknown product.
                return 42357342 ^ Product.GetHashCode() ^ Version.GetHashCode();
            }
            return 0;
        }

        int IComparable<VisualStudioDetails>.CompareTo(VisualStudioDetails other)
        {
            if (Equals(other))
            {
                return 0;
            }
            // Throws when this Version is null; on a version tie, ordering goes by the product
            // enum value.
            if (Version.Equals(other.Version))
            {
                return this.Product.CompareTo(other.Product);
            }
            return this.Version.CompareTo(other.Version);
        }

        /// <summary>
        /// Determines if the given rvalue <paramref name="rhs"/> is equal to the value <paramref name="lhs"/>.
        /// </summary>
        /// <param name="lhs">First value to compare.</param>
        /// <param name="rhs">Second value to compare.</param>
        /// <returns>True if <paramref name="lhs"/> equals <paramref name="rhs"/>, otherwise false.</returns>
        public static bool operator ==(VisualStudioDetails lhs, VisualStudioDetails rhs) => Equals(lhs, rhs);

        /// <summary>
        /// Determines if the given rvalue <paramref name="rhs"/> is not equal to the value <paramref name="lhs"/>.
        /// </summary>
        /// <param name="lhs">First value to compare.</param>
        /// <param name="rhs">Second value to compare.</param>
        /// <returns>True if <paramref name="lhs"/> does not equal <paramref name="rhs"/>, otherwise false.</returns>
        public static bool operator !=(VisualStudioDetails lhs, VisualStudioDetails rhs) => !Equals(lhs, rhs);
    }
}
