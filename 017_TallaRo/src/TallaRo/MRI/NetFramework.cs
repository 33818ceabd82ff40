/*
 * Represents a target .NET Framework version as a value type compared by its version string. A
 * static set caches the known versions. The XML attribute setter swaps in either a cached entry or
 * a new value. A null Version acts as the empty framework, which compares equal to itself and
 * sorts after every real version.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using WelreVio.CodeGeneration;

namespace TallaRo.MRI {
	public struct NetFramework : IEquatable<NetFramework>, IComparable<NetFramework> {
		
		static HashSet<NetFramework> _availableFrameworks { get; } = new HashSet<NetFramework>(
			from version in new string[] { "4.8.1", "4.8", "4.7.2", "4.7.1", "4.7", "4.6.2" }
			select new NetFramework(Version.Parse(version))
		);

		[XmlIgnore]
		public Version Version { get; }

		/// <summary>
		/// Version has no setter, so the setter assigns to this to replace the whole struct. A
		/// known version reuses the cached entry, and an unparsable string yields Empty.
		/// </summary>
		[XmlAttribute("Version")][EditorBrowsable(EditorBrowsableState.Never)]
		public string VersionString {
			get => Version?.ToString() ?? string.Empty;
			set {
				if (Version.TryParse(value, out Version version)) {
					if (_availableFrameworks.Any(framework => framework.Version == version))
						this = _availableFrameworks.First(framework => framework.Version == version);
					else
						this = new NetFramework(version);
				}
				else this = Empty;
			}
		}

		public NetFramework(Version version) { Version = version; }

		public static IEnumerable<NetFramework> AvailableFrameworks => _availableFrameworks;

		/// <summary>
		/// Single would throw if the cached set held no entry, or more than one entry, printing as
		/// "4.8".
		/// </summary>
		public static NetFramework V48
			=> _availableFrameworks.Single(f => f.VersionString == "4.8");

		public static NetFramework Empty { get; } = new NetFramework(null);

		public bool IsEmpty => Version == null;

		/// <summary>
		/// An empty framework prints as "", so two empty values are equal.
		/// </summary>
		public bool Equals(NetFramework other) => other.VersionString == VersionString;

		public override bool Equals(object obj) {
			if (obj is NetFramework framework) return Equals(framework);
			return false;
		}

		public override int GetHashCode() => VersionString.GetHashCode();

		public override string ToString() => VersionString;

		/// <summary>
		/// Empty values sort after all real versions. For example, sorting 4.8, Empty and 4.7 gives
		/// 4.7, 4.8, Empty.
		/// </summary>
		public int CompareTo(NetFramework other)
		{
			if (IsEmpty && other.IsEmpty) return 0;
			if (IsEmpty) return 1;
			if (other.IsEmpty) return -1;
			return Version.CompareTo(other.Version);
		}
	}
}
