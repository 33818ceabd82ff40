namespace WelreVio
{
  /// <summary>
  /// Quality level of visualization of the results after program is being executed.
  /// </summary>
  public enum PreviewQualityLevel
  {
    /// <summary>
    /// Fast execution - low quality
    /// </summary>
    Fast,
    Balanced,
    HighQuality,
    /// <summary>
    /// Default execution
    /// </summary>
    Default = Balanced
  }

  /// <summary>
  /// Visualization mode after program is being executed.
  /// </summary>
  public enum ProgramVisualizationMode
  {
    UpdateOnceAnIteration,
    UpdateAfterEachFilter,
    /// <summary>
    /// Do not display results.
    /// </summary>
    DisableVisualization
  }

  /// <summary>
  /// An enumeration, which determines a level of program details being displayed in the main window.
  /// </summary>
  public enum UserLevel
  {
    /// <summary>
    /// User level was not specified.
    /// </summary>
    Undefined = -1,

    /// <summary>
    /// This user level is designed for production engineers, who want to quickly build
    /// simple machine vision projects without time devoted to learn the full capabilities
    /// of the software. In basic mode functions are grouped into easy to understand
    /// categories, and low-level details are hidden. Beginners can quickly understand the
    /// software capabilities and focus on using existing functions in order to prototype
    /// applications without analyzing details of their implementation.
    /// </summary>
    Basic = 0,

    /// <summary>
    /// This user level is designed for machine vision engineers, who want quick access to
    /// functions and who want to see some details of filters and function contracts.
    /// Advanced mode preserves the full freedom of using advanced functions, but at the
    /// same time gives access to functions used to create new functions by macro recording.
    /// </summary>
    Advanced = 1,

    /// <summary>
    /// Gives access to experimental and scientific (not widely used) functions.
    /// </summary>
    Expert = 2,
  }
}
