/*
 * Runtime failure as a BravaRexException; both constructors just forward their arguments to the
 * base.
 */
using System;

namespace BravaRex
{
    public class RuntimeException : BravaRexException
    {
        public RuntimeException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }


    }
}
