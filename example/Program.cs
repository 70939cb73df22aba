/*
 * Sets up a Unity log writer with the caller's own formatter, a default format and two tag rules,
 * then logs messages of several tags and severities. The rules can only decide severity and format
 * for the logs that follow once SetOptions has run. The drops and formats that the comments on
 * each call describe are the outcomes that the tests expect.
 */
using System;
using CYDAVIK.LogServices.Interfaces.V1.Enum;
using CYDAVIK.LogServices.Unity.V1.Core;
using CYDAVIK.LogServices.V1.Core;
using CYDAVIK.LogServices.V1.Interfaces;

namespace Example
{
    /// <summary>
    /// The caller's own formatter: {0} message, {1} tag, {2} time
    /// </summary>
    public class SimpleLogFormatter : ILogFormatter
    {
        /// <summary>
        /// Passes message, tag and time as arguments 0, 1 and 2, so "{2:HH:mm:ss} [{1}] {0}" prints
        /// the time of day, then the bracketed tag, then the message.
        /// </summary>
        public string Format(string format, object message, string tag, DateTime dateTime)
        {
            return string.Format(format, message, tag, dateTime);
        }
    }

    public static class Program
    {
        public static void Main()
        {
            ILogWriter writer = new UnityLogWriter(new SimpleLogFormatter());
            // Rule tags are regex patterns: "^Network" matches any tag that starts with Network,
            // such as "NetworkClient", while "^Audio$" matches only the exact tag "Audio", which
            // sets no Format of its own.
            writer.SetOptions(new UnityLogWriterOptions
            {
                Format = "[{1}] {0}",
                Rules = new[]
                {
                    new UnityLogWriterRule { Tag = "^Network", Severity = new LogWriterRuleSeverity(LogSeverity.Info | LogSeverity.Warning | LogSeverity.Error), Format = "{2:HH:mm:ss} [{1}] {0}" },
                    new UnityLogWriterRule { Tag = "^Audio$", Severity = new LogWriterRuleSeverity(LogSeverity.Error) }
                }
            });

            writer.Log(LogSeverity.Info, "Game", "Dropped: Info is not in the default Warning | Error");
            writer.Log(LogSeverity.Warning, "Game", "Low memory");
            writer.Log(LogSeverity.Info, "NetworkClient", "Connected, Info let through by the rule");
            writer.Log(LogSeverity.Warning, "Audio", "Dropped: the Audio rule lets only errors through");
            writer.Log(LogSeverity.Error, "Audio", "Device lost", new InvalidOperationException("No output device"));
            // The arguments are filled in first, giving "Level 3 failed to load after 250 ms",
            // which is then logged as an error under the tag Game.
            writer.LogFormat(LogSeverity.Error, "Game", "Level {0} failed to load after {1} ms", 3, 250);
        }
    }
}
