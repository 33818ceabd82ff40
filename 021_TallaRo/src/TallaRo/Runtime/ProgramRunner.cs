/*
 * Runs a loaded program on a dedicated high-priority thread by repeatedly stepping executor units.
 * There is one main unit, optional worker units each on its own background thread, and HMI event
 * handler units fed from a queue by a pump thread. InitProgram and InitHMIEventHandler create the
 * units, and RunProgram starts MainThreadWorker, which starts the pump and workers, steps the main
 * unit, and on exit closes them again. RunProgram, IterateProgram, PauseProgram and StopProgram
 * change ApplicationStatus under applicationStatusLocker and signal mainThreadEvent, which the
 * main loop waits on while paused. The volatile flags terminateProgram and stoppedByError let a
 * failure on any thread end every loop, and they are reported through ProgramStopped.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ZENLEVIO.Common;
using HMI.Data;

namespace TallaRo.Runtime
{
    // Uruchomienie aktualnego programu
    internal class ProgramRunner : IHMIEventHandler
    {
        // MEMBERS /////////////////////////////////////////////////////////////
        // public:
        public event EventHandler ExecutionThreadStarted;    // run
        /// <summary>
        /// Invoked on the thread that stepped the unit (main, worker or HMI pump), with atMacroEnd
        /// false at a macro's first block and true at a breakpoint.
        /// </summary>
        public delegate void MacroBreakpointEventHandler(string macroName, int variantIndex, int macroInstanceIndex, bool atMacroEnd);  // block
        public event EventHandler ApplicationStatusChanged;   // step, stop
        public delegate void ProgramStoppedEventHandler(object sender, ProgramStoppedEventArgs e);
        public event ProgramStoppedEventHandler ProgramStopped;
        /// <summary>
        /// Zero while a run is in progress; it is set from the run's clock only when
        /// MainThreadWorker finishes.
        /// </summary>
        public double TotalTime { get; set; }
        public string StartupMacroName { get; private set; }
        // private:
        private readonly object applicationStatusLocker = new object();  // zabezpiecza stan pracy programu
        /// <summary>
        /// Volatile so that the stepping loops, which read it without the lock, see changes made by
        /// the control methods.
        /// </summary>
        private volatile ApplicationStatus applicationStatus;
        /// <summary>
        /// A negative value means no main unit exists. MainThreadWorker then treats initialization
        /// as failed.
        /// </summary>
        private int mainUnitId = -1;
        /// <summary>
        /// Manual-reset event: RunProgram and StopProgram set it, and the main loop resets it just
        /// before pausing, so it stays signaled during free running and the wait after each stop
        /// check returns at once.
        /// </summary>
        private ManualResetEvent mainThreadEvent = new ManualResetEvent(false);
        private Thread mainThread;
        /// <summary>
        /// Guards hmiHandlers, hmiEventsQueue, hmiPumpEvent and the pump thread reference.
        /// </summary>
        private readonly object hmiPumpLocker = new object();  // dostęp do kolejki event-ów
        private readonly List<Worker> workers = new List<Worker>();
        private class Worker
        {
            public int UnitId;
            public Thread Thread;
        }
        /// <summary>
        /// Maps a handler name to its unit id, so registering the same name again reuses the
        /// existing unit.
        /// </summary>
        private Dictionary<string, int> hmiHandlers;
        private HMIEventsQueue hmiEventsQueue;
        private Thread hmiPumpThread;
        private ManualResetEvent hmiPumpEvent;
        /// <summary>
        /// Set by any failing loop or by the Close methods. It is cleared only at the start of
        /// MainThreadWorker, so it ends every loop for the rest of that run.
        /// </summary>
        private volatile bool terminateProgram;
        /// <summary>
        /// Carried to ProgramStopped to tell an error stop apart from a normal finish or a user
        /// stop.
        /// </summary>
        private volatile bool stoppedByError;
        public MacroBreakpointEventHandler MacroBreak;
        // events //////////////////////////////////////////////////////////////
        public ApplicationStatus ApplicationStatus
        {
            get { return applicationStatus; }
            set
            {
                // Change and notification happen under the lock, so ApplicationStatusChanged
                // handlers run with it held on the thread that changed the status.
                lock (applicationStatusLocker)
                {
                    if (applicationStatus != value)
                    {
                        applicationStatus = value;
                        ApplicationStatusChanged?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
        }
        /// <summary>
        /// Lets callers make a check-then-act on the status atomic with respect to the runner's own
        /// transitions.
        /// </summary>
        public object ApplicationStatusLocker => this.applicationStatusLocker;
        // private /////////////////////////////////////////////////////////////
        private void OnMacroBegin(int unitId)
        {
            // The executor is queried only when someone listens, which avoids the extra calls on
            // every macro start.
            if (MacroBreak != null)
            {
                string macroName = ZENLEVIO.Common.Executor.GetLastMacroName(unitId);
                int variantIndex = ZENLEVIO.Common.Executor.GetLastMacroVariantIndex(unitId);
                int instanceIndex = ZENLEVIO.Common.Executor.GetLastMacroInstance(unitId);
                MacroBreak(macroName, variantIndex, instanceIndex, false);
            }
        }
        private void OnMacroEnd(int unitId)
        {
            if (MacroBreak != null)
            {
                string macroName = ZENLEVIO.Common.Executor.GetLastMacroName(unitId);
                int variantIndex = ZENLEVIO.Common.Executor.GetLastMacroVariantIndex(unitId);
                int instanceIndex = ZENLEVIO.Common.Executor.GetLastMacroInstance(unitId);
                MacroBreak(macroName, variantIndex, instanceIndex, true);
            }
        }
        private void NotifyProgramError(int unitId)
        {
            string lastMacroName = ZENLEVIO.Common.Executor.GetLastMacroName(unitId);
            int lastMacroVariantIndex = ZENLEVIO.Common.Executor.GetLastMacroVariantIndex(unitId);
            string lastItemName = ZENLEVIO.Common.Executor.GetLastItemName(unitId);
            int lastItemIndex = ZENLEVIO.Common.Executor.GetLastItemIndex(unitId);
            // Only logs. Whether the run stops is decided later, when the unit reports Stopping.
            Log.Instance.WriteMessage(LogLevel.Error, $"Error in execution of instance {lastItemName}[{lastItemIndex}] in {lastMacroName}[{lastMacroVariantIndex}]");
        }

        // worker thread call
        private void WorkerTask(object arg)
        {
            Worker worker = arg as Worker;
            // InitProgram adds only non-negative ids, so this guard only matters for a foreign
            // argument.
            if (worker == null || worker.UnitId < 0)
            {
                return;
            }

            int unitId = worker.UnitId;
            try
            {
                // Each worker resets its own unit on its own thread before stepping it.
                ZENLEVIO.Common.Executor.ResetExecutionUnit(unitId);
                bool errorNotified = false;
                do
                {
                    ZENLEVIO.Common.Executor.RunProcessStatus status = ZENLEVIO.Common.Executor.RunProcess(unitId);
                    if (status.Status == ZENLEVIO.Common.Executor.ProcessStatus.Running)
                    {
                        // A Running step clears the flag, so a later, separate error is logged
                        // again; consecutive error steps are logged once.
                        errorNotified = false;
                        if (status.IsFirstBlock)
                        {
                            OnMacroBegin(unitId);
                        }
                        else if (status.IsAtBreakPoint)
                        {
                            OnMacroEnd(unitId);
                        }
                    }
                    else if (status.Status == ZENLEVIO.Common.Executor.ProcessStatus.ProcessError)
                    {
                        if (!errorNotified)
                        {
                            errorNotified = true;
                            NotifyProgramError(unitId);
                        }
                    }
                    else if (status.Status == ZENLEVIO.Common.Executor.ProcessStatus.Stopping)
                    {
                        // Reaching Stopping after an unrecovered error counts as failure even if
                        // the executor reports success. Failure makes every other loop exit and
                        // cancels running filters.
                        if (!errorNotified && ZENLEVIO.Common.Executor.IsExecutionFinishedSuccessfully(unitId))
                        {
                            break;
                        }
                        else
                        {
                            stoppedByError = true;
                            terminateProgram = true;
                            ZENLEVIO.Common.Executor.SetFiltersCancellation();
                            break;
                        }
                    }
                }
                while (ApplicationStatus != ApplicationStatus.Stopped && !terminateProgram);
            }
            catch (Exception ex)
            {
                terminateProgram = true;
                stoppedByError = true;
                ZENLEVIO.Common.Executor.SetFiltersCancellation();
                Log.Instance.WriteMessage(LogLevel.Error, $"There was a problem while running worker task: {ex.Message}");
            }

            // Reached after a normal exit and after an exception, so the unit is always stopped.
            ZENLEVIO.Common.Executor.StopExecutionUnit(unitId);
        }

        private void StartWorkerThreads()
        {
            foreach (Worker worker in this.workers)
            {
                if (worker.UnitId >= 0)
                {
                    worker.Thread = new Thread(WorkerTask);
                    worker.Thread.Name = "Worker Task";
                    // Background threads do not keep the process alive if the runner is abandoned.
                    worker.Thread.IsBackground = true;
                    worker.Thread.Start(worker);
                }
            }
        }

        private void CloseWorkerThreads()
        {
            if (this.workers.Count == 0)
            {
                return;
            }

            // The flag and the cancellation come before Join: cancellation makes a blocking
            // RunProcess return, and the flag ends the loop, so Join can complete.
            this.terminateProgram = true;
            ZENLEVIO.Common.Executor.SetFiltersCancellation();
            foreach (Worker worker in this.workers)
            {
                if (worker.Thread != null)
                {
                    worker.Thread.Join();
                    // Clearing the reference lets the next StartWorkerThreads create a fresh
                    // thread.
                    worker.Thread = null;
                }
            }
        }

        // worker thread call
        private void HMIPumpWorker()
        {
            try
            {
                foreach (int handlerId in this.hmiHandlers.Values)
                {
                    // Every handler unit is reset once per pump start, not once per event.
                    ZENLEVIO.Common.Executor.ResetExecutionUnit(handlerId);
                }

                HMIEventItem currentEvent = null;
                bool errorNotified = false;
                while (true)
                {
                    this.hmiPumpEvent.WaitOne();
                    lock (this.hmiPumpLocker)
                    {
                        // The stop check and the pop happen under the same lock that
                        // ProcessHMIEvent uses for Push and Set.
                        if (ApplicationStatus == ApplicationStatus.Stopped || this.terminateProgram)
                        {
                            break;
                        }

                        if (currentEvent == null)
                        {
                            currentEvent = this.hmiEventsQueue.Pop(); // next event
                            if (currentEvent == null)
                            {
                                // The event is reset only while the lock confirms the queue is
                                // empty, so an item pushed afterwards sets it again and is not
                                // missed.
                                this.hmiPumpEvent.Reset();
                                continue;
                            }

                            // Prepares the handler unit with this event's arguments before the
                            // first step.
                            currentEvent.Source.InitExecutionUnit(currentEvent.Args);
                        }
                    }

                    int unitId = currentEvent.HandlerId;
                    if (unitId < 0)
                    {
                        continue;
                    }

                    // Steps run outside the lock, so the HMI thread can keep enqueuing while a
                    // handler executes.
                    do
                    {
                        ZENLEVIO.Common.Executor.RunProcessStatus status = ZENLEVIO.Common.Executor.RunProcess(unitId);
                        if (status.Status == ZENLEVIO.Common.Executor.ProcessStatus.Running)
                        {
                            errorNotified = false;
                            if (status.IsFirstBlock)
                            {
                                OnMacroBegin(unitId);
                            }
                            else if (status.IsAtBreakPoint)
                            {
                                OnMacroEnd(unitId);
                            }
                        }
                        else if (status.Status == ZENLEVIO.Common.Executor.ProcessStatus.ProcessError)
                        {
                            if (!errorNotified)
                            {
                                errorNotified = true;
                                NotifyProgramError(unitId);
                            }
                        }
                        else if (status.Status == ZENLEVIO.Common.Executor.ProcessStatus.Stopping)
                        {
                            // Clearing the current event makes the next outer pass pop a new one.
                            currentEvent = null;
                            if (!errorNotified && ZENLEVIO.Common.Executor.IsExecutionFinishedSuccessfully(unitId))
                            {
                                break; // skip to another event
                            }
                            else
                            {
                                // A failed handler ends the whole program, like a failed worker.
                                this.stoppedByError = true;
                                this.terminateProgram = true;
                                ZENLEVIO.Common.Executor.SetFiltersCancellation();

                                // The early return skips the shared cleanup after the try, so the
                                // handler units are stopped here.
                                foreach (int id in this.hmiHandlers.Values)
                                {
                                    ZENLEVIO.Common.Executor.StopExecutionUnit(id);
                                }

                                return;
                            }
                        }

                        // Breaking out with Stopped makes the outer check exit on its next pass.
                        if (ApplicationStatus == ApplicationStatus.Stopped)
                        {
                            break;
                        }
                    }
                    while (!this.terminateProgram);
                }
            }
            catch (Exception ex)
            {
                this.terminateProgram = true;
                this.stoppedByError = true;
                ZENLEVIO.Common.Executor.SetFiltersCancellation();
                Log.Instance.WriteMessage(LogLevel.Error, $"There was a problem while running HMI event handler: {ex.Message}");
            }

            // Runs after a normal exit and after an exception, but not after the early return
            // above, which already did this.
            foreach (int id in this.hmiHandlers.Values)
            {
                ZENLEVIO.Common.Executor.StopExecutionUnit(id);
            }
        }

        public int InitHMIEventHandler(string handlerName)
        {
            // The collections are created lazily under the pump lock, because HMI registration can
            // happen before any run.
            lock (this.hmiPumpLocker)
            {
                if (this.hmiHandlers == null)
                {
                    this.hmiHandlers = new Dictionary<string, int>();
                }

                if (this.hmiEventsQueue == null)
                {
                    this.hmiEventsQueue = new HMIEventsQueue();
                }

                int handlerId;
                if (this.hmiHandlers.TryGetValue(handlerName, out handlerId))
                {
                    return handlerId;
                }

                // A new executor unit is created only for a name not seen before. A negative id is
                // reported as an exception, and nothing is stored for it.
                handlerId = ZENLEVIO.Common.Executor.CreateEventHandlingUnit(handlerName);
                if (handlerId < 0)
                {
                    throw new InvalidOperationException($"Unable to initialize HMI event handling macrofilter \"{handlerName}\".");
                }

                this.hmiHandlers.Add(handlerName, handlerId);
                return handlerId;
            }
        }

        // HMI thread call
        public void ProcessHMIEvent(HMIEventItem item)
        {
            // Reading the volatile status once into a local makes all four comparisons see the
            // same value.
            ApplicationStatus applicationStatus = this.ApplicationStatus;
            // Events are accepted only while a run is active, paused or pausing. In any other
            // state they are dropped silently.
            if (applicationStatus != ApplicationStatus.Started
                && applicationStatus != ApplicationStatus.IterationStep
                && applicationStatus != ApplicationStatus.Pausing
                && applicationStatus != ApplicationStatus.InfiniteLoopPaused)
            {
                return;
            }

            lock (this.hmiPumpLocker)
            {
                // A null queue or event means no handler was registered or the pump never started,
                // so the event is dropped.
                if (this.hmiEventsQueue == null || this.hmiPumpEvent == null)
                {
                    return;
                }

                this.hmiEventsQueue.Push(item);
                this.hmiPumpEvent.Set();
            }
        }

        private void StartHMIPump()
        {
            lock (this.hmiPumpLocker)
            {
                // Without registered handlers no pump thread is started at all.
                if (this.hmiHandlers == null || this.hmiHandlers.Count == 0 || this.hmiEventsQueue == null)
                {
                    return;
                }

                if (this.hmiPumpEvent == null)
                {
                    this.hmiPumpEvent = new ManualResetEvent(false);
                }
                else
                {
                    this.hmiPumpEvent.Reset();
                }

                // Events left over from a previous run are discarded.
                this.hmiEventsQueue.Clear();

                // A pump thread that is still alive is reused rather than duplicated.
                if (this.hmiPumpThread == null || !this.hmiPumpThread.IsAlive)
                {
                    this.hmiPumpThread = new Thread(this.HMIPumpWorker);
                    this.hmiPumpThread.Name = "HMI Events Pump";
                    this.hmiPumpThread.IsBackground = true;
                    this.hmiPumpThread.Start();
                }
            }
        }

        private void CloseHMIPump()
        {
            lock (this.hmiPumpLocker)
            {
                if (this.hmiPumpThread == null || !this.hmiPumpThread.IsAlive || this.hmiPumpEvent == null)
                {
                    return;
                }

                // Setting the event wakes a pump blocked in WaitOne, and cancellation makes a
                // running handler step return, so the pump reaches its exit check.
                this.terminateProgram = true;
                this.hmiPumpEvent.Set();
                ZENLEVIO.Common.Executor.SetFiltersCancellation();

                if (this.hmiEventsQueue != null)
                {
                    this.hmiEventsQueue.Clear();
                }
            }

            // The Join happens outside the lock because the pump thread takes hmiPumpLocker in its
            // loop. Holding the lock here would block both threads.
            this.hmiPumpThread.Join();
            this.hmiPumpThread = null;
        }

        // EXECUTION THREAD ////////////////////////////////////////////////////
        private void MainThreadWorker()
        {
            // Flags from a previous run are cleared so that an old termination does not end this
            // one at once.
            this.terminateProgram = false;
            this.stoppedByError = false;
            this.ExecutionThreadStarted?.Invoke(this, EventArgs.Empty);

            // Pomiar czasu wykonywania programu
            this.TotalTime = 0;
            Clock c = new Clock();
            c.Start();

            bool errorNotified = false;
            // All three conditions must hold: the process initializes, a main unit exists, and the
            // main unit resets.
            bool initialized = ZENLEVIO.Common.Executor.InitProcess();

            if (this.mainUnitId < 0)
            {
                initialized = false;
            }

            if (initialized && !ZENLEVIO.Common.Executor.ResetExecutionUnit(this.mainUnitId))
            {
                initialized = false;
            }

            if (initialized)
            {
                Log.Instance.WriteMessage(LogLevel.Info, "Process initialized.");

                // The pump and the workers start only after successful initialization, and before
                // the first main step.
                StartHMIPump();
                StartWorkerThreads();

                try
                {
                    while (true)
                    {
                        bool iterationFinished = false;
                        ZENLEVIO.Common.Executor.RunProcessStatus status = ZENLEVIO.Common.Executor.RunProcess(this.mainUnitId);
                        if (status.Status == ZENLEVIO.Common.Executor.ProcessStatus.Running)
                        {
                            errorNotified = false;
                            if (status.IsFirstBlock)
                            {
                                OnMacroBegin(this.mainUnitId);
                            }
                            else if (status.IsAtBreakPoint)
                            {
                                OnMacroEnd(this.mainUnitId);
                                // A single-iteration run finishes when the main unit reaches a
                                // breakpoint at the end of an iteration while the status is
                                // IterationStep.
                                iterationFinished = status.IsProgramIterationFinished && ApplicationStatus == ApplicationStatus.IterationStep;
                            }
                        }
                        else if (status.Status == ZENLEVIO.Common.Executor.ProcessStatus.ProcessError && !errorNotified)
                        {
                            errorNotified = true;
                            NotifyProgramError(this.mainUnitId);
                        }

                        // The loop keeps stepping unless the iteration ended, the unit is
                        // stopping, a stop or pause was requested, or another thread failed.
                        if (!iterationFinished
                            && status.Status != ZENLEVIO.Common.Executor.ProcessStatus.Stopping
                            && ApplicationStatus != ApplicationStatus.Stopped
                            && ApplicationStatus != ApplicationStatus.Pausing
                            && !this.terminateProgram)
                        {
                            continue;
                        }

                        if (status.Status == ZENLEVIO.Common.Executor.ProcessStatus.Stopping)
                        {
                            // As with the workers, an error logged since the last Running step
                            // marks the stop as an error even if the executor reports success.
                            if (!errorNotified && ZENLEVIO.Common.Executor.IsExecutionFinishedSuccessfully(this.mainUnitId))
                            {
                                break;
                            }
                            else
                            {
                                this.stoppedByError = true;
                                break;
                            }
                        }

                        // The reset and the status change share the lock with RunProgram's status
                        // check and Set, so a resume cannot fall between them and be lost.
                        lock (this.applicationStatusLocker)
                        {
                            if ((status.IsProgramIterationFinished && ApplicationStatus == ApplicationStatus.IterationStep)
                                || ApplicationStatus == ApplicationStatus.Pausing)
                            {
                                this.mainThreadEvent.Reset();
                                // For example, IterateProgram sets IterationStep, and the main
                                // unit reaches the end of an iteration. The event is then reset,
                                // the status becomes InfiniteLoopPaused, and the wait below blocks
                                // until RunProgram or StopProgram sets the event again.
                                ApplicationStatus = ApplicationStatus.InfiniteLoopPaused;
                            }
                        }

                        // When no pause was entered, the event is still set from RunProgram, so
                        // this returns at once and only the stop check applies.
                        this.mainThreadEvent.WaitOne();
                        if (ApplicationStatus == ApplicationStatus.Stopped || this.terminateProgram)
                        {
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.terminateProgram = true;
                    this.stoppedByError = true;
                    Log.Instance.WriteMessage(LogLevel.Error, $"There was a problem while running program: {ex.Message}");
                }

                // Shutdown order: the main unit is stopped first, then the HMI pump is closed and
                // joined, then the workers.
                ZENLEVIO.Common.Executor.StopExecutionUnit(this.mainUnitId);

                CloseHMIPump();
                CloseWorkerThreads();

                if (ZENLEVIO.Common.Executor.IsExecutionFinished(this.mainUnitId))
                {
                    Log.Instance.WriteMessage(LogLevel.Info, "Program execution finished.");
                }
                else
                {
                    Log.Instance.WriteMessage(LogLevel.Info, "Program execution stopped.");
                }
            }
            else
            {
                Log.Instance.WriteMessage(LogLevel.Error, "Execution process couldn't be initialized.");
            }

            // The reset happens even when initialization failed.
            this.mainThreadEvent.Reset();

            ZENLEVIO.Common.Executor.StopProcess();
            ZENLEVIO.Common.Executor.ProgramExecutionStopped();

            this.TotalTime = c.Time;

            Log.Instance.WriteMessage(LogLevel.Info, "Process stopped.");
            // Returning to Loaded lets RunProgram accept a new start. This happens even when
            // initialization failed.
            ApplicationStatus = ApplicationStatus.Loaded;
            // Zakończenie wykonywania programu
            this.ProgramStopped?.Invoke(this, new ProgramStoppedEventArgs(this.stoppedByError));
        }

        public void InitProgram(string startupMacroName, IEnumerable<string> workerMacrofilters)
        {
            // The worker list is rebuilt on every call; unit ids from an earlier program are
            // dropped.
            this.workers.Clear();
            this.StartupMacroName = startupMacroName;
            this.mainUnitId = ZENLEVIO.Common.Executor.CreateExecutionUnit(startupMacroName, false);
            if (this.mainUnitId < 0)
            {
                throw new ApplicationException("Unable to initialize main program execution unit.");
            }

            foreach (string item in workerMacrofilters)
            {
                // The startup macro is skipped so it is not also run as a worker. For example,
                // with startup "Main" and workers ["Main", "A"], one worker is created, for "A".
                if (item == startupMacroName)
                {
                    continue;
                }

                int unit = ZENLEVIO.Common.Executor.CreateExecutionUnit(item, false);
                if (unit < 0)
                {
                    throw new ApplicationException($"Unable to initialize Worker Macrofilter \"{item}\" program execution unit.");
                }

                this.workers.Add(new Worker { UnitId = unit, Thread = null });
            }
        }

        /// <summary>
        /// After this, MainThreadWorker fails initialization until InitProgram runs again, and the
        /// next InitHMIEventHandler creates new handler units.
        /// </summary>
        public void Cleanup()
        {
            this.workers.Clear();
            this.mainUnitId = -1;

            lock (this.hmiPumpLocker)
            {
                if (this.hmiEventsQueue != null)
                {
                    this.hmiEventsQueue.Clear();
                }

                if (this.hmiHandlers != null)
                {
                    this.hmiHandlers.Clear();
                }
            }
        }

        public void RunProgram(ApplicationStatus runStatus)
        {
            lock (this.applicationStatusLocker)
            {
                // A start is accepted only from Loaded (first start) or InfiniteLoopPaused
                // (resume). Calls in any other state do nothing.
                if (ApplicationStatus != ApplicationStatus.Loaded && ApplicationStatus != ApplicationStatus.InfiniteLoopPaused)
                {
                    return;
                }

                // runStatus is Started for free running or IterationStep for one iteration, which
                // the main loop checks.
                ApplicationStatus = runStatus;

                // uruchom wątek programu jeśli jeszcze nie działa
                if (this.mainThread == null || !this.mainThread.IsAlive)
                {
                    this.mainThread = new Thread(this.MainThreadWorker);
                    this.mainThread.Priority = ThreadPriority.Highest;
                    this.mainThread.Name = "RunProgram";
                    this.mainThread.IsBackground = true;
                    this.mainThread.Start();
                }

                // Wakes a paused program thread. For a newly started thread it leaves the event
                // signaled, so it does not block.
                this.mainThreadEvent.Set();
            }

            if (runStatus == ApplicationStatus.Started)
            {
                lock (this.hmiPumpLocker)
                {
                    if (this.hmiEventsQueue != null && this.hmiEventsQueue.Count > 0 && this.hmiPumpEvent != null && this.hmiPumpThread != null && this.hmiPumpThread.IsAlive)
                    {
                        // wznawiam przetwarzanie zdarzeń HMI (jeśli w trakcie wykonywania programu jakieś się jeszcze pojawiły)
                        this.hmiPumpEvent.Set();
                    }
                }
            }
        }

        public void IterateProgram()
        {
            lock (this.applicationStatusLocker)
            {
                // A freely running program only needs its status switched to IterationStep, and
                // the main loop pauses at the end of the current iteration.
                if (IsProgramThreadAlive && ApplicationStatus == ApplicationStatus.Started)
                {
                    ApplicationStatus = ApplicationStatus.IterationStep;
                    return;
                }
            }

            // runs program in infinite loop - 1 iteration
            this.RunProgram(ApplicationStatus.IterationStep);
        }

        public void PauseProgram()
        {
            lock (this.applicationStatusLocker)
            {
                if (ApplicationStatus == ApplicationStatus.Started || ApplicationStatus == ApplicationStatus.IterationStep)
                {
                    // The main loop notices Pausing after its current step and moves the status to
                    // InfiniteLoopPaused itself.
                    ApplicationStatus = ApplicationStatus.Pausing;
                }
            }
        }

        public void StopProgram()
        {
            lock (this.applicationStatusLocker)
            {
                // A stop is ignored when no run is active.
                if (ApplicationStatus == ApplicationStatus.Stopped
                    || ApplicationStatus == ApplicationStatus.Loaded
                    || ApplicationStatus == ApplicationStatus.None
                    || ApplicationStatus == ApplicationStatus.Unloaded)
                {
                    return;
                }

                // sygnał do zatrzymania całego programu
                ApplicationStatus = ApplicationStatus.Stopped;
                // Setting the event releases a paused program thread, and cancellation interrupts
                // running filters, so all loops reach their Stopped check. The program thread
                // later moves the status back to Loaded.
                this.mainThreadEvent.Set();

                ZENLEVIO.Common.Executor.SetFiltersCancellation();
            }
        }

        public bool IsProgramThreadAlive
        {
            get
            {
                return this.mainThread != null && this.mainThread.IsAlive;
            }
        }

        public void JoinWithProgramThread()
        {
            // Returns at once if the program thread is not running. Calling it from the program
            // thread, for example in a ProgramStopped handler, would make the thread wait on
            // itself and never return.
            if (this.mainThread == null || !this.mainThread.IsAlive)
            {
                return;
            }

            this.mainThread.Join();
        }
    }
}
