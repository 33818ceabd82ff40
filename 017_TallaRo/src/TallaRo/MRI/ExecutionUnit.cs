using System;
using System.Runtime.InteropServices;
using System.Threading;
using ZENLEVIO.Common;

namespace TallaRo.MRI
{
	/// <summary>
	/// One macrofilter run by the engine. Execute runs one iteration of it (RunProcess until the
	/// end of the iteration or of the macrofilter); the engine's errors are thrown to the caller.
	/// </summary>
	internal class ExecutionUnit : IDisposable
	{
		private const int ProcessError = 0;
		private const int ProcessEnd = 8;
		private const int EndOfIterationBit = 256;

		[DllImport("Executor.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int RunProcess(int unitId);

		private int executing;

		public ExecutionUnit(int id, string macroName)
		{
			Id = id;
			MacroName = macroName;
		}

		public int Id { get; }

		public string MacroName { get; }

		public bool IsExecuting => executing != 0;

		public volatile bool IsCancellationPending;

		public void Execute()
		{
			if (Interlocked.Exchange(ref executing, 1) != 0)
				throw new InvalidOperationException("The " + MacroName + " is already executing.");
			try
			{
				IsCancellationPending = false;
				while (!IsCancellationPending)
				{
					int status = RunProcess(Id);
					LogItem item;
					while (Executor.ProcessNextLogItem(out item))
						Executor.ProcessLogItem(item, Id);
					if (status == ProcessError)
						throw new ApplicationException(string.Format("Macrofilter '{0}' failed.", MacroName));
					if ((status & (ProcessEnd | EndOfIterationBit)) != 0)
						break;
				}
			}
			finally
			{
				executing = 0;
			}
		}

		public void Dispose() => IsCancellationPending = true;
	}

	/// <summary>
	/// The entry points of a filter library, found with GetProcAddress and handed to the engine (AddLibrary).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct Library
	{
		public IntPtr fInitialize, fGetEdition, fFinalize, fFiltersInfo, fResetLibrary, fAddType, fRemoveUserTypes, fTypeDefinitionFileName,
			fCreate, fDelete, fSetInputStream, fGetOutputStream, fInvoke, fReset, fStop, fRelease, fProgramExecutionStopped, fSetTypeParam,
			fTryReleaseOutputBlobs, fDoesOutputHaveFlagSpace, fGetErrorType, fSetFilterCancellationFlag, fExecutionDiagnosticMode,
			fSetExecutionDiagnosticMode, fSetReversedEnumerationDirection, fInit, fSetErrorThrowingOnAssertion, fIsErrorThrowingOnAssertion;
	}
}
