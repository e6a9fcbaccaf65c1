/*
 * Defines an exception that derives from InvalidDataContractException, so handlers for that
 * serialization type also catch it; the wrapping constructor accepts only that type.
 */
using System.Runtime.Serialization;


namespace SoldaRex.Exceptions
{
    public class TELMEVOInvalidResponseException : InvalidDataContractException
    {
        public TELMEVOInvalidResponseException() { }
        public TELMEVOInvalidResponseException(string message) : base(message) { }
        public TELMEVOInvalidResponseException(string message, InvalidDataContractException innerException) : base(message, innerException) { }
    }
}
