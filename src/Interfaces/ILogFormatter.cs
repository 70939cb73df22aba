using System;

namespace CYDAVIK.LogServices.V1.Interfaces
{
    /// <summary>
    /// Formats log messages; handed in by the log writer's caller
    /// </summary>
    public interface ILogFormatter
    {
        /// <summary>
        /// Formats message with specific format
        /// </summary>
        /// <param name="format">Message format</param>
        /// <param name="message">Message to format</param>
        /// <param name="tag">Tag identifier</param>
        /// <param name="dateTime">Time of the message</param>
        /// <returns>Formatted message</returns>
        string Format(string format, object message, string tag, DateTime dateTime);
    }
}
