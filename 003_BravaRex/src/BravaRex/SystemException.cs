/*
 * Inside namespace BravaRex, unqualified SystemException means this class rather than
 * System.SystemException, despite using System.
 */
using System;

namespace BravaRex
{
    public class SystemException : BravaRexException
    {
        public SystemException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public SystemException(string message) : base(message)
        {
        }


    }

}
