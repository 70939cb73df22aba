using CYDAVIK.LogServices.V1.Interfaces;

namespace CYDAVIK.LogServices.Unity.V1.Interfaces
{
    /// <summary>
    /// Rule for unity log writer
    /// </summary>
    public interface IUnityLogWriterRule : ILogWriterRule
    {
        /// <summary>
        /// Format to use for outputting messages
        /// </summary>
        string Format { get; }
    }
}
