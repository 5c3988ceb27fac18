/*
 * Contract for application log lines: each level offers a plain message, a format with arguments
 * and, for warnings and errors, combinations with an exception and with properties.
 */
using System;
using System.Collections.Generic;

namespace DradeZa.Calvilia.Base.Logging.Interface
{
    /// <summary>
    /// Writes application log lines at info, warning, error and fatal level. A format with
    /// arguments is formatted with the invariant culture; properties are written in front of the
    /// message.
    /// </summary>
    public interface ILoggingApplicationHandler : ILoggingHandler
    {
        /// <summary>
        /// A single string is written as it is, with no formatting.
        /// </summary>
        void Info(string message);
        void Info(string messageFormat, params object[] formatArguments);
        /// <summary>
        /// Key and value pairs go in front of the message in the order the sequence yields them.
        /// </summary>
        void Info(IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments);

        void Warn(string message);
        void Warn(string messageFormat, params object[] formatArguments);
        /// <summary>
        /// The exception's message becomes the line's text.
        /// </summary>
        void Warn(Exception exception);
        void Warn(Exception exception, string message);
        /// <summary>
        /// The exception is attached to the log event, while the text comes from the format and
        /// arguments.
        /// </summary>
        void Warn(Exception exception, string messageFormat, params object[] formatArguments);
        void Warn(IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments);
        /// <summary>
        /// Joins all three inputs: the exception is attached, the properties are prefixed and the
        /// text is formatted.
        /// </summary>
        void Warn(Exception exception, IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments);

        void Error(string message);
        void Error(string messageFormat, params object[] formatArguments);
        void Error(Exception exception);
        void Error(Exception exception, string message);
        void Error(Exception exception, string messageFormat, params object[] formatArguments);
        void Error(IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments);
        void Error(Exception exception, IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments);

        /// <summary>
        /// Fatal has no overloads that take properties.
        /// </summary>
        void Fatal(string message);
        void Fatal(string messageFormat, params object[] formatArguments);
        void Fatal(Exception exception);
        void Fatal(Exception exception, string message);
        void Fatal(Exception exception, string messageFormat, params object[] formatArguments);
    }
}
