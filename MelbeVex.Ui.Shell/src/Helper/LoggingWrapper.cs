/*
 * Forwards logging calls to three injected handlers: error, fatal, info and warning go to the
 * application handler, input and output messages go to the spy handler, and trace calls go to the
 * trace handler. Except for TraceStart, each method queues the handler call with Task.Run and
 * returns at once. The caller therefore never waits for the write and never sees its exceptions,
 * and entries may reach the handlers in a different order than they were logged.
 */
using System;
using System.Threading.Tasks;
using MelbeVex.Ui.Infrastructure.Logging;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace MelbeVex.Ui.Shell.Helper
{
    public class LoggingWrapper : ILoggingWrapper
    {
        /// <summary>
        /// The handlers are read inside each queued lambda when the task runs, not when the method
        /// is called, so all three must be set before logging starts; a handler that is still null
        /// makes the queued task fail, not the caller.
        /// </summary>
        public ILoggingApplicationHandler LoggingApplicationHandler { get; set; }
        public ILoggingSpyHandler LoggingSpyHandler { get; set; }
        public ILoggingTraceHandler LoggingTraceHandler { get; set; }

        public void Error(string message)
        {
            Task.Run(() => LoggingApplicationHandler.Error(message));
        }

        public void Error(string messageFormat, params object[] formatArguments)
        {
            Task.Run(() => LoggingApplicationHandler.Error(messageFormat, formatArguments));
        }

        public void Error(Exception exception, string message)
        {
            Task.Run(() => LoggingApplicationHandler.Error(exception, message));
        }

        public void Fatal(string message)
        {
            Task.Run(() => LoggingApplicationHandler.Fatal(message));
        }

        public void Fatal(string messageFormat, params object[] formatArguments)
        {
            Task.Run(() => LoggingApplicationHandler.Fatal(messageFormat, formatArguments));
        }

        public void Fatal(Exception exception, string message)
        {
            Task.Run(() => LoggingApplicationHandler.Fatal(exception, message));
        }

        public void Info(string message)
        {
            Task.Run(() => LoggingApplicationHandler.Info(message));
        }

        public void Info(string messageFormat, params object[] formatArguments)
        {
            Task.Run(() => LoggingApplicationHandler.Info(messageFormat, formatArguments));
        }

        public void InputMessage(string message)
        {
            Task.Run(() => LoggingSpyHandler.InputMessage(message));
        }

        public void OutputMessage(string message)
        {
            Task.Run(() => LoggingSpyHandler.OutputMessage(message));
        }

        public void TraceMessage(string message)
        {
            Task.Run(() => LoggingTraceHandler.Message(message));
        }

        public ILoggingTraceHandle TraceStart(string message)
        {
            // Runs synchronously because the caller needs the returned handle to pass to TraceStop
            // later.
            return LoggingTraceHandler.Start(message);
        }

        public void TraceStop(ILoggingTraceHandle handle)
        {
            // A null handle is reported as a warning through the application handler instead of
            // reaching the trace handler.
            if (handle == null)
            {
                Warn("TraceStop: Handle is null");
                return;
            }
            Task.Run(() => LoggingTraceHandler.Stop(handle));
        }

        public void Warn(string message)
        {
            Task.Run(() => LoggingApplicationHandler.Warn(message));
        }

        public void Warn(string messageFormat, params object[] formatArguments)
        {
            Task.Run(() => LoggingApplicationHandler.Warn(messageFormat, formatArguments));
        }

        public void Warn(Exception exception, string message)
        {
            Task.Run(() => LoggingApplicationHandler.Warn(exception, message));
        }
    }
}
