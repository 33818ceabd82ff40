/*
 * Describes how a macro runner library is generated: output DLL path, namespace, class, macro
 * filters, user types, application name, signing key and compiler settings. Most fields map to XML
 * elements. The two generation flags and AVProjPath are marked XmlIgnore and are not written.
 * DefaultSettings is the reference value that IsDefault compares against through the value-based
 * Equals.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace TallaRo.MRI.Generator {
	[XmlRoot("MacroRunnerLibSettings")]
	public struct LibraryGenerationSettings {

		/// <summary>
		/// Uses the typed Equals, so fields that Equals skips, such as LinkTallaRoProjectFiles and
		/// AVProjPath, do not affect the result.
		/// </summary>
		[XmlIgnore]
		public bool IsDefault => Equals(DefaultSettings);

		/// <summary>
		/// SigningKeyPath, AVProjPath and the boolean flags are not checked here. A value with only
		/// a signing key set still counts as empty.
		/// </summary>
		[XmlIgnore]
		public bool IsEmpty =>
			DllPath == null
			&& Namespace == null
			&& Class == null
			&& Macrofilters == null
			&& UserTypes == null
			&& ApplicationName == null
			&& Compiler.IsEmpty;

		[XmlElement("DllPath")] public string DllPath { get; set; }
		[XmlElement("Namespace")] public string Namespace { get; set; }
		[XmlElement("Class")] public string Class { get; set; }

		[XmlArray("Macrofilters"), XmlArrayItem("Macro")] public string[] Macrofilters { get; set; }
		[XmlArray("UserTypes"), XmlArrayItem("Type")] public string[] UserTypes { get; set; }

		/// <summary>
		/// DefaultValue does not set the property. Because these flags are XmlIgnore, a
		/// deserialized instance leaves them at false unless code assigns them.
		/// </summary>
		[XmlIgnore][DefaultValue(true)] public bool IsGenerateSolutionEnabled { get; set; }
		[XmlIgnore][DefaultValue(true)] public bool LinkTallaRoProjectFiles { get; set; }

		[XmlElement("ApplicationName")] public string ApplicationName { get; set; }

		[XmlElement("SigningKeyPath")]
		[DefaultValue(null)]
		public string SigningKeyPath { get; set; }

		[XmlIgnore]
		public string AVProjPath { get; set; }

		[XmlElement("Compiler")]
		public CompilerSettings Compiler { get; set; }

		public static bool operator==(LibraryGenerationSettings s1, LibraryGenerationSettings s2) => s1.Equals(s2);
		public static bool operator!=(LibraryGenerationSettings s1, LibraryGenerationSettings s2) => !s1.Equals(s2);

		/// <summary>
		/// Combines the parts with XOR, and each null reference contributes 1 instead of a hash.
		/// </summary>
		public override int GetHashCode() => base.GetHashCode() ^
		                                     (DllPath == null ? 1 : DllPath.GetHashCode()) ^
		                                     (Namespace == null ? 1 : Namespace.GetHashCode()) ^
		                                     (Class == null ? 1 : Class.GetHashCode()) ^
		                                     (UserTypes?.GetHashCode() ?? 1) ^
		                                     (Macrofilters?.GetHashCode() ?? 1) ^
		                                     (ApplicationName == null ? 1 : ApplicationName.GetHashCode()) ^
		                                     IsGenerateSolutionEnabled.GetHashCode() ^
		                                     (SigningKeyPath?.GetHashCode() ?? 1);

		/// <summary>
		/// The arrays are compared element by element with SequenceEqual. A null array equals only
		/// another null array, so null and an empty array differ. LinkTallaRoProjectFiles and
		/// AVProjPath are not compared.
		/// </summary>
		public bool Equals(LibraryGenerationSettings other) =>
			DllPath == other.DllPath &&
			Namespace == other.Namespace &&
			Class == other.Class &&
			(UserTypes == null && other.UserTypes == null || other.UserTypes != null && UserTypes?.SequenceEqual(other.UserTypes) == true) &&
			(Macrofilters == null && other.Macrofilters == null || other.Macrofilters != null && Macrofilters?.SequenceEqual(other.Macrofilters) == true) &&
			IsGenerateSolutionEnabled == other.IsGenerateSolutionEnabled &&
			SigningKeyPath == other.SigningKeyPath &&
			ApplicationName == other.ApplicationName &&
			CompilerSettings.Equals(Compiler, other.Compiler);

		public override bool Equals(object obj) {
			if (obj is LibraryGenerationSettings settings) return Equals(settings);
			return false;
		}

		/// <summary>
		/// Namespace and the two flags are the only non-null, non-false presets. Compiler takes
		/// CompilerSettings.Default as it was when that type initialized.
		/// </summary>
		public static LibraryGenerationSettings DefaultSettings { get; } = new LibraryGenerationSettings {
			DllPath = default(string),
			Namespace = "PribeTec",
			Class = default(string),
			Macrofilters = default(string[]),
			UserTypes = default(string[]),
			ApplicationName = default(string),
			IsGenerateSolutionEnabled = true,
			LinkTallaRoProjectFiles = true,
			Compiler = CompilerSettings.Default
	};
	}
}
