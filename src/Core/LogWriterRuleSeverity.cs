using CYDAVIK.LogServices.Interfaces.V1.Enum;

namespace CYDAVIK.LogServices.V1.Core
{
    /// <summary>
    /// Severity set of a log writer rule
    /// </summary>
    public struct LogWriterRuleSeverity
    {
        private readonly LogSeverity _severity;

        /// <summary>
        /// Constructs rule severity from a set of log severities
        /// </summary>
        /// <param name="severity">Severities the rule lets through</param>
        public LogWriterRuleSeverity(LogSeverity severity)
        {
            _severity = severity;
        }

        public static implicit operator LogSeverity(LogWriterRuleSeverity ruleSeverity)
        {
            return ruleSeverity._severity;
        }
    }
}
