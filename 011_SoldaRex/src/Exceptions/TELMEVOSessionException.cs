/*
 * Defines an exception that derives from InvalidOperationException, so those handlers also catch
 * it; it can wrap only an InvalidOperationException.
 */
using System;
namespace SoldaRex.Exceptions
{
    public class TELMEVOSessionException : InvalidOperationException
    {
        public TELMEVOSessionException() { }
        public TELMEVOSessionException(string message) : base(message) { }
        public TELMEVOSessionException(string message, InvalidOperationException innerException) : base(message, innerException) { }
    }
}
