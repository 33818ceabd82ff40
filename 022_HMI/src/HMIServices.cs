using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace HMI
{
	public delegate void StateLoadEventHandler(string fileName, Control container);

	/// <summary>
	/// Keeps the named components of an HMI and saves and loads the values of their
	/// <see cref="HMIStatePortAttribute"/> properties.
	/// </summary>
	public interface IStateManager
	{
		void AddComponent(string name, object component);
		void SaveState(string fileName, Control container);
		void LoadState(string fileName, Control container);
		event StateLoadEventHandler StateLoaded;
		event StateLoadEventHandler StateSaved;
	}

	/// <summary>
	/// A component that needs the HMI's services gets the provider when it is created.
	/// </summary>
	public interface IServiceConsumer
	{
		void SetHMIServiceProvider(IServiceProvider provider);
	}

	/// <summary>
	/// A control whose edited value can be logged as text.
	/// </summary>
	public interface IValueSourceControl
	{
		event EventHandler ValueChanged;
		string GetValue();
	}

	/// <summary>
	/// A control whose edited value is a yes/no state.
	/// </summary>
	public interface IBooleanSourceControl
	{
		event EventHandler ValueChanged;
		bool GetValue();
	}

	/// <summary>
	/// Implemented by a library of custom HMI controls; <see cref="UserControlsLoader"/> finds it.
	/// </summary>
	public interface IUserHMIControlsProvider
	{
		Type[] GetCustomControlTypes();
	}

	/// <summary>
	/// Implemented by a library that converts its own types to and from program data.
	/// </summary>
	public interface IUserAmrConvertersProvider
	{
		Data.IAmrConverter[] GetCustomConverters();
	}

	#region Program control

	public enum ProgramEventType
	{
		ApplicationLoaded,
		Load = ApplicationLoaded,
		ApplicationClosing,
		Unload = ApplicationClosing,
		ProgramStarted,
		ExecutionStart = ProgramStarted,
		ProgramStopped,
		ExecutionStop = ProgramStopped,
	}

	public class ProgramEventArgs : EventArgs
	{
		public ProgramEventArgs(ProgramEventType eventType)
		{
			EventType = eventType;
		}

		public ProgramEventType EventType { get; private set; }
	}

	public delegate void ProgramEventHandler(object sender, ProgramEventArgs e);

	public class ProgramStateChangedEventArgs : EventArgs
	{
		public ProgramStateChangedEventArgs(bool isExecuting, bool canStart, bool canIterate, bool canStop)
		{
			IsExecuting = isExecuting;
			CanStart = canStart;
			CanIterate = canIterate;
			CanStop = canStop;
		}

		public bool IsExecuting { get; private set; }
		public bool CanStart { get; private set; }
		public bool CanIterate { get; private set; }
		public bool CanStop { get; private set; }
	}

	public delegate void ProgramStateChangedEventHandler(object sender, ProgramStateChangedEventArgs e);

	/// <summary>
	/// The service HMI controls use to follow and drive the program.
	/// </summary>
	public interface IProgramControlService
	{
		event ProgramStateChangedEventHandler ProgramStateChanged;
		event ProgramEventHandler ProgramEvent;
		void StartProgram();
		void IterateProgram();
		void StopProgram();
	}

	/// <summary>
	/// Implemented by the host window that runs the program.
	/// </summary>
	public interface IHMIProgramControlProvider
	{
		void StartProgram();
		void IterateProgram();
		void StopProgram();
	}

	#endregion Program control

	/// <summary>
	/// The services an HMI's components can ask for through their site.
	/// </summary>
	public class HMIServiceContainer : ServiceContainer
	{
	}

	#region Logging

	public interface IHMILogProvider
	{
		void LogInfo(string message);
		void LogWarning(string message);
		void LogError(string message);
	}

	/// <summary>
	/// HMI messages go to the host's log provider, or to the console while none is set.
	/// </summary>
	public static class HMILogger
	{
		private static IHMILogProvider provider;

		public static void SetLogProvider(IHMILogProvider logProvider)
		{
			provider = logProvider;
		}

		public static void FormatInfo(string format, params object[] args)
		{
			string message = String.Format(format, args);
			if (provider != null) provider.LogInfo(message); else Console.WriteLine(message);
		}

		public static void FormatWarning(string format, params object[] args)
		{
			string message = String.Format(format, args);
			if (provider != null) provider.LogWarning(message); else Console.WriteLine(message);
		}

		public static void FormatError(string format, params object[] args)
		{
			string message = String.Format(format, args);
			if (provider != null) provider.LogError(message); else Console.Error.WriteLine(message);
		}
	}

	#endregion Logging
}
