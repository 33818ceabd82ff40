/*
 * Forwards start, iterate and stop commands to the control provider and raises notifications as
 * events. programStarted remembers the last executing flag, so ProgramStarted and ProgramStopped
 * fire only on transitions. Load and closing reset it to false.
 */
using System;

namespace HMI
{
	public class ProgramControllersManager: IProgramControlService
	{
		private IHMIProgramControlProvider controlProvider;

		private bool programStarted;

		public ProgramControllersManager(IHMIProgramControlProvider controlProvider)
		{
			if (controlProvider == null)
				throw new ArgumentNullException("controlProvider");
			this.controlProvider = controlProvider;
		}

		public event ProgramStateChangedEventHandler ProgramStateChanged;

		public event ProgramEventHandler ProgramEvent;

		#region IProgramControlService Members

		public void OnProgramStateChanged(bool isExecuting, bool canStart, bool canIterate, bool canStop)
		{
			if (ProgramStateChanged != null)
				ProgramStateChanged(this, new ProgramStateChangedEventArgs(isExecuting, canStart, canIterate, canStop));
			// Example: two calls with isExecuting true raise ProgramStateChanged twice but
			// ProgramStarted only once.
			if (isExecuting != programStarted)
			{
				OnProgramEvent(isExecuting ? ProgramEventType.ProgramStarted : ProgramEventType.ProgramStopped);
				programStarted = isExecuting;
			}
		}

		private void OnProgramEvent(ProgramEventType eventType)
		{
			if (ProgramEvent != null)
				ProgramEvent(this, new ProgramEventArgs(eventType));
		}

		public void OnApplicationLoaded()
		{
			programStarted = false;
			OnProgramEvent(ProgramEventType.ApplicationLoaded);
		}

		public void OnApplicationClosing()
		{
			programStarted = false;
			OnProgramEvent(ProgramEventType.ApplicationClosing);
		}

		public void StartProgram()
		{
			controlProvider.StartProgram();
		}

		public void IterateProgram()
		{
			controlProvider.IterateProgram();
		}

		public void StopProgram()
		{
			controlProvider.StopProgram();
		}

		#endregion IProgramControlService Members
	}
}
