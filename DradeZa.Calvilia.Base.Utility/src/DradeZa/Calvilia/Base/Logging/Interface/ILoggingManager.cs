using System;

namespace DradeZa.Calvilia.Base.Logging.Interface
{
    /// <summary>
    /// Owns the handlers of one process: the default handlers for the application, and the
    /// framework handlers that the base libraries write to. The Stdk and Calvilia framework
    /// properties name the same framework handlers.
    /// </summary>
    public interface ILoggingManager : IDisposable
    {
        ILoggingApplicationHandler DefaultLoggingApplicationHandler { get; }

        ILoggingTraceHandler DefaultLoggingTraceHandler { get; }

        ILoggingSpyHandler DefaultLoggingSpyHandler { get; }

        ILoggingApplicationHandler CalviliaFrameworkLoggingApplicationHandler { get; }

        ILoggingTraceHandler CalviliaFrameworkLoggingTraceHandler { get; }

        ILoggingApplicationHandler StdkFrameworkLoggingApplicationHandler { get; }

        ILoggingTraceHandler StdkFrameworkLoggingTraceHandler { get; }

        bool IsDisposed { get; }
    }
}
