/*
 * Sends log calls to three injected handlers: Error, Info and Warn go to the application handler,
 * InputMessage and OutputMessage to the spy handler, and the trace calls to the trace handler.
 * Each queued lambda reads its handler property when the task runs, not when the call is made. So
 * a handler set or replaced after a call decides where that message goes, and a null handler fails
 * only inside the task. TraceStart is the one call that reaches its handler on the caller's
 * thread.
 */
using System;
using System.Threading.Tasks;
using DradeZa.Calvilia.Base.Logging.Interface;
using ILoggingApplicationHandler = DradeZa.Calvilia.Base.Logging.Interface.ILoggingApplicationHandler;
using ILoggingSpyHandler = DradeZa.Calvilia.Base.Logging.Interface.ILoggingSpyHandler;
using ILoggingTraceHandle = DradeZa.Calvilia.Base.Logging.Interface.ILoggingTraceHandle;

namespace MelbeVex.Infrastructure.Common;

/// <summary>
/// Hands every log call to the thread pool, so callers never wait. Exceptions thrown by the
/// handlers go unobserved, and messages can reach the handlers out of order.
/// </summary>
public class LoggingWrapper : ILoggingWrapper
{
    public ILoggingApplicationHandler LoggingApplicationHandler { get; set; }

    public ILoggingSpyHandler LoggingSpyHandler { get; set; }

    public ILoggingTraceHandler LoggingTraceHandler { get; set; }

    public void Error(string message)
    {
#pragma warning disable CS4014
        Task.Run(() => { LoggingApplicationHandler.Error(message); });
#pragma warning restore CS4014
    }

    public void Error(string messageFormat, params object[] formatArguments)
    {
#pragma warning disable CS4014
        // The params array is captured by reference, not copied, so if the caller changes
        // formatArguments before the task runs, the message is formatted with the changed values.
        Task.Run(() => { LoggingApplicationHandler.Error(messageFormat, formatArguments); });
#pragma warning restore CS4014
    }

    public void Error(System.Exception exception, string message)
    {
#pragma warning disable CS4014
        Task.Run(() => { LoggingApplicationHandler.Error(exception, message); });
#pragma warning restore CS4014
    }

    public void Info(string message)
    {
#pragma warning disable CS4014
        Task.Run(() => { LoggingApplicationHandler.Info(message); });
#pragma warning restore CS4014
    }

    public void Info(string messageFormat, params object[] formatArguments)
    {
#pragma warning disable CS4014
        Task.Run(() => { LoggingApplicationHandler.Info(messageFormat, formatArguments); });
#pragma warning restore CS4014
    }

    public void InputMessage(string message)
    {
#pragma warning disable CS4014
        // Input and output share one spy handler but run as separate tasks, so an OutputMessage
        // logged right after an InputMessage can reach the handler first.
        Task.Run(() => { LoggingSpyHandler.InputMessage(message); });
#pragma warning restore CS4014
    }

    public void OutputMessage(string message)
    {
#pragma warning disable CS4014
        Task.Run(() => { LoggingSpyHandler.OutputMessage(message); });
#pragma warning restore CS4014
    }

    public void TraceMessage(string message)
    {
#pragma warning disable CS4014
        // Goes to the handler's Message, which takes no handle, so it is not tied to any
        // Start/Stop pair.
        Task.Run(() => { LoggingTraceHandler.Message(message); });
#pragma warning restore CS4014
    }

    /// <summary>
    /// Runs synchronously because the caller needs the returned handle for TraceStop.
    /// </summary>
    public ILoggingTraceHandle TraceStart(string message)
    {
        // A null LoggingTraceHandler throws here straight to the caller, unlike the queued calls,
        // where the failure stays inside the task.
        return LoggingTraceHandler.Start(message);
    }

    public void TraceStop(ILoggingTraceHandle handle)
    {
        // A null handle produces a warning instead of reaching the handler.
        if (handle is null)
        {
            // This warning goes to the application handler, not the trace handler, and is itself
            // queued.
            Warn("TraceStop: Handle is null");
            return;
        }

#pragma warning disable CS4014
        // Queued like the other calls, so Stop can run before messages logged earlier.
        Task.Run(() => { LoggingTraceHandler.Stop(handle); });
#pragma warning restore CS4014
    }

    public void Warn(string message)
    {
#pragma warning disable CS4014
        Task.Run(() => { LoggingApplicationHandler.Warn(message); });
#pragma warning restore CS4014
    }

    public void Warn(string messageFormat, params object[] formatArguments)
    {
#pragma warning disable CS4014
        // As with Error and Info, the format arguments are applied only when the handler runs, on
        // a pool thread.
        Task.Run(() => { LoggingApplicationHandler.Warn(messageFormat, formatArguments); });
#pragma warning restore CS4014
    }

    public void Warn(System.Exception exception, string message)
    {
#pragma warning disable CS4014
        Task.Run(() => { LoggingApplicationHandler.Warn(exception, message); });
#pragma warning restore CS4014
    }
}
