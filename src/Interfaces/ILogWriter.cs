using System;
using CYDAVIK.LogServices.Interfaces.V1.Enum;

namespace CYDAVIK.LogServices.V1.Interfaces
{
    /// <summary>
    /// Log writers output final log messages into
    /// destinations of your choice - console, file, etc.
    /// </summary>
    public interface ILogWriter
    {
        /// <summary>
        /// Severity used for tags that no rule matches
        /// </summary>
        LogSeverity DefaultSeverity { get; set; }

        /// <summary>
        /// Sets options for log writer
        /// </summary>
        void SetOptions(ILogWriterOptions options);

        /// <summary>
        /// Gets severity for specified tag pattern
        /// </summary>
        LogSeverity GetSeverityForTag(string tag);

        /// <summary>
        /// Logs single message with specific tag identifier and severity
        /// </summary>
        void Log(LogSeverity logSeverity, string tag, object message);

        /// <summary>
        /// Logs single message with specific tag identifier, severity and exception
        /// </summary>
        void Log(LogSeverity logSeverity, string tag, object message, Exception exception);

        /// <summary>
        /// Logs formatted message with specific tag identifier and severity
        /// </summary>
        void LogFormat(LogSeverity logSeverity, string tag, IFormatProvider provider, string format, params object[] args);

        /// <summary>
        /// Logs formatted message with specific tag identifier and severity
        /// </summary>
        void LogFormat(LogSeverity logSeverity, string tag, string format, params object[] args);
    }
}
