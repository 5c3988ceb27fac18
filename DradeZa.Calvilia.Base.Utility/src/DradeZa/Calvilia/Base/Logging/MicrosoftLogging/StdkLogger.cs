/*
 * Adapts the Microsoft ILogger interface onto an ILoggingManager. Log maps each LogLevel to a call
 * on the manager's application or trace handler and passes state.ToString() as the message.
 * IsEnabled checks the trace handler's IsActive flag only for Trace.
 */
using System;
using Microsoft.Extensions.Logging;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.Base.Logging.MicrosoftLogging
{
    public class StdkLogger : ILogger
    {
        private readonly ILoggingManager _stdkLoggingManager;

        public StdkLogger(ILoggingManager loggingManager)
        {
            Guard.ArgumentNotNull(loggingManager, nameof(loggingManager));

            _stdkLoggingManager = loggingManager;
        }


        /// <summary>
        /// No scope is created; callers receive null.
        /// </summary>
        public IDisposable BeginScope<TState>(TState state)
        {
            return null;
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            // Every level other than Trace reports enabled, including None. For example, Warning
            // returns true whatever the handler state, while Trace returns the trace handler's
            // IsActive.
            return logLevel != LogLevel.Trace || _stdkLoggingManager.DefaultLoggingTraceHandler.IsActive;
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            switch (logLevel)
            {
                // Debug and Information both become Info calls, so the two levels look the same in
                // the output.
                case LogLevel.Debug:
                    _stdkLoggingManager.DefaultLoggingApplicationHandler.Info(state.ToString());
                    break;
                case LogLevel.Information:
                    _stdkLoggingManager.DefaultLoggingApplicationHandler.Info(state.ToString());
                    break;
                // None writes nothing, and with no default case any unlisted value also falls
                // through without logging.
                case LogLevel.None:
                    break;
                case LogLevel.Warning:
                    _stdkLoggingManager.DefaultLoggingApplicationHandler.Warn(state.ToString());
                    break;
                case LogLevel.Error:
                case LogLevel.Critical:
                    // Error and Critical share this branch. The exception overload is used only
                    // when an exception is supplied, so a null exception still logs the message.
                    if (exception != null)
                        _stdkLoggingManager.DefaultLoggingApplicationHandler.Error(exception, state.ToString());
                    else
                        _stdkLoggingManager.DefaultLoggingApplicationHandler.Error(state.ToString());
                    break;
                // Trace goes to the trace handler rather than the application handler, and Log
                // does not check IsActive itself.
                case LogLevel.Trace:
                    _stdkLoggingManager.DefaultLoggingTraceHandler.Message(state.ToString());
                    break;
            }
        }
    }


}
