using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Represents build information of a specific installed version of MSBuild.
    /// </summary>
    [DebuggerDisplay("{Version}")]
    [XmlRoot("MSBuild")]
    public struct MsBuildDetails : IEquatable<MsBuildDetails>, IComparable<MsBuildDetails>
    {
        /// <summary>
        /// Gets a list of all installed versions of MSBuild on the local machine.
        /// </summary>
        public static IEnumerable<MsBuildDetails> InstalledMSBuilds => installedMSBuilds.OrderBy(mb => mb);

        /// <summary>
        /// Entries are distinct by Version only, because Equals and GetHashCode ignore the path, so
        /// a later discovery with an already seen version is dropped by HashSet.Add.
        /// </summary>
        static readonly HashSet<MsBuildDetails> installedMSBuilds = new HashSet<MsBuildDetails>();

        /// <summary>
        /// Gets the newest version of MSBuild installed on the local machine.
        /// </summary>
        public static MsBuildDetails Newest => InstalledMSBuilds.OrderBy(mb => mb).LastOrDefault();

        /// <summary>
        /// Gets an empty MSBuild install.
        /// </summary>
        [XmlIgnore]
        public static MsBuildDetails Empty { get; }

        /// <summary>
        /// Gets the path to the MSBuild executable.</summary>
        [XmlAttribute("Path")]
        public string Path { get; }

        /// <summary>
        /// Not serialized directly; ProductVersion carries it as the "Version" attribute so the XML
        /// holds a plain string.
        /// </summary>
        [XmlIgnore]
        public Version Version { get; private set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlAttribute("Version")]
        public string ProductVersion
        {
            // A null Version serializes as "0.0" rather than an empty attribute.
            get => Version?.ToString() ?? "0.0";

            set
            {
                // On deserialization, a version matching an installed MSBuild replaces the whole
                // struct, so Path and VCTargetsVersions come from the local machine and not from
                // the XML.
                if (Version.TryParse(value, out var v))
                {
                    if (InstalledMSBuilds.Any(msb => msb.Version == v))
                    {
                        // Assigning to this is only allowed because this is a mutable struct
                        // setter; it copies every field of the installed entry.
                        this = InstalledMSBuilds.First(msb => msb.Version == v);
                    }
                    else
                    {
                        Version = v;
                    }
                }
                else
                {
                    // An unparsable attribute yields 0.0, which matches no real install; Path
                    // stays unset, so the instance reports IsEmpty.
                    Version = new Version(0, 0);
                }
            }
        }

        /// <summary>
        /// Gets a list of the versions of VCTargets this instance of MSBuild supports.
        /// </summary>
        [XmlIgnore]
        public List<Version> VCTargetsVersions { get; }

        /// <inheritdoc cref="Object.Equals(object)"/>
        public bool Equals(MsBuildDetails other) => Version?.Equals(other.Version) ?? other.IsEmpty;

        /// <inheritdoc cref="Object.Equals(object)"/>
        public override bool Equals(object obj)
        {
            if (obj is MsBuildDetails other)
            {
                return Equals(other);
            }

            return false;
        }

        /// <inheritdoc cref="Object.GetHashCode"/>
        public override int GetHashCode() => Version?.GetHashCode() ^ 53456834 ?? 0;

        /// <inheritdoc/>
        int IComparable<MsBuildDetails>.CompareTo(MsBuildDetails other)
        {
            // Equal instances sort together; an empty instance sorts after every non-empty one, so
            // Newest and LastOrDefault can return an empty entry if one is present.
            if (Equals(other))
            {
                return 0;
            }
            else if (IsEmpty)
            {
                return 1;
            }
            else if (other.IsEmpty)
            {
                return -1;
            }

            // Both sides are non-empty here, but Version may still be null when built from the
            // path-only constructor.
            if (Version != null)
            {
                return Version.CompareTo(other.Version);
            }
            else if (other.Version != null)
            {
                // Negated so the result is still from this instance's point of view.
                return -other.Version.CompareTo(this.Version);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets see if this instance is "empty", meaning it was not initialized with a valid MSBuild version.
        /// </summary>
        [XmlIgnore]
        public bool IsEmpty => string.IsNullOrEmpty(Path);

        /// <summary>
        /// Gets a value indicating whether this instance of MSBuild is fully installed in the local machine.
        /// </summary>
        [XmlIgnore]
        public bool IsInstalled => !IsEmpty && File.Exists(Path);

        /// <summary>
        /// Runs once per process, on first use of the type; results are not refreshed if tools are
        /// installed later.
        /// </summary>
        static MsBuildDetails()
        {
            // The registry subtree depends on OS bitness, taken from OSProperties.
            string MSBuildVersionsFullKey = $"{OSProperties.MicrosoftSoftwareSubtree}\\MSBuild\\ToolsVersions";
            RegistryKey msbuildVersionsKey = Registry.LocalMachine.OpenSubKey(MSBuildVersionsFullKey, RegistryKeyPermissionCheck.ReadSubTree);
            if (msbuildVersionsKey != null)
            {
                // Each subkey name under ToolsVersions is expected to be a version such as "14.0";
                // names that do not parse are skipped further down.
                foreach (var versionSubtree in msbuildVersionsKey.GetSubKeyNames().Select(versionName => msbuildVersionsKey.OpenSubKey(versionName)))
                {
                    if (versionSubtree.GetValue("MSBuildToolsPath") is string msbuildToolsPath && !string.IsNullOrEmpty(msbuildToolsPath) &&
                        Directory.Exists(msbuildToolsPath))
                    {
                        var msbuildPath = System.IO.Path.Combine(msbuildToolsPath, "MSBuild.exe");
                        // The version comes from the last segment of the key path, so a key ending
                        // in "\14.0" gives version 14.0.
                        if (File.Exists(msbuildPath) && Version.TryParse(System.IO.Path.GetFileName(versionSubtree.Name), out var msBuildVersion))
                        {
                            // The MSBuild version itself always counts as a supported VCTargets
                            // version.
                            var supportedVCTargetsVersions = new List<Version>() { msBuildVersion };
                            if (versionSubtree.GetValueNames().Any(name => name.Equals("vctargetspath", StringComparison.InvariantCultureIgnoreCase)))
                            {
                                // An unversioned VCTargetsPath value adds the MSBuild version a
                                // second time; Distinct when building the instance removes the
                                // duplicate.
                                supportedVCTargetsVersions.Add(msBuildVersion);
                            }
                            var vcTargetsPathRegex = new Regex("VCTargetsPath(?<version>[\\d\\.]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
                            foreach (var version in versionSubtree.GetValueNames().Where(name => name.StartsWith("vctargetspath", StringComparison.InvariantCultureIgnoreCase))
                                                                                  .Select(name => vcTargetsPathRegex.Match(name))
                                                                                  .Where(match => match.Success && match.Groups["version"].Success)
                                                                                  .Select(match => match.Groups["version"].Value))
                            {
                                // A suffix such as "11" is not a valid Version string, so it is
                                // retried as a major number, giving 11.0; "12.0" parses directly.
                                Version vcTargetsPathVersion = null;
                                if (!Version.TryParse(version, out vcTargetsPathVersion))
                                {
                                    if (int.TryParse(version, out var major))
                                    {
                                        vcTargetsPathVersion = new Version(major, 0);
                                    }
                                }
                                if (vcTargetsPathVersion != null && !supportedVCTargetsVersions.Any(vct => vct.Equals(vcTargetsPathVersion)))
                                {
                                    supportedVCTargetsVersions.Add(vcTargetsPathVersion);
                                }
                            }
                            installedMSBuilds.Add(new MsBuildDetails(msbuildPath, msBuildVersion, supportedVCTargetsVersions.Distinct()));
                        }
                    }
                }
            }
            // Installs from the setup metadata are found by searching each installation's MSBuild
            // folder for MSBuild.exe in any directory whose name ends with "Bin".
            var VsWhereMSBuildInstalls = VSWhere.Installations.Select(inst => System.IO.Path.Combine(inst.Path, "MSBuild"))
                                                              .Where(p => Directory.Exists(p))
                                                              .SelectMany(p => Directory.EnumerateFiles(p, "MSBuild.exe", SearchOption.AllDirectories))
                                                              .Where(path => System.IO.Path.GetDirectoryName(path).EndsWith("Bin"))
                                                              .Select(path => FileVersionInfo.GetVersionInfo(path))
                                                              .Where(v => v != null);
            foreach (var vsWhereInst in VsWhereMSBuildInstalls)
            {
                // These carry no VCTargets versions. A file version equal to one already found in
                // the registry is ignored by the set.
                installedMSBuilds.Add(new MsBuildDetails(vsWhereInst.FileName, new Version(vsWhereInst.FileVersion), new Version[0]));
            }
        }

        /// <summary>
        /// Initializes an <see cref="MsBuildDetails"/> instance from the given path to the MSBuild executable.
        /// </summary>
        /// <param name="path">Path to the MSBuild executable.</param>
        public MsBuildDetails(string path)
        {
            Path = path;
            Version = null;
            VCTargetsVersions = new List<Version>();
        }

        /// <summary>
        /// Initializes an <see cref="MsBuildDetails"/> instance from the given path to the MSBuild executable,
        /// with its <see cref="System.Version"/>.
        /// </summary>
        /// <param name="path">Path to the MSBuild executable.</param>
        /// <param name="version">This instance of MSBuild's version.</param>
        /// <param name="vcTargetsVersions">List of supported versions of VCTargets.</param>
        public MsBuildDetails(string path, Version version, IEnumerable<Version> vcTargetsVersions)
        {
            Path = path;
            Version = version;
            VCTargetsVersions = vcTargetsVersions.ToList();
        }

        /// <summary>
        /// Initializes an <see cref="MsBuildDetails"/> instance from the given path to the MSBuild executable,
        /// with its <see cref="System.Version"/>.
        /// </summary>
        /// <param name="path">Path to the MSBuild executable.</param>
        /// <param name="version">This instance of MSBuild's version.</param>
        /// <param name="vcTargetsVersions">List of supported versions of VCTargets.</param>
        public MsBuildDetails(string path, Version version, params Version[] vcTargetsVersions)
        {
            Path = path;
            Version = version;
            VCTargetsVersions = vcTargetsVersions.ToList();
        }

        private static int versionMatch(Version v1, Version v2) => (v1.Major == v2.Major ? 8 : 0) |
                                                                   (v1.Minor == v2.Minor ? 4 : 0) |
                                                                   (v1.Build == v2.Build ? 2 : 0) |
                                                                   (v1.Revision == v2.Revision ? 1 : 0);

        /// <summary>
        /// Tries to find an installed instance of MSBuild with the given version.
        /// </summary>
        /// <param name="version">MSBuild version to find.</param>
        /// <returns>An installed instance of MSBuild with the same version, or <see cref="MsBuildDetails.Empty"/> if not found.</returns>
        public static MsBuildDetails FromVersion(Version version, VersionRestriction versionRestriction = VersionRestriction.Build)
        {
            // Builds a mask of the parts that must match, from Major down to the requested
            // restriction. It relies on the enum values lining up with the bit positions used by
            // versionMatch.
            var mask = 0;
            for (var v = VersionRestriction.Major; v >= versionRestriction; v--)
            {
                mask |= 1 << (int)v;
            }
            // Candidates must match every masked part; the closest one, with the highest score, is
            // taken last. No candidate returns the default, which is Empty.
            return InstalledMSBuilds.Where(msb => (versionMatch(msb.Version, version) & mask) >= mask)
                                    .OrderBy(msb => versionMatch(msb.Version, version))
                                    .LastOrDefault();
        }

        /// <summary>
        /// Returns a string representing this MSBuild instance.
        /// </summary>
        public override string ToString() => $"MSBuild {Version?.ToString(2) ?? "[Unknown Version]"} ({Path})";
    }
}
