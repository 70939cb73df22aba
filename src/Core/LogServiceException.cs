using System;

namespace CYDAVIK.LogServices.V1.Exceptions
{
    /// <summary>
    /// Exception thrown by log services when they are misconfigured
    /// </summary>
    public class LogServiceException : Exception
    {
        public LogServiceException(string message) : base(message)
        {
        }

        public LogServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
