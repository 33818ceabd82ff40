using System;

namespace BravaRex
{
    /// <summary>
    /// Derives from BravaRexException, so catching the base also catches this one.
    /// </summary>
    public class AssertionException : BravaRexException
    {
        public AssertionException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public AssertionException(string message) : base(message)
        {
        }


    }

}
