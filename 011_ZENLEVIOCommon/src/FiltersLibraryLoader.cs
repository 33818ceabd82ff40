using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using TallaRo;

namespace ZENLEVIO.Common
{
    /// <summary>
    /// Loads filter libraries (native modules with the filter entry points) and registers them with the engine, the
    /// installed ones from folders and a project's own user filter libraries, which are unloaded with the project.
    /// </summary>
    public static class FiltersLibraryLoader
    {
        public class LibraryLoadedEventArgs : EventArgs
        {
            public string LibraryName { get; private set; }
            public string LibraryFullPath { get; private set; }
            /// <summary>
            /// A handler clears it when it cannot use the library; the library is then unloaded again.
            /// </summary>
            public bool LibraryLoadedOK { get; set; }

            public LibraryLoadedEventArgs(string name, string fullPath)
            {
                LibraryName = name;
                LibraryFullPath = fullPath;
                LibraryLoadedOK = true;
            }
        }

        private class LoadedLibrary
        {
            public string Name;
            public string FullPath;
            public IntPtr Handle;
            public bool Local;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr GetTypeDefinitionFileNameDelegate();

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibrary(string fileName);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr module);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetProcAddress(IntPtr module, string procName);

        private static readonly List<LoadedLibrary> libraries = new List<LoadedLibrary>();

        public static event EventHandler<LibraryLoadedEventArgs> LibraryLoaded;

        /// <summary>
        /// Loads every *.dll of the folder; a missing folder loads nothing.
        /// </summary>
        public static void LoadLibrariesFromDirectory(string directory, bool userFilters, bool throwOnNoLibrary)
        {
            if (!Directory.Exists(directory))
                return;
            int loaded = Directory.GetFiles(directory, "*.dll").Count(file => Load(file, false));
            if (loaded == 0 && throwOnNoLibrary)
                throw new ApplicationException(string.Format("Couldn't load any filter library from \"{0}\".", directory));
        }

        /// <summary>
        /// Loads a project's user filter libraries, the build for this process's platform; each one that fails is
        /// marked in failedLibraries (and logged), and with throwOnError they end in one exception.
        /// </summary>
        public static void LoadLocalUserFilterLibraries(string baseDirectory, bool throwOnError, List<UserFiltersLibraryDescription> userLibraries,
            ref Dictionary<UserFiltersLibraryDescription, bool> failedLibraries)
        {
            var failed = new List<string>();
            foreach (var library in userLibraries)
            {
                string path = Environment.Is64BitProcess ? library.Path64 : library.Path32;
                bool ok = !string.IsNullOrEmpty(path) && Load(Path.Combine(baseDirectory, path), true);
                failedLibraries[library] = !ok;
                if (!ok)
                    failed.Add(path);
            }
            if (failed.Count > 0 && throwOnError)
                throw new FileLoadException("Couldn't load user filter libraries: " + string.Join(", ", failed));
        }

        public static void UnloadLocalUserFiltersLibraries()
        {
            Unload(libraries.Where(l => l.Local).ToList());
        }

        public static void UnloadAll()
        {
            Unload(libraries.ToList());
        }

        /// <summary>
        /// The name a library is shown under: its file name as loaded, else the name given.
        /// </summary>
        public static string GetLibraryDisplayName(string libName)
        {
            var library = libraries.FirstOrDefault(l => string.Equals(l.Name, libName, StringComparison.OrdinalIgnoreCase));
            return library != null ? Path.GetFileName(library.FullPath) : libName;
        }

        private static bool Load(string path, bool local)
        {
            string name = Path.GetFileNameWithoutExtension(path).ToLowerInvariant();
            if (libraries.Any(l => l.Name == name))
                return false;
            IntPtr handle = LoadLibrary(Path.GetFullPath(path));
            if (handle == IntPtr.Zero)
            {
                Log.Instance.WriteMessage(LogLevel.Error, string.Format("Unable to load filter library \"{0}\".", path));
                return false;
            }

            var library = new Library();
            foreach (var field in typeof(Library).GetFields())
            {
                // fExecutionDiagnosticMode binds IsExecutionDiagnosticMode, the rest their own names without the f.
                string export = field.Name == "fExecutionDiagnosticMode" ? "IsExecutionDiagnosticMode"
                    : field.Name == "fSetReversedEnumerationDirection" ? "SetExecutionReversedEnumerationDirection"
                    : field.Name == "fSetErrorThrowingOnAssertion" ? "SetAssertionErrorThrowingMode"
                    : field.Name.Substring(1);
                object boxed = library;
                field.SetValue(boxed, GetProcAddress(handle, export));
                library = (Library)boxed;
            }
            string typeDefinitionFile = "";
            if (library.fTypeDefinitionFileName != IntPtr.Zero)
            {
                var getName = Marshal.GetDelegateForFunctionPointer<GetTypeDefinitionFileNameDelegate>(library.fTypeDefinitionFileName);
                string fileName = Marshal.PtrToStringUni(getName());
                if (!string.IsNullOrEmpty(fileName))
                    typeDefinitionFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), fileName);
            }
            if (!Executor.AddLibrary(name, typeDefinitionFile, ref library))
            {
                FreeLibrary(handle);
                return false;
            }

            var loaded = new LoadedLibrary { Name = name, FullPath = Path.GetFullPath(path), Handle = handle, Local = local };
            libraries.Add(loaded);
            var args = new LibraryLoadedEventArgs(name, loaded.FullPath);
            LibraryLoaded?.Invoke(null, args);
            if (!args.LibraryLoadedOK)
            {
                Unload(new List<LoadedLibrary> { loaded });
                return false;
            }
            return true;
        }

        private static void Unload(List<LoadedLibrary> toUnload)
        {
            foreach (var library in toUnload)
            {
                Executor.RemoveLibrary(library.Name);
                FreeLibrary(library.Handle);
                libraries.Remove(library);
            }
        }
    }
}
