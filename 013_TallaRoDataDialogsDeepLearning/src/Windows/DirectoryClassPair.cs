/*
 * Holds a directory path together with a class name, both given to the constructor and settable
 * afterwards.
 */
using System.Diagnostics;
using System.IO;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows {
	[DebuggerDisplay("{ClassName} {ClassName}")]
	public class DirectoryClassPair {
		public DirectoryClassPair(string path, string className) {
			Path = path;
			ClassName = className;
		}

		public string Path { get; set; }

		public string ClassName { get; set; }
	}
}
