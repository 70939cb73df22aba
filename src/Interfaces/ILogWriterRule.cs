using CYDAVIK.LogServices.V1.Core;

namespace CYDAVIK.LogServices.V1.Interfaces
{
    /// <summary>
    /// Rule of a log writer for specific log tag identifiers
    /// </summary>
    public interface ILogWriterRule
    {
        /// <summary>
        /// Rule tag (can be regex)
        /// </summary>
        string Tag { get; }

        /// <summary>
        /// Severity of messages for this tag
        /// </summary>
        LogWriterRuleSeverity Severity { get; }
    }
}
