using System;

namespace DradeZa.Calvilia.Base.Logging.Interface
{
    /// <summary>
    /// Common part of every logging handler: a name that identifies the handler (and its log
    /// file) and the release of its file outputs.
    /// </summary>
    public interface ILoggingHandler : IDisposable
    {
        string Name { get; }

        bool IsDisposed { get; }
    }
}
