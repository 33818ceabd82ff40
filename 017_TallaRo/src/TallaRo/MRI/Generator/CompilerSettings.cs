/*
 * Holds the toolchain choice of Visual Studio, MSBuild, Windows SDK and target .NET Framework as
 * one XML-serializable value. LibraryGenerationSettings embeds it and compares it through the
 * static Equals. Default fills the tool entries from the lists their own types expose.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using WelreVio.CodeGeneration;

namespace TallaRo.MRI.Generator {
	[XmlRoot("Compiler")]
	public struct CompilerSettings : IEquatable<CompilerSettings> {

		[XmlElement("VisualStudio")] public VisualStudioDetails VisualStudio { get; set; }
		[XmlElement("MSBuild")]      public MsBuildDetails MsBuild { get; set; }
		[XmlElement("Sdk")]          public WindowsSdk Sdk { get; set; }
		[XmlElement("Framework")]    public NetFramework Framework { get; set; }

		/// <summary>
		/// Framework is not checked, so settings that hold only a target framework still count as
		/// empty.
		/// </summary>
		[XmlIgnore] public bool IsEmpty => MsBuild.IsEmpty && VisualStudio.IsEmpty && Sdk.IsEmpty;

		/// <summary>
		/// Built once, when the type initializes. LastOrDefault after an ascending OrderBy picks
		/// the highest version, or the type's default value when the list is empty.
		/// </summary>
		public static CompilerSettings Default { get; } = new CompilerSettings {

			VisualStudio = VisualStudioDetails.HighestVisualStudio,

			MsBuild = MsBuildDetails.InstalledMSBuilds
				.OrderBy(mb => mb.Version)
				.LastOrDefault(),

			Sdk = WindowsSdk.AvailableSdks
				.OrderBy(sdk => sdk.WindowsVersion)
				.LastOrDefault(),

			Framework = NetFramework.V48
		};

		
		public bool Equals(CompilerSettings other) {
			return 
				VisualStudio.Equals(other.VisualStudio) &&
				MsBuild.Equals(other.MsBuild) &&
				Sdk.Equals(other.Sdk) &&
				Framework.Equals(other.Framework);
		}

		public override bool Equals(object obj) {
			if (obj is CompilerSettings settings) return this.Equals(settings);
			return false;
		}

		public static bool Equals(CompilerSettings s1, CompilerSettings s2) => s1.Equals(s2);

		/// <summary>
		/// Hashing only MsBuild still agrees with Equals, because equal settings always have an
		/// equal MsBuild.
		/// </summary>
		public override int GetHashCode() => MsBuild.GetHashCode();
		
		public override string ToString() => nameof(CompilerSettings);

		public CompilerSettings(CompilerSettings prototype)
		{
			VisualStudio = prototype.VisualStudio;
			MsBuild = prototype.MsBuild;
			Sdk = prototype.Sdk;
			Framework = prototype.Framework;
		}
	}
}
