namespace SoldaRex.Exceptions
{
    /// <summary>
    /// Derives from TELMEVOException, so handlers for that base catch login failures too.
    /// </summary>
    public class TELMEVOLoginException : TELMEVOException
    {
        public TELMEVOLoginException() { }
        public TELMEVOLoginException(string message) : base(message) { }
        public TELMEVOLoginException(string message, TELMEVOException innerException) : base(message, innerException) { }
    }
}
