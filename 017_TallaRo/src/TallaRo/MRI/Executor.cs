/*
 * Wraps a native executor library through platform invoke and drives it as one process-wide
 * instance. Load picks the first executor site whose directory exists, initializes the native side
 * once, and loads filter libraries from several directories. It then loads an .avcode/.avlib,
 * .avproj or .avexe program and starts the native process. The state flags record how far that
 * sequence got, and Unload walks it back. Native errors come back through the shared log: a
 * handler queues log items, and ProcessLog drains the queue after loading and unit creation,
 * throwing the first Error or Fatal item as a typed exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Path = System.IO.Path;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;
using Amr;
using WelreVio.CodeGeneration;
using BravaRex;
using ZENLEVIO.Common;
using WelreVio.ProjectSettings;
using System.Threading;
using System.Xml;

namespace TallaRo.MRI
{
	public static class Executor
	{
		/// <summary>
		/// Signature of the library export that returns a pointer to a binary FiltersInfo blob;
		/// LoadLibrary decodes that blob only to count filters for a debug message.
		/// </summary>
		private delegate IntPtr GetFunctionsInfoDelegate();

		/// <summary>
		/// Signature of the optional export that returns a pointer to a UTF-16 file name, which
		/// LoadLibrary resolves relative to the library's own directory.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate IntPtr GetTypeDefinitionFileNameDelegate();

		/// <summary>
		/// Maps a library file name without extension to its native module handle. The key blocks
		/// loading a second file with the same name, and Unload passes it to RemoveLibrary.
		/// </summary>
		private static readonly Dictionary<string, IntPtr> loadedLibs = new Dictionary<string, IntPtr>();
		/// <summary>
		/// Candidate installation sites in preference order; Load and ExecutorAssembliesDirectory
		/// both take the first one whose directory exists.
		/// </summary>
		private static readonly List<ExecutorSite> executorSites;
		/// <summary>
		/// Bit flags accumulated by InitExecutor and Load (LogInitialized, Initialized,
		/// FiltersLoaded, ProgramLoaded); Unload resets them all at once to Uninitialized.
		/// </summary>
		private static ExecutorState state = ExecutorState.Uninitialized;
		/// <summary>
		/// Parses native 'not found' messages. For example, "[Runtime Error] Macrofilter 'Main' not
		/// found in Run." gives errorType "[Runtime Error]", itemType "Macrofilter", itemName
		/// "Main" and method "Run". The final unescaped dot matches any character.
		/// </summary>
		private static readonly Regex macroNotFoundRegex = new Regex(@"(?<errorType>\[[\w\s\d]+\])\s+(?<itemType>[_\d\w]+) '(?<itemName>[_\d\w]+)' not found( in (?<method>[\w_\d]+))?.", RegexOptions.Compiled);

		/// <summary>
		/// File name only, without directory, of the last file passed to Load; RebuildErrorMessage
		/// puts it into rewritten macrofilter messages.
		/// </summary>
		private static string currentProjectFile = string.Empty;
		/// <summary>
		/// Units registered by InitMacro. InitExecutor disposes the old units and replaces this
		/// with a new list, so ids from before that are no longer found.
		/// </summary>
		private static List<ExecutionUnit> units;
		#region Dll imports

		/// <summary>
		/// Executor.dll entry points are bound on their first call, using the DLL search path that
		/// InitExecutor sets with SetDllDirectory just before its first native call, IsInitialized.
		/// </summary>
		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void FreeMemory(IntPtr p);

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern long ReleaseProgram();

		/// <summary>
		/// Registers a library's function table under its name together with an optional type
		/// definition file path; the Library struct is passed by reference.
		/// </summary>
		[DllImport("Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool AddLibrary(string name, string typeDefFile, ref Library library);

		[DllImport("Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern long RemoveLibrary(string name);

		/// <summary>
		/// Receives a pointer to a serialized FileList and the version string to load the listed
		/// program files with.
		/// </summary>
		[DllImport("Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private extern static unsafe long LoadProgramFiles(void* programFiles, string version);

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int Initialize();

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool IsInitialized();

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool AnythingUpdatedInLastLoadedProgram();

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void SetProcessInputStream(Int32 unitId, Int32 inputIndex, void* data);

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void* GetProcessOutputStream(Int32 unitId, Int32 outputIndex);

		[DllImport("Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool InitProcess();

		/// <summary>
		/// Returns the native id of a new unit; InitMacro stores it in units.
		/// </summary>
		[DllImport("Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern int CreateExecutionUnit(string entryMacroName, bool offlineMode);

		[DllImport("Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool ResetExecutionUnit(Int32 unitId);

		[DllImport("Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool ReinitExecutionUnit(Int32 unitId);

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool StopProcess();

		[DllImport("Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool StopExecutionUnit(Int32 unitId);

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool ProgramExecutionStopped();

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Release();

		/// <summary>
		/// Compared against an expected value in CheckMacro.
		/// </summary>
		[DllImport("Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern UInt64 GetMacrofilterSignatureHash(string macroName);

		[DllImport("Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool HasMoreIterations(Int32 unitId);

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool SetFiltersCancellation();

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool ResetFiltersCancellation();

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern unsafe bool SetProgram(void* stream);

		[DllImport("Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern unsafe bool LoadModules(void* files);

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void SetDiagnosticMode(bool useDiagnosticsMode);

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetAssertionErrorThrowingMode(bool throwErrorOnAssertion);

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool IsDiagnosticMode();

		[DllImport("Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr GetFullCallStack(Int32 unitId);

		[DllImport("Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		internal static extern IntPtr ComputeHash(string name);

		/// <summary>
		/// Win32 call that adds a directory to the DLL search path of the process, so Executor.dll
		/// and the modules it depends on are found in the executor site.
		/// </summary>
		[DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		private static extern bool SetDllDirectory(string path);

		#endregion Dll imports

		#region Private methods

		/// <summary>
		/// Builds the two candidate sites, each with a host kind and the name of the environment
		/// variable it reads; the list order is the preference order.
		/// </summary>
		static Executor()
		{
			executorSites = new List<ExecutorSite>()
			{
				new ExecutorSite(ExecutorHost.Professional, "AVS_PROFESSIONAL_SDK5_4"),
				new ExecutorSite(ExecutorHost.Runtime, "AVS_RUNTIME_PATH5_4")
			};
		}

		/// <summary>
		/// True only when the native signature hash of the named macro equals the given hash, so a
		/// caller can detect that the loaded macro's signature differs.
		/// </summary>
		public static bool CheckMacro(string macroName, ulong signatureHash)
		{
			return signatureHash == GetMacrofilterSignatureHash(macroName);
		}
		/// <summary>
		/// Loads a filter library, registers it natively and records its handle. Returns false for
		/// an empty or already loaded name, for any exception while loading, and when the filters
		/// info export returns null. In that last case the library is already registered and
		/// recorded.
		/// </summary>
		private static unsafe bool LoadLibrary(string dllPath)
		{
			Library library;
			GetFunctionsInfoDelegate infoDelegate;
			try
			{
				var libname = Path.GetFileNameWithoutExtension(dllPath);
				// Names are compared by file name without extension, so a.dll in two different
				// directories counts as one library and the second is skipped.
				if (string.IsNullOrEmpty(libname) || loadedLibs.ContainsKey(libname)) return false;

				IntPtr ptr = Marshal.StringToHGlobalUni(dllPath);

				IntPtr dllHandle;
				// The returned handle is kept in loadedLibs so Unload can pass it to
				// LibraryLoader.FreeLibrary.
				library = LibraryLoader.GetLibraryFunctions(dllPath, out dllHandle);

				string typeDefinitionFilePath = string.Empty;
				// The type definition export is optional. With no export, a null pointer or an
				// empty name, an empty path goes to AddLibrary; otherwise C:\f\x.dll returning
				// t.def gives C:\f\t.def.
				if (library.fTypeDefinitionFileName != IntPtr.Zero)
				{
					var fTypeDefinitionFileName = (GetTypeDefinitionFileNameDelegate)Marshal.GetDelegateForFunctionPointer(library.fTypeDefinitionFileName, typeof(GetTypeDefinitionFileNameDelegate));
					IntPtr tdfnRaw = fTypeDefinitionFileName();
					if (tdfnRaw != IntPtr.Zero)
					{
						string tdfn = Marshal.PtrToStringUni(tdfnRaw);
						DirectoryInfo libraryDir = new FileInfo(dllPath).Directory;
                        if (!string.IsNullOrEmpty(tdfn) && libraryDir != null)
                        {
                            typeDefinitionFilePath = Path.Combine(libraryDir.FullName, tdfn);
                        }
					}
				}

				// The name is recorded whatever AddLibrary returns, so Unload will still call
				// RemoveLibrary and FreeLibrary for it.
				AddLibrary(libname, typeDefinitionFilePath, ref library);
				loadedLibs.Add(libname, dllHandle);

				Marshal.FreeHGlobal(ptr);
			}
			catch
			{
				return false;
			}

			// reading FiltersInfo only as a default library name check
			infoDelegate = (GetFunctionsInfoDelegate)Marshal.GetDelegateForFunctionPointer(library.fFiltersInfo, typeof(GetFunctionsInfoDelegate));
			// Decoding failures are caught and still return true with a shorter debug message;
			// only a null blob returns false.
			try
			{
				IntPtr raw = infoDelegate();
				if (raw == IntPtr.Zero) return false;

				Amr.Type t = Amr.Type.Env.GetType("FiltersInfo");
				List l;
				// The reader is given int.MaxValue as its length, so the blob's own encoding is
				// what bounds the read.
				Amr.Reader r = new Amr.Reader((byte*)raw.ToPointer(), int.MaxValue);
				l = t.ReadDataFromBinary(r).asList();
				TryWriteMessage(LogLevel.Debug, string.Format("Loaded {0} filters from [{1}] library.", l.Count, dllPath));
			}
			catch
			{
				TryWriteMessage(LogLevel.Debug, string.Format("Loaded [{0}] library.", dllPath));
			}

			return true;
		}

		/// <summary>
		/// Tries every .dll in the top directory only and counts successes; a library whose name
		/// was already loaded from an earlier directory counts as a failure here.
		/// </summary>
		private static void LoadLibrariesFromDir(string filtersDir, bool throwOnNoLibraryLoaded)
		{
			// A search pattern with a three-letter extension also matches longer extensions such
			// as .dllx, so the suffix filter keeps only names ending in .dll in any letter case.
			string[] dlls = Directory.GetFiles(filtersDir, "*.dll").Where(i => i.ToLowerInvariant().EndsWith(".dll")).ToArray();
			int libcounter = 0;
			for (int i = 0; i < dlls.Length; i++)
			{
				if (LoadLibrary(dlls[i])) libcounter++;
			}

			// Only InitExecutor's call for the site's Filters directory passes true, so only zero
			// loads there aborts initialization.
			if (libcounter == 0 & throwOnNoLibraryLoaded) throw new ApplicationException("Couldn't load any filter library.");
		}

		/// <summary>
		/// Serializes a FileList holding the one program path and loads it with this assembly's
		/// major.minor.build version; ProcessLog then throws any logged error. It returns nothing,
		/// so Load reports plain Ok for these files.
		/// </summary>
		private static unsafe void LoadSingleAvcode(string program)
		{
			var fileListStruct = Amr.Type.Env.NewData("FileList").asStruct();
		  	fileListStruct["Files"].asList().Add(new Amr.String(program));
		  	var fileListType = fileListStruct.Type;
		  	var fileListWriter = new Amr.Writer();
		  	fileListType.WriteDataToBinary(fileListWriter, fileListStruct);

			// fixed pins the exported byte array so the native side can read it through a raw
			// pointer while the calls inside run.
			fixed (byte* pFileList = fileListWriter.ExportData())
			{
                LoadProgramFiles(pFileList, Assembly.GetExecutingAssembly().GetName().Version.ToString(3));
                ProcessLog();
			}
		}

		/// <summary>
		/// Pins the serialized program bytes for the native SetProgram overload for the duration of
		/// the call.
		/// </summary>
		private static unsafe bool SetProgram(byte[] programData)
		{
			fixed (byte* p = programData)
			{
				return SetProgram(p);
			}
		}

		/// <summary>
		/// Pins a serialized FileList for the native LoadModules overload for the duration of the
		/// call.
		/// </summary>
		public static unsafe bool LoadModules(byte[] fileList)
		{
			fixed (byte* p = fileList)
			{
				return LoadModules(p);
			}
		}

		/// <summary>
		/// Unpacks an .avexe into program bytes, user filter library descriptions and a module
		/// list. The other extracted values go unused here. It then loads the user libraries for
		/// the process platform, installs the program and loads the modules that exist on disk.
		/// </summary>
		private static ProgramLoadResult LoadAVExe(string avexePath)
		{
			string version = null;
			string hash = null;
			XmlDocument runtimeSettings = null;
			byte[] program = null;
			List<UserFiltersLibraryDescription> ufls = null;
			List<string> modules = null;

			string installationMode = null;
			uint? sdkBuildDate = null;
			AVExeExtractor.ExtractExeFile(avexePath, ref program, ref runtimeSettings, ref hash, ref ufls, ref modules, ref version, ref installationMode, ref sdkBuildDate);

			if (ufls != null)
			{
				foreach (var ufl in ufls)
				{
					var libPath = string.Empty;
					// Only x86 and x86_64 select a path; on any other platform libPath stays empty
					// and that library is skipped.
					switch (OSProperties.Platform)
					{
						case PlatformTarget.x86_64:
							libPath = ufl.Path64;
							break;
						case PlatformTarget.x86:
							libPath = ufl.Path32;
							break;
					}
					if (!string.IsNullOrEmpty(libPath))
					{
						// A listed path that does not exist aborts the load, while a failure
						// inside LoadLibrary for an existing file is ignored.
						if (File.Exists(libPath))
						{
							LoadLibrary(libPath);
						}
						else
						{
							throw new FileNotFoundException("Couldn't find User Filter library path " + libPath);
						}
					}
				}
			}

			SetProgram(program);

			if (modules != null && modules.Count > 0)
			{
				int filesMissing = 0;
				var fileListStruct = Amr.Type.Env.NewData("FileList").asStruct();
				foreach (var file in modules)
				{
					if (File.Exists(file))
					{
						fileListStruct["Files"].asList().Add(new Amr.String(file));
					}
					else
					{
						filesMissing++;
					}
				}

				// Missing module files are dropped without error. LoadModules runs if at least one
				// exists: three modules with one missing loads two, and all three missing loads
				// none.
				if (filesMissing < modules.Count)
				{
					var fileListType = fileListStruct.Type;
					var fileListWriter = new Amr.Writer();
					fileListType.WriteDataToBinary(fileListWriter, fileListStruct);
					LoadModules(fileListWriter.ExportData());
				}
			}

			ProcessLog();

			TryWriteMessage(LogLevel.Debug, "Loaded program.");

			// Updated is combined with Ok so callers can test each flag separately.
			if (AnythingUpdatedInLastLoadedProgram())
			{
				return ProgramLoadResult.Ok | ProgramLoadResult.Updated;
			}
			else
			{
				return ProgramLoadResult.Ok;
			}
		}

		/// <summary>
		/// Reads the project XML and rejects two restricted editions. It loads the project's user
		/// filter libraries, then loads the main program and modules as one FileList with the
		/// project's version. Project paths are combined with the project's directory.
		/// </summary>
		private static unsafe ProgramLoadResult LoadProject(string projectPath)
		{
			var projectDir = Path.GetDirectoryName(projectPath);

			var proj = AVSProject.FromXml(projectPath);
		 	var restrictedEditions = new[] {"Lite", "OpenCV"};
			foreach (var restrictedEdition in restrictedEditions)
			{
				// Comparison ignores case: an edition of lite is rejected like Lite.
				if (proj.Edition.ToLower() == restrictedEdition.ToLower())
				{
					throw new InvalidEditionException(string.Format("This project was created in {0} edition, it cannot be loaded in Macrofilter Runner Interface", restrictedEdition));
				}
			}

			var fileListStruct = Amr.Type.Env.NewData("FileList").asStruct();
			// The main program file is placed first in the list, ahead of the modules.
			fileListStruct["Files"].asList().Add(new Amr.String(Path.Combine(projectDir, proj.Program)));
			var modules = proj.GetFiles(AVSProject.ProjectFileType.Module).ToList();
			if (modules != null)
			{
				for (int i = 0; i < modules.Count; i++)
				{
					fileListStruct["Files"].asList().Add(new Amr.String(Path.Combine(projectDir, modules[i])));
				}
			}

			// User filter libraries are registered before LoadProgramFiles runs; individual load
			// failures are ignored.
			var userFilterLibraries = proj.GetFiles(AVSProject.ProjectFileType.UserFilter).ToList();
			if (userFilterLibraries != null)
			{
				for (int i = 0; i < userFilterLibraries.Count; i++)
				{
					LoadLibrary(Path.Combine(projectDir, userFilterLibraries[i]));
				}
			}

			var fileListType = fileListStruct.Type;
			var fileListWriter = new Amr.Writer();
			fileListType.WriteDataToBinary(fileListWriter, fileListStruct);
			fixed (byte* pFileList = fileListWriter.ExportData())
			{
			  	LoadProgramFiles(pFileList, proj.Version);
			  	ProcessLog();
			}

			var result = ProgramLoadResult.Ok;
			if (AnythingUpdatedInLastLoadedProgram())
			{
				result |= ProgramLoadResult.Updated;
			}

			return result;
		}

		/// <summary>
		/// One-time native startup. It resets the unit list, points the DLL search at the site,
		/// checks the native side is not yet initialized, sets up the log and queue, and calls
		/// Initialize. On success it loads filter libraries from up to four directories in a fixed
		/// order.
		/// </summary>
		internal static void InitExecutor(ExecutorSite executorSite)
		{
			// Rejects a second call while the managed flag still says Initialized; after Unload
			// clears the flags, this check passes.
			if ((state & ExecutorState.Initialized) > 0)
			{
				throw new Exception("Executor is already initialized. In an application, executor may be initialized once only.");
			}

			if (units != null)
			{
				foreach (var warriorRetires in units)
				{
					warriorRetires.Dispose();
				}
			}
			units = new List<ExecutionUnit>();

			// CodeBase is a file URI; its unescaped path (for example %20 becomes a space) gives
			// the assembly directory, used only in the startup log message.
			var uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
			string currentLocation = Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path));

			if (!SetDllDirectory(executorSite.Directory))
			{
				throw new Exception("Couldn't set up executor directory.");
			}

			// IsInitialized is the first call into Executor.dll, so a 32/64-bit mismatch shows up
			// here as BadImageFormatException and is rethrown with the DLL path and process
			// bitness.
			try
			{
				if(IsInitialized())
				{
					throw new Exception("Executor is already initialized. In an application, executor may be initialized once only.");
				}
			}
			catch (BadImageFormatException ex)
			{
				throw new BadImageFormatException(string.Format("Couldn't load Executor.dll due to target platform mismatch.\nLibrary used: {0}\nProcess platform: {1}", Path.Combine(executorSite.Directory, "Executor.dll"), IntPtr.Size == 8 ? "64 bit" : "32 bit"), ex);
			}
			
			Log.Instance.SetDirectory(executorSite.LogsDirectory);
			Log.Instance.SetWritingToFile(true);
			Log.Instance.Clear();
			// The log handler is attached when the queue is created. A later initialization
			// empties the queue and attaches the handler again, removing it first so
			// LogItemAdded is never subscribed twice.
			if (logMessages == null)
			{
				logMessages = new Queue<LogItem>();
				Log.Instance.ItemAdded += LogItemAdded;
			}
			else
			{
				logMessages.Clear();
				Log.Instance.ItemAdded -= LogItemAdded;
				Log.Instance.ItemAdded += LogItemAdded;
			}
			
			// TryWriteMessage writes nothing until this flag is set, so messages before this point
			// are dropped.
			state |= ExecutorState.LogInitialized;
			TryWriteMessage(LogLevel.Debug, string.Format("Starting in {0}", currentLocation));

			// The timestamp lets the failure branches collect only errors logged since Initialize
			// was called.
			var dtInit = DateTime.Now;
			var result = Initialize();
			// A result of -2 is a general failure and -1 a license failure; each becomes an
			// exception built from recent log errors. Any other value counts as success.
			switch (result)
			{
				case -2:
					var error = Log.Instance.GetRecentErrors(dtInit);
					Exception inner = null;
					if (!string.IsNullOrEmpty(error))
					{
						inner = new Exception(error);
					}
					throw new Exception("Cannot initialize Executor.", inner);
				case -1:
					var licenseError = Log.Instance.GetRecentErrors(dtInit);
					throw new LicenseException(string.IsNullOrEmpty(licenseError) ? "No valid license found by an executor module." : licenseError);
				default:
					// Initialized is set before libraries load, so if loading the Filters
					// directory throws, the Unload that Load runs on failure still does its
					// release work.
					state |= ExecutorState.Initialized;

					// Directories load in this order and the first library with a given name wins,
					// so a later directory cannot replace one loaded from an earlier directory.
					if (Directory.Exists(executorSite.CommonUserFiltersDirectory))
					{
						LoadLibrariesFromDir(executorSite.CommonUserFiltersDirectory, false);
					}

					if (Environment.Is64BitProcess)
					{
						var dlDir = DeepLearningLocator.GetPathFromRegistry();
						if (!string.IsNullOrEmpty(dlDir))
						{
							LoadLibrariesFromDir(Path.Combine(dlDir, "Filters"), false);
						}
					}

					if (Directory.Exists(executorSite.GlobalUserFiltersDirectory))
					{
						LoadLibrariesFromDir(executorSite.GlobalUserFiltersDirectory, false);
					}

					var filtersDir = Path.Combine(executorSite.Directory, "Filters");
					if (Directory.Exists(filtersDir))
					{
						// Only this directory makes initialization fail when none of its libraries
						// load; if the directory does not exist, no error is raised.
						LoadLibrariesFromDir(filtersDir, true);
					}

					state |= ExecutorState.FiltersLoaded;
					break;
			}
		}

		/// <summary>
		/// Log items queued by LogItemAdded and drained by ProcessLog; created on the first
		/// initialization and only cleared on later ones.
		/// </summary>
		private static Queue<LogItem> logMessages;
		/// <summary>
		/// Binary semaphore guarding logMessages between the log event handler, ProcessLog and
		/// Execute.
		/// </summary>
		private static readonly SemaphoreSlim messagesSemaphore = new SemaphoreSlim(1, 1);
		private static void LogItemAdded(object sender, LogItemEventArgs li)
		{
			messagesSemaphore.Wait();
			try
			{
				logMessages.Enqueue(li.LogItem);
			}
			finally
			{
				messagesSemaphore.Release();
			}
		}

		/// <summary>
		/// Resolves the path against the current directory; Path.Combine returns an absolute second
		/// argument unchanged. It then initializes the executor and picks a loader by extension.
		/// </summary>
		private static ProgramLoadResult Load(string file, ExecutorSite executorSite)
		{
		  	file = Path.Combine(Directory.GetCurrentDirectory(), file);

		  	if (!File.Exists(file))
		  	{
		    	throw new ArgumentException(string.Format("Couldn't find file {0}", file));
		  	}

			currentProjectFile = Path.GetFileName(file);
		  	try
		  	{
		    	// Any initialization failure unloads the partial native state before the exception
		    	// is rethrown.
		    	InitExecutor(executorSite);
		  	}
		  	catch
		  	{
		    	Unload();
		    	throw;
		  	}

		    var pr = ProgramLoadResult.Ok;
		  	var curDir = Directory.GetCurrentDirectory();
		  	var fileDir = Path.GetDirectoryName(file);
		  	// Relative paths inside the loaders resolve from the file's directory; the finally
		  	// restores the previous current directory even when loading throws.
		  	if (!string.IsNullOrEmpty(fileDir) && Directory.Exists(fileDir)) Directory.SetCurrentDirectory(fileDir);
	  	try
		{
		    // Extension matching ignores case: Main.AVPROJ goes to LoadProject.
		    switch(Path.GetExtension(file).ToLower())
		    {
		        case ".avcode":
		        case ".avlib":
		            LoadSingleAvcode(file);
		            break;            
		        case ".avproj":
		            pr = LoadProject(file);
		            break;
		        case ".avexe":
		            pr = LoadAVExe(file);
		            break;
				default:
					throw new System.IO.FileLoadException("'" + file + "' is not a valid input format for the Macrofilter .NET Interface.");
		    }
		}
		finally
		{
	  	    Directory.SetCurrentDirectory(curDir);
		}
			// ProgramLoaded is set before InitProcess. If InitProcess fails, ProcessLog throws any
			// logged error first, and the generic exception follows only if none was logged.
			state |=ExecutorState.ProgramLoaded;

			if (!InitProcess())
			{
				ProcessLog();
				throw new Exception("Unable to initialize executor process.");
			}
		    return pr;
		}

		/// <summary>
		/// Public entry point. It uses the first site with an existing directory; otherwise it
		/// builds a message that tells apart no environment variable set from variables set whose
		/// directories are missing.
		/// </summary>
		public static ProgramLoadResult Load(string file)
		{
			var executorSite = executorSites.FirstOrDefault(s => s.DirectoryExists);
			// Empty marks the no-match result of FirstOrDefault.
			if (executorSite.Empty)
			{
				var sb = new StringBuilder("Couldn't locate Aurora Vision Executor directory");
				sb.AppendLine();
				sb.AppendLine();
				// With no variable set, the message says so; otherwise it lists each detected
				// variable with the directory it points to.
				if (executorSites.Count(s => s.EnvironmentVariableExists) == 0)
				{
					sb.Append("There is neither 'AVS_PROFESSIONAL_SDK5_4' (Aurora Vision Studio Professional) nor 'AVS_RUNTIME_PATH5_4' (Aurora Vision Executor) environment variable present in the system.");
				}
				else if (executorSites.Count(s => s.DirectoryExists) == 0)
				{
					sb.AppendLine("None of the directories pointed by the existing environment variables exist.");
					sb.AppendLine();
					sb.AppendLine("Detected Aurora Vision variables:");
					foreach (var site in executorSites.Where(s => s.EnvironmentVariableExists))
					{
						sb.AppendLine("  - " + site.EnvironmentVariable + " (" + site.Directory + ") ");
					}
					sb.AppendLine();
					sb.AppendLine("If you have recently installed one of Aurora Vision products, try to log out to refresh environment variables for current OS user.");
				}
				throw new Exception(sb.ToString());
			}
			return Load(file, executorSite);
		}

		/// <summary>
		/// Gets the directory which contains Executor.dll
		/// </summary>
		public static string ExecutorAssembliesDirectory
		{
			get
			{
				// Uses the same first-existing-site rule as Load, so it names the directory Load
				// would use.
				return executorSites.FirstOrDefault(s => s.DirectoryExists).Directory;
			}
		}

		/// <summary>
		/// Controls diagnostic mode. 
		/// In this mode, all mappings except the Constant category are run in debug mode. That means every possible error is checked. 
		/// The execution is considerably slower. 
		/// This mode should not be used in a productive environment. 
		/// It is intended to be used while developing a solution before transferring it to the production environment.
		/// In this mode it is also possible to get a full call stack in case of an error.
		/// By default diagnostic mode is turned off.
		/// </summary>
		public static bool DiagnosticMode
		{
			get
			{
				return IsDiagnosticMode();
			}
			set
			{
				// The mode goes straight to the native side; ProcessLog then throws any error the
				// change logged.
				SetDiagnosticMode(value);
				ProcessLog();
			}
		}

		/// <summary>
		/// Does nothing unless Initialized is set. Otherwise it sets cancellation, stops each
		/// executing unit, releases the program, and removes and frees the loaded libraries when
		/// FiltersLoaded is set. It then releases the native side, clears all flags and detaches
		/// the log handler.
		/// </summary>
		public static void Unload()
		{
		  	if ((state & ExecutorState.Initialized) == 0)
		  	{
		    	return;
		  	}

			SetFiltersCancellation();
			// ToArray takes a snapshot of the executing units before any of them is stopped.
			var runningMacros = units.Where(u => u.IsExecuting).ToArray();
			foreach (var warrior in runningMacros)
			{
				warrior.IsCancellationPending = true;
				StopExecutionUnit(warrior.Id);
			}

			ReleaseProgram();

			// Each library is removed from the native registry before its module is freed;
			// clearing loadedLibs lets a later initialization load the same names again.
			if ((state & ExecutorState.FiltersLoaded) > 0)
			{
			    foreach (var loadedLib in loadedLibs)
			    {
			        RemoveLibrary(loadedLib.Key);
			        LibraryLoader.FreeLibrary(loadedLib.Value);
                    TryWriteMessage(LogLevel.Debug, string.Format("Unloaded [{0}] library.", loadedLib.Key));
			    }

			    loadedLibs.Clear();
			}

			Release();
		  	// Assigning Uninitialized clears every flag, including LogInitialized, so
		  	// TryWriteMessage writes nothing afterwards.
		  	state = ExecutorState.Uninitialized;

			ZENLEVIO.Common.Log.Instance.ItemAdded -= LogItemAdded;
		}

		/// <summary>
		/// Throws the exception mapped from an Error or Fatal item; items of other levels return
		/// without effect.
		/// </summary>
		internal static void ProcessLogItem(LogItem logMessage, int? unitId)
		{
			var e = GetExceptionFromLogEntry(logMessage, unitId);
			if (e != null) throw e;
		}

		/// <summary>
		/// Under the semaphore, calls Log.Instance.Update and then drains the queue, throwing on
		/// the first Error or Fatal item. Items after that one stay queued, and finally releases
		/// the semaphore either way.
		/// </summary>
		private static void ProcessLog()
		{
			messagesSemaphore.Wait();
			try
			{
				Log.Instance.Update();

				LogItem item;
				while (ProcessNextLogItem(out item))
				{
					ProcessLogItem(item, null);
				}
			}
			finally
			{
				messagesSemaphore.Release();
			}
		}

		/// <summary>
		/// Maps an Error or Fatal item to an exception and returns null for other levels. Messages
		/// containing "not found" are rewritten, and with a unit id the native full call stack is
		/// appended when one is returned.
		/// </summary>
		internal static Exception GetExceptionFromLogEntry(LogItem logMessage, int? unitId)
		{
			if (logMessage.Level != LogLevel.Error && logMessage.Level != LogLevel.Fatal)
			{
				return null;
			}

			var message = logMessage.Message;
			if (message.Contains("not found"))
			{
				message = RebuildErrorMessage(message);
			}

			if (unitId.HasValue)
			{
				IntPtr pstr = GetFullCallStack(unitId.Value);
				if (pstr != IntPtr.Zero)
				{
					var callstack = System.Runtime.InteropServices.Marshal.PtrToStringUni(pstr);
					message += string.Format("\r\nCall stack: {0}", callstack);
				}
			}

			// Fatal always becomes FatalException; Error is mapped by the bracketed prefix of its
			// message.
			switch (logMessage.Level)
			{
				case LogLevel.Error:
					return GetExceptionFromLogEntry(message);
				case LogLevel.Fatal:
					return new FatalException(message);
			}

			return null;
		}

		/// <summary>
		/// An Error message with no recognized prefix, such as "[Other Error] x", falls back to
		/// FatalException.
		/// </summary>
		private static Exception GetExceptionFromLogEntry(string message)
		{
			if (message.StartsWith("[Runtime Error]")) return new RuntimeException(message);
			if (message.StartsWith("[Domain Error]")) return new DomainException(message);
			if (message.StartsWith("[IO Error]")) return new BravaRex.IOException(message);
			if (message.StartsWith("[License Error]")) return new LicenseException(message);
			if (message.StartsWith("[System Error]")) return new BravaRex.SystemException(message);
			if (message.StartsWith("[Assertion Error]")) return new AssertionException(message);
			return new FatalException(message);
		}

		/// <summary>
		/// With Main.avproj loaded, "[Runtime Error] Macrofilter 'Foo' not found in Bar." becomes
		/// "...not found in Main.avproj.". Filter messages are reworded to mention licensing, and
		/// anything else is returned unchanged.
		/// </summary>
		private static string RebuildErrorMessage(string message)
		{
			Match match = macroNotFoundRegex.Match(message);
			if (match.Success)
			{
				if (match.Groups["itemType"].Value == "Macrofilter")
					return string.Format("{0} Macrofilter '{1}' not found in {2}.", match.Groups["errorType"].Value, match.Groups["itemName"].Value, currentProjectFile);
				
				if (match.Groups["itemType"].Value == "Filter")
					return string.Format("{0} Filter '{1}' does not exist or there is no valid license for it.", match.Groups["errorType"].Value, match.Groups["itemName"].Value);
			}
			return message;
		}

		#endregion Private methods

		#region Public methods

		/// <summary>
		/// Cancel all macrofilters
		/// </summary>
		public static void Exit()
		{
			// Only flags units and sets filter cancellation; unlike Unload, it neither stops units
			// natively nor releases anything.
			foreach(var warrior in units)
				warrior.IsCancellationPending = true;

			SetFiltersCancellation();
		}

		/// <summary>
		/// Initialize a new execution unit to run a macro by name.
		/// Before calling this method, you must load the program which should be a result of compiling an AVProj/AVCode file.
		/// If you already have a unit initialized to execute a macro with given name, the same instance will be returned.
		/// </summary>
		/// <param name="macroName">Name of macro to be executed or any other macro called from it.</param>
		/// <returns>Identifier of macro execution unit.</returns>
		public static int InitMacro(string macroName)
		{
			// Same as the overload below with offline mode off.
			return InitMacro(macroName, false);
		}


		/// <summary>
		/// Initialize a new execution unit to run a macro by name.
		/// Before calling this method, you must load the program which should be a result of compiling an AVProj/AVCode file.
		/// If you already have a unit initialized to execute a macro with given name, the same instance will be returned.
		/// </summary>
		/// <param name="macroName">Name of macro to be executed or any other macro called from it.</param>
		/// <param name="offlineMode">You can use '<b>offline mode</b>' instead of tuning single input or output of filters or instruments to
		/// introduce feedback operations that are critical to system management and diagnostics and, in the same time, do not influence processing flow.
		/// In the mode all image acquisition instruments like VideoStreamer use offline feed.
		/// Images are acquired using the latest acquisition settings to make the provides feedback to the system.</param>
		/// <returns>Identifier of macro execution unit.</returns>
		public static int InitMacro(string macroName, bool offlineMode)
		{
			// Registering the id lets Execute, ReinitMacro, Exit and Unload find the unit;
			// ProcessLog then throws any error logged while the unit was created.
			int macroId = CreateExecutionUnit(macroName, offlineMode);
			units.Add(new ExecutionUnit(macroId, macroName));
			ProcessLog();

			return macroId;
		}

		/// <summary>
		/// Unknown ids throw, and a unit that is executing is left untouched without error.
		/// Otherwise it clears the filter cancellation that Exit and Unload set, then reinitializes
		/// the unit natively.
		/// </summary>
		public static void ReinitMacro(int unitId)
		{
			var unit = units.Where(u => u.Id == unitId).FirstOrDefault();
			if(unit == null)
			{
				throw new ArgumentException(string.Format("The execution unit {0} has not been registered.", unitId));
			}
			if (!unit.IsExecuting)
			{
                ResetFiltersCancellation();
                if (!ReinitExecutionUnit(unitId))
				{
                    throw new ApplicationException("Unable to reinitialize macrofilter '" + unit.MacroName + "'.");
                }                
			}
		}

		/// <summary>
		/// Runs execution unit with a given id.
		/// You can get the id by calling executor InitMacro method.
		/// It returns immediately and executes the macro in a new thread.
		/// To check whether a macro finished his execution you should call ProgramExecutionStopped.
		/// </summary>
		/// <param name="unitId">Execution unit id.</param>
		public static void Execute(int unitId)
		{
			// Rejects unknown ids and a unit that is already executing, so each macro runs on at
			// most one execution thread at a time.
			var unit = units.Where(u => u.Id == unitId).FirstOrDefault();
			if(unit == null)
			{
				throw new ArgumentException(string.Format("The execution unit {0} has not been registered.", unitId));
			}
			if (unit.IsExecuting)
			{
		          throw new ArgumentException("The " + unit.MacroName + " is already executing. There can be only one execution thread for each macrofilter.");
			}

			// Pending log items are discarded under the semaphore, so errors left from earlier
			// work are not reported during this run.
			try
			{
				messagesSemaphore.Wait();
				logMessages.Clear();
			}
			finally
			{
				messagesSemaphore.Release();
			}

			unit.Execute();
		}

		/// <summary>
		/// Returns false without writing before the log is initialized or after Unload; otherwise
		/// it returns the log's own result.
		/// </summary>
		public static bool TryWriteMessage(LogLevel logLevel, string message)
		{
			return ((state & ExecutorState.LogInitialized) > 0) && Log.Instance.WriteMessage(logLevel, message, null);
		}

		/// <summary>
		/// Does no locking itself; ProcessLog calls it while holding the semaphore. Returns false
		/// with a null item when the queue is empty.
		/// </summary>
		internal static bool ProcessNextLogItem(out LogItem item)
		{
			if (logMessages.Any())
			{
				item = logMessages.Dequeue();
				return true;
			}
			else
			{
				item = null;
				return false;
			}
		}
		#endregion Public methods
	}
}
