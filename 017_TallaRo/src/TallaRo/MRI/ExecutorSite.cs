using System;
using System.IO;

namespace TallaRo.MRI
{
	/// <summary>
	/// The products whose installation holds an Executor.dll.
	/// </summary>
	public enum ExecutorHost { Professional, Runtime }

	/// <summary>
	/// How far the executor got: the log is set up, the engine is initialized, the filter libraries and a program are loaded.
	/// </summary>
	[Flags]
	public enum ExecutorState { Uninitialized = 0, LogInitialized = 1, Initialized = 2, FiltersLoaded = 4, ProgramLoaded = 8 }

	/// <summary>
	/// The result of loading a program: Updated is added to Ok when the engine had to update the program's format.
	/// </summary>
	[Flags]
	public enum ProgramLoadResult { Ok = 1, Updated = 2 }

	/// <summary>
	/// An installation of the engine, found through the environment variable that its installer sets to its folder.
	/// </summary>
	public struct ExecutorSite
	{
		public ExecutorSite(ExecutorHost host, string environmentVariable)
		{
			Host = host;
			EnvironmentVariable = environmentVariable;
		}

		public ExecutorHost Host { get; }

		public string EnvironmentVariable { get; }

		public bool Empty => EnvironmentVariable == null;

		public bool EnvironmentVariableExists => !Empty && !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(EnvironmentVariable));

		/// <summary>
		/// The folder of Executor.dll: the variable's value.
		/// </summary>
		public string Directory => EnvironmentVariableExists ? Environment.GetEnvironmentVariable(EnvironmentVariable) : string.Empty;

		public bool DirectoryExists => EnvironmentVariableExists && System.IO.Directory.Exists(Directory);

		/// <summary>
		/// Where the engine's log files go: the product's folder of the user's application data.
		/// </summary>
		public string LogsDirectory => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TallaRo", Host.ToString(), "Logs");

		/// <summary>
		/// User filter libraries for all users of the machine.
		/// </summary>
		public string CommonUserFiltersDirectory => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TallaRo", "Filters");

		/// <summary>
		/// User filter libraries of this user.
		/// </summary>
		public string GlobalUserFiltersDirectory => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "TallaRo", "Filters");
	}
}
