/*
 * Defines an exception that derives from NullReferenceException, so catch blocks for that type
 * also catch it; it can wrap only a NullReferenceException.
 */
using System;


namespace SoldaRex.Exceptions
{
    public class TELMEVONotAvailableException : System.NullReferenceException
    {
        public TELMEVONotAvailableException() { }
        public TELMEVONotAvailableException(string message) : base(message) { }
        public TELMEVONotAvailableException(string message, NullReferenceException innerException) : base(message, innerException) { }
    }
}
