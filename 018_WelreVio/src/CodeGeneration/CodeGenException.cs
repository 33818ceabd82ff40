/*
 * Defines the exception that the code generator throws for its own errors, and a subtype for
 * in-place connection errors that builds its message from the port's full location description.
 */
using System;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Code generation exception.
    /// </summary>
    internal class CodeGenException : Exception
    {
        public CodeGenException(string message)
            : base(message)
        {
        }

        public CodeGenException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Exceptions raised by invalid in-place connections.
    /// </summary>
    internal class InplaceProcessingException : CodeGenException
    {
        /// <summary>
        /// The port is dereferenced while the message is built, so passing a null port fails with a
        /// NullReferenceException before this exception exists.
        /// </summary>
        public InplaceProcessingException(Port port)
            : base(string.Format("In-place processing connection error for port \"{0}\".", port.FullLocationDescription))
        {
        }
    }
}
