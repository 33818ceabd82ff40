/*
 * Signals that a program element's type does not match the object type being extracted from it.
 */
namespace WelreVio.Program
{
    using System;
    public class ProgramElementTypeException : Exception
    {
        /// <summary>
        /// Builds a message from the requested type's name and the element's type.
        /// </summary>
        public ProgramElementTypeException(Type extractingType, ProgramElementType type) : 
            base($"Cannot extract object of type {extractingType.Name} from element of type {type.ToString()}")
        {
        }

        public ProgramElementTypeException(string message) : 
            base(message)
        {
        }
    }
}
