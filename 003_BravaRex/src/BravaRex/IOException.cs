/*
 * I/O failure as a BravaRexException; unrelated to System.IO.IOException, whose catch clauses skip
 * it.
 */
using System;

namespace BravaRex
{
    public class IOException : BravaRexException
    {
        public IOException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public IOException(string message) : base(message)
        {
        }


    }
}
