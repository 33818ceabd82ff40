/*
 * Loads a native macro runner DLL and looks up its exported entry points into a Library object.
 * Before loading, the Deps folder that matches the process bitness is added to the Path variable
 * so the loader can resolve dependent DLLs. The old Path is restored as soon as LoadLibrary
 * returns. The module handle is handed back so the caller can later release it with FreeLibrary.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ZENLEVIO.Common;

namespace TallaRo.MRI {
	class LibraryLoader {
		[DllImport("kernel32.dll", SetLastError=true, CharSet = CharSet.Unicode)]
		static extern IntPtr LoadLibrary(string fileName);

		[DllImport("kernel32.dll")]
		internal static extern void FreeLibrary(IntPtr handle);

		[DllImport("kernel32.dll", SetLastError = true)]
		static extern IntPtr GetProcAddress(IntPtr handle, string procName);

		/// <summary>
		/// Returns the Path value from before the change only when it changed Path. It returns null
		/// when the directory is missing, when it is already listed (compared case-insensitively),
		/// or when any exception occurs, so callers restore only when needed.
		/// </summary>
		static String AddDllDirectoryToPath(string dllFileName) {
			try {
				var newDirectory = Path.GetDirectoryName(dllFileName);
				if (!Directory.Exists(newDirectory)) 
					return null;

				var currentPath = Environment.GetEnvironmentVariable("Path");
				if (!String.IsNullOrEmpty(currentPath)) {
					var paths = currentPath.Split(Path.PathSeparator);
					if (paths.Contains(newDirectory, StringComparer.OrdinalIgnoreCase)) return null;
				}
				else currentPath = string.Empty;

				// For example, Path "A;B" becomes "A;B;dir;", and an empty or missing Path becomes
				// ";dir;".
				var newPath = currentPath + ";" + newDirectory + ";";
				Environment.SetEnvironmentVariable("Path", newPath);
				return currentPath;
			}
			catch (Exception) { }

			return null;
		}

		public static Library GetLibraryFunctions(string path, out IntPtr module) {
			// IntPtr.Size is 4 in a 32-bit process, which selects Win32, and 8 in a 64-bit
			// process, which selects x64.
			var platform = (IntPtr.Size == 4) ? "Win32" : "x64";
			// For C:\lib\bin\M.dll in a 64-bit process, this adds C:\lib\bin\..\Deps_x64 to Path.
			var dirToPath = AddDllDirectoryToPath(Path.Combine(Path.GetDirectoryName(path), "..\\Deps_" + platform + "\\"));
			// The finally block restores the earlier Path even when LoadLibrary throws, so the
			// process-wide change lasts only for this load.
			try { module = LoadLibrary(path); } finally {
				if (dirToPath != null) Environment.SetEnvironmentVariable("Path", dirToPath);
			}
			// LoadLibrary returns a zero handle on failure.
			if (module == default(IntPtr)) throw new Exception("Cannot load library");

			// GetProcAddress returns zero for a missing export, and no result is checked. A field
			// can be zero when the DLL lacks that export.
			var functions = new Library();
			functions.fInitialize = GetProcAddress(module, "Initialize");
			functions.fGetEdition = GetProcAddress(module, "GetEdition");
			functions.fFinalize = GetProcAddress(module, "Finalize");
			functions.fFiltersInfo = GetProcAddress(module, "FiltersInfo");
			functions.fResetLibrary = GetProcAddress(module, "ResetLibrary");
			functions.fAddType = GetProcAddress(module, "AddType");
			functions.fRemoveUserTypes = GetProcAddress(module, "RemoveUserTypes");
			functions.fTypeDefinitionFileName = GetProcAddress(module, "TypeDefinitionFileName");
			functions.fCreate = GetProcAddress(module, "Create");
			functions.fDelete = GetProcAddress(module, "Delete");
			functions.fSetInputStream = GetProcAddress(module, "SetInputStream");
			functions.fGetOutputStream = GetProcAddress(module, "GetOutputStream");
			functions.fInvoke = GetProcAddress(module, "Invoke");
			functions.fReset = GetProcAddress(module, "Reset");
			functions.fStop = GetProcAddress(module, "Stop");
			functions.fRelease = GetProcAddress(module, "Release");
			functions.fProgramExecutionStopped = GetProcAddress(module, "ProgramExecutionStopped");
			functions.fSetTypeParam = GetProcAddress(module, "SetTypeParam");
			functions.fTryReleaseOutputBlobs = GetProcAddress(module, "TryReleaseOutputBlobs");
			functions.fDoesOutputHaveFlagSpace = GetProcAddress(module, "DoesOutputHaveFlagSpace");
			functions.fGetErrorType = GetProcAddress(module, "GetErrorType");
			functions.fSetFilterCancellationFlag = GetProcAddress(module, "SetFilterCancellationFlag");
			// From here on, several export names differ from their field names, for example
			// IsExecutionDiagnosticMode and SetAssertionErrorThrowingMode.
			functions.fExecutionDiagnosticMode = GetProcAddress(module, "IsExecutionDiagnosticMode");
			functions.fSetExecutionDiagnosticMode = GetProcAddress(module, "SetExecutionDiagnosticMode");
			functions.fSetReversedEnumerationDirection = GetProcAddress(module, "SetExecutionReversedEnumerationDirection");
			functions.fInit = GetProcAddress(module, "Init");
			functions.fSetErrorThrowingOnAssertion = GetProcAddress(module, "SetAssertionErrorThrowingMode");
			functions.fIsErrorThrowingOnAssertion = GetProcAddress(module, "IsErrorThrowingOnAssertion");

			return functions;
		}
	}
}
