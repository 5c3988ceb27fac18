using System.Collections.Generic;

namespace DradeZa.Calvilia.Base.Logging.Interface
{
    /// <summary>
    /// Writes trace lines and timed sections (Start/Stop). Nothing is written while the handler is
    /// not active, but Start still returns a handle so that Stop can always be called.
    /// </summary>
    public interface ILoggingTraceHandler : ILoggingHandler
    {
        bool IsActive { get; }

        void Message(string message);
        void Message(string messageFormat, params object[] formatArguments);
        void Message(IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments);

        ILoggingTraceHandle Start(string message);
        ILoggingTraceHandle Start(string messageFormat, params object[] formatArguments);
        ILoggingTraceHandle Start(IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments);

        void Stop(ILoggingTraceHandle handle);
    }
}
