namespace SoldaRex.Exceptions
{
    /// <summary>
    /// Derives from TELMEVOException, so handlers for that base also catch service failures.
    /// </summary>
    public class TELMEVOServiceException : TELMEVOException
    {
        public TELMEVOServiceException() { }
        public TELMEVOServiceException(string message) : base(message) { }
        public TELMEVOServiceException(string message, TELMEVOException innerException) : base(message, innerException) { }
    }
}
