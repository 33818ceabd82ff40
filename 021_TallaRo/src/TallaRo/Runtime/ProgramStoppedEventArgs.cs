/*
 * Event data carrying a flag, fixed at construction and read-only afterwards, that tells handlers
 * whether a program stopped because of an error.
 */
using System;

namespace TallaRo.Runtime
{
    internal class ProgramStoppedEventArgs : EventArgs
    {
        private bool isStoppedByError;
        public ProgramStoppedEventArgs(bool stoppedByError)
        {
            this.isStoppedByError = stoppedByError;
        }
        public bool IsStoppedByError
        {
            get { return this.isStoppedByError; }
        }
    }
}
