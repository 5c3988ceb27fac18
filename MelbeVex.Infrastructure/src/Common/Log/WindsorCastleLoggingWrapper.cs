/*
 * Adapts Castle's ILogger onto the application's ILoggingWrapper and filters calls by a
 * Microsoft.Extensions.Logging LogLevel threshold. Trace, Debug and Info all go to the wrapper's
 * Info, Warn goes to Warn, and Error and Fatal both go to Error. The exception overloads at Trace,
 * Debug and Info append only exception.Message, while those at Warn, Error and Fatal pass the
 * exception object. Castle's "Tried to resolve ... Ignoring" warnings are demoted to Trace.
 */
using Castle.Core.Logging;
using Microsoft.Extensions.Logging;
using System;

namespace MelbeVex.Infrastructure.Common.Log
{
    public class WindsorCastleLoggingWrapper : Castle.Core.Logging.ILogger
    {
        private readonly ILoggingWrapper _loggingWrapper;

        /// <summary>
        /// Threshold level; LogLevel runs Trace &lt; Debug &lt; Information &lt; Warning &lt; Error
        /// &lt; Critical &lt; None, so Warning enables only Warn, Error and Fatal, and None enables
        /// nothing.
        /// </summary>
        private readonly LogLevel _level;

        public WindsorCastleLoggingWrapper(ILoggingWrapper loggingWrapper, LogLevel level)
        {
            _loggingWrapper = loggingWrapper;
            _level = level;
        }

        /// <summary>
        /// Each Is...Enabled flag is true when the threshold is at or below that level; with a
        /// threshold of Debug, IsTraceEnabled is false and IsDebugEnabled is true.
        /// </summary>
        public bool IsTraceEnabled => _level <= LogLevel.Trace;

        public bool IsDebugEnabled => _level <= LogLevel.Debug;

        public bool IsInfoEnabled => _level <= LogLevel.Information;

        public bool IsWarnEnabled => _level <= LogLevel.Warning;

        public bool IsErrorEnabled => _level <= LogLevel.Error;

        public bool IsFatalEnabled => _level <= LogLevel.Critical;

        /// <summary>
        /// The child logger's name is ignored; the same instance and threshold are returned.
        /// </summary>
        public Castle.Core.Logging.ILogger CreateChildLogger(string loggerName)
        {
            return this;
        }

        public void Trace(string message)
        {
            // Trace output is written at the wrapper's Info level, so once it is enabled it looks
            // the same as Info output.
            if (IsTraceEnabled)
                _loggingWrapper.Info(message);
        }

        public void Trace(Func<string> messageFactory)
        {
            // The factory is only invoked when Trace is enabled, so no message is built when it is
            // off.
            if (IsTraceEnabled)
                Trace(messageFactory());
        }

        public void Trace(string message, System.Exception exception)
        {
            // Only exception.Message is kept; the exception object is not passed to the wrapper.
            if (IsTraceEnabled)
                _loggingWrapper.Info(message + ": " + exception.Message);
        }

        public void TraceFormat(string format, params object[] args)
        {
            // string.Format only runs when enabled, so a bad format string throws FormatException
            // only at enabled levels.
            if (IsTraceEnabled)
                _loggingWrapper.Info(string.Format(format, args));
        }

        public void TraceFormat(System.Exception exception, string format, params object[] args)
        {
            if (IsTraceEnabled)
                _loggingWrapper.Info(string.Format(format, args) + ": " + exception.Message);
        }

        public void TraceFormat(IFormatProvider fp, string format, params object[] args)
        {
            if (IsTraceEnabled)
                _loggingWrapper.Info(string.Format(fp, format, args));
        }

        public void TraceFormat(System.Exception exception, IFormatProvider fp, string format, params object[] args)
        {
            if (IsTraceEnabled)
                _loggingWrapper.Info(string.Format(fp, format, args) + ": " + exception.Message);
        }

        public void Debug(string message)
        {
            // Debug output also goes to the wrapper's Info level.
            if (IsDebugEnabled)
                _loggingWrapper.Info(message);
        }

        public void Debug(Func<string> messageFactory)
        {
            if (IsDebugEnabled)
                Debug(messageFactory());
        }

        public void Debug(string message, System.Exception exception)
        {
            // Like Trace, only the exception's message text survives.
            if (IsDebugEnabled)
                _loggingWrapper.Info(message + ": " + exception.Message);
        }

        public void DebugFormat(string format, params object[] args)
        {
            if (IsDebugEnabled)
                _loggingWrapper.Info(string.Format(format, args));
        }

        public void DebugFormat(System.Exception exception, string format, params object[] args)
        {
            if (IsDebugEnabled)
                _loggingWrapper.Info(string.Format(format, args) + ": " + exception.Message);
        }

        public void DebugFormat(IFormatProvider fp, string format, params object[] args)
        {
            if (IsDebugEnabled)
                _loggingWrapper.Info(string.Format(fp, format, args));
        }

        public void DebugFormat(System.Exception exception, IFormatProvider fp, string format, params object[] args)
        {
            if (IsDebugEnabled)
                _loggingWrapper.Info(string.Format(fp, format, args) + ": " + exception.Message);
        }

        public void Info(string message)
        {
            if (IsInfoEnabled)
                _loggingWrapper.Info(message);
        }

        public void Info(Func<string> messageFactory)
        {
            if (IsInfoEnabled)
                Info(messageFactory());
        }

        public void Info(string message, System.Exception exception)
        {
            if (IsInfoEnabled)
                _loggingWrapper.Info(message + ": " + exception.Message);
        }

        public void InfoFormat(string format, params object[] args)
        {
            // Unlike the other Format methods, the format and arguments are handed unformatted to
            // the wrapper, whose own overload decides how they are combined.
            if (IsInfoEnabled)
                _loggingWrapper.Info(format, args);
        }

        public void InfoFormat(System.Exception exception, string format, params object[] args)
        {
            if (IsInfoEnabled)
                _loggingWrapper.Info(string.Format(format, args) + ": " + exception.Message);
        }

        public void InfoFormat(IFormatProvider fp, string format, params object[] args)
        {
            if (IsInfoEnabled)
                _loggingWrapper.Info(string.Format(fp, format, args));
        }

        public void InfoFormat(System.Exception exception, IFormatProvider fp, string format, params object[] args)
        {
            if (IsInfoEnabled)
                _loggingWrapper.Info(string.Format(fp, format, args) + ": " + exception.Message);
        }

        public void Warn(string message)
        {
            if (IsWarnEnabled)
                _loggingWrapper.Warn(message);
        }

        public void Warn(Func<string> messageFactory)
        {
            if (IsWarnEnabled)
                Warn(messageFactory());
        }

        public void Warn(string message, System.Exception exception)
        {
            if (IsWarnEnabled)
            {
                // Messages containing both "Tried to resolve" and "Ignoring" go to Trace, so they
                // only appear when Trace is enabled, and then without the exception object; a null
                // or empty message stays a warning.
                if (!string.IsNullOrEmpty(message) && message.Contains("Tried to resolve") && message.Contains("Ignoring"))
                {
                    Trace(message, exception);
                }
                else
                {
                    _loggingWrapper.Warn(exception, message);
                }
            }
        }

        public void WarnFormat(string format, params object[] args)
        {
            // Arguments go to the wrapper unformatted, as in InfoFormat.
            if (IsWarnEnabled)
                _loggingWrapper.Warn(format, args);
        }

        public void WarnFormat(System.Exception exception, string format, params object[] args)
        {
            // The message is formatted here and the exception object is kept alongside it.
            if (IsWarnEnabled)
                _loggingWrapper.Warn(exception, string.Format(format, args));
        }

        public void WarnFormat(IFormatProvider fp, string format, params object[] args)
        {
            if (IsWarnEnabled)
                _loggingWrapper.Warn(string.Format(fp, format, args));
        }

        public void WarnFormat(System.Exception exception, IFormatProvider fp, string format, params object[] args)
        {
            if (IsWarnEnabled)
                _loggingWrapper.Warn(exception, string.Format(fp, format, args));
        }

        public void Error(string message)
        {
            // Error-level calls keep their level unchanged at the wrapper.
            if (IsErrorEnabled)
                _loggingWrapper.Error(message);
        }

        public void Error(Func<string> messageFactory)
        {
            if (IsErrorEnabled)
                Error(messageFactory());
        }

        public void Error(string message, System.Exception exception)
        {
            if (IsErrorEnabled)
                _loggingWrapper.Error(exception, message);
        }

        public void ErrorFormat(string format, params object[] args)
        {
            // Format and arguments again go to the wrapper unformatted.
            if (IsErrorEnabled)
                _loggingWrapper.Error(format, args);
        }

        public void ErrorFormat(System.Exception exception, string format, params object[] args)
        {
            if (IsErrorEnabled)
                _loggingWrapper.Error(exception, string.Format(format, args));
        }

        public void ErrorFormat(IFormatProvider fp, string format, params object[] args)
        {
            if (IsErrorEnabled)
                _loggingWrapper.Error(string.Format(fp, format, args));
        }

        public void ErrorFormat(System.Exception exception, IFormatProvider fp, string format, params object[] args)
        {
            if (IsErrorEnabled)
                _loggingWrapper.Error(exception, string.Format(fp, format, args));
        }

        public void Fatal(string message)
        {
            // Fatal has no separate level at the wrapper and is written as Error.
            if (IsFatalEnabled)
                _loggingWrapper.Error(message);
        }

        public void Fatal(Func<string> messageFactory)
        {
            if (IsFatalEnabled)
                Fatal(messageFactory());
        }

        public void Fatal(string message, System.Exception exception)
        {
            if (IsFatalEnabled)
                _loggingWrapper.Error(exception, message);
        }

        public void FatalFormat(string format, params object[] args)
        {
            // Unformatted pass-through, like the other plain Format overloads.
            if (IsFatalEnabled)
                _loggingWrapper.Error(format, args);
        }

        public void FatalFormat(System.Exception exception, string format, params object[] args)
        {
            if (IsFatalEnabled)
                _loggingWrapper.Error(exception, string.Format(format, args));
        }

        public void FatalFormat(IFormatProvider fp, string format, params object[] args)
        {
            if (IsFatalEnabled)
                _loggingWrapper.Error(string.Format(fp, format, args));
        }

        public void FatalFormat(System.Exception exception, IFormatProvider fp, string format, params object[] args)
        {
            if (IsFatalEnabled)
                _loggingWrapper.Error(exception, string.Format(fp, format, args));
        }
    }
}
