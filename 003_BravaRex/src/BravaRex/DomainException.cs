using System;

namespace BravaRex
{
    /// <summary>
    /// Derives from BravaRexException, so catching the base also catches this one.
    /// </summary>
    public class DomainException : BravaRexException
    {
        public DomainException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public DomainException(string message) : base(message)
        {
        }


    }
}
