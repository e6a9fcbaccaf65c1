/*
 * Defines an exception that derives from TimeoutException, so TimeoutException handlers also catch
 * it; it can wrap only a TimeoutException.
 */
using System;
namespace SoldaRex.Exceptions
{
    public class TELMEVOInternetException : TimeoutException
    {
        public TELMEVOInternetException() { }
        public TELMEVOInternetException(string message) : base(message) { }
        public TELMEVOInternetException(string message, TimeoutException innerException) : base(message, innerException) { }
    }
}
