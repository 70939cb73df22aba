using System;
using System.Linq;
using System.Text.RegularExpressions;
using CYDAVIK.LogServices.Interfaces.V1.Enum;
using CYDAVIK.LogServices.Unity.V1.Interfaces;
using CYDAVIK.LogServices.V1.Exceptions;
using CYDAVIK.LogServices.V1.Interfaces;
using UnityEngine;

namespace CYDAVIK.LogServices.Unity.V1.Core
{
    /// <summary>
    /// Log writers output final log messages into
    /// destinations of your choice - console, file, etc.
    /// </summary>
    public class UnityLogWriter : ILogWriter
    {
        private ILogFormatter _logFormatter;
        private IUnityLogWriterOptions _options;
        public LogSeverity DefaultSeverity { get; set; } = LogSeverity.Warning | LogSeverity.Error;

        /// <summary>
        /// Constructs log writer with default formatter
        /// </summary>
        /// <param name="logFormatter">Log formatter</param>
        public UnityLogWriter(ILogFormatter logFormatter)
        {
            _logFormatter = logFormatter;
        }

        /// <summary>
        /// Sets options for log writer (not threadsafe)
        /// </summary>
        public void SetOptions(ILogWriterOptions options)
        {
            try
            {
                // The cast is inside the try so a wrong options type surfaces as
                // LogServiceException with both type names. A null options value casts without
                // error and clears the options, which disables all rules and the default format.
                _options = (IUnityLogWriterOptions)options;
            }
            catch (InvalidCastException e)
            {
                // If options is null this path is never reached, since casting null does not
                // throw.
                throw new LogServiceException(string.Format("Invalid log writer options type {0}, expected {1}", options.GetType().Name,
                    typeof(IUnityLogWriterOptions).Name), e);
            }
        }

        /// <summary>
        /// Gets severity for specified tag pattern
        /// </summary>
        /// <param name="tag">Tag to get log severity for</param>
        /// <returns>Severity</returns>
        public LogSeverity GetSeverityForTag(string tag)
        {
            var rule = GetRuleForTag(tag);
            // A matching rule's severity replaces the default outright rather than adding to it.
            return rule == null ? DefaultSeverity : rule.Severity;
        }

        /// <summary>
        /// Logs single message with specific tag identifier and severity. 
        /// </summary>
        /// <param name="logSeverity">Severity of message</param>
        /// <param name="tag">Tag identifier</param>
        /// <param name="message">Log message to process</param>
        public void Log(LogSeverity logSeverity, string tag, object message)
        {
            if (!ShouldLogSeverityForTag(tag, logSeverity))
            {
                return;
            }

            // Each of these lookups runs the rule regexes again, so one logged message matches the
            // rules several times.
            if (HasCustomFormatting(tag))
            {
                message = FormatMessage(message, tag);
            }

            // A severity that is not exactly Info, Warning or Error, such as a combined flag
            // value, matches no case and is silently not logged, even when the filter above let it
            // through.
            switch (logSeverity)
            {
                case LogSeverity.Info:
                    Debug.Log(message);
                    break;
                    
                case LogSeverity.Warning:
                    Debug.LogWarning(message);
                    break;
                
                case LogSeverity.Error:
                    Debug.LogError(message);
                    break;
            }
        }

        /// <summary>
        /// Logs single message with specific tag identifier, severity and exception
        /// </summary>
        /// <param name="logSeverity">Severity of message</param>
        /// <param name="tag">Tag identifier</param>
        /// <param name="message">Log message to process</param>
        /// <param name="exception">Exception to log</param>
        public void Log(LogSeverity logSeverity, string tag, object message, Exception exception)
        {
            if (!ShouldLogSeverityForTag(tag, logSeverity))
            {
                return;
            }

            if (HasCustomFormatting(tag))
            {
                message = FormatMessage(message, tag);
            }
            
            switch (logSeverity)
            {
                case LogSeverity.Info:
                    Debug.Log(message);
                    // The exception goes out as a separate console entry after the message. A null
                    // exception is passed on to Unity unchanged.
                    Debug.LogException(exception);
                    break;
                    
                case LogSeverity.Warning:
                    Debug.LogWarning(message);
                    Debug.LogException(exception);
                    break;
                
                case LogSeverity.Error:
                    Debug.LogError(message);
                    Debug.LogException(exception);
                    break;
            }
        }

        /// <summary>
        /// Logs formatted message with specific tag identifier and severity
        /// </summary>
        /// <param name="logSeverity">Severity of message</param>
        /// <param name="tag">Tag identifier</param>
        /// <param name="provider">Format provider</param>
        /// <param name="format">String format</param>
        /// <param name="args">Formatting arguments</param>
        public void LogFormat(LogSeverity logSeverity, string tag, IFormatProvider provider, string format,
            params object[] args)
        {
            if (!ShouldLogSeverityForTag(tag, logSeverity))
            {
                return;
            }

            if (HasCustomFormatting(tag))
            {
                // Formatting happens before the rule format is applied, so the formatter receives
                // the finished text, not the format string and arguments.
                var message = FormatMessage(string.Format(provider, format, args), tag);
                switch (logSeverity)
                {
                    case LogSeverity.Info:
                        Debug.Log(message);
                        break;
                    
                    case LogSeverity.Warning:
                        Debug.LogWarning(message);
                        break;
                
                    case LogSeverity.Error:
                        Debug.LogError(message);
                        break;
                }
                return;
            }

            var text = string.Format(provider, format, args);
            switch (logSeverity)
            {
                case LogSeverity.Info:
                    Debug.Log(text);
                    break;
                    
                case LogSeverity.Warning:
                    Debug.LogWarning(text);
                    break;
                
                case LogSeverity.Error:
                    Debug.LogError(text);
                    break;
            }
        }

        /// <summary>
        /// Logs formatted message with specific tag identifier and severity
        /// </summary>
        /// <param name="logSeverity">Severity of message</param>
        /// <param name="tag">Tag identifier</param>
        /// <param name="format">String format</param>
        /// <param name="args">Formatting arguments</param>
        public void LogFormat(LogSeverity logSeverity, string tag, string format, params object[] args)
        {
            if (!ShouldLogSeverityForTag(tag, logSeverity))
            {
                return;
            }

            if (HasCustomFormatting(tag))
            {
                // ToString here throws if the formatter returns null, unlike the other overloads,
                // which log the returned object as it is.
                var message = FormatMessage(string.Format(format, args), tag).ToString();
                switch (logSeverity)
                {
                    case LogSeverity.Info:
                        Debug.Log(message);
                        break;
                    
                    case LogSeverity.Warning:
                        Debug.LogWarning(message);
                        break;
                
                    case LogSeverity.Error:
                        Debug.LogError(message);
                        break;
                }
                return;
            }

            switch (logSeverity)
            {
                case LogSeverity.Info:
                    Debug.LogFormat(format, args);
                    break;
                    
                case LogSeverity.Warning:
                    Debug.LogWarningFormat(format, args);
                    break;
                
                case LogSeverity.Error:
                    Debug.LogErrorFormat(format, args);
                    break;
            }
        }

        /// <summary>
        /// Finds rule for specific tag
        /// </summary>
        /// <param name="tag">Tag to check</param>
        /// <returns>Log rule</returns>
        private IUnityLogWriterRule GetRuleForTag(string tag)
        {
            if (_options == null || _options.Rules == null || _options.Rules.Length == 0)
            {
                return null;
            }
            // The first rule whose Tag pattern matches anywhere in the tag wins, so rule order
            // decides precedence. Patterns are unanchored: a rule with Tag "Net" also matches
            // "Network". A null tag or an invalid pattern makes Regex.IsMatch throw.
            return (IUnityLogWriterRule)_options.Rules.FirstOrDefault(rule => Regex.IsMatch(tag, rule.Tag));
        }

        /// <summary>
        /// Checks if this log writer writes specific message by tag
        /// </summary>
        /// <param name="tag">Tag identifier of message</param>
        /// <param name="severity">Log severity</param>
        /// <returns>Status</returns>
        private bool ShouldLogSeverityForTag(string tag, LogSeverity severity)
        {
            var tagSeverity = GetSeverityForTag(tag);
            // Severity is a flag set and the check passes only when every bit of the message
            // severity is in the allowed set. With the default Warning | Error, Info is dropped
            // and Warning passes.
            return ((severity & tagSeverity) == severity);
        }

        /// <summary>
        /// Formats message with specific format
        /// </summary>
        /// <param name="message">Message to format</param>
        /// <param name="tag">Tag identifier</param>
        /// <returns>Formatted message</returns>
        private object FormatMessage(object message, string tag)
        {
            var messageFormat = GetFormatForTag(tag);
            if (string.IsNullOrEmpty(messageFormat))
            {
                return message;
            }
            
            // The formatter is checked only when a format is actually in use, so a writer built
            // with a null formatter works until a format is configured.
            if (_logFormatter == null)
            {
                throw new LogServiceException("Log formatter is not set in writer " + typeof(UnityLogWriter).Name);
            }
            
            return _logFormatter.Format(messageFormat, message, tag, GetDateTime());
        }

        /// <summary>
        /// Gets if log writer has specific custom formatting for this tag
        /// </summary>
        /// <param name="tag">Tag to check</param>
        /// <returns>Does it have custom formatting?</returns>
        private bool HasCustomFormatting(string tag)
        {
            return !string.IsNullOrEmpty(GetFormatForTag(tag));
        }

        /// <summary>
        /// Gets format that log writer will use to format log messages with specific tag
        /// </summary>
        /// <returns>Format</returns>
        private string GetFormatForTag(string tag)
        {
            var rule = GetRuleForTag(tag);
            // A matching rule with an empty format falls back to the options-wide format; null
            // means plain output.
            if (rule != null && !string.IsNullOrEmpty(rule.Format))
            {
                return rule.Format;
            }

            if (_options != null && !string.IsNullOrEmpty(_options.Format))
            {
                return _options.Format;
            }
            return null;
        }

        /// <summary>
        /// Gets current DateTime with UTC/now flag
        /// </summary>
        /// <returns>DateTime according to settings</returns>
        private DateTime GetDateTime()
        {
            // Local time is the default when no options are set.
            return  (_options != null && _options.UseUtc) ? DateTime.UtcNow : DateTime.Now;
        }
    }
}
