/*
 * Cancellation as a BravaRexException; not an OperationCanceledException, so handlers for that
 * type won't catch it.
 */
using System;

namespace BravaRex
{
    public class CancellationException : BravaRexException
    {
        public CancellationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public CancellationException(string message) : base(message)
        {
        }


    }
}
