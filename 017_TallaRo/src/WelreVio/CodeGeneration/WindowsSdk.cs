using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// An installed Windows SDK, found under "Windows Kits\10\bin\&lt;version&gt;" of Program Files; a null WindowsVersion means empty.
    /// </summary>
    public struct WindowsSdk : IEquatable<WindowsSdk>
    {
        [XmlIgnore]
        public Version WindowsVersion { get; private set; }

        [XmlAttribute("Path")]
        public string Path { get; set; }

        [XmlAttribute("Version")]
        public string VersionString
        {
            get => WindowsVersion?.ToString() ?? string.Empty;
            set => WindowsVersion = Version.TryParse(value, out var v) ? v : null;
        }

        [XmlIgnore]
        public bool IsEmpty => WindowsVersion == null;

        public static IEnumerable<WindowsSdk> AvailableSdks
        {
            get
            {
                var programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                var bin = System.IO.Path.Combine(string.IsNullOrEmpty(programFiles) ? "" : programFiles, "Windows Kits", "10", "bin");
                if (string.IsNullOrEmpty(programFiles) || !Directory.Exists(bin))
                    return Enumerable.Empty<WindowsSdk>();
                return Directory.GetDirectories(bin)
                    .Where(dir => Version.TryParse(System.IO.Path.GetFileName(dir), out _))
                    .Select(dir => new WindowsSdk { Path = dir, WindowsVersion = Version.Parse(System.IO.Path.GetFileName(dir)) })
                    .ToList();
            }
        }

        public string GetBinDirectory(PlatformTarget platform) => System.IO.Path.Combine(Path ?? string.Empty, platform == PlatformTarget.x86 ? "x86" : "x64");

        public bool Equals(WindowsSdk other) => Equals(WindowsVersion, other.WindowsVersion);

        public override bool Equals(object obj) => obj is WindowsSdk sdk && Equals(sdk);

        public override int GetHashCode() => WindowsVersion?.GetHashCode() ?? 0;

        public override string ToString() => IsEmpty ? "Empty" : $"Windows SDK {WindowsVersion}";
    }
}
