using System;

namespace CYDAVIK.LogServices.Interfaces.V1.Enum
{
    /// <summary>
    /// Severity of log messages, each its own bit so severities combine into a set
    /// </summary>
    [Flags]
    public enum LogSeverity
    {
        Info = 1,
        Warning = 2,
        Error = 4
    }
}
