using System;

namespace BravaRex
{
    /// <summary>
    /// Derives from BravaRexException, so catching the base also catches this one.
    /// </summary>
    public class LicenseException : BravaRexException
    {
        public LicenseException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public LicenseException(string message) : base(message)
        {
        }


    }

}
