/*
 * Contract for logging at info, warning, error and fatal levels, each with plain-message and
 * format-argument overloads, and error, fatal and warning also with an exception overload.
 * Separate calls log input, output and trace messages.
 */
using System;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace MelbeVex.Ui.Infrastructure.Logging
{
    public interface ILoggingWrapper
    {
        void Info(string message);
        void Info(string messageFormat, params object[] formatArguments);        
        void Error(string message);
        void Error(string messageFormat, params object[] formatArguments);
        void Error(Exception exception, string message);
        void Fatal(string message);
        void Fatal(string messageFormat, params object[] formatArguments);
        void Fatal(Exception exception, string message);
        void Warn(string message);
        void Warn(string messageFormat, params object[] formatArguments);
        void Warn(Exception exception, string message);
        void InputMessage(string message);
        void OutputMessage(string message);
        void TraceMessage(string message);
        /// <summary>
        /// Returns a handle that is then passed to TraceStop to end the trace this call started.
        /// </summary>
        ILoggingTraceHandle TraceStart(string message);
        void TraceStop(ILoggingTraceHandle handle);
    }
}
