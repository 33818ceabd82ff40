using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using HMI.Data;

namespace HMI
{
	/// <summary>
	/// Loads the libraries of custom HMI controls by file name from the source folders, and
	/// offers the controls their <see cref="IUserHMIControlsProvider"/> lists and registers the
	/// converters of their <see cref="IUserAmrConvertersProvider"/>.
	/// </summary>
	public static class UserControlsLoader
	{
		private class SourceDir
		{
			public string Path;
			public bool Recursive;
		}

		private static readonly List<SourceDir> sourceDirs = new List<SourceDir>();
		private static readonly List<string> predefinedLibraries = new List<string>();
		private static readonly List<Assembly> loadedLibraries = new List<Assembly>();
		private static readonly List<Type> controlTypes = new List<Type>();

		/// <summary>
		/// A folder to look for libraries in, and with recursive also in its subfolders.
		/// </summary>
		public static void AddSourceDir(string path, bool recursive)
		{
			sourceDirs.Add(new SourceDir { Path = path, Recursive = recursive });
		}

		public static void AddPredefinedLibrary(string fileName)
		{
			if (!predefinedLibraries.Contains(fileName, StringComparer.OrdinalIgnoreCase))
				predefinedLibraries.Add(fileName);
		}

		/// <summary>
		/// The control types offered by the loaded libraries.
		/// </summary>
		public static IEnumerable<Type> ControlTypes
		{
			get { return controlTypes; }
		}

		/// <summary>
		/// Loads each predefined library from the first source folder that holds it; a library
		/// that fails to load is logged and skipped.
		/// </summary>
		public static void Load()
		{
			foreach (string library in predefinedLibraries)
			{
				string path = sourceDirs.Where(d => Directory.Exists(d.Path))
					.SelectMany(d => Directory.GetFiles(d.Path, library, d.Recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
					.FirstOrDefault();
				if (path == null)
				{
					HMILogger.FormatWarning("[HMI] Library \"{0}\" not found.", library);
					continue;
				}
				try
				{
					LoadLibrary(Assembly.LoadFrom(path));
				}
				catch (Exception ex)
				{
					HMILogger.FormatError("[HMI] Failed to load HMI controls library \"{0}\". {1}", path, ex.Message);
				}
			}
		}

		private static void LoadLibrary(Assembly assembly)
		{
			if (loadedLibraries.Contains(assembly))
				return;
			loadedLibraries.Add(assembly);
			foreach (Type type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
			{
				if (typeof(IUserHMIControlsProvider).IsAssignableFrom(type))
					controlTypes.AddRange(((IUserHMIControlsProvider)Activator.CreateInstance(type)).GetCustomControlTypes());
				if (typeof(IUserAmrConvertersProvider).IsAssignableFrom(type))
					foreach (IAmrConverter converter in ((IUserAmrConvertersProvider)Activator.CreateInstance(type)).GetCustomConverters())
						AmrConverters.Add(converter);
			}
		}
	}
}
