/*
 * Defines an exception that derives from NotImplementedException, so handlers for that type also
 * catch it; it can wrap only a NotImplementedException.
 */
using System;


namespace SoldaRex.Exceptions
{
    public class TELMEVONotImplementedException : NotImplementedException
    {
        public TELMEVONotImplementedException() { }
        public TELMEVONotImplementedException(string message) : base(message) { }
        public TELMEVONotImplementedException(string message, NotImplementedException innerException) : base(message, innerException) { }
    }
}
