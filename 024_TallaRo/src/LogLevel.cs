namespace TallaRo
{
    /// <summary>
    /// Severity of a log entry, from the most verbose to the most severe. The parts spell two of
    /// the levels two ways: Warn is Warning and Fatal is Critical.
    /// </summary>
    public enum LogLevel
    {
        Trace,
        Debug,
        Pass,
        Info,
        Notice,
        Warning,
        Warn = Warning,
        Error,
        Critical,
        Fatal = Critical
    }
}
