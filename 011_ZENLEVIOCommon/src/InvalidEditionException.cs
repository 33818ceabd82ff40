using System;

namespace ZENLEVIO.Common
{
    /// <summary>
    /// A project made in an edition that this program may not load.
    /// </summary>
    public class InvalidEditionException : Exception
    {
        public InvalidEditionException(string message) : base(message)
        {
        }
    }
}
