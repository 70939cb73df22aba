using CYDAVIK.LogServices.V1.Interfaces;

namespace CYDAVIK.LogServices.Unity.V1.Interfaces
{
    /// <summary>
    /// Options for unity log service
    /// </summary>
    public interface IUnityLogWriterOptions : ILogWriterOptions
    {
        /// <summary>
        /// Default format that will be used when outputting messages in unity log writer
        /// </summary>
        string Format { get; }
    }
}
