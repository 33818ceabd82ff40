using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace WelreVio.ProjectSettings
{
	/// <summary>
	/// A project file (.avproj): its version, edition and the files it lists (program, modules, user filter libraries, HMI, data).
	/// </summary>
	public class AVSProject
	{
		public enum ProjectFileType { Program, Module, UserFilter, HMI, Data }

		private readonly List<KeyValuePair<ProjectFileType, string>> files = new List<KeyValuePair<ProjectFileType, string>>();

		public string Version { get; private set; }

		/// <summary>
		/// The edition (product) the project was made with; empty where the file does not say.
		/// </summary>
		public string Edition { get; private set; }

		public string Program => GetFiles(ProjectFileType.Program).FirstOrDefault();

		public static AVSProject FromXml(string projectPath)
		{
			var document = new XmlDocument();
			document.Load(projectPath);
			var root = document.DocumentElement;
			var project = new AVSProject
			{
				Version = root.GetAttribute("Version"),
				Edition = root.GetAttribute("Product")
			};
			foreach (XmlNode node in root.SelectNodes("Files/*"))
			{
				var element = (XmlElement)node;
				switch (element.Name)
				{
					case "Program": project.Add(ProjectFileType.Program, element.GetAttribute("Path")); break;
					case "Lib": project.Add(ProjectFileType.Module, element.GetAttribute("Path")); break;
					case "HMI": project.Add(ProjectFileType.HMI, element.GetAttribute("Path")); break;
					case "UserFilters":
						project.Add(ProjectFileType.UserFilter, element.GetAttribute(System.IntPtr.Size == 8 ? "Path64" : "Path32"));
						break;
					default: project.Add(ProjectFileType.Data, element.GetAttribute("Path")); break;
				}
			}
			return project;
		}

		private void Add(ProjectFileType type, string path)
		{
			if (!string.IsNullOrWhiteSpace(path))
				files.Add(new KeyValuePair<ProjectFileType, string>(type, path.Trim()));
		}

		/// <summary>
		/// The paths (relative to the project folder) of the listed files of one kind.
		/// </summary>
		public IEnumerable<string> GetFiles(ProjectFileType type) => files.Where(f => f.Key == type).Select(f => f.Value);

		/// <summary>
		/// The paths of the program, its modules, user filter libraries and HMI.
		/// </summary>
		public IEnumerable<string> GetFiles() => files.Where(f => f.Key != ProjectFileType.Data).Select(f => f.Value);

		public IEnumerable<string> GetDataFiles() => GetFiles(ProjectFileType.Data);
	}
}
