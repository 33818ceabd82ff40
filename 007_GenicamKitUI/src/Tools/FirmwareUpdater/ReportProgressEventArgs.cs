using System;
using System.Windows.Forms;

namespace GenicamKit.UI.Tools.FirmwareUpdater
{
  /// <summary>
  /// Report of step progress.
  /// </summary>
  class ReportProgressEventArgs : EventArgs
  {
    /// <summary>
    /// Name of the step for which the progress is reported.
    /// </summary>
    public string StepName { get; }
    /// <summary>
    /// Elapsed time of the whole update process in milliseconds.
    /// </summary>
    public int ElapsedTime { get; }
    /// <summary>
    /// Cumulative time of the current step in milliseconds.
    /// </summary>
    public int StepTime { get; }
    /// <summary>
    /// Total time of the current step in milliseconds.
    /// If total time is non-positive, it is unknown.
    /// </summary>
    public int TotalTime { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ReportProgressEventArgs"/> class.
    /// </summary>
    /// <param name="stepName">Name of the current step.</param>
    /// <param name="elapsed">Elapsed time in milliseconds.</param>
    /// <param name="step">Cumulative step time in milliseconds.</param>
    /// <param name="total">Total step time in milliseconds.</param>
    public ReportProgressEventArgs(string stepName, int elapsed, int step, int total) :
      base()
    {
      // Times are in milliseconds; a non-positive total means the step length is unknown.
      this.StepName = stepName;
      this.ElapsedTime = elapsed;
      this.StepTime = step;
      this.TotalTime = total;
    }
  }
}
