using System;

namespace BravaRex
{
    /// <summary>
    /// Derives from BravaRexException, so catching the base also catches this one.
    /// </summary>
    public class FatalException : BravaRexException
    {
        public FatalException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public FatalException(string message) : base(message)
        {
        }


    }
}
