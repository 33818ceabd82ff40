/*
 * Root exception of BravaRex; catching it also catches every exception type derived from it.
 */
using System;

namespace BravaRex
{
    public class BravaRexException : Exception
    {
        public BravaRexException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public BravaRexException(string message) : base(message)
        {
        }


    }

}
