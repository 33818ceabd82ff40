// Stand-in for the C++ runtime start-up of the native vision library's mixed-mode module: the
// flags and hooks 003's start-up code reads. Nothing is started natively here; unload handlers are
// kept and run when the domain unloads.
using System;
using System.Collections.Generic;

namespace e
{
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		public ModuleLoadExceptionHandlerException(string message, Exception inner, Exception nested) : base(message, inner)
		{
			NestedException = nested;
		}

		public Exception NestedException { get; private set; }
	}

	internal class ModuleUninitializer
	{
		internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		private readonly List<EventHandler> handlers = new List<EventHandler>();

		private ModuleUninitializer()
		{
			AppDomain.CurrentDomain.DomainUnload += (sender, args) => handlers.ForEach(h => h(sender, args));
		}

		internal void AddHandler(EventHandler handler)
		{
			handlers.Add(handler);
		}
	}
}

internal enum __scrt_native_startup_state
{
	uninitialized,
	initializing,
	initialized
}

unsafe partial class Module1
{
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
	internal static __scrt_native_startup_state __scrt_current_native_startup_state;
	internal static bool IsManagedStarted;
	internal static bool IsUnloading;
	internal static bool HasInitialized;
	internal static bool IsLoaded;
	internal static bool OwnsNativeStartup;
	internal static int RefCount;
	internal static int InitCounter;
	internal static e.Progress ReportedProgress;
	internal static e.Progress CurrentProgress;
	internal static e.Progress FinalProgress;
	internal static e.Progress PendingProgress;

	/// <summary>
	/// Whether the module runs in the default domain; there is only the one.
	/// </summary>
	internal static bool cau() { return true; }

	internal static bool cav() { return false; }

	internal static void cay() { HasInitialized = true; }

	/// <summary>
	/// Records the message to report if the next start-up step fails.
	/// </summary>
	internal static void cbw(OpaqueRecord8* languageSupport, string message) { }

	internal static void cbq(object sender, EventArgs args) { IsUnloading = true; }

	internal static void _app_exit_callback() { }

	internal static void _exit_callback() { }

	internal static void _cexit() { }
}
