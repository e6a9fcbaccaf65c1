/*
 * Declares an Exception subclass whose three constructors pass their arguments unchanged to the
 * matching base constructors.
 */
using System;

namespace SoldaRex.Exceptions
{
    public class TELMEVOException : Exception
    {
        public TELMEVOException() : base() { }
        public TELMEVOException(string message) : base(message) { }
        public TELMEVOException(string message, Exception innerException) : base(message, innerException) { }
    }
}
