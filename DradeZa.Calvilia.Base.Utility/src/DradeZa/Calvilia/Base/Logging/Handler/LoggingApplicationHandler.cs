/*
 * Every public method here is a thin overload that fixes an NLog level (info, warn, error or
 * fatal) and hands the exception, properties, format and arguments to the base Write, which does
 * all formatting, prefixing and writing. The overloads differ only in which of those four inputs
 * they pass as null, so behaviour on odd input is decided by Write and FormatMessage in the base
 * class.
 */
using System;
using System.Collections.Generic;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Logging.Model;
using NLog;

namespace DradeZa.Calvilia.Base.Logging.Handler
{
    /// <summary>
    /// Holds no state of its own: the name, the output configurations and the NLog factory all live
    /// in the base handler.
    /// </summary>
    public class LoggingApplicationHandler : LoggingHandlerBase, ILoggingApplicationHandler
    {
        public LoggingApplicationHandler(string name, IEnumerable<LoggingOutputConfiguration> outputConfigurations)
            : base(name, outputConfigurations)
        {
        }

        /// <summary>
        /// A single string always binds to this overload, which passes null arguments, so "Value
        /// {0}" with no arguments is written with its braces as they stand.
        /// </summary>
        public void Info(string message) => Write(LogLevel.Info, null, null, message, null);

        /// <summary>
        /// With at least one argument the format goes through string.Format with the invariant
        /// culture, and a mismatch such as "{1}" with one argument falls back to the format
        /// followed by the arguments.
        /// </summary>
        public void Info(string messageFormat, params object[] formatArguments) => Write(LogLevel.Info, null, null, messageFormat, formatArguments);

        /// <summary>
        /// Properties are written before the message as "[key=value, ...] "; an empty sequence
        /// still adds "[] ".
        /// </summary>
        public void Info(IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments) =>
            Write(LogLevel.Info, null, properties, messageFormat, formatArguments);

        public void Warn(string message) => Write(LogLevel.Warn, null, null, message, null);

        public void Warn(string messageFormat, params object[] formatArguments) => Write(LogLevel.Warn, null, null, messageFormat, formatArguments);

        /// <summary>
        /// The exception's own message becomes the text; a null exception gives a null message,
        /// which FormatMessage turns into an empty line.
        /// </summary>
        public void Warn(Exception exception) => Write(LogLevel.Warn, exception, null, exception?.Message, null);

        public void Warn(Exception exception, string message) => Write(LogLevel.Warn, exception, null, message, null);

        public void Warn(Exception exception, string messageFormat, params object[] formatArguments) =>
            Write(LogLevel.Warn, exception, null, messageFormat, formatArguments);

        public void Warn(IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments) =>
            Write(LogLevel.Warn, null, properties, messageFormat, formatArguments);

        public void Warn(Exception exception, IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments) =>
            Write(LogLevel.Warn, exception, properties, messageFormat, formatArguments);

        public void Error(string message) => Write(LogLevel.Error, null, null, message, null);

        public void Error(string messageFormat, params object[] formatArguments) => Write(LogLevel.Error, null, null, messageFormat, formatArguments);

        /// <summary>
        /// Same path as the warning overload above, only at error level.
        /// </summary>
        public void Error(Exception exception) => Write(LogLevel.Error, exception, null, exception?.Message, null);

        public void Error(Exception exception, string message) => Write(LogLevel.Error, exception, null, message, null);

        public void Error(Exception exception, string messageFormat, params object[] formatArguments) =>
            Write(LogLevel.Error, exception, null, messageFormat, formatArguments);

        public void Error(IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments) =>
            Write(LogLevel.Error, null, properties, messageFormat, formatArguments);

        public void Error(Exception exception, IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments) =>
            Write(LogLevel.Error, exception, properties, messageFormat, formatArguments);

        /// <summary>
        /// Fatal offers the same exception and format overloads as Error but takes no properties.
        /// </summary>
        public void Fatal(string message) => Write(LogLevel.Fatal, null, null, message, null);

        public void Fatal(string messageFormat, params object[] formatArguments) => Write(LogLevel.Fatal, null, null, messageFormat, formatArguments);

        public void Fatal(Exception exception) => Write(LogLevel.Fatal, exception, null, exception?.Message, null);

        public void Fatal(Exception exception, string message) => Write(LogLevel.Fatal, exception, null, message, null);

        public void Fatal(Exception exception, string messageFormat, params object[] formatArguments) =>
            Write(LogLevel.Fatal, exception, null, messageFormat, formatArguments);
    }
}
