using System.Diagnostics;

namespace TallaRo.Runtime
{
    /// <summary>
    /// Measures how long the program runs; <see cref="Time"/> is in seconds.
    /// </summary>
    internal class Clock
    {
        private readonly Stopwatch stopwatch = new Stopwatch();

        public void Start()
        {
            stopwatch.Restart();
        }

        public double Time => stopwatch.Elapsed.TotalSeconds;
    }
}
