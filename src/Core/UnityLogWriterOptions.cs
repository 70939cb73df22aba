using CYDAVIK.LogServices.Unity.V1.Interfaces;
using CYDAVIK.LogServices.V1.Core;
using CYDAVIK.LogServices.V1.Interfaces;

namespace CYDAVIK.LogServices.Unity.V1.Core
{
    /// <summary>
    /// Options for unity log service
    /// </summary>
    public class UnityLogWriterOptions : IUnityLogWriterOptions
    {
        /// <summary>
        /// Default format that will be used when outputting messages in unity log writer
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Rules for specific log tag identifiers
        /// </summary>
        public UnityLogWriterRule[] Rules { get; set; }
        /// <summary>
        /// Explicit implementation exposes the typed array through the base interface. The writer
        /// casts each matched rule back to IUnityLogWriterRule, so every element must implement it.
        /// </summary>
        ILogWriterRule[] ILogWriterOptions.Rules => Rules;

        /// <summary>
        /// true if we're using UTC time, false for local time
        /// </summary>
        public bool UseUtc { get; set; }
    }
    
    /// <summary>
    /// Rule for unity log writer
    /// </summary>
    public class UnityLogWriterRule : IUnityLogWriterRule
    {
        /// <summary>
        /// Rule tag (can be regex)
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// Severity of messages for this tag
        /// </summary>
        public LogWriterRuleSeverity Severity { get; set; }

        /// <summary>
        /// Format to use for outputting messages
        /// </summary>
        public string Format { get; set; }
    }
}
