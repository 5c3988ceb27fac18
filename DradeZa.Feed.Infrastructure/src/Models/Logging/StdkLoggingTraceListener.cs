/*
 * A TraceListener that passes every trace message to a caller-supplied elevator action, together
 * with the stored application handler. Write and WriteLine behave identically, so WriteLine adds
 * no line break, and what happens to the message is left entirely to the elevator.
 */
using System;
using System.Diagnostics;
using EnsureThat;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.Infrastructure.Models.Logging
{
    /// <summary>
    /// This class catches trace messages sent via the TraceSource and sends them to the LoggingManager.
    /// </summary>
    public class StdkLoggingTraceListener : TraceListener
    {
        #region Fields

        private readonly ILoggingApplicationHandler _loggingApplicationHandler;

        private readonly Action<ILoggingApplicationHandler, string> _elevator;

        #endregion

        #region Constructors

        /// <summary>
        /// Both arguments are required because every Write and WriteLine invokes the elevator with
        /// the handler.
        /// </summary>
        public StdkLoggingTraceListener(ILoggingApplicationHandler loggingApplicationHandler,
            Action<ILoggingApplicationHandler, string> elevator)
        {
            Ensure.That(loggingApplicationHandler, "loggingApplicationHandler").IsNotNull();
            Ensure.That(elevator, "elevator").IsNotNull();

            _loggingApplicationHandler = loggingApplicationHandler;
            _elevator = elevator;
        }

        #endregion

        #region Public methods

        public override void Write(string message)
        {
            _elevator.Invoke(_loggingApplicationHandler, message);
        }

        public override void WriteLine(string message)
        {
            _elevator.Invoke(_loggingApplicationHandler, message);
        }

        #endregion
    }
}
