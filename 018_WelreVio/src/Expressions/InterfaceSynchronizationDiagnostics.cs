/*
 * Holds the duration and deduction iteration count of one interface synchronization.
 */
using System;

namespace WelreVio.Expressions
{
    public class InterfaceSynchronizationDiagnostics
    {
        public TimeSpan Duration { get; set; }

        public int DeductionIterationCount { get; set; }
    }
}
