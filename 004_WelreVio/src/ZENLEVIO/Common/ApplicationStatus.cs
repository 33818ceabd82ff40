namespace ZENLEVIO.Common
{
  public enum ApplicationStatus
  {
    /// <summary>
    /// No program is loaded.
    /// </summary>
    NoProgramLoaded,
    /// <summary>
    /// There is a program loaded, but it is not running.
    /// </summary>
    Idle,
    /// <summary>
    /// The application is loading a program.
    /// </summary>
    Loading,
    /// <summary>
    /// The program is running.
    /// </summary>
    Running,
    /// <summary>
    /// The program is running in this iteration.
    /// </summary>
    Iterating,
    /// <summary>
    /// The program is being executed in step into mode.
    /// </summary>
    SteppingInto,
    /// <summary>
    /// The program is being executed in step over mode.
    /// </summary>
    SteppingOver,
    /// <summary>
    /// The program is being executed in step out mode.
    /// </summary>
    SteppingOut,
    /// <summary>
    /// The application is opening a program.
    /// </summary>
    Opening,
    /// <summary>
    /// The application is in the process of stopping a running program execution.
    /// </summary>
    Stopping,
    /// <summary>
    /// The program is paused.
    /// </summary>
    Paused,
    /// <summary>
    /// The application is in the process of pausing a running program execution.
    /// </summary>
    Pausing,
    /// <summary>
    /// The application is in the process of stopping a running program execution, 
    /// so prior to starting it again.
    /// </summary>
    Rerunning,
    /// <summary>
    /// The program stopped on an error.
    /// </summary>
    Error,
    /// <summary>
    /// An exception was caught while running the program.
    /// </summary>
    ExceptionCaught,

    // The names the runtime's ProgramRunner and TallaRoExecutor use for the same states.
    None = NoProgramLoaded,
    Unloaded = NoProgramLoaded,
    ProgramLoaded = Idle,
    Loaded = Idle,
    LoadingProgram = Loading,
    LoadingFilters = Opening,
    RunningProgramInfinitely = Running,
    Started = Running,
    RunningProgramOneIteration = Iterating,
    IterationStep = Iterating,
    RunningProgramToNextBreak = SteppingInto,
    RunningProgramToBreaking = SteppingOver,
    StoppingProgram = Stopping,
    Stopped = Stopping,
    ProgramPaused = Paused,
    InfiniteLoopPaused = Paused,
    PausingProgram = Pausing,
  }
}
