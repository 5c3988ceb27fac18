using System;

namespace DradeZa.Calvilia.Base.Logging.Interface
{
    /// <summary>
    /// Handle returned by <see cref="ILoggingTraceHandler.Start(string)"/>; passing it to Stop
    /// writes the end of the traced section with its duration.
    /// </summary>
    public interface ILoggingTraceHandle
    {
        Guid Id { get; }

        string Message { get; }

        DateTime StartTime { get; }

        TimeSpan Elapsed { get; }
    }
}
