namespace CYDAVIK.LogServices.V1.Interfaces
{
    /// <summary>
    /// Options for log writers
    /// </summary>
    public interface ILogWriterOptions
    {
        /// <summary>
        /// Rules for specific log tag identifiers
        /// </summary>
        ILogWriterRule[] Rules { get; }

        /// <summary>
        /// true if we're using UTC time, false for local time
        /// </summary>
        bool UseUtc { get; }
    }
}
