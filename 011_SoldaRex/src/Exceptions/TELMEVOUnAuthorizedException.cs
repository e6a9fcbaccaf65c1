/*
 * Defines an exception that derives from UnauthorizedAccessException, so catch blocks for that
 * type also catch it; the wrapping constructor accepts only that type.
 */
using System;


namespace SoldaRex.Exceptions
{
    public class TELMEVOUnAuthorizedException : System.UnauthorizedAccessException
    {
        public TELMEVOUnAuthorizedException() { }
        public TELMEVOUnAuthorizedException(string message) : base(message) { }
        public TELMEVOUnAuthorizedException(string message, UnauthorizedAccessException innerException) : base(message, innerException) { }
    }
}
