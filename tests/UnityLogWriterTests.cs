/*
 * Checks the Unity log writer by redirecting Console.Out while it logs and comparing the captured
 * lines with the expected output. Small helpers build rules, record the time handed to the
 * formatter, and supply an options type the writer must reject. The cases cover option type
 * checks, first-match rule lookup with a default severity, severity filtering, choice between rule
 * and options formats, local or UTC time, a missing formatter, exception output, and formatting
 * with a provider.
 */
using System;
using System.Globalization;
using System.IO;
using CYDAVIK.LogServices.Interfaces.V1.Enum;
using CYDAVIK.LogServices.Unity.V1.Core;
using CYDAVIK.LogServices.V1.Core;
using CYDAVIK.LogServices.V1.Exceptions;
using CYDAVIK.LogServices.V1.Interfaces;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs of the Unity log writer, read back from the stand-in console.
    /// One class, so its tests never run in parallel over Console.Out.
    /// </summary>
    public class UnityLogWriterTests
    {
        /// <summary>
        /// Writes only the message and tag, and keeps the last time it received so a test can
        /// inspect its Kind.
        /// </summary>
        private class TestFormatter : ILogFormatter
        {
            public DateTime LastDateTime;

            public string Format(string format, object message, string tag, DateTime dateTime)
            {
                LastDateTime = dateTime;
                // Only two arguments are passed, so a format that refers to {2} would throw
                // FormatException here.
                return string.Format(format, message, tag);
            }
        }

        /// <summary>
        /// Implements only the base options interface and not IUnityLogWriterOptions, so SetOptions
        /// is expected to reject it.
        /// </summary>
        private class OtherOptions : ILogWriterOptions
        {
            public ILogWriterRule[] Rules => null;
            public bool UseUtc => false;
        }

        private static UnityLogWriterRule Rule(string tag, LogSeverity severity, string format = null)
        {
            return new UnityLogWriterRule { Tag = tag, Severity = new LogWriterRuleSeverity(severity), Format = format };
        }

        /// <summary>
        /// Restores the original writer in finally even if the log call throws, then splits on
        /// newlines and drops empty entries, so the trailing newline adds no blank element:
        /// "Warning: warn", newline, "Error: fail", newline gives two lines.
        /// </summary>
        private static string[] ConsoleLines(Action log)
        {
            var output = new StringWriter();
            var original = System.Console.Out;
            System.Console.SetOut(output);
            try
            {
                log();
            }
            finally
            {
                System.Console.SetOut(original);
            }
            return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void SetOptions_OtherOptionsType_ThrowsNamingBothTypes()
        {
            var writer = new UnityLogWriter(new TestFormatter());

            var e = Assert.Throws<LogServiceException>(() => writer.SetOptions(new OtherOptions()));

            Assert.Contains("OtherOptions", e.Message);
            Assert.Contains("IUnityLogWriterOptions", e.Message);
        }

        [Fact]
        public void GetSeverityForTag_FirstMatchingRuleDecidesElseDefault()
        {
            var writer = new UnityLogWriter(new TestFormatter());
            writer.SetOptions(new UnityLogWriterOptions
            {
                Rules = new[] { Rule("Net", LogSeverity.Info), Rule("Network", LogSeverity.Error) }
            });

            // "Net" has no anchors, so it matches inside "MyNetwork", and as the first match its
            // Info wins over the later "Network" rule; "Audio" matches no rule and gets the
            // default Warning | Error.
            Assert.Equal(LogSeverity.Info, writer.GetSeverityForTag("MyNetwork"));
            Assert.Equal(LogSeverity.Warning | LogSeverity.Error, writer.GetSeverityForTag("Audio"));
        }

        [Fact]
        public void Log_FiltersBySeverityAndWritesUnityLogType()
        {
            // Without a formatter or options, Info falls outside the default severities, and each
            // kept message gets its Unity log type as a prefix.
            var writer = new UnityLogWriter(null);

            var lines = ConsoleLines(() =>
            {
                writer.Log(LogSeverity.Info, "Game", "dropped");
                writer.Log(LogSeverity.Warning, "Game", "warn");
                writer.Log(LogSeverity.Error, "Game", "fail");
            });

            Assert.Equal(new[] { "Warning: warn", "Error: fail" }, lines);
        }

        [Fact]
        public void Log_AppliesRuleFormatElseOptionsFormat()
        {
            var writer = new UnityLogWriter(new TestFormatter());
            writer.SetOptions(new UnityLogWriterOptions
            {
                Format = "[{1}] {0}",
                Rules = new[] { Rule("^Net$", LogSeverity.Info, "{1}: {0}"), Rule("^Audio$", LogSeverity.Info, "") }
            });

            var lines = ConsoleLines(() =>
            {
                writer.Log(LogSeverity.Info, "Net", "up");
                writer.Log(LogSeverity.Info, "Audio", "on");
                writer.Log(LogSeverity.Warning, "Game", "low");
            });

            // Net uses its rule format; the Audio rule's empty format falls back to the options
            // format, as does Game, which matches no rule.
            Assert.Equal(new[] { "Log: Net: up", "Log: [Audio] on", "Warning: [Game] low" }, lines);
        }

        [Fact]
        public void Log_PassesLocalTimeElseUtcToFormatter()
        {
            var formatter = new TestFormatter();
            var writer = new UnityLogWriter(formatter);
            var options = new UnityLogWriterOptions { Format = "{0}" };
            writer.SetOptions(options);

            ConsoleLines(() => writer.Log(LogSeverity.Error, "Game", "x"));
            Assert.Equal(DateTimeKind.Local, formatter.LastDateTime.Kind);

            // Changes the options instance that was already passed to SetOptions; the test relies
            // on the writer reading UseUtc from that same instance on each Log.
            options.UseUtc = true;
            ConsoleLines(() => writer.Log(LogSeverity.Error, "Game", "x"));
            Assert.Equal(DateTimeKind.Utc, formatter.LastDateTime.Kind);
        }

        [Fact]
        public void Log_FormatWithoutFormatter_Throws()
        {
            var writer = new UnityLogWriter(null);
            writer.SetOptions(new UnityLogWriterOptions { Format = "[{1}] {0}" });

            // A format is set but there is no formatter to apply it, so logging must throw.
            Assert.Throws<LogServiceException>(() => writer.Log(LogSeverity.Error, "Game", "x"));
        }

        [Fact]
        public void LogWithException_WritesMessageThenException()
        {
            var writer = new UnityLogWriter(null);

            var lines = ConsoleLines(() => writer.Log(LogSeverity.Error, "Game", "fail", new InvalidOperationException("boom")));

            Assert.Equal(new[] { "Error: fail", "Exception: System.InvalidOperationException: boom" }, lines);
        }

        [Fact]
        public void LogFormat_FormatsArgumentsThenAppliesTagFormat()
        {
            var writer = new UnityLogWriter(new TestFormatter());
            writer.SetOptions(new UnityLogWriterOptions { Rules = new[] { Rule("^Net$", LogSeverity.Warning, "[{1}] {0}") } });

            var lines = ConsoleLines(() =>
            {
                writer.LogFormat(LogSeverity.Warning, "Net", "{0} of {1}", 1, 2);
                // A null provider must give the same result as the overload without one.
                writer.LogFormat(LogSeverity.Warning, "Net", null, "{0} of {1}", 3, 4);
                writer.LogFormat(LogSeverity.Error, "Game", "{0} of {1}", 5, 6);
            });

            Assert.Equal(new[] { "Warning: [Net] 1 of 2", "Warning: [Net] 3 of 4", "Error: 5 of 6" }, lines);
        }

        [Fact]
        public void LogFormat_WithoutTagFormat_UsesProvider()
        {
            var writer = new UnityLogWriter(null);
            var german = CultureInfo.GetCultureInfo("de-DE");

            // German culture uses a comma as decimal separator, so 1.5 becomes "1,5"; with no tag
            // format, the provider alone shapes the message.
            var lines = ConsoleLines(() => writer.LogFormat(LogSeverity.Warning, "Game", german, "{0}", 1.5));

            Assert.Equal(new[] { "Warning: 1,5" }, lines);
        }
    }
}
